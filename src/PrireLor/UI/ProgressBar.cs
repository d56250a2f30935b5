/*
 * Shows a progress value as the fill amount of an Image, with an optional text label.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PrireLor.UI
{
    public class ProgressBar : MonoBehaviour
    {
        public Image _value;
        public Text _num;
        /// <summary>
        /// Starts at -1 so that the first assignment of any value in the 0 to 1 range is not
        /// skipped as unchanged.
        /// </summary>
        float _progress = -1;

        public float Progress { 
            get 
            {
                return _progress;
            } 
            set 
            {
                if(value == _progress) 
                {
                    return;
                }
                _progress = value;
                _value.fillAmount = value;
            }
        }

        public void SetText(string v) 
        {
            if(_num != null) 
            {
                _num.text = v;
            }
        }

        private void OnDestroy()
        {
            // Releases the sprite reference when the bar is destroyed.
            _value.sprite= null;
        }
    }
}
