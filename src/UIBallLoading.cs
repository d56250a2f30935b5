/*
 * A loading screen that only declares itself a top-layer UI.
 */
using UnityEngine;
using PrireLor.UI;

public class UIBallLoading : UIBase
{
    public override UIType UIType { get { return UIType.TopUI; } }
}
