/*
 * Draws a number with child Images laid out at a fixed spacing. The first draw collects the
 * existing children once. SetNum creates extra Images when the number has more digits than the
 * pool and positions each digit by alignment around the local origin. It disables surplus Images
 * instead of removing them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PrireLor.UI
{

    /// <summary>
    /// Value赋值时，刷新ui，中心设置在动画上的ui数字元素，可以随意添加删除数字
    /// </summary>
    public class UINumberX : UINumBase
    {
        public AlignType align;
        public NumFont font;
        public float space;
        private bool inited;
        private List<Image> numbers = new List<Image>();

        private long _value = long.MinValue;

        void Init()
        {
            if (inited)
            {
                return;
            }
            inited = true;
            // A child without an Image adds a null entry, which SetNum later replaces with a new
            // object.
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform t = transform.GetChild(i);
                Image img = t.GetComponent<Image>();
                numbers.Add(img);
            }
        }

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
            Init();
            num = System.Math.Max(0, num);
            List<long> list = splitNum(num);
            int min = list.Count;
            for (int i = 0; i < min; i++)
            {
                Image img = null;
                // The pool only grows; new Images are named by their index.
                if (i >= numbers.Count)           // 这里数字用的是Image进行AddComponent, 多余的要新添加上
                {
                    numbers.Add(CreateImage(i.ToString()));
                }
                else
                {
                    img = numbers[i];
                    // Replaces a null entry; any old child stays where it is.
                    if (img == null)
                    {
                        img = CreateImage(i.ToString());
                        numbers[i] = img;
                    }
                }

                // Starting from Vector3.one leaves y and z at 1; only x follows the alignment.
                Vector3 pos = Vector3.one;
                switch (align)
                {
                    case AlignType.rihgt:
                        // The units digit sits at 0 and the others to its left: 3 digits with
                        // space 20 give -40, -20, 0.
                        pos.x = -(min - 1 - i) * space;
                        break;
                    case AlignType.center:
                        // Centred on 0: 3 digits give -20, 0, 20, and 2 digits give -10, 10.
                        pos.x = (i - (min / 2f - 0.5f)) * space;
                        break;
                    case AlignType.left:
                        // The leading digit sits at 0: 0, 20, 40.
                        pos.x = i * space;
                        break;
                }
                img = numbers[i];
                img.enabled = true;
                img.transform.localPosition = pos;
                img.sprite = font.NumSprite(list[i]);
                // Resizes each Image to its digit sprite, so digits can differ in size.
                img.SetNativeSize();
            }
            for (int i = min; i < numbers.Count; i++)
            {
                if (numbers[i] != null)
                {
                    numbers[i].enabled = false;
                }
            }
        }

        private Image CreateImage(string name)
        {
            GameObject go = new GameObject(name);
            go.layer = gameObject.layer;
            go.transform.parent = transform;
            go.transform.localScale = Vector3.one;
            // Adds a CanvasRenderer, then the Image, on a child that shares this object's layer
            // and has unit scale.
            go.AddComponent<CanvasRenderer>();
            Image image = go.AddComponent<Image>();
            return image;
        }

        public enum AlignType
        {
            rihgt,
            center,
            left
        }
    }

}
