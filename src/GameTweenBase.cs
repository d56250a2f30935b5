using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A tween set up on an object: InitTweener builds it from these settings when the object wakes,
/// and each enable runs onStart, then plays the tween again from its start. Unless itsLocation is set,
/// the subclasses' start listeners first put the object at startValue.
/// </summary>
public abstract class GameTweenBase : MonoBehaviour
{
    public enum Space
    {
        Local,
        World,
    }

    public bool itsLocation;
    public Space space;
    public Vector3 startValue;
    public Vector3 endValue;
    public float time = 1f;
    public UnityEvent onStart = new UnityEvent();
    protected Tween anim;

    protected abstract void InitTweener();

    protected virtual void Awake()
    {
        InitTweener();
        anim?.SetAutoKill(false);
    }

    protected virtual void OnEnable()
    {
        onStart.Invoke();
        anim?.Restart();
    }
}
