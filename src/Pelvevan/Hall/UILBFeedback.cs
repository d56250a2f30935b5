/*
 * A hall panel that uses UILBBase's slide animations and close handling unchanged.
 */
using UnityEngine;
using PrireLor.UI;

namespace Pelvevan.Hall
{
    public class UILBFeedback : UILBBase
    {
    }

}
