using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A tween set up on an object: InitTweener builds it from these settings when the object wakes,
/// and onStart runs when it is enabled, before the tween's first step. Unless itsLocation is set,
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
    }

    protected virtual void OnEnable()
    {
        onStart.Invoke();
    }
}
