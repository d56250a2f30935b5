/*
 * Base for number widgets: subclasses override Value to redraw, and splitNum returns the digits
 * most significant first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace PrireLor.UI
{
    /// <summary>
    /// Value赋值时，UINumber刷新UI的基类
    /// </summary>
    public class UINumBase : MonoBehaviour
    {

        public virtual long Value
        {
            get;
            set;
        }

        //传入数字，将数字转换成一个数组
        protected List<long> splitNum(long num)
        {
            List<long> list = new List<long>();
            // Zero would skip the loop and give an empty list; for example, 305 gives [3, 0, 5].
            if (num == 0)
            {
                list.Add(0);
                return list;
            }
            while (num != 0)
            {
                long a = num % 10;
                list.Insert(0, a);
                num = num / 10;
            }

            return list;
        }

    }
}
