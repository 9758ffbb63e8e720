/*
 * Holds static layout offsets, tween durations and number tables for three board sizes (T24, T36,
 * T50). Helpers map a number to its group, column, colour or count by branching on enTableType,
 * and several methods are one-line aliases of others. Colour lookup uses a binary search, so every
 * number table must stay sorted ascending. The text helpers format coin amounts with a k suffix
 * and shrink a Text's font until it fits its width.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    public class UIGame7Config
    {
        public static readonly Vector2 Table3DPositionH = new Vector2(0f, -25f);

        public static readonly Vector2 Table3DPositionV = new Vector2(34f, -146f);

        public static readonly Vector2 Table3DRotationH = new Vector2(16f, 0f);

        public static readonly Vector3 Table3DScaleH = new Vector3(0.93f, 0.93f, 1f);

        public static readonly Vector3 Table3DScaleV = new Vector3(0.8f, 0.8f, 1f);

        public static readonly float MoveBgYH = -100f;

        public static readonly float MoveBGYV = -100f;

        public static readonly float MoveBtnBetYH = -100f;

        public static readonly float MoveBtnBetXV = 150f;
        
        public static readonly float MoveBtnChips = -100f;
        
        public static readonly float TWEEN_TIME_TEXTJUMP = 0.5f;

        public static readonly float TWEEN_CHIP_FLYTIME = 0.5f;

        /// <summary>
        /// Each table is ascending, as FindNumInArray requires. For T24 the black and red tables
        /// together cover exactly 1 to 24, and the T36 pair covers 1 to 36. So 0 matches neither on
        /// these boards.
        /// </summary>
        public static readonly int[] NUM_TABLE_24_BLACK = new int[] { 2, 4, 6, 8, 10, 11, 13, 15, 17, 20, 22, 24 };

        public static readonly int[] NUM_TABLE_24_RED = new int[] { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23 };

        public static readonly int[] NUM_TABLE_36_BLACK = new int[]
        {
            2, 4, 6, 8, 10, 11, 13, 15, 17, 20, 22, 24, 26, 28, 29, 31,
            33, 35
        };

        public static readonly int[] NUM_TABLE_36_RED = new int[]
        {
            1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32,
            34, 36
        };

        /// <summary>
        /// The T50 pair covers 0 to 49 between them. 50 is in neither table, so the colour helpers
        /// return yellow for it.
        /// </summary>
        public static readonly int[] NUM_TABLE_50_BLUE = new int[]
        {
            0, 2, 4, 6, 8, 11, 13, 15, 17, 19, 20, 22, 24, 26, 28, 31,
            33, 35, 37, 39, 40, 42, 44, 46, 48
        };

        public static readonly int[] NUM_TABLE_50_RED = new int[]
        {
            1, 3, 5, 7, 9, 10, 12, 14, 16, 18, 21, 23, 25, 27, 29, 30,
            32, 34, 36, 38, 41, 43, 45, 47, 49
        };

        public static readonly int BET_START_RED = 1;

        public static readonly int BET_START_BLACK = 2;

        public static readonly int BET_START_SMALL = 1;

        public static readonly int BET_START_BIG_2436 = 20;

        public static readonly int BET_START_BIG_50 = 49;

        public static readonly int BET_START_EVEN = 2;

        public static readonly int BET_START_ODD = 1;

        public static readonly int BET_START_TWOTOONE1 = 1;

        public static readonly int BET_START_TWOTOONE2 = 2;

        public static readonly int BET_START_TWOTOONE3 = 3;

        public static readonly int BET_START_BIGEVEN_2436 = 20;

        public static readonly int BET_START_BIGEVEN_50 = 48;

        public static readonly int BET_START_BIGODD_2436 = 19;

        public static readonly int BET_START_BIGODD_50 = 49;

        public static readonly int BET_START_SMALLEVEN = 2;

        public static readonly int BET_START_SMALLODD = 1;

        public static readonly int BET_START_HEAD0 = 1;

        public static readonly int BET_START_HEAD1 = 11;

        public static readonly int BET_START_HEAD2 = 21;

        public static readonly int BET_START_HEAD3 = 31;

        public static readonly int BET_START_HEAD4 = 41;

        public static readonly int BET_START_FIRSTTWELVE = 1;

        public static readonly int BET_START_SECONDTWELVE = 13;

        public static readonly int BET_START_THIRDTWELVE = 31;

        public static readonly string HISTORY_SPECIAL_TYEP_BET = "BET";

        public static readonly string HISTORY_SPECIAL_TYEP_WIN = "WIN";

        public static readonly float TweenTime = 0.5f;

        public static readonly float TweenShanShuoTime = 0.5f;

        /// <summary>
        /// Below 1000 the raw number is printed. Otherwise the value is divided by 1000 with
        /// integer truncation and "k" is appended: 999 gives "999", and 1500 and 1999 both give
        /// CoinFormat(1) + "k". Negative values are always below 1000 and print unchanged.
        /// </summary>
        public static string Change1Kk2K(long iCun)
        {
            string text = string.Empty;
            if (iCun < 1000L)
            {
                text = iCun.ToString();
            }
            else
            {
                iCun /= 1000L;
                text = NumberFormat.CoinFormat(iCun) + "k";
            }
            return text;
        }

        public static string GetKg(long value)
        {
            return Change1Kk2K(value);
        }

        /// <summary>
        /// Returns half of each board size: 24 gives 12, 36 gives 18 and 50 gives 25. Any other
        /// type gives -1.
        /// </summary>
        public static int GetTableMidNum(enTableType t)
        {
            if (t == enTableType.T24)
            {
                return 12;
            }
            if (t == enTableType.T36)
            {
                return 18;
            }
            if (t == enTableType.T50)
            {
                return 25;
            }
            return -1;
        }

        public static int GetMidNumber(enTableType t)
        {
            return GetTableMidNum(t);
        }

        /// <summary>
        /// T36 splits into blocks of twelve with no bounds: up to 12 gives 0, 13–24 gives 1, and
        /// anything higher gives 2. T50 splits into tens: 0–9 and 50 give 0, 10–19 gives 1, and so
        /// on up to 40–49 giving 4. On T50, 51 or more gives -1, while a negative number fails the
        /// first test but passes num &lt;= 19 and gives 1. T24 and any other type give -1.
        /// </summary>
        public static int GetDozenOrHeadIndex(enTableType type, int num)
        {
            int result;
            switch (type)
            {
                case enTableType.T36:
                {
                    bool flag = num <= 12;
                    if (flag)
                    {
                        result = 0;
                    }
                    else
                    {
                        bool flag2 = num <= 24;
                        if (flag2)
                        {
                            result = 1;
                        }
                        else
                        {
                            result = 2;
                        }
                    }
                    break;
                }
                case enTableType.T50:
                {
                    bool flag3 = (num >= 0 && num <= 9) || num == 50;
                    if (flag3)
                    {
                        result = 0;
                    }
                    else
                    {
                        bool flag4 = num <= 19;
                        if (flag4)
                        {
                            result = 1;
                        }
                        else
                        {
                            bool flag5 = num <= 29;
                            if (flag5)
                            {
                                result = 2;
                            }
                            else
                            {
                                bool flag6 = num <= 39;
                                if (flag6)
                                {
                                    result = 3;
                                }
                                else
                                {
                                    bool flag7 = num <= 49;
                                    if (flag7)
                                    {
                                        result = 4;
                                    }
                                    else
                                    {
                                        result = -1;
                                    }
                                }
                            }
                        }
                    }
                    break;
                }
                default:
                    result = -1;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Same mapping as GetDozenOrHeadIndex.
        /// </summary>
        public static int GetGroupIndex(enTableType type, int num)
        {
            return GetDozenOrHeadIndex(type, num);
        }

        /// <summary>
        /// Non-T50 boards map by remainder mod 3: remainder 1 gives 0, 2 gives 1, and 0 gives 2, so
        /// 7, 8 and 9 give 0, 1 and 2. A negative idx has a negative remainder in C# and also lands
        /// on 2. T50 always gives -1.
        /// </summary>
        public static int Get2To1Index(enTableType type, int idx)
        {
            int result;
            if (type != enTableType.T50)
            {
                if (idx % 3 == 1)
                {
                    result = 0;
                }
                else if (idx % 3 == 2)
                {
                    result = 1;
                }
                else
                {
                    result = 2;
                }
            }
            else
            {
                result = -1;
            }
            return result;
        }

        public static int GetColumnIndex(enTableType type, int idx)
        {
            return Get2To1Index(type, idx);
        }

        /// <summary>
        /// Unknown types fall back to 24, unlike GetTableMidNum, which returns -1 for them.
        /// </summary>
        public static int GetMaxIndex(enTableType type)
        {
            int result;
            switch (type)
            {
                case enTableType.T24:
                    result = 24;
                    break;
                case enTableType.T36:
                    result = 36;
                    break;
                case enTableType.T50:
                    result = 50;
                    break;
                default:
                    result = 24;
                    break;
            }
            return result;
        }

        public static int GetNumberCount(enTableType type)
        {
            return GetMaxIndex(type);
        }

        /// <summary>
        /// Picks the table pair for the type, with unknown types using the T24 pair. A hit in the
        /// first array gives blue on T50 and black otherwise, and a hit in the second gives red. A
        /// number in neither, such as 0 on T24 or T36, is yellow. The arrays are cloned before
        /// searching, and the search only reads them.
        /// </summary>
        public static Color GetNumberColorByCategory(enTableType enCategory, int i)
        {
            int[] array = null;
            int[] array2 = null;
            switch (enCategory)
            {
                case enTableType.T24:
                    array = (NUM_TABLE_24_BLACK.Clone() as int[]);
                    array2 = (NUM_TABLE_24_RED.Clone() as int[]);
                    break;
                case enTableType.T36:
                    array = (NUM_TABLE_36_BLACK.Clone() as int[]);
                    array2 = (NUM_TABLE_36_RED.Clone() as int[]);
                    break;
                case enTableType.T50:
                    array = (NUM_TABLE_50_BLUE.Clone() as int[]);
                    array2 = (NUM_TABLE_50_RED.Clone() as int[]);
                    break;
                default:
                    array = (NUM_TABLE_24_BLACK.Clone() as int[]);
                    array2 = (NUM_TABLE_24_RED.Clone() as int[]);
                    break;
            }
            Color result;
            if (FindNumInArray(array, i))
            {
                if (enCategory == enTableType.T50)
                {
                    result = Color.blue;
                }
                else
                {
                    result = Color.black;
                }
            }
            else if (FindNumInArray(array2, i))
            {
                result = Color.red;
            }
            else
            {
                result = Color.yellow;
            }
            return result;
        }

        /// <summary>
        /// Same lookup as GetNumberColorByCategory: T36 with 11 hits the first table and returns
        /// black, while T50 with 50 hits neither and returns yellow.
        /// </summary>
        public static Color GetNumberColor(enTableType type, int number)
        {
            int[] array = null;
            int[] array2 = null;
            switch (type)
            {
                case enTableType.T24:
                    array = (NUM_TABLE_24_BLACK.Clone() as int[]);
                    array2 = (NUM_TABLE_24_RED.Clone() as int[]);
                    break;
                case enTableType.T36:
                    array = (NUM_TABLE_36_BLACK.Clone() as int[]);
                    array2 = (NUM_TABLE_36_RED.Clone() as int[]);
                    break;
                case enTableType.T50:
                    array = (NUM_TABLE_50_BLUE.Clone() as int[]);
                    array2 = (NUM_TABLE_50_RED.Clone() as int[]);
                    break;
                default:
                    array = (NUM_TABLE_24_BLACK.Clone() as int[]);
                    array2 = (NUM_TABLE_24_RED.Clone() as int[]);
                    break;
            }
            Color result;
            if (FindNumInArray(array, number))
            {
                if (type == enTableType.T50)
                {
                    result = Color.blue;
                }
                else
                {
                    result = Color.black;
                }
            }
            else if (FindNumInArray(array2, number))
            {
                result = Color.red;
            }
            else
            {
                result = Color.yellow;
            }
            return result;
        }

        /// <summary>
        /// Resets to originSize, then lowers the font by 2 while the current size is above 10 and
        /// preferredWidth exceeds sizeDelta.x. For origin 20 the sizes run 20, 18 … 12, and 10 is
        /// reached without a final check. An odd origin such as 15 ends at 9. An origin of 10 or
        /// less is set and never measured. sizeDelta.x equals the width only when the anchors do
        /// not stretch horizontally.
        /// </summary>
        public static void AutoFixTextSize(Text text, int originSize)
        {
            text.fontSize = originSize;
            int num = originSize;
            while (num > 10)
            {
                bool flag = text.preferredWidth > text.rectTransform.sizeDelta.x;
                if (!flag)
                {
                    break;
                }
                text.fontSize -= 2;
                num = text.fontSize;
            }
        }

        /// <summary>
        /// Runs the same shrinking loop as AutoFixTextSize, with no extra output.
        /// </summary>
        public static void AutoFixTextSizeDebug(Text text, int originSize)
        {
            text.fontSize = originSize;
            int num = originSize;
            while (num > 10)
            {
                bool flag = text.preferredWidth > text.rectTransform.sizeDelta.x;
                if (!flag)
                {
                    break;
                }
                text.fontSize -= 2;
                num = text.fontSize;
            }
        }

        /// <summary>
        /// Binary search over an ascending array. For example, searching 13 in NUM_TABLE_24_BLACK
        /// checks index 5 (11), then 8 (17), then 6 (13), and returns true. An empty array returns
        /// false at once.
        /// </summary>
        private static bool FindNumInArray(int[] arrayNum, int target)
        {
            int i = 0;
            int num = arrayNum.Length - 1;
            while (i <= num)
            {
                int num2 = (i + num) / 2;
                bool flag = arrayNum[num2] == target;
                if (flag)
                {
                    return true;
                }
                bool flag2 = arrayNum[num2] > target;
                if (flag2)
                {
                    num = num2 - 1;
                }
                else
                {
                    i = num2 + 1;
                }
            }
            return false;
        }

        private static bool ContainsNumber(int[] arrayNum, int target)
        {
            return FindNumInArray(arrayNum, target);
        }
    }
}
