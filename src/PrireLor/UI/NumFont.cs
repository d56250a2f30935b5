/*
 * Holds the ten digit sprites used by UINumber and UINumberX. NumSprite maps a digit value to its
 * sprite. SetSprite replaces one sprite chosen by a one-character string, using a lookup table
 * shared by all instances, and OnDestroy drops every reference.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PrireLor.UI
{
    /// <summary>
    /// NumFont即数字精灵类管理器。维护一系列数字精灵
    /// </summary>
    public class NumFont : MonoBehaviour
    {
        public Sprite num_0;
        public Sprite num_1;
        public Sprite num_2;
        public Sprite num_3;
        public Sprite num_4;
        public Sprite num_5;
        public Sprite num_6;
        public Sprite num_7;
        public Sprite num_8;
        public Sprite num_9;

        //根据num返回对应的数字sprite，不是0到9的数字返回null
        public Sprite NumSprite(long num)
        {
            // Checked before the switch, so values such as 10 or -1 return null.
            if (num < 0 || num > 9)
            {
                return null;
            }

            // The long num is matched against int constants, so 0 through 9 each return their own
            // field.
            switch (num)
            {
                case 0:
                    return num_0;
                case 1:
                    return num_1;
                case 2:
                    return num_2;
                case 3:
                    return num_3;
                case 4:
                    return num_4;
                case 5:
                    return num_5;
                case 6:
                    return num_6;
                case 7:
                    return num_7;
                case 8:
                    return num_8;
                case 9:

                    return num_9;
            }
            return null;
        }

        //字符串转对应的数字精灵
        private static Dictionary<string, int> tv;
        public void SetSprite(string num, Sprite sprite)
        {
            if (num == null)
            {
                return;
            }
            // The table is static, so it is built once on the first SetSprite and shared by every
            // NumFont.
            if (tv == null)
            {
                tv = new Dictionary<string,int>(10) {
                {"0",0},
                {"1",1},
                {"2",2},
                {"3",3},
                {"4",4},
                {"5",5},
                {"6",6},
                {"7",7},
                {"8",8},
                {"9",9}
                };
            }
            int n;
            // Only the exact one-character strings "0" to "9" match; "05", " 5" or "a" leave every
            // sprite unchanged.
            if (!tv.TryGetValue(num, out n))
            {
                return;
            }
            switch (n)
            {
                // A null sprite is stored as given, after which NumSprite returns null for that
                // digit.
                case 0: num_0 = sprite; break;
                case 1: num_1 = sprite; break;
                case 2: num_2 = sprite; break;
                case 3: num_3 = sprite; break;
                case 4: num_4 = sprite; break;
                case 5: num_5 = sprite; break;
                case 6: num_6 = sprite; break;
                case 7: num_7 = sprite; break;
                case 8: num_8 = sprite; break;
                case 9: num_9 = sprite; break;
            }
        }

        /// <summary>
        /// Clears the ten references when the component is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            num_0 = null;
            num_1 = null;
            num_2 = null;
            num_3 = null;
            num_4 = null;
            num_5 = null;
            num_6 = null;
            num_7 = null;
            num_8 = null;
            num_9 = null;
        }

    }
}
