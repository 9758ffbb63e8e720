/*
 * Holds static settings for one game's UI: tween durations, tip strings and prefab paths, plus
 * helpers that turn card data into display values. Two pairs of helpers give identical results.
 * GetSportModeImage and GetCardImageInfo decode an integer card code into a point, a type number
 * and a color. GetPokerString and GetPokerText turn card strings into a dash-joined text with suit
 * symbols. The history page path is a property that checks LoginManager.IsVerticalMode on every
 * read, while the prefab list reads it only once, when the type is initialized.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    public class UIGame6Config:MonoBehaviour
    {
        public static readonly float TWEEN_JPTEXT_TIME = 0.5f;
        public static readonly float TWEEN_JAPPY_TIME_ALL = 9f;
        public static readonly float TWEEN_PLAY_TIME = 0.5f;
        public static readonly float TWEEN_COUNT_JUMP_TIME = 0.5f;
        public static readonly float TWEEN_FLASHING_TIME_IMG = 0.1f;
        public static readonly float TWEEN_FLASHING_TIME_TEXT = 0.2f;
        public static readonly float TWEEN_SHOWCARD_TIME = 0.15f;
        public static readonly float TWEEN_JAPPY_COUNT = 2f;
        public static readonly float TWEEN_BUTTON_FLY_TIME = 1f ;
        public static readonly float TWEEN_SELECT_WITE_TIME = 0.4f;
        public static readonly string TIPS_NO_LEAVE_CHIPS = "The game is not over yet or There are still chips not taken out";
        public static readonly string TIPS_DAY_FIRST_IN_ROOM = "Cash/Chips: 10/1 in this room";
        public static readonly string S_GAME6_TIPSPAGE = "Prefabs/Game6/Game6TipsPage";

        public static readonly string S_GAME6_EDITFULPAGE = "Prefabs/Game6/Game6EditFULPage";

        public static readonly string S_GAME6_CHIPSPAGE = "Prefabs/Game6/Game6BuyChipsPage";

        public static readonly string S_GAME6_TISHIPAGE = "Prefabs/Game6/Game6TishiPage";

        public static readonly string S_GAME6_RULERPAGE = "Prefabs/Game6/Game6RulesPage";

        /// <summary>
        /// Static field initializers run in the order written, so the readonly paths above must
        /// stay declared before this array or its entries would be null. S_GAME6_HISTORYPAGE is
        /// read here only once, so this entry keeps the path chosen at type initialization.
        /// </summary>
        public static string[] S_GAME6_PREFABS = new string[]{ S_GAME6_TIPSPAGE,
                                                          S_GAME6_EDITFULPAGE,
                                                          S_GAME6_CHIPSPAGE,
                                                          S_GAME6_HISTORYPAGE,
                                                          S_GAME6_TISHIPAGE,
                                                          S_GAME6_RULERPAGE};

        /// <summary>
        /// Suit symbols indexed by the card-string helpers: D uses 0, H uses 1, C uses 2 and S uses
        /// 3.
        /// </summary>
        public static string[] CARD_TYPE_SHOW = new string[] { "♦", "♥", "♣", "♠" };

        /// <summary>
        /// Codes come in blocks of 16, each mapping 13 codes to points 1 to 13. Codes 1 to 13 give
        /// type 2 in red, 17 to 29 give type 4 in red, 33 to 45 give type 1 in blue, and 49 to 61
        /// give type 3 in blue. Codes 65 and 66 give point -1 with types 6 and 5 in white. Every
        /// other code, including 0 and 14 to 16, gives point -1, type -1 and white. Example: 35
        /// yields point 3, type 1, blue.
        /// </summary>
        public static void GetSportModeImage(int num, out int point, out int type, out Color typeColor)
        {
            if (1 <= num && num <= 13)
            {
                point = num;
                type = 2;
                typeColor = Color.red;
                return;
            }

            if (17 <= num && num <= 29)
            {
                point = num-16;
                type = 4;
                typeColor = Color.red;
                return;
            }

            if (33 <= num && num <= 45)
            {
                point = num-32;
                type = 1;
                typeColor = Color.blue;
                return;
            }


            if (49 <= num && num <= 61)
            {
                point = num - 48;
                type = 3;
                typeColor = Color.blue;
                return;
            }


            if (65 == num)
            {
                point = -1;
                type = 6;
                typeColor = Color.white;
                return;
            }

            if (66 == num)
            {
                point = -1;
                type = 5;
                typeColor = Color.white;
                return;
            }

            point = -1;
            type = -1;
            typeColor = Color.white;

        }



        /// <summary>
        /// Returns empty for a null array and skips null or empty entries. An entry ending in H, C,
        /// D or S becomes its suit symbol followed by only its first character; any other entry is
        /// copied whole. Each piece gets a trailing dash.
        /// </summary>
        public static string GetPokerString(string[] chances)
        {
            string return_pokers = string.Empty;
            if(chances == null)
            {
                return string.Empty;
            }
            for(int i=0;i<chances.Length;i++)
            {
                if(string.IsNullOrEmpty(chances[i]))
                {

                    continue;
                }
                if(chances[i].EndsWith("H"))
                {
                    return_pokers += CARD_TYPE_SHOW[1]+ chances[i].Remove(1)+ "-";
                    continue;

                }
                if (chances[i].EndsWith("C"))
                {
                    return_pokers += CARD_TYPE_SHOW[2] + chances[i].Remove(1) + "-";
                    continue;
                }
                if (chances[i].EndsWith("D"))
                {
                    return_pokers += CARD_TYPE_SHOW[0] + chances[i].Remove(1) + "-";
                    continue;
                }
                if (chances[i].EndsWith("S"))
                {
                    return_pokers += CARD_TYPE_SHOW[3] + chances[i].Remove(1) + "-";
                    continue;
                }


                return_pokers += chances[i]+ "-";


            }
            // Every "0" in the built text becomes "10", including zeros inside entries copied
            // whole. Example: {"AH", "0S", "KC"} builds "♥A-♠0-♣K-", then becomes "♥A-♠10-♣K-",
            // and after trimming ends as "♥A-♠10-♣K".
            return_pokers = return_pokers.Replace("0","10");

            return_pokers = return_pokers.TrimEnd(new char[]{ '-' });

            return return_pokers;
        }

        /// <summary>
        /// Zero gives an empty string; any other value, negatives included, is prefixed, so 5 gives
        /// "P :5".
        /// </summary>
        internal static string GetPeriodeStr(int periode)
        {
            
            return periode == 0 ? string.Empty : "P :" + periode.ToString();
        }

        /// <summary>
        /// Evaluated on every read, so a caller that stores the result keeps the path for the mode
        /// current at that moment.
        /// </summary>
        public static string S_GAME6_HISTORYPAGE
        {
            get
            {


                if (LoginManager.IsVerticalMode)
                {
                    return "Prefabs/Special/Game6HistoryPageVertical";
                }

                return "Prefabs/Game6/Game6HistoryPage";
            }
            
        }

        /// <summary>
        /// Produces exactly the same output as GetPokerString for every input, including null and
        /// empty entries.
        /// </summary>
        public static string GetPokerText(string[] chances)
        {
            string return_pokers = string.Empty;
            if (chances == null)
            {
                return string.Empty;
            }
            for (int i = 0; i < chances.Length; i++)
            {
                if (string.IsNullOrEmpty(chances[i]))
                {

                    continue;
                }
                if (chances[i].EndsWith("H"))
                {
                    return_pokers += CARD_TYPE_SHOW[1] + chances[i].Remove(1) + "-";
                    continue;

                }
                if (chances[i].EndsWith("C"))
                {
                    return_pokers += CARD_TYPE_SHOW[2] + chances[i].Remove(1) + "-";
                    continue;
                }
                if (chances[i].EndsWith("D"))
                {
                    return_pokers += CARD_TYPE_SHOW[0] + chances[i].Remove(1) + "-";
                    continue;
                }
                if (chances[i].EndsWith("S"))
                {
                    return_pokers += CARD_TYPE_SHOW[3] + chances[i].Remove(1) + "-";
                    continue;
                }


                return_pokers += chances[i] + "-";


            }
            return_pokers = return_pokers.Replace("0", "10");

            return_pokers = return_pokers.TrimEnd(new char[] { '-' });

            return return_pokers;
        }

        /// <summary>
        /// Same mapping as GetSportModeImage, written as nested else branches; for example, 50
        /// gives point 2, type 3 and blue.
        /// </summary>
        public static void GetCardImageInfo(int num, out int point, out int type, out Color typeColor)
        {
            if (num >= 1 && num <= 13)
            {
                point = num;
                type = 2;
                typeColor = Color.red;
            }
            else
            {
                if (num >= 17 && num <= 29)
                {
                    point = num - 16;
                    type = 4;
                    typeColor = Color.red;
                }
                else
                {
                    if (num >= 33 && num <= 45)
                    {
                        point = num - 32;
                        type = 1;
                        typeColor = Color.blue;
                    }
                    else
                    {
                        if (num >= 49 && num <= 61)
                        {
                            point = num - 48;
                            type = 3;
                            typeColor = Color.blue;
                        }
                        else
                        {
                            if (num == 65)
                            {
                                point = -1;
                                type = 6;
                                typeColor = Color.white;
                            }
                            else
                            {
                                if (num == 66)
                                {
                                    point = -1;
                                    type = 5;
                                    typeColor = Color.white;
                                }
                                else
                                {
                                    point = -1;
                                    type = -1;
                                    typeColor = Color.white;
                                }
                            }
                        }
                    }
                }
            }
        }

        public delegate void CountJumpDelegate();
    }
}
