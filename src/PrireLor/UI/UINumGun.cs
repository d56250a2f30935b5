/*
 * Counts a UINumBase from startValue to endValue over time seconds: SetData sets the range and
 * shows the start value, GunDong starts the run, and Update interpolates each frame.
 */
using UnityEngine;

namespace PrireLor.UI
{
    /// <summary>
    /// 游戏结算的滚动条
    /// </summary>
    public class UINumGun : MonoBehaviour
    {
        public UINumBase num;
        public float time;
        public int startValue;
        public int endValue;
        private float endTime;
        private bool open;

        public void SetData(int start, int end, float time = -1)
        {
            startValue = start;
            endValue = end;
            // Passing -1 keeps the time already set.
            this.time = time == -1 ? this.time : time;
            num.Value = startValue;
        }

        void Update()
        {
            if (!open)
            {
                return;
            }
            // Fraction elapsed: with time 2 and 0.5 s gone, 1.5 remains, so r is 0.25 and a run
            // from 0 to 100 shows 25.
            float r = 1 - (endTime - Time.time) / time;
            if (r >= 1)
            {
                open = false;
                r = 1;
            }
            num.Value = (int)Mathf.Lerp(startValue, endValue, r);
        }

        public void GunDong()
        {
            endTime = Time.time + time;
            open = true;
        }
    }
}
