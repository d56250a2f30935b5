/*
 * Settings panel with no members of its own; it relies entirely on UILBBase.
 */
using Pelvevan.Core;
using Pelvevan.Main;
using UnityEngine;
using UnityEngine.UI;
using PrireLor.UI;

namespace Pelvevan.Hall {
        public class UILBSetting : UILBBase {
        }
}
