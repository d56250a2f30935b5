/*
 * Draws a number into a fixed list of Image slots using NumFont sprites. Setting Value redraws
 * only on change, and negatives are shown as 0. Right alignment puts the units digit in the last
 * slot and fills the leading slots with zeros or hides them, per showZreo. Left alignment starts
 * at the first slot and hides the rest.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace PrireLor.UI
{
    //UINumber:List<Image>的ui数字元素,设置Value自动刷新
    //操作枚举，左放右放
    public class UINumber : UINumBase
    {
        public AlignType align;
        public NumFont font;                    //数字精灵
        public bool showZreo;
        public List<Image> numbers;
        /// <summary>
        /// long.MinValue starts unequal to ordinary values, so the first assignment of any other
        /// value draws.
        /// </summary>
        private long _value = long.MinValue;

        public override long Value
        {
            get
            {
                return _value;
            }
            set
            {
                if (value == _value)
                {
                    return;
                }
                _value = value;
                SetNum(_value);
            }
        }
        private void SetNum(long num)
        {
            num = System.Math.Max(0, num);
            List<long> list = splitNum(num);
            // More digits than slots keeps the leading ones: 3 slots and 12345 show 123.
            int min = Mathf.Min(list.Count, numbers.Count);
            switch (align)
            {
                case AlignType.rihgt:           //右对齐显示，最右边的是数字的个位数
                    // For example, 5 slots and 42: st is 3, slots 3 and 4 get 4 and 2, and slots
                    // 0–2 get 0 or are hidden.
                    int st = numbers.Count - min;
                    for (int i = 0; i < min; i++)
                    {
                        int index = st + i;
                        numbers[index].gameObject.SetActive(true);
                        numbers[index].sprite = font.NumSprite(list[i]);
                    }
                    for (int i = 0; i < st; i++)            //大于实际包含数字的ui用0来显示或者直接隐藏
                    {
                        if (showZreo)
                        {
                            numbers[i].gameObject.SetActive(true);
                            numbers[i].sprite = font.NumSprite(0);
                        }
                        else
                        {
                            numbers[i].gameObject.SetActive(false);
                        }
                    }
                    break;
                case AlignType.left:            // 从做向右显示数字，也就是说最用边的是数字的个位数，这个最合理
                    // For example, 5 slots and 42: slots 0 and 1 show 4 and 2, and slots 2–4 are
                    // hidden.
                    for (int i = 0; i < min; i++)
                    {
                        numbers[i].gameObject.SetActive(true);
                        numbers[i].sprite = font.NumSprite(list[i]);
                    }
                    for (int i = min; i < numbers.Count; i++)
                    {
                        numbers[i].gameObject.SetActive(false);
                    }
                    break;
            }
        }

        public enum AlignType
        {
            rihgt,
            left
        }
    }
}
