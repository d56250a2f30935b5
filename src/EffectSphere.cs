using UnityEngine;

/// <summary>
/// A ball skin. Its children are the streak effects, one per streak length; ShowEffect shows the
/// one for the current streak and hides the rest.
/// </summary>
public class EffectSphere : MonoBehaviour
{
    public int indexId;
    public int lineId;
    public Sprite[] selectSprite;

    /// <summary>
    /// Shows child (count - 1), or the last child for a longer streak.
    /// </summary>
    public void ShowEffect(int count)
    {
        int shown = Mathf.Clamp(count - 1, 0, transform.childCount - 1);
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(i == shown);
        }
    }
}
