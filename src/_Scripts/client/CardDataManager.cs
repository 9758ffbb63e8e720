/*
 * Holds the local player's hand as suit*100 + rank values and keeps two mirrored sets of hand and
 * group views in step with it. SetCards converts server numbers, and SortCard orders and draws the
 * hand with ranks 1 and 2 placed last; originalCopy lifts those two ranks to 14 and 15 so plain
 * integer comparison follows play order. Taps, group buttons and hints select cards into cardIndex
 * or a group into groupIndex; setCardGroup classifies the choice into handCType, and
 * whichCardIsGreat tests it against the previous play. TipCards scans candidates once per hand
 * state and steps index and start through them on later calls.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

/// <summary>
/// A scene singleton: Awake stores the component in a static field, so GetInstance returns
/// whichever instance woke most recently.
/// </summary>
public class CardDataManager : MonoBehaviour
{
    /// <summary>
    /// Tells the group button what it will do. normal means loose cards are selected and may be
    /// formed into a group. group means an existing group is selected and may be split back into
    /// the hand (see clickCardNormalMonitor).
    /// </summary>
    private enum GroupType
    {
        normal,
        group,
    };

    /// <summary>
    /// Parent of the 13 hand slots named "1" to "13". Slots are looked up both by name (i + 1) and
    /// by child position i, so the child order must match the names. Each slot has a "back" child
    /// that serves as the selection highlight.
    /// </summary>
    [SerializeField]
    private Transform cardNormal;

    /// <summary>
    /// Parent of the group slots "1" to "6". Each slot has five card children named Image1 to
    /// Image5, and their "back" children mark the group as raised.
    /// </summary>
    [SerializeField]
    private Transform groupCard;

    /// <summary>
    /// The group/ungroup button. setCardGroup swaps its sprite and text, and shows it only when the
    /// current selection forms a recognised combination of two or more cards.
    /// </summary>
    [SerializeField]
    private Button groupBtn;

    /// <summary>
    /// img[0] is shown on the button when it will group cards; img[1] is shown when it will ungroup
    /// them.
    /// </summary>
    [SerializeField]
    private Sprite[] img;

    [SerializeField]
    private GameObject[] gruopButton;

    /// <summary>
    /// The fields ending in S are a second copy of the hand, group and button views. Most moves,
    /// sprite changes and highlights made on the first set are repeated on these.
    /// </summary>
    [SerializeField]
    private Transform cardNormalS;

    [SerializeField]
    private Transform groupCardS;

    [SerializeField]
    private Button groupBtnS;

    [SerializeField]
    private GameObject[] gruopButtonS;

    /// <summary>
    /// Key in cardGroup of the selected group, or 0 when no group is selected. whichCardIsGreat and
    /// GetSelectCards read it only when cardIndex is empty.
    /// </summary>
    private int groupIndex = 0;
    private Vector3 firstCard = new Vector3(-342, 0, 0);
    /// <summary>
    /// Loose cards still in hand, meaning cards not in any group, stored as suit*100 + rank. After
    /// SortCard they run from rank 3 up to 13, then rank 1, then rank 2, with equal ranks ordered
    /// by suit.
    /// </summary>
    private List<int> originalCard = new List<int>();
    /// <summary>
    /// Holds the same cards in the same order as originalCard, with ranks 1 and 2 raised to 14 and
    /// 15. Every hint candidate is stored as positions, and a position indexes both lists and the
    /// matching hand slot.
    /// </summary>
    private List<int> originalCopy = new List<int>();
    /// <summary>
    /// Positions in originalCard of the loose cards that are currently selected.
    /// </summary>
    [HideInInspector]
    public List<int> cardIndex = new List<int>();
    /// <summary>
    /// Player-made groups keyed from 1 to Count with no gaps. UnGroupCard shifts later groups down,
    /// which keeps every loop over 1..Count valid.
    /// </summary>
    [HideInInspector]
    public Dictionary<int, List<int>> cardGroup = new Dictionary<int, List<int>>();
    /// <summary>
    /// Hint candidates as lists of originalCopy positions, keyed from 0. Depending on the hint type
    /// they are pairs, triples, four-card sets or straight flushes.
    /// </summary>
    private Dictionary<int, List<int>> lastCardType = new Dictionary<int, List<int>>();
    /// <summary>
    /// Shared scratch space. ChooseType fills suit buckets keyed 1 to 4 when it looks for flushes;
    /// ChooseCard2 fills pairs keyed from 0 when full houses are built.
    /// </summary>
    private Dictionary<int, List<int>> fairType = new Dictionary<int, List<int>>();
    /// <summary>
    /// Five-card hint candidates (straights, flushes, full houses and four-plus-one) as lists of
    /// originalCopy positions, keyed from 0.
    /// </summary>
    private Dictionary<int, List<int>> fiveCardType = new Dictionary<int, List<int>>();
    //手牌没有变化时不重新筛选
    private bool screenCard = false;
    /// <summary>
    /// Set to true when a five-card hint runs out of candidates in both the hand and the groups.
    /// Nothing in this class sets it back to false.
    /// </summary>
    [HideInInspector]
    public bool isClickBth = false;
    //选中的牌能否大于上家的牌
    [HideInInspector]
    public bool isOutOfLastCard = false;
    //手牌中是否有能大于上家的牌
    [HideInInspector]
    public bool MThanL = false;
    /// <summary>
    /// Kind of the last selection, set by cardSortBtnClick, sortCardsBtn, RaiseCards and PairCard.
    /// clickCardNormalMonitor reads it to decide whether the button groups or ungroups.
    /// </summary>
    private GroupType type;
    /// <summary>
    /// The previous play, converted with getCardNum and sorted by SortType. GetFiveCardsLastNum
    /// picks the deciding card from this list.
    /// </summary>
    private List<int> acceptCard = new List<int>();

    //每种牌型都有一个Index 保证给玩家返回所有的  该牌型
    private int index = -1;
    /// <summary>
    /// Has two uses. It is the next cardGroup key a hint will try, set to -1 once the last group is
    /// passed. During ChooseFiveFromA and ChooseFiveFromTwo it is the next rank the straight search
    /// wants. ScreenAllStraight leaves it at 1.
    /// </summary>
    private int start = 1;
    /// <summary>
    /// Run-length counter for the recursive scanners ContrastCard, ChooseFourCard and PointCards.
    /// Each of them resets it to 1 when it reaches the end of the hand.
    /// </summary>
    private int start2 = 1;
    /// <summary>
    /// Comparison value used by the previous TipCards call. A different value forces the candidate
    /// caches to be rebuilt.
    /// </summary>
    private int lastNum = -1;
    /// <summary>
    /// Previous play type seen by TipCards. Together with lastNum and screenCard it decides whether
    /// the cached candidates still apply.
    /// </summary>
    private Big2CardType pType;
    /// <summary>
    /// Type of the current selection. setCardGroup sets it, as do Single, JudgePair and JudgeTrail;
    /// zero means nothing was recognised.
    /// </summary>
    [HideInInspector] public Big2CardType handCType;
    private static CardDataManager instence;
    /// <summary>
    /// Card value raised by ClickCard, or 0 for none. While it is non-zero, the next ClickCard call
    /// lowers everything instead of raising.
    /// </summary>
    private int mustHCard;

    /// <summary>
    /// Scratch list of originalCopy positions used while straights and same-suit fives are being
    /// built.
    /// </summary>
    private List<int> copy = new List<int>();

    /// <summary>
    /// Number of cards of one suit that screenFive considers.
    /// </summary>
    private int Length;

    void Awake()
    {
        instence = this;
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public static CardDataManager GetInstance()
    {
        return instence;
    }

    /// <summary>
    /// Counts loose cards only; cards held in groups are not included.
    /// </summary>
    public int CardCount
    {
        get { return originalCard.Count; }
    }

    //接收服务器发下来的手牌
    public void SetCards(List<int> cards)
    {
        // Clears every cached hint list, the groups and both selections before the new hand is
        // loaded. Nothing is drawn here; SortCard orders the cards and draws them.
        originalCard.Clear();
        resetData();
        cardGroup.Clear();
        cardIndex.Clear();
        groupIndex = 0;
        for (int i = 0; i < cards.Count; i++)
        {
            // Example: server value 20 falls in the 17..29 range and becomes 304. A value outside
            // the four ranges is stored as -1.
            originalCard.Add(getCardNum(cards[i]));
        }
    }

    //手牌排序
    public void SortCard()
    {
        // SortType lifts rank 1 to 14 only for a five-card list, so fiveChange undoes that lift
        // here. The two adjustmentOfFrame passes then move rank 1 and then rank 2 behind the rest,
        // giving 3..13, 1, 2.
        originalCard = SortType(originalCard, Big2CardType.zero);
        if (originalCard.Count == 5)
        {
            fiveChange(originalCard);
        }
        adjustmentOfFrame(1);
        adjustmentOfFrame(2);
        initData(originalCard);
    }

    //显示原始手牌
    public void initData(List<int> original)
    {
        // A null list means the current originalCard is shown.
        if (original == null)
            original = originalCard;
        //把牌都重置了
        for (int i = 0; i < 6; i++)
        {
            setChildVew(groupCard.Find((i + 1).ToString()).gameObject, false);
            setChildVew(groupCardS.Find((i + 1).ToString()).gameObject, false);
        }

        // Slots past the hand size are hidden. Slots within the hand only get a new sprite; slots
        // that were hidden earlier are switched back on by ShowCards, not here.
        for (int i = 0; i < 13; i++)
        {
            cardNormal.Find((i + 1) + "/back").gameObject.SetActive(false);
            cardNormalS.Find((i + 1) + "/back").gameObject.SetActive(false);

            if (i >= original.Count)
            {
                cardNormal.Find((i + 1).ToString()).gameObject.SetActive(false);
                cardNormalS.Find((i + 1).ToString()).gameObject.SetActive(false);
            }
            else
            {
                // The sprite index reverses getCardNum. Suit 1 adds 0, suit 3 adds 16, suit 2 adds
                // 32 and suit 4 adds 48, which gives back the number the server sent. Example: 304
                // becomes 4 + 16 = 20.
                switch (original[i] / 100)
                {
                    case 1:
                        cardNormal.Find((i + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetPukeImage(original[i] % 100);
                        cardNormalS.Find((i + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetPukeImage(original[i] % 100);
                        break;
                    case 2:
                        cardNormal.Find((i + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetPukeImage(original[i] % 100 + 32);
                        cardNormalS.Find((i + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetPukeImage(original[i] % 100 + 32);
                        break;
                    case 3:
                        cardNormal.Find((i + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetPukeImage(original[i] % 100 + 16);
                        cardNormalS.Find((i + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetPukeImage(original[i] % 100 + 16);
                        break;
                    case 4:
                        cardNormal.Find((i + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetPukeImage(original[i] % 100 + 48);
                        cardNormalS.Find((i + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetPukeImage(original[i] % 100 + 48);
                        break;
                }
            }
        }
        // Clears the selection, because slot positions may have moved, and rebuilds originalCopy
        // unless screenCard says the cached copy still applies.
        getOriginalCopy();
    }

    //抬起必须出的牌
    public void ClickCard(int num)
    {
        // Works as a toggle: a second call lowers everything and forgets the raised card instead
        // of raising num.
        if (mustHCard != 0)
        {
            ResetCard();
            clickCardGroupHide();

            mustHCard = 0;
            groupIndex = 0;
            cardIndex.Clear();
            return;
        }

        mustHCard = num;

        // If num is inside a group, the whole group is raised and highlighted and becomes the
        // selection through groupIndex. Loose cards are searched only when no group holds num.
        for (int i = 1; i < cardGroup.Count + 1; i++)
        {
            for (int j = 0; j < cardGroup[i].Count; j++)
            {
                if (num == cardGroup[i][j])
                {
                    groupIndex = i;
                    groupCard.Find(i.ToString()).localPosition = new Vector3(groupCard.Find(i.ToString()).localPosition.x, 34, 0);
                    groupCardS.Find(i.ToString()).localPosition = new Vector3(groupCardS.Find(i.ToString()).localPosition.x, 34, 0);
                    for (int k = 0; k < cardGroup[i].Count; k++)
                    {
                        groupCard.Find(i.ToString()).GetChild(k).Find("back").gameObject.SetActive(true);
                        groupCardS.Find(i.ToString()).GetChild(k).Find("back").gameObject.SetActive(true);
                    }
                    return;
                }
            }
        }

        // num must be in the same suit*100 + rank form as originalCard. The first match is raised,
        // highlighted and added to the selection.
        for (int i = 0; i < originalCard.Count; i++)
        {
            if (num == originalCard[i])
            {
                cardIndex.Add(i);
                cardNormal.GetChild(i).localPosition = new Vector3(cardNormal.GetChild(i).localPosition.x, 34, 0);
                cardNormalS.GetChild(i).localPosition = new Vector3(cardNormalS.GetChild(i).localPosition.x, 34, 0);
                cardNormal.GetChild(i).Find("back").gameObject.SetActive(true);
                cardNormalS.GetChild(i).Find("back").gameObject.SetActive(true);
                return;
            }
        }
    }

    /// <summary>
    /// Forgets all hint candidates and cursors and marks the hand as not yet screened, so the next
    /// TipCards or JudgeType call rescans it.
    /// </summary>
    public void resetData()
    {
        ResetIndex();
        screenCard = false;
        fairType.Clear();
        lastCardType.Clear();
        fiveCardType.Clear();
        copy.Clear();
    }

    /// <summary>
    /// Puts the hint cursors back to their starting values. index -1 means no candidate has been
    /// chosen yet; start 1 is the first group key.
    /// </summary>
    public void ResetIndex()
    {
        index = -1;
        start = 1;
        start2 = 1;
    }

    public void getOriginalCopy()
    {
        cardIndex.Clear();
        //如果手牌没改变直接return 不进行计算
        if (screenCard)
        {
            return;
        }
        originalCopy.Clear();
        for (int i = 0; i < originalCard.Count; i++)
        {
            originalCopy.Add(originalCard[i]);
        }
        for (int i = 0; i < originalCopy.Count; i++)
        {
            // Ranks 1 and 2 become 14 and 15 (for example 402 becomes 415), so a higher remainder
            // means a stronger rank in every comparison.
            if (originalCopy[i] % 100 <= 2)
            {
                originalCopy[i] += 13;
            }
        }
    }

    //显示组合卡组
    private void showGroupCardNormal(GameObject cardType, List<int> index)
    {
        // When called with the hand view, the selection becomes a new group. With any other object
        // it redraws every group and hides slot Count + 1, the slot left over after UnGroupCard
        // shifts groups down.
        if (cardType.name == "CardNormal")
        {
            addGroupCard(index);
        }
        else
        {
            groupCard.Find((cardGroup.Count + 1).ToString()).gameObject.SetActive(false);
            groupCardS.Find((cardGroup.Count + 1).ToString()).gameObject.SetActive(false);
            foreach (var item in cardGroup.Keys)
            {
                GameObject obj = groupCard.Find(item.ToString()).gameObject;
                obj.SetActive(true);
                if (item > 1)
                {
                    // Groups are laid out leftwards. Each slot is placed 21 units per card of the
                    // previous group plus 60 to the left of that group. Example: after a five-card
                    // group at x = 0, the next group goes to -165.
                    obj.transform.localPosition = new Vector3(groupCard.Find((item - 1).ToString()).localPosition.x - (cardGroup[item - 1].Count * 21 + 70) + 10, 0, 0);
                }
                setGroupCardValue(obj.transform, cardGroup[item]);

                GameObject objS = groupCardS.Find(item.ToString()).gameObject;
                objS.SetActive(true);
                if (item > 1)
                {
                    // The second view uses 30 units per card beyond two plus 140. Example: after a
                    // five-card group at x = 0, the next group goes to -230.
                    objS.transform.localPosition = new Vector3(groupCardS.Find((item - 1).ToString()).localPosition.x - ((cardGroup[item - 1].Count - 2) * 30 + 140), 0, 0);
                }
                setGroupCardValue(objS.transform, cardGroup[item]);
            }
        }
    }

    //显示被隐藏的原始卡牌或组合卡组
    private void ShowCards(Transform cardType)
    {
        // Only switches on slots that are currently off. For groups, position and sprites are set
        // only on slots that were inactive; visible groups are left as they are.
        if (cardType.name == "CardNormal")
        {
            for (int i = 1; i <= originalCard.Count; i++)
            {
                if (!cardNormal.Find(i.ToString()).gameObject.activeSelf)
                {
                    cardNormal.Find(i.ToString()).gameObject.SetActive(true);
                    cardNormalS.Find(i.ToString()).gameObject.SetActive(true);
                }
            }
        }
        else
        {
            if (cardGroup.Count == 0)
            {
                return;
            }
            foreach (var item in cardGroup.Keys)
            {
                GameObject obj = groupCard.Find(item.ToString()).gameObject;
                if (!obj.activeSelf)
                {
                    obj.SetActive(true);
                    if (item > 1)
                    {
                        obj.transform.localPosition = new Vector3(groupCard.Find((item - 1).ToString()).localPosition.x - (cardGroup[item - 1].Count * 21 + 70) + 10, 0, 0);
                    }
                    setGroupCardValue(obj.transform, cardGroup[item]);
                }

                GameObject objS = groupCardS.Find(item.ToString()).gameObject;
                if (!objS.activeSelf)
                {
                    objS.SetActive(true);
                    if (item > 1)
                    {
                        // Spacing on this path is 27 units per card plus 113, for example 248
                        // units after a five-card group.
                        objS.transform.localPosition = new Vector3(groupCardS.Find((item - 1).ToString()).localPosition.x - (cardGroup[item - 1].Count * 27 + 113), 0, 0);
                    }
                    setGroupCardValue(objS.transform, cardGroup[item]);
                }
            }
        }
    }

    public void clickCardNormal(GameObject obj)
    {
        Debug.Log("点击原始卡组  要把组合卡组归零");
        // Toggles a hand slot between raised with highlight and lowered, based on whether its
        // position (name minus 1) is already in cardIndex. cardIndex itself is not changed here.
        if (!cardIndex.Contains(int.Parse(obj.name) - 1))
        {
            Debug.Log("原始卡组抬起++++++++");
            obj.transform.Find("back").gameObject.SetActive(true);
            obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, 34, 0);
        }
        else
        {
            Debug.Log("原始卡组放下++++++++++++");
            obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, 0, 0);
            obj.transform.Find("back").gameObject.SetActive(false);
        }
    }

    /*
       16 17 18 19 20 21 22 23 24 25 26 27 28 29
（4）   黑桃 2 3  4  5  6  7  8  9  10 J  Q  K  A  
           
       32 33 34 35 36 37 38 39 40 41 42 43 44 45
红桃   2  3  4  5  6  7  8  9  10 J  Q  K  A
       
       1  2  3  4  5  6  7  8  9  10 J  Q  K
梅花   2  3  4  5  6  7  8  9  10 J  Q  K  A
       49 50 51 52 53 54 55 56 57 58 59 60 61
方片   2  3  4  5  6  7  8  9  10 J  Q  K  A
 */
    public int getCardNum(int n)
    {
        // Maps the four server ranges to suit*100 + rank: 1..13 to suit 1, 17..29 to suit 3,
        // 33..45 to suit 2 and 49..61 to suit 4. Example: 40 gives 40 - 32 = 8, which is 208.
        int num = 0;
        if (n >= 1 && n <= 13)
        {
            num = n;

            return num + 100;
        }
        else if (n >= 17 && n <= 29)
        {
            num = n - 16;

            return num + 300;
        }
        else if (n >= 33 && n <= 45)
        {
            num = n - 32;
            return num + 200;
        }
        else if (n >= 49 && n <= 61)
        {
            num = n - 48;

            return num + 400;
        }

        Debug.LogError("服务器发送下来的数字为++++++++++++++++++++ " + n);
        return -1;
    }

    //判断选中的牌能否大于上家的牌 typeLast为上家出的牌型 sixCards为必须包含的牌
    public void whichCardIsGreat(Big2CardType typeLast, List<int> lastCards, int sixCards = 0)
    {
        int compareNum = 0;

        // The result is left in isOutOfLastCard, which starts false on every call and is set only
        // when the selection beats the previous play.
        acceptCard.Clear();
        isOutOfLastCard = false;
        // A loose selection takes priority over a selected group. When the group is used,
        // originalList is the group's own list, so the sorting below reorders the stored group.
        List<int> originalList = new List<int>();
        //取得选中的牌
        if (cardIndex.Count > 0)
        {
            for (int a = 0; a < cardIndex.Count; a++)
            {
                originalList.Add(originalCard[cardIndex[a]]);
            }
        }
        else if (groupIndex != 0)
        {
            originalList = cardGroup[groupIndex];
        }
        // With nothing selected there is nothing to compare, and isOutOfLastCard stays false.
        if (originalList.Count == 0)
        {
            return;
        }

        // When sixCards is given, the selection must contain it. If it is found, isOutOfLastCard
        // is set early; if it is missing, the method returns with the flag false.
        if (sixCards > 0)
        {
            for (int i = 0; i < originalList.Count; i++)
            {
                if (sixCards == originalList[i])
                {
                    isOutOfLastCard = true;
                    break;
                }
                else if (i == originalList.Count - 1)
                {
                    Debug.Log("当前必须包含" + sixCards);
                    return;
                }
            }
        }

        // An empty lastCards leaves compareNum at 0.
        if (lastCards.Count > 0)
        {
            //得到上家的牌
            for (int i = 0; i < lastCards.Count; i++)
            {
                acceptCard.Add(getCardNum(lastCards[i]));
            }

            acceptCard = SortType(acceptCard, typeLast);
            Debug.Log("当前上家出的牌最大1的数为" + acceptCard[acceptCard.Count - 1]);

            // compareNum becomes the deciding card of the previous play, with ranks 1 and 2
            // lifted. Example: a previous pair 106 and 306 gives 306.
            GetFiveCardsLastNum(typeLast, lastCards, ref compareNum);
            Debug.Log("当前上家出的牌最大2的数为" + compareNum);
        }

        //当手牌为零的时候
        if (handCType == Big2CardType.zero)
        {
            if (sixCards > 0)
            {
                sixCards = 0;
                handCType = Big2CardType.single;
            }
            return;
        }

        //如果是5连 同花 同花顺 
        if (lastCards.Count == 5)
        {
            // SortType orders the selection, then FiveThanL moves higher ranks forward. For a full
            // house or four-plus-one, card [2] is compared; when the five cards are grouped by
            // rank, that card carries the rank of the matching set.
            originalList = SortType(originalList, handCType);
            originalList.Sort(FiveThanL);
            if (handCType == typeLast)
            {
                switch (typeLast)
                {
                    //葫芦 和四张 三张大的大
                    case Big2CardType.fullHouse:
                    case Big2CardType.fourKind:
                        // Example: a previous full house of 9s gives compareNum 109. My set of
                        // rank 2 counts as 15, and since 9 < 15 the selection wins.
                        if (compareNum % 100 < (originalList[2] % 100 == 2 ? 15 : (originalList[2] % 100 == 1 ? 14 : originalList[2] % 100)))
                        {
                            isOutOfLastCard = true;
                        }
                        break;
                    case Big2CardType.straight:
                    case Big2CardType.flush:
                    case Big2CardType.SFlush:
                        Debug.Log("当前我的最大值为：" + originalList[0]);

                        // Straights and flushes compare their top card. A higher rank wins; on an
                        // equal rank, the higher suit number wins.
                        if (compareNum % 100 < originalList[0] % 100)
                        {
                            isOutOfLastCard = true;
                        }
                        else if (compareNum % 100 == originalList[0] % 100 && compareNum / 100 < originalList[0] / 100)
                        {
                            isOutOfLastCard = true;
                        }
                        break;
                }
            }
            else if (handCType > typeLast)
            {
                isOutOfLastCard = true;
            }
        }
        else if (handCType == typeLast)
        {
            if (compareNum % 100 < (originalList[0] % 100 == 2 ? 15 : (originalList[0] % 100 == 1 ? 14 : originalList[0] % 100)))
            {
                isOutOfLastCard = true;
            }
            else if (compareNum % 100 == (originalList[0] % 100 == 2 ? 15 : (originalList[0] % 100 == 1 ? 14 : originalList[0] % 100)) && compareNum / 100 < originalList[0] / 100)
            {
                isOutOfLastCard = true;
            }
        }
        else if (typeLast == Big2CardType.zero && handCType != Big2CardType.zero)
        {
            isOutOfLastCard = true;
        }
    }

    //找到组合牌中的五张牌型
    public List<int> GetBigCards()
    {
        // Collects codes for each five-card group: 4 for a straight flush, 0 for a straight, 1 for
        // a flush, 2 for a full house, 3 for four-plus-one. A straight flush also adds 0 and 1,
        // giving [4, 0, 1]. Straight sorts each group in place.
        int type = -1;
        List<int> tempType = new List<int>();
        if (cardGroup.Count > 0)
        {
            for (int i = 1; i <= cardGroup.Count; i++)
            {
                if (cardGroup[i].Count == 5)
                {
                    if (Straight(cardGroup[i]) && IsFlush(cardGroup[i]))
                    {
                        type = 4;
                        tempType.Add(type);
                    }

                    if (Straight(cardGroup[i]))
                    {
                        type = 0;
                        tempType.Add(type);
                    }

                    if (IsFlush(cardGroup[i]))
                    {
                        type = 1;
                        tempType.Add(type);
                    }

                    if (FullHouse(cardGroup[i]))
                    {
                        type = 2;
                        tempType.Add(type);
                    }

                    if (FourOfKind(cardGroup[i]))
                    {
                        type = 3;
                        tempType.Add(type);
                    }
                }
            }
        }

        return tempType;
    }

    //移除已经出过的牌
    public void IncreaseCard(int[] card)
    {
        //同时判断当前组合中是否有相同的牌有 有则同时隐藏
        var cards = false;
        // card holds server numbers of cards just played. They are converted first so they can be
        // matched against groups and originalCard.
        List<int> acceptCard = new List<int>();
        for (int i = 0; i < card.Length; i++)
        {
            acceptCard.Add(getCardNum(card[i]));
        }
        // A group holding a played card is dissolved with UnGroupCard. This returns its cards to
        // originalCard, so the removal below can find them there.
        if (cardGroup.Count > 0)
        {
            for (int i = 0; i < cardGroup.Count; i++)
            {
                for (int j = 0; j < cardGroup[i + 1].Count; j++)
                {
                    for (int k = 0; k < card.Length; k++)
                    {
                        //若组合牌中有  点击组合牌组隐藏
                        if (acceptCard[k] == cardGroup[i + 1][j])
                        {
                            groupIndex = i + 1;
                            UnGroupCard();
                            cards = true;
                            break;
                        }
                    }
                    if (cards)
                    {
                        break;
                    }
                }
            }
        }

        // ResetCard lowers every slot before RemoveAllAddOriginalCards drops the played cards and
        // redraws the hand.
        ResetCard();
        RemoveAllAddOriginalCards(acceptCard);
    }

    //取得当前选中的牌
    public List<int> GetSelectCards()
    {
        // Returns the selected loose cards if there are any, otherwise a copy of the selected
        // group, and null when nothing is selected.
        List<int> cards = new List<int>();
        if (cardIndex.Count != 0)
        {
            foreach (int i in cardIndex)
            {
                cards.Add(originalCard[i]);
            }
            return cards;
        }
        if (groupIndex == 0)
        {
            return null;
        }
        for (int i = 0; i < cardGroup[groupIndex].Count; i++)
        {
            cards.Add(cardGroup[groupIndex][i]);
        }
        if (cards.Count == 0)
        {
            return null;
        }
        return cards;
    }

    //提示能大于上家的牌 getMust为true时只判断有没有能大于上家的牌
    public void TipCards(Big2CardType typeLast, List<int> lastCards, Big2CardType compareType = Big2CardType.zero, bool getMust = false)
    {
        // With getMust true, the call only probes: MThanL is set when something beats the play,
        // and no cards are raised. Otherwise each call raises the next candidate. The first call
        // scans the hand into the caches; later calls with the same play and compareNum step index
        // forward, and once hand candidates run out the groups are tried from start onward.
        int compareNum = 0;
        acceptCard.Clear();
        if (lastCards.Count != 0)
        {
            for (int i = 0; i < lastCards.Count; i++)
            {
                acceptCard.Add(getCardNum(lastCards[i]));
            }
            acceptCard = SortType(acceptCard, typeLast);
            Debug.Log("当前上家出的牌最大的数为.." + acceptCard[acceptCard.Count - 1]);
            if (acceptCard.Count == 5)
            {
                Debug.Log("修改后上家的牌为：" + acceptCard[0] + acceptCard[1] + acceptCard[2] + acceptCard[3] + acceptCard[4]);
            }
            GetFiveCardsLastNum(typeLast, lastCards, ref compareNum);
            Debug.Log("当前上家最大的数为.." + compareNum);
        }
        // In probe mode, any cards that are already raised are left as they are.
        if (!getMust)
        {
            ResetCard();
        }
        // The caches are rebuilt when the hand has not been screened yet or the play to beat has
        // changed. Otherwise the stored candidates and cursors are reused.
        if (!screenCard || pType != typeLast || lastNum != compareNum)
        {
            Debug.Log("进入状态重置");
            resetData();
            pType = typeLast;
        }
        lastNum = compareNum;
        Debug.Log("当前牌组类型为  " + typeLast + "   当前getMt为" + getMust);
        // When leading there is nothing to beat, so any card may be played.
        if (typeLast == Big2CardType.zero)
        {
            MThanL = true;
            return;
        }
        switch (typeLast)
        {
            case Big2CardType.single:
                SingleCardsContrast(compareNum);
                Single(getMust);
                break;
            case Big2CardType.pair:
                PairCardsContrast(compareNum);
                PairCard(compareNum, getMust);
                break;
            case Big2CardType.triple:
                TripleCardsContrast(compareNum);
                TripleCard(compareNum, getMust);
                break;
            case Big2CardType.fullHouse:
                // If compareType is weaker than the type being hinted, compareNum is cleared to 0
                // so that any combination of this type qualifies. The same rule is applied to the
                // other five-card types below.
                if (compareType < Big2CardType.fullHouse)
                {
                    compareNum = 0;
                }
                ChooseFullHouse(compareNum);
                FullHouse(compareNum, getMust, compareType);
                break;
            case Big2CardType.fourKind:
                if (compareType < Big2CardType.fourKind)
                {
                    compareNum = 0;
                }
                ChooseFourKind(compareNum);
                FourKindCard(compareNum, getMust, compareType);
                break;
            case Big2CardType.straight:
                PointStraight(compareNum);
                ChooseStraight(compareNum, getMust, compareType);
                break;
            case Big2CardType.flush:
                if (compareType < Big2CardType.flush)
                {
                    compareNum = 0;
                }
                ChooseFlush(compareNum);
                ChooseFlushCard(compareNum, getMust, compareType);
                break;
            case Big2CardType.SFlush:
                if (compareType < Big2CardType.SFlush)
                {
                    compareNum = 0;
                }
                ChooseSFlush(compareNum);
                SFlush(compareNum, getMust, compareType);
                break;
        }
        // Marks the caches as valid, so the next call with the same play moves on to the next
        // candidate instead of rescanning.
        screenCard = true;
    }

    //单牌大小的判断
    private void SingleCardsContrast(int num)
    {
        // Each call moves index one step past the last hint. Running off the end sets it to -1, so
        // the following call starts again from the smallest card that beats num.
        if (index != -1)
        {
            index++;
            if (index >= originalCopy.Count)
            {
                index = -1;
                return;
            }
        }

        // originalCopy is in ascending order, so the first match is the smallest beating card:
        // either the same rank with a higher suit, or a higher rank. Example: num 307 with copy
        // [105, 207, 407, 109] gives 2 (407), then 3 (109), then -1.
        for (int i = (index == -1 ? 0 : index); i < originalCopy.Count; i++)
        {
            //取得相同规格的 比上家大的牌
            if (originalCopy[i] % 100 == num % 100 && originalCopy[i] / 100 > num / 100)
            {
                index = i;
                return;
            }
            else if (originalCopy[i] % 100 > num % 100)
            {
                index = i;
                return;
            }
        }
    }

    //对子大小的判断
    private void PairCardsContrast(int num)
    {
        // Advances to the next stored pair. Past the last one, index becomes -1 and PairCard falls
        // back to searching the groups.
        if (index > -1)
        {
            index++;
            if (index >= lastCardType.Count)
            {
                index = -1;
                return;
            }
        }
        Debug.Log("index" + index);
        // When the caches are valid, nothing is rescanned. A value of -2, left by an exhausted
        // group search, restarts at the first pair.
        if (screenCard)
        {
            Debug.Log("手牌没有发生变化 不需要从新筛选");
            if (index == -2)
            {
                index = 0;
            }
            return;
        }
        // Scans neighbouring cards i and checkNum, where checkNum is normally i + 1. A pair of the
        // same rank as num counts only if its higher-suit card beats num's suit. For a higher
        // rank, three or four equal cards are each paired with the first of them.
        int checkNum = 1;
        //直接拿到两张牌的Index返回给牌组
        for (int i = 0; i < originalCopy.Count - 1; i++)
        {
            if (checkNum >= originalCopy.Count)
            {
                checkNum = originalCopy.Count - 1;
            }
            //原始卡牌中相邻的一对卡牌
            if (originalCopy[i] % 100 == originalCopy[checkNum] % 100 && originalCopy[checkNum] % 100 == num % 100)
            {
                if (originalCopy[checkNum] / 100 > num / 100)
                {
                    List<int> t = new List<int>();
                    index++;
                    lastCardType.Add(index, t);
                    lastCardType[index].Add(i);
                    lastCardType[index].Add(checkNum);
                }
            }
            else
            {
                if (originalCopy[i] % 100 == originalCopy[checkNum] % 100 && originalCopy[checkNum] % 100 > num % 100)
                {
                    List<int> t = new List<int>();
                    index++;
                    lastCardType.Add(index, t);
                    lastCardType[index].Add(i);
                    lastCardType[index].Add(checkNum);

                    if (checkNum + 1 >= originalCopy.Count)
                    {
                        break;
                    }
                    if (originalCopy[i] % 100 == originalCopy[checkNum + 1] % 100)
                    {
                        // Keeps i on the same first card, so the next pass pairs it with the card
                        // after checkNum.
                        i -= 1;
                    }
                    else
                    {
                        // There are no more equal cards, so the scan continues with the old
                        // checkNum and its neighbour.
                        i = checkNum - 1;
                    }
                }
            }
            checkNum++;
        }
        // Example: num 309 with copy [109, 409, 112, 212, 312] gives the pairs {0,1}, {2,3} and
        // {2,4}, and index 0 points at the first of them.
        index = 0;
        Debug.Log(lastCardType.Count);
    }

    //三条大小的判断
    private void TripleCardsContrast(int num)
    {
        if (index > -1)
        {
            index++;
            if (index >= lastCardType.Count)
            {
                index = -1;
                return;
            }
        }
        Debug.Log("index" + index);
        if (screenCard)
        {
            Debug.Log("手牌没有发生变化 不需要从新筛选");
            if (index == -2)
            {
                index = 0;
            }
            return;
        }
        // ContrastCard fills lastCardType starting at key 0. index is then set back to 0 so the
        // first call raises the first triple.
        ContrastCard(0, 1, num);
        index = 0;
        Debug.Log(lastCardType.Count);
    }

    //检测手牌中比上家大的三条
    private void ContrastCard(int a, int i, int num)
    {
        //结束递归条件
        if (i >= originalCopy.Count)
        {
            // At the end of the hand, the run counter is reset and index is set to -1. This makes
            // the next dictionary filled after this call start at key 0.
            start2 = 1;
            index = -1;
            return;
        }

        // Extends the run started at a while ranks stay equal and beat num's rank. From the third
        // equal card onward, each card i forms a triple with a and a + 1. Example: four 8s at
        // positions 4..7 give {4,5,6} and {4,5,7}.
        if (originalCopy[a] % 100 == originalCopy[i] % 100 && originalCopy[i] % 100 > num % 100)
        {
            start2++;
            if (start2 >= 3)
            {
                List<int> t = new List<int>();
                index++;
                lastCardType.Add(index, t);
                lastCardType[index].Add(a);
                lastCardType[index].Add(a + 1);
                lastCardType[index].Add(i);
            }
        }
        else
        {
            // A different rank, or a rank that is not high enough, starts a new run at i.
            start2 = 1;
            a = i;
        }
        ContrastCard(a, i + 1, num);
    }

    //检测手牌中比上家大的四张
    private void ChooseFourCard(int a, int b, int num)
    {
        if (b >= originalCopy.Count)
        {
            start2 = 1;
            index = -1;
            return;
        }
        // Works like ContrastCard, but a set needs four cards: the fourth and each later equal
        // card b give {a, a+1, a+2, b}.
        if (originalCopy[a] % 100 == originalCopy[b] % 100 && originalCopy[b] % 100 > num % 100)
        {
            start2++;
            if (start2 >= 4)
            {
                List<int> t = new List<int>();
                index++;
                lastCardType.Add(index, t);

                lastCardType[index].Add(a);
                lastCardType[index].Add(a + 1);
                lastCardType[index].Add(a + 2);
                lastCardType[index].Add(b);
            }
        }
        else
        {
            start2 = 1;
            a = b;
        }
        ChooseFourCard(a, b + 1, num);
    }

    private void GetFiveCardsLastNum(Big2CardType typeLast, List<int> lastCards, ref int max)
    {
        // If nothing was played, max stays at 0.
        if (max == 0 && lastCards.Count == 0)
        {
            return;
        }
        // acceptCard is sorted in ascending order, so its last card is the top card of a single,
        // pair or triple.
        if (lastCards.Count < 5)
        {
            max = acceptCard[acceptCard.Count - 1];
        }
        else if (typeLast == Big2CardType.fullHouse || typeLast == Big2CardType.fourKind)
        {
            // Index Count - 3, which is 2 of 5, falls inside the three or four of a kind. Example:
            // ranks 4,4,9,9,9 pick a 9.
            max = acceptCard[acceptCard.Count - 3];
        }
        else
        {
            max = acceptCard[4];
        }

        // Lifts ranks 1 and 2 so max compares with originalCopy values, for example 302 becomes
        // 315. For five cards, SortType may already have turned rank 1 into 14.
        if (max % 100 == 1 || max % 100 == 2)
        {
            max += 13;
        }
    }

    //组牌
    private void addGroupCard(List<int> cardIndex)
    {
        //将组合卡组转为原始数字
        List<int> originalList = new List<int>();
        // cardIndex here is the list passed in; clickCardNormalMonitor passes the field itself,
        // which is cleared once the group is stored.
        for (int i = 0; i < cardIndex.Count; i++)
        {
            originalList.Add(originalCard[cardIndex[i]]);
        }
        // This bubble sort stores a five-card group with the highest rank first.
        if (originalList.Count == 5)
        {
            for (int i = 0; i < originalList.Count - 1; i++)
            {
                for (int j = 0; j < originalList.Count - 1 - i; j++)
                {
                    if (originalList[j] % 100 < originalList[j + 1] % 100)
                    {
                        int temp = originalList[j];
                        originalList[j] = originalList[j + 1];
                        originalList[j + 1] = temp;
                    }
                }
            }
            for (int i = 0; i < originalList.Count; i++)
            {
                Debug.Log("当前存入的组合卡组为" + originalList[i]);
            }
        }

        // The new group takes the first free key from 1 to 6.
        for (int i = 1; i <= 6; i++)
        {
            if (!cardGroup.ContainsKey(i))
            {
                cardGroup.Add(i, originalList);

                cardIndex.Clear();
                break;
            }
        }

        // Grouped cards leave originalCard, and the hand is redrawn. List.Remove drops the first
        // equal value.
        for (int i = 0; i < originalList.Count; i++)
        {
            originalCard.Remove(originalList[i]);
        }
        initData(originalCard);
    }

    //将牌中个位为i、十位为0的牌排到后面去
    private void adjustmentOfFrame(int i)
    {
        // Each matching card is shifted to the end, and the outer passes repeat this so cards of
        // rank i collect at the end. Example with i = 1: [101, 201, 305] becomes [305, 101, 201].
        for (int j = 0; j < originalCard.Count - 1; j++)
        {
            for (int j2 = 0; j2 < originalCard.Count - 1 - j; j2++)
            {
                if (originalCard[j2] % 100 == i && originalCard[j2] / 10 % 10 == 0)
                {
                    int temp = originalCard[j2];
                    for (int j3 = j2; j3 < originalCard.Count - 1; j3++)
                    {
                        originalCard[j3] = originalCard[j3 + 1];
                    }
                    originalCard[originalCard.Count - 1] = temp;
                }
            }
        }
    }

    //按花色给牌分类
    private void ChooseType()
    {
        // Splits hand positions into suit buckets 1 to 4 in fairType. Because the hand is sorted,
        // each bucket lists its positions in ascending rank.
        List<int> tempOne = new List<int>();
        List<int> tempTwo = new List<int>();
        List<int> tempThree = new List<int>();
        List<int> tempFor = new List<int>();
        fairType.Add(1, tempOne);
        fairType.Add(2, tempTwo);
        fairType.Add(3, tempThree);
        fairType.Add(4, tempFor);
        for (int i = 0; i < originalCard.Count; i++)
        {
            switch (originalCard[i] / 100)
            {
                case 1:
                    fairType[1].Add(i);
                    break;
                case 2:
                    fairType[2].Add(i);
                    break;
                case 3:
                    fairType[3].Add(i);
                    break;
                case 4:
                    fairType[4].Add(i);
                    break;
            }
        }

        // screenFive builds the five-card flushes, numbering them from index + 1, which is 0 after
        // a cache reset.
        screenFive(1, index + 1);
    }

    /// <summary>
    /// Sorts a in place and returns it. For five cards, rank 1 becomes 14; if a rank 3 is also
    /// present and the type is a straight or straight flush, one 14 goes back to 1 so A-2-3-4-5
    /// sorts with the ace low. A rank sort and then a suit sort within equal ranks follow. Example:
    /// [313, 101, 210, 111, 112] becomes [210, 111, 112, 313, 114].
    /// </summary>
    private System.Collections.Generic.List<int> SortType(System.Collections.Generic.List<int> a, Big2CardType type)
    {
        bool twoCard = false;
        //将A转换为14
        if (a.Count == 5)
        {
            for (int i = 0; i < 5; i++)
            {
                if (a[i] % 100 == 3)
                {
                    twoCard = true;
                }

                if (a[i] % 100 == 1)
                {
                    a[i] = a[i] + 13;
                }
            }
        }

        if (twoCard && (type == Big2CardType.straight || type == Big2CardType.SFlush))
        {
            for (int i = 0; i < 5; i++)
            {
                if (a[i] % 100 == 14)
                {
                    a[i] = a[i] - 13;
                    break;
                }
            }
        }
        //排序，将牌从小往大排
        for (int i = 0; i < a.Count - 1; i++)
        {
            for (int j = 0; j < a.Count - 1 - i; j++)
            {
                if (a[j] % 100 > a[j + 1] % 100)
                {
                    int temp = a[j];
                    a[j] = a[j + 1];
                    a[j + 1] = temp;
                }
            }
        }
        //当有相同的时候，按照花色从小到大排序
        for (int i = 0; i < a.Count - 1; i++)
        {
            for (int j = 0; j < a.Count - 1 - i; j++)
            {
                if (a[j] % 100 == a[j + 1] % 100 && a[j] / 100 > a[j + 1] / 100)
                {
                    int temp = a[j];
                    a[j] = a[j + 1];
                    a[j + 1] = temp;
                }
            }
        }
        return a;
    }

    //将收起来的卡组放进去
    public void putGroupCardIn()
    {
        // Drops both selections without moving any view.
        cardIndex.Clear();
        groupIndex = 0;
    }

    /// <summary>
    /// Always rescans, because resetData clears the caches first. Codes 4 to 8 select straight,
    /// flush, full house, four-plus-one and straight flush. With 0 as the value to beat, any such
    /// combination counts. Straight flushes are counted in lastCardType and the other types in
    /// fiveCardType.
    /// </summary>
    public bool JudgeType(int type)
    {
        resetData();
        switch (type)
        {
            case 4:
                PointStraight(0);
                break;
            case 5:
                ChooseFlush(0);
                break;
            case 6:
                ChooseFullHouse(0);
                break;
            case 7:
                ChooseFourKind(0);
                break;
            case 8:
                Debug.Log("进入同花顺判断");
                ChooseSFlush(0);
                Debug.Log("当前有多少个同花顺" + lastCardType.Count);
                if (lastCardType.Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
        }

        //当算出的牌型大于零时 就可以出牌了
        if (fiveCardType.Count > 0)
        {
            Debug.Log("Type为" + type);
            return true;
        }
        else
        {
            return false;
        }
    }

    //判断是不是三带二
    private bool FullHouse(List<int> list)
    {
        // Expects the five cards grouped by rank, as three then two ([0..2] and [3,4]) or two then
        // three. Example: ranks 4,4,9,9,9 pass through the second branch.
        if (list.Count != 5)
        {
            return false;
        }
        Debug.Log("当前是否是三代二 ：" + list[0] + list[1] + list[2] + list[3] + list[4]);
        if (list[2] % 100 == list[0] % 100)
        {
            if (list[2] % 100 == list[1] % 100)
            {
                if (list[3] % 100 == list[4] % 100)
                {
                    Debug.Log("是三代二");
                    return true;
                }
            }
        }
        else
        {
            if (list[2] % 100 == list[4] % 100)
            {
                if (list[2] % 100 == list[3] % 100)
                {
                    if (list[1] % 100 == list[0] % 100)
                    {
                        Debug.Log("是三代二");
                        return true;
                    }
                }
            }
        }
        return false;
    }

    private bool IsFlush(List<int> list)
    {
        // Only the suit (value / 100) is compared, so lifted ranks 14 and 15 make no difference.
        if (list.Count != 5)
        {
            return false;
        }
        //判断是不是同样的花色
        if (list[0] / 100 == list[1] / 100)
        {
            if (list[1] / 100 == list[2] / 100)
            {
                if (list[2] / 100 == list[3] / 100)
                {
                    if (list[3] / 100 == list[4] / 100)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    private bool FourOfKind(List<int> list)
    {
        if (list.Count != 5)
        {
            return false;
        }
        // Expects grouped order, with the four at [0..3] or at [1..4]. Example: ranks 5,5,5,5,9
        // match the first branch.
        if (list[0] % 100 == list[2] % 100)
        {
            if (list[0] % 100 == list[1] % 100 && list[2] % 100 == list[3] % 100)
            {
                Debug.Log("四带一");
                return true;
            }
        }
        else if (list[4] % 100 == list[2] % 100 && list[4] % 100 == list[3] % 100 && list[1] % 100 == list[2] % 100)
        {
            Debug.Log("四带一");
            return true;
        }
        return false;
    }

    private bool Straight(List<int> a)
    {
        if (a.Count != 5)
        {
            return false;
        }
        // Sorts a in place by rank using Free. Ranks 1,10,11,12,13 are rotated to 10..13 with the
        // ace as 14, and then five ranks one apart pass. fiveChange turns 14 back into 1 before
        // returning, which leaves the list as 10,11,12,13,1 in rank terms.
        a.Sort(Free);
        Debug.Log("排序后的数组为 ：" + a[0] + a[1] + a[2] + a[3] + a[4]);
        //如果是10JQKA的当前组合牌
        if (a[0] % 100 == 1 && a[4] % 100 == 13)
        {
            int temp = a[0] + 13;
            for (int i = 0; i < 4; i++)
            {
                a[i] = a[i + 1];
            }
            a[4] = temp;
        }
        Debug.Log("如果是10JQKA ：" + a[0] + a[1] + a[2] + a[3] + a[4]);
        if (Math.Abs(a[4] % 100 - a[3] % 100) == Math.Abs(a[3] % 100 - a[2] % 100))
        {
            if (Math.Abs(a[3] % 100 - a[2] % 100) == Math.Abs(a[2] % 100 - a[1] % 100))
            {
                if (Math.Abs(a[2] % 100 - a[1] % 100) == Math.Abs(a[1] % 100 - a[0] % 100))
                {
                    if (Math.Abs(a[1] % 100 - a[0] % 100) == 1)
                    {
                        fiveChange(a);
                        return true;
                    }
                }
            }
        }
        fiveChange(a);
        return false;
    }

    //把大于13的牌还原
    private void fiveChange(List<int> a)
    {
        // Expects at least five entries. Any rank above 13 is lowered by 13, for example 114
        // becomes 101 and 215 becomes 202.
        for (int i = 0; i < 5; i++)
        {
            if (a[i] % 100 > 13)
            {
                a[i] -= 13;
            }
        }
    }

    private bool JudgePair(List<int> a)
    {
        // Also sets handCType to pair when the two ranks match.
        if (a.Count == 2)
        {
            if (a[0] % 100 == a[1] % 100)
            {
                handCType = Big2CardType.pair;
                Debug.Log("是对子");
                return true;
            }
        }
        return false;
    }

    private bool JudgeTrail(List<int> a)
    {
        // Also sets handCType to triple when all three ranks match.
        if (a.Count == 3)
        {
            if (a[0] % 100 == a[1] % 100)
            {

                if (a[2] % 100 == a[1] % 100)
                {
                    handCType = Big2CardType.triple;
                    Debug.Log("是三条");
                    return true;
                }
            }
        }
        return false;
    }

    public void ClickCardGroup(GameObject obj)
    {
        // Group slot names are their cardGroup keys. A group other than the selected one is raised
        // and highlighted; tapping the selected group lowers it and hides the group button.
        // groupIndex is not changed here, which is why SelectGroup calls this before
        // cardSortBtnClick.
        int groupIndex_ = int.Parse(obj.name);
        Debug.Log("当前组合卡组为:" + groupIndex_ + "当前的groupIndex" + groupIndex);
        if (groupIndex == 0 || groupIndex != groupIndex_)
        {
            Debug.Log("组合卡组抬起");
            groupCard.Find(groupIndex_.ToString()).localPosition = new Vector3(groupCard.Find(groupIndex_.ToString()).localPosition.x, 34, 0);
            groupCardS.Find(groupIndex_.ToString()).localPosition = new Vector3(groupCardS.Find(groupIndex_.ToString()).localPosition.x, 34, 0);
            setChildVew(groupCard.Find(groupIndex_.ToString()).gameObject, true);
            setChildVew(groupCardS.Find(groupIndex_.ToString()).gameObject, true);
        }
        else if (groupIndex == groupIndex_)
        {
            Debug.Log("组合卡组放下");
            groupCard.Find(groupIndex_.ToString()).localPosition = new Vector3(groupCard.Find(groupIndex_.ToString()).localPosition.x, 0, 0);
            groupCardS.Find(groupIndex_.ToString()).localPosition = new Vector3(groupCardS.Find(groupIndex_.ToString()).localPosition.x, 0, 0);
            setChildVew(groupCard.Find(groupIndex_.ToString()).gameObject, false);
            setChildVew(groupCardS.Find(groupIndex_.ToString()).gameObject, false);
            groupBtn.gameObject.SetActive(false);
            groupBtnS.gameObject.SetActive(false);
        }
    }

    //选中组合卡组
    public void cardSortBtnClick(int num)
    {
        // Selecting a group drops any loose selection. Choosing the same key twice deselects it;
        // otherwise setCardGroup classifies the group and its key becomes groupIndex.
        type = GroupType.group;
        cardIndex.Clear();
        if (groupIndex == 0 || groupIndex != num)
        {
            setCardGroup(type, num.ToString());
            groupIndex = num;
        }
        else
        {
            groupIndex = 0;
        }
    }

    private void RemoveAllAddOriginalCards(List<int> a)
    {
        // Removes the first matching value for each played card.
        for (int i = 0; i < a.Count; i++)
        {
            originalCard.Remove(a[i]);
        }
        // originalCopy is rebuilt here directly, because getOriginalCopy, called from initData,
        // skips the rebuild while screenCard is set.
        originalCopy.Clear();
        for (int i = 0; i < originalCard.Count; i++)
        {
            originalCopy.Add(originalCard[i]);
        }
        for (int i = 0; i < originalCopy.Count; i++)
        {
            if (originalCopy[i] % 100 <= 2)
            {
                originalCopy[i] += 13;
            }
        }

        cardIndex.Clear();
        initData(originalCard);

    }

    //Sort函数， 比较函数一定要按顺序写清楚
    private static int Free(int a, int b)
    {
        // 1 - 递增
        // -1 - 递减
        if (a % 100 > b % 100)
        {
            // Sorts ascending by rank only. Suits are ignored, so cards of equal rank compare as
            // equal.
            return 1;
        }
        else if (a % 100 < b % 100)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Returns -1 when a has the higher rank and 0 otherwise; whichCardIsGreat uses it to move
    /// higher ranks forward.
    /// </summary>
    private static int FiveThanL(int a, int b)
    {
        if (a % 100 > b % 100)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Sorts descending by whole value. setCardGroup uses it on slot positions.
    /// </summary>
    private static int LessThanF(int a, int b)
    {
        if (a > b)
        {
            return -1;
        }
        else if (a < b)
        {
            return 1;
        }
        return 0;
    }

    //给卡牌设置图片
    private void setGroupCardValue(Transform group, List<int> value)
    {
        // Fills the five Image slots of a group view and hides those past the group size. Ranks 14
        // and 15 are lowered to 1 and 2 in the group list itself before the sprite lookup, which
        // uses the same offsets as initData.
        for (int i = 0; i < 5; i++)
        {
            if (i >= value.Count)
            {
                group.Find("Image" + (i + 1)).gameObject.SetActive(false);
            }
            else
            {
                group.Find("Image" + (i + 1)).gameObject.SetActive(true);
                if (value[i] % 100 == 14 || value[i] % 100 == 15)
                {
                    value[i] -= 13;
                }
                switch (value[i] / 100)
                {
                    case 1:
                        group.Find("Image" + (i + 1)).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetPukeImage(value[i] % 100);
                        break;
                    case 2:
                        group.Find("Image" + (i + 1)).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetPukeImage(value[i] % 100 + 32);
                        break;
                    case 3:
                        group.Find("Image" + (i + 1)).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetPukeImage(value[i] % 100 + 16);
                        break;
                    case 4:
                        group.Find("Image" + (i + 1)).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetPukeImage(value[i] % 100 + 48);
                        break;
                }
            }
        }
    }

    //返回所有是顺子的Index
    private void PointStraight(int num)
    {
        // On repeat calls this only steps index. The straight scan runs only while the caches are
        // invalid.
        if (index > -1)
        {
            index++;
        }
        if (screenCard)
        {
            Debug.Log("手牌没有发生变化 不需要从新筛选");
            return;
        }
        ScreenAllStraight();
    }

    //返回所有是同花的类型Index
    private void ChooseFlush(int num)
    {
        // On repeat calls this only steps index. The suit buckets and flushes are rebuilt only
        // while the caches are invalid.
        if (index > -1)
        {
            index++;
        }
        if (screenCard)
        {
            Debug.Log("手牌没有发生变化 不需要从新筛选");
            return;
        }
        ChooseType();
    }

    //返回所有是同花顺的类型Index
    private void ChooseSFlush(int num)
    {
        if (index > -1)
        {
            index++;
        }
        if (screenCard)
        {
            Debug.Log("手牌没有发生变化 不需要从新筛选");
            return;
        }

        // Straight flushes come from the straights: each stored straight whose five cards share a
        // suit is copied into lastCardType.
        ScreenAllStraight();

        List<int> t = new List<int>();

        for (int i = 0; i < fiveCardType.Count; i++)
        {
            for (int j = 0; j < fiveCardType[i].Count; j++)
            {
                t.Add(originalCopy[fiveCardType[i][j]]);
            }
            if (IsFlush(t))
            {
                // ScreenAllStraight leaves index at -1, so the first stored key is 0 and the keys
                // stay contiguous.
                if (index == -1)
                {
                    index++;
                }
                lastCardType.Add(index, fiveCardType[i]);
                index++;
            }
            t.Clear();
        }
        // Setting index to -1 lets SFlush search for the first straight flush that beats the play.
        index = -1;
    }

    //返回所有是葫芦的类型Index
    private void ChooseFullHouse(int num)
    {
        // Repeat calls step index through fiveCardType and set it to -1 after the last candidate.
        if (index > -1)
        {
            index++;
            if (index >= fiveCardType.Count)
            {
                index = -1;
                return;
            }
        }
        if (screenCard)
        {
            Debug.Log("手牌没有发生变化 不需要从新筛选");
            if (index == -2)
            {
                index = 0;
            }
            return;
        }
        ContrastCard(0, 1, num);      //计算处有哪几种三张
        ChooseCard2(0, 1);            //如果有三张  再获取剩余的对子

        // Each triple is joined with every pair whose first position differs from the triple's.
        // Both scanners begin triples and pairs at the first card of a run, so this skips pairs of
        // the triple's own rank. Example: triple {0,1,2} of 5s with pairs {0,1}, {0,2} and {4,5}
        // gives one full house, {0,1,2,4,5}.
        for (int i = 0; i < lastCardType.Count; i++)
        {
            //与另外的拼成葫芦
            for (int j = 0; j < fairType.Count; j++)
            {
                if (lastCardType[i][0] != fairType[j][0])
                {
                    List<int> t = new List<int>();
                    index++;
                    fiveCardType.Add(index, t);

                    fiveCardType[index].Add(lastCardType[i][0]);
                    fiveCardType[index].Add(lastCardType[i][1]);
                    fiveCardType[index].Add(lastCardType[i][2]);

                    fiveCardType[index].Add(fairType[j][0]);
                    fiveCardType[index].Add(fairType[j][1]);
                }
            }
        }
        index = 0;
    }

    //返回所有是四带一的类型Index
    private void ChooseFourKind(int num)
    {
        if (index > -1)
        {
            index++;
            if (index >= fiveCardType.Count)
            {
                index = -1;
                return;
            }
        }
        if (screenCard)
        {
            Debug.Log("手牌没有发生变化 不需要从新筛选");
            if (index == -2)
            {
                index = 0;
            }
            return;
        }
        ChooseFourCard(0, 1, num);

        // Each four-card set is joined with every card of another rank as the fifth card. Four 7s
        // in a 13-card hand yield nine candidates.
        for (int i = 0; i < lastCardType.Count; i++)
        {
            for (int j = 0; j < originalCopy.Count; j++)
            {
                if (originalCopy[lastCardType[i][0]] % 100 != originalCopy[j] % 100)
                {
                    List<int> t = new List<int>();
                    index++;
                    fiveCardType.Add(index, t);

                    fiveCardType[index].Add(lastCardType[i][0]);
                    fiveCardType[index].Add(lastCardType[i][1]);
                    fiveCardType[index].Add(lastCardType[i][2]);
                    fiveCardType[index].Add(lastCardType[i][3]);

                    fiveCardType[index].Add(j);
                }
            }
        }
        index = 0;
    }

    public void sortCardsBtn(List<int> acceptCard)
    {
        // acceptCard here holds slot positions, not card values. They become the loose selection,
        // which setCardGroup then classifies.
        cardIndex.Clear();
        type = GroupType.normal;
        for (int i = 0; i < acceptCard.Count; i++)
        {
            cardIndex.Add(acceptCard[i]);
        }
        setCardGroup(type);
    }

    //组牌或拆牌
    public void clickCardNormalMonitor()
    {
        // Grouping or splitting changes the hand, so the hint caches are marked stale.
        screenCard = false;
        groupBtn.gameObject.SetActive(false);
        groupBtnS.gameObject.SetActive(false);
        ResetCard();
        switch (type)
        {
            // For normal, the selected loose cards become a new group and its slot is switched on.
            // For group, the selected group goes back into the hand.
            case GroupType.normal:
                showGroupCardNormal(cardNormal.gameObject, cardIndex);
                ShowCards(groupCard);
                LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
                break;
            case GroupType.group:
                UnGroupCard();
                LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
                break;
        }
    }

    //找出所有的五连
    private void ScreenAllStraight()
    {
        // Ace-low and two-low runs are handled first, because ranks 1 and 2 sit at the end of
        // originalCopy as 14 and 15. PointCards then walks the ordinary runs from position 0, with
        // 0 seeded into copy.
        ChooseFiveFromA();
        ChooseFiveFromTwo();
        copy.Add(0);
        PointCards(0, 1);
        index = -1;
    }

    //找出A2345的五连
    private void ChooseFiveFromA()
    {
        copy.Clear();
        for (int i = 0; i < originalCopy.Count; i++)
        {
            // Looks for the rank start, reading 14 and 15 as 1 and 2, and restarts from the first
            // card after each hit. This takes the lowest-suit card of each rank from 1 to 5.
            // Reaching start 6 stores one A-2-3-4-5, plus variants for later cards of rank 5.
            if ((originalCopy[i] % 100 == 14 || originalCopy[i] % 100 == 15 ? originalCopy[i] % 100 - 13 : originalCopy[i] % 100) == start)
            {
                start++;
                copy.Add(i);
                if (start == 6)
                {
                    index++;
                    List<int> t = new List<int>();
                    fiveCardType.Add(index, t);

                    fiveCardType[index].Add(copy[0]);
                    fiveCardType[index].Add(copy[1]);
                    fiveCardType[index].Add(copy[2]);
                    fiveCardType[index].Add(copy[3]);
                    fiveCardType[index].Add(copy[4]);

                    AddPointStraight(ref index, ref i);
                    break;
                }
                i = -1;
            }
        }
        // start is set to 2 whether or not a run was found, ready for ChooseFiveFromTwo.
        start = 2;
    }

    //找出23456的五连
    private void ChooseFiveFromTwo()
    {
        // Runs the same search for ranks 2 to 6, which finishes at start 7. Afterwards start goes
        // back to 1 for the group cursor.
        copy.Clear();
        for (int i = 0; i < originalCopy.Count; i++)
        {
            if ((originalCopy[i] % 100 == 14 || originalCopy[i] % 100 == 15 ? originalCopy[i] % 100 - 13 : originalCopy[i] % 100) == start)
            {
                start++;
                copy.Add(i);
                if (start == 7)
                {
                    index++;
                    List<int> t = new List<int>();
                    fiveCardType.Add(index, t);

                    fiveCardType[index].Add(copy[0]);
                    fiveCardType[index].Add(copy[1]);
                    fiveCardType[index].Add(copy[2]);
                    fiveCardType[index].Add(copy[3]);
                    fiveCardType[index].Add(copy[4]);

                    AddPointStraight(ref index, ref i);
                    break;
                }
                i = -1;
            }
        }
        copy.Clear();
        start = 1;
    }

    //给组合卡加边框  亮边框&隐藏边框
    private void setChildVew(GameObject go, bool isShow)
    {
        // Toggles the "back" highlight on the first five children, which are the card images of a
        // group slot.
        for (int i = 0; i < 5; i++)
        {
            go.transform.GetChild(i).Find("back").gameObject.SetActive(isShow);
        }
    }

    //取出连续的五张牌
    private void PointCards(int a, int b)
    {
        // a is the first card of the current run, and start2 is the rank step the next card needs.
        // Rank 15 never joins a run, and since those cards sort last, reaching one ends the
        // recursion. Example: ranks 3,4,5,6,7,8 at positions 0..5 give {0..4}, then the run
        // restarts at 1 and gives {1..5}.
        if (b >= originalCopy.Count)
        {
            start2 = 1;
            index = -1;
            return;
        }
        //第一位遍历的数之后 后边连续几位数是可以连上的
        if (originalCopy[a] % 100 + start2 == originalCopy[b] % 100 && originalCopy[b] % 100 < 15)
        {
            start2++;
            copy.Add(b);
            //当已经连上五张牌的时候 存储并对原始牌组中剩下的手牌进行排查
            if (start2 >= 5)
            {
                List<int> t = new List<int>();
                index++;
                Debug.Log("当前五连的idenx为" + index);
                fiveCardType.Add(index, t);

                fiveCardType[index].Add(copy[0]);
                fiveCardType[index].Add(copy[1]);
                fiveCardType[index].Add(copy[2]);
                fiveCardType[index].Add(copy[3]);
                fiveCardType[index].Add(b);

                start2 = 1;
                AddPointStraight(ref index, ref b);

                // After a run is stored, the search restarts at the next rank after a's rank, so
                // overlapping runs are also found.
                for (int i = a + 1; i < originalCopy.Count; i++)
                {
                    if (originalCopy[i] % 100 != originalCopy[a] % 100)
                    {
                        a = i;
                        copy.Clear();
                        copy.Add(a);
                        PointCards(a, a + 1);
                        return;
                    }
                }
            }
            PointCards(a, b + 1);
        }
        else if (originalCopy[a] % 100 + start2 > originalCopy[b] % 100 && originalCopy[b] % 100 < 15)//不是连的  但是相等  继续判断下一张
        {
            // A card whose rank is already in the run is skipped, so copy keeps the first card of
            // each rank.
            PointCards(a, b + 1);
        }
        else if (originalCopy[b] % 100 < 15)
        {
            // A gap in ranks starts a new run at b.
            start2 = 1;
            a = b;
            copy.Clear();
            copy.Add(a);
            Debug.Log("此时既不相等也不相连");
            PointCards(a, b + 1);
        }
    }

    //取出第一张卡牌之后的每一张卡牌，依次判断每一张卡牌是否和上一张卡牌相同，得到所有的对子
    private void ChooseCard2(int start, int end)
    {
        if (end >= originalCopy.Count)
        {
            // Setting index to -1 at the end makes the next dictionary's keys start at 0.
            index = -1;
            return;
        }
        // start is the first card of the current rank, and every later equal card pairs with it.
        // Example: three 9s at positions 5..7 give {5,6} and {5,7}.
        if (originalCopy[start] % 100 == originalCopy[end] % 100)
        {
            List<int> t = new List<int>();
            index++;
            fairType.Add(index, t);
            fairType[index].Add(start);
            fairType[index].Add(end);
        }
        else
        {
            start = end;
        }
        ChooseCard2(start, end + 1);
    }

    private void setCardGroup(GroupType type, string groupName = null)
    {
        List<int> a = new List<int>();

        groupBtn.gameObject.SetActive(false);
        groupBtnS.gameObject.SetActive(false);
        if (type == GroupType.normal)
        {
            groupBtn.transform.Find("Image").GetComponent<Image>().sprite = img[0];
            groupBtn.transform.Find("Text").GetComponent<Text>().text = "GROUP";
            groupBtnS.transform.Find("Image").GetComponent<Image>().sprite = img[0];
            groupBtnS.transform.Find("Text").GetComponent<Text>().text = "GROUP";
            // Positions are sorted from high to low, so a lists the chosen cards starting from the
            // strongest slot.
            if (cardIndex.Count >= 2)
            {
                cardIndex.Sort(LessThanF);
            }
            for (int i = 0; i < cardIndex.Count; i++)
            {
                Debug.Log("当前点击起来的数为" + cardIndex[i] + "转换后为" + originalCard[cardIndex[i]]);
                a.Add(originalCard[cardIndex[i]]);
            }
        }
        else
        {
            groupBtn.transform.Find("Image").GetComponent<Image>().sprite = img[1];
            groupBtn.transform.Find("Text").GetComponent<Text>().text = "UNGROUP";
            groupBtnS.transform.Find("Image").GetComponent<Image>().sprite = img[1];
            groupBtnS.transform.Find("Text").GetComponent<Text>().text = "UNGROUP";

            // Only the last character of groupName is read, which fits the single-digit keys 1 to
            // 6.
            int groupNum = int.Parse(groupName.Substring(groupName.Length - 1, 1));
            for (int i = 0; i < cardGroup[groupNum].Count; i++)
            {
                a.Add(cardGroup[groupNum][i]);
            }
        }

        bool isFlush = false;
        bool isStraight = false;

        // The checks run in this order, and later matches overwrite handCType, so four-plus-one
        // and full house replace earlier straight or flush results. Straight also sorts a in place
        // before the later five-card checks read it.
        handCType = Big2CardType.zero;
        //取得当前点击卡牌的类型  然后再判断组牌按钮是否亮起

        if (a.Count >= 2)
        {
            //对子
            if (JudgePair(a))
            {
                groupBtn.gameObject.SetActive(true);
                groupBtnS.gameObject.SetActive(true);
                Debug.Log("是对子");
            }
            //三个
            if (JudgeTrail(a))
            {
                groupBtn.gameObject.SetActive(true);
                groupBtnS.gameObject.SetActive(true);
                Debug.Log("是三条");
            }
            //顺子
            if (Straight(a))
            {
                handCType = Big2CardType.straight;
                groupBtn.gameObject.SetActive(true);
                groupBtnS.gameObject.SetActive(true);
                isStraight = true;
                Debug.Log("是顺子");
            }

            //同花
            if (IsFlush(a))
            {
                handCType = Big2CardType.flush;
                groupBtn.gameObject.SetActive(true);
                groupBtnS.gameObject.SetActive(true);
                isFlush = true;
                Debug.Log("是同花");
            }
            //判断是不是同花顺
            if (isStraight && isFlush)
            {
                handCType = Big2CardType.SFlush;
                groupBtn.gameObject.SetActive(true);
                groupBtnS.gameObject.SetActive(true);
                Debug.Log("是同花顺");
            }
            //判断是不是四张
            if (FourOfKind(a))
            {
                handCType = Big2CardType.fourKind;
                groupBtn.gameObject.SetActive(true);
                groupBtnS.gameObject.SetActive(true);
                Debug.Log("是四带一");
            }
            //判断是不是葫芦
            if (FullHouse(a))
            {
                handCType = Big2CardType.fullHouse;
                groupBtn.gameObject.SetActive(true);
                groupBtnS.gameObject.SetActive(true);
                Debug.Log("是三代二");
            }
        }
        else if (a.Count == 1)
        {
            // A single card is a valid play, but it does not light the group button.
            handCType = Big2CardType.single;
        }
        else
        {
            Debug.Log("什么牌型都不是");
            handCType = Big2CardType.zero;
        }
    }

    //重置所有卡牌的位置（被选中抬起的拍重新归位）
    public void ResetCard()
    {
        // Lowers all six group slots and all 13 hand slots in both views and clears their
        // highlights. The selection lists are left unchanged.
        for (int i = 1; i <= 6; i++)
        {
            groupCard.Find(i.ToString()).localPosition = new Vector3(groupCard.Find(i.ToString()).localPosition.x, 0, 0);
            setChildVew(groupCard.Find(i.ToString()).gameObject, false);

            groupCardS.Find(i.ToString()).localPosition = new Vector3(groupCardS.Find(i.ToString()).localPosition.x, 0, 0);
            setChildVew(groupCardS.Find(i.ToString()).gameObject, false);
        }
        for (int i = 1; i <= 13; i++)
        {
            cardNormal.Find(i.ToString()).localPosition = new Vector3(cardNormal.Find(i.ToString()).localPosition.x, 0, 0);
            cardNormal.Find(i.ToString() + "/back").gameObject.SetActive(false);

            cardNormalS.Find(i.ToString()).localPosition = new Vector3(cardNormalS.Find(i.ToString()).localPosition.x, 0, 0);
            cardNormalS.Find(i.ToString() + "/back").gameObject.SetActive(false);
        }
    }

    //抬起原始手牌中的牌并选中
    private void RaiseCards(List<int> cards)
    {
        // cards are originalCopy positions. They are added to the selection and raised, and
        // setCardGroup then classifies them so handCType matches the hint.
        for (int i = 0; i < cards.Count; i++)
        {
            cardIndex.Add(cards[i]);
            cardNormal.GetChild(cards[i]).localPosition = new Vector3(cardNormal.GetChild(cards[i]).localPosition.x, 34, 0);
            cardNormalS.GetChild(cards[i]).localPosition = new Vector3(cardNormalS.GetChild(cards[i]).localPosition.x, 34, 0);
        }
        type = GroupType.normal;
        setCardGroup(type);
    }

    //选中组合卡组 并记录下次开始的位置
    private void SelectGroup(int num)
    {
        // ClickCardGroup runs first because it reads the old groupIndex to decide between raising
        // and lowering. start then moves past this group, so the next hint continues with the
        // following group, or gets -1 after the last.
        ClickCardGroup(groupCard.Find(num.ToString()).gameObject);
        cardSortBtnClick(num);
        start = num + 1;
        if (start > cardGroup.Count)
        {
            start = -1;
        }
    }

    //提示单牌
    private void Single(bool isMust)
    {
        // Acts only when SingleCardsContrast found a card. index serves as both the originalCopy
        // position and the hand slot.
        if (index != -1)
        {
            if (isMust)
            {
                MThanL = true;
                return;
            }
            cardIndex.Add(index);
            cardNormal.GetChild(index).localPosition = new Vector3(cardNormal.GetChild(index).localPosition.x, 34, 0);
            groupBtn.gameObject.SetActive(false);
            cardNormalS.GetChild(index).localPosition = new Vector3(cardNormalS.GetChild(index).localPosition.x, 34, 0);
            groupBtnS.gameObject.SetActive(false);
            handCType = Big2CardType.single;
        }
    }

    //提示对子
    private void PairCard(int num, bool isMust)
    {
        // Pairs from the hand come first. Once they are used up (index -1), the groups are
        // searched from start onward.
        if (lastCardType.Count > 0 && index != -1)
        {
            if (isMust)
            {
                MThanL = true;
                return;
            }
            cardNormal.GetChild(lastCardType[index][0]).localPosition = new Vector3(cardNormal.GetChild(lastCardType[index][0]).localPosition.x, 34, 0);
            cardNormal.GetChild(lastCardType[index][1]).localPosition = new Vector3(cardNormal.GetChild(lastCardType[index][1]).localPosition.x, 34, 0);
            cardNormalS.GetChild(lastCardType[index][0]).localPosition = new Vector3(cardNormalS.GetChild(lastCardType[index][0]).localPosition.x, 34, 0);
            cardNormalS.GetChild(lastCardType[index][1]).localPosition = new Vector3(cardNormalS.GetChild(lastCardType[index][1]).localPosition.x, 34, 0);
            cardIndex.Add(lastCardType[index][0]);
            cardIndex.Add(lastCardType[index][1]);
            type = GroupType.normal;
            Debug.Log("点击对子++++++++++++");
            setCardGroup(type);
        }
        else if (cardGroup.Count > 0 && start > -1)
        {
            for (int i = start; i <= cardGroup.Count; i++)
            {
                // A two-card group beats the play with the same rank and a higher suit, or with a
                // higher rank. (value + 13) % 100 lifts ranks 1 and 2; for example 202 gives 15.
                if (cardGroup[i].Count == 2 && cardGroup[i][0] % 100 == num % 100 && cardGroup[i][0] / 100 > num / 100)
                {
                    if (isMust)
                    {
                        MThanL = true;
                        return;
                    }
                    SelectGroup(i);
                    break;
                }
                if (cardGroup[i].Count == 2)
                {
                    int groupNum = cardGroup[i][0] % 100 == 1 || cardGroup[i][0] % 100 == 2 ? (cardGroup[i][0] + 13) % 100 : cardGroup[i][0] % 100;
                    if (groupNum > num % 100)
                    {
                        if (isMust)
                        {
                            MThanL = true;
                            return;
                        }
                        SelectGroup(i);
                        break;
                    }
                }
                // After the last group, the button is hidden and index is set to -2. The next call
                // then restarts the pair list at 0 and the group search at key 1.
                if (i >= cardGroup.Count)
                {
                    Debug.Log("进入pair隐藏组合按钮了");
                    groupBtn.gameObject.SetActive(false);
                    groupBtnS.gameObject.SetActive(false);
                    start = 1;
                    index = -2;
                    groupIndex = 0;
                }
            }
        }
        else
        {
            // With no hand pair and no group left to try, the same reset is applied as after the
            // last group.
            Debug.Log("进入pair隐藏组合按钮了");
            groupBtn.gameObject.SetActive(false);
            groupBtnS.gameObject.SetActive(false);
            start = 1;
            index = -2;
            groupIndex = 0;
        }
        Debug.Log("index++++++++++" + index + start);
    }

    //提示三条
    private void TripleCard(int num, bool isMust)
    {
        if (lastCardType.Count > 0 && index != -1)
        {
            if (isMust)
            {
                MThanL = true;
                return;
            }
            // Raises the three positions of the current triple and classifies them as the
            // selection.
            RaiseCards(lastCardType[index]);
        }
        else if (cardGroup.Count > 0 && start > -1)
        {
            for (int i = start; i <= cardGroup.Count; i++)
            {
                if (cardGroup[i].Count == 3)
                {
                    // Ranks 1 and 2 are lifted as in PairCard. Triples are compared by rank only.
                    if ((cardGroup[i][0] % 100 == 1 || cardGroup[i][0] % 100 == 2 ? (cardGroup[i][0] + 13) % 100 : cardGroup[i][0] % 100) > num % 100)
                    {
                        if (isMust)
                        {
                            MThanL = true;
                            return;
                        }
                        SelectGroup(i);
                        break;
                    }
                }
                if (i >= cardGroup.Count)
                {
                    groupBtn.gameObject.SetActive(false);
                    groupBtnS.gameObject.SetActive(false);
                    start = 1;
                    index = -2;
                    groupIndex = 0;
                }
            }
        }
        else
        {
            groupBtn.gameObject.SetActive(false);
            groupBtnS.gameObject.SetActive(false);
            start = 1;
            index = -2;
            groupIndex = 0;
        }
        Debug.Log("index++++++++++" + index + start);
    }

    //提示葫芦
    private void FullHouse(int num, bool isMust, Big2CardType typeLast)
    {
        if (fiveCardType.Count > 0 && index != -1)
        {
            if (isMust)
            {
                MThanL = true;
                return;
            }
            RaiseCards(fiveCardType[index]);
        }
        else if (cardGroup.Count > 0 && start > -1)
        {
            for (int i = start; i <= cardGroup.Count; i++)
            {
                // In probe mode, a full-house group settles the answer by type alone: a stronger
                // previous type means no and a weaker one means yes. Equal types fall through to
                // the rank test below.
                if (isMust && FullHouse(cardGroup[i]))
                {
                    if (typeLast > Big2CardType.fullHouse)
                    {
                        Debug.Log("上家的牌型 大于 三代二");
                        return;
                    }
                    if (typeLast < Big2CardType.fullHouse)
                    {
                        MThanL = true;
                        Debug.Log("上家的牌型 小于 三代二");
                        return;
                    }
                }
                if (FullHouse(cardGroup[i]))
                {
                    // Because FullHouse passed, the list is in three-two or two-three order, so
                    // [2] belongs to the three.
                    if ((cardGroup[i][2] % 100 == 1 || cardGroup[i][2] % 100 == 2 ? (cardGroup[i][2] + 13) % 100 : cardGroup[i][2] % 100) > num % 100)
                    {
                        if (isMust)
                        {
                            MThanL = true;
                            Debug.Log("组合卡组 三代二 能大于上家");
                            return;
                        }
                        SelectGroup(i);
                        break;
                    }
                }
                if (i >= cardGroup.Count)
                {
                    groupBtn.gameObject.SetActive(false);
                    groupBtnS.gameObject.SetActive(false);
                    // isClickBth records that no five-card hint remains.
                    isClickBth = true;
                    start = 1;
                    index = -2;
                }
            }
        }
        else
        {
            groupBtn.gameObject.SetActive(false);
            groupBtnS.gameObject.SetActive(false);
            isClickBth = true;
            start = 1;
            index = -2;
            groupIndex = 0;
        }
        Debug.Log("index++++++++++" + index + start);
    }

    //提示四带一
    private void FourKindCard(int num, bool isMust, Big2CardType typeLast)
    {
        if (fiveCardType.Count > 0 && index != -1)
        {
            if (isMust)
            {
                MThanL = true;
                return;
            }
            RaiseCards(fiveCardType[index]);
        }
        else if (cardGroup.Count > 0 && start > -1)
        {
            for (int i = start; i <= cardGroup.Count; i++)
            {
                // Applies the same type-only shortcut as for full houses.
                if (isMust && FourOfKind(cardGroup[i]))
                {
                    if (typeLast > Big2CardType.fourKind)
                    {
                        Debug.Log("我有四带一  上家的牌型大于四带一");
                        return;
                    }
                    if (typeLast < Big2CardType.fourKind)
                    {
                        MThanL = true;
                        Debug.Log("我有四带一  上家的牌型小于四带一");
                        return;
                    }
                }
                if (FourOfKind(cardGroup[i]))
                {
                    // Because FourOfKind passed, the four sit at [0..3] or [1..4], so [2] is
                    // always one of them.
                    if ((cardGroup[i][2] % 100 == 1 || cardGroup[i][2] % 100 == 2 ? (cardGroup[i][2] + 13) % 100 : cardGroup[i][2] % 100) > num % 100)
                    {
                        if (isMust)
                        {
                            MThanL = true;
                            return;
                        }
                        SelectGroup(i);
                        break;
                    }
                }
                if (i >= cardGroup.Count)
                {
                    groupBtn.gameObject.SetActive(false);
                    groupBtnS.gameObject.SetActive(false);
                    isClickBth = true;
                    start = 1;
                    index = -2;
                    groupIndex = 0;
                }
            }
        }
        else
        {
            groupBtn.gameObject.SetActive(false);
            groupBtnS.gameObject.SetActive(false);
            isClickBth = true;
            start = 1;
            index = -2;
            groupIndex = 0;
        }
        Debug.Log("index++++++++++" + index + start);
    }

    //提示五连
    private void ChooseStraight(int a, bool isMu, Big2CardType num)
    {
        Debug.Log("当前原始手牌是否有能大于上家的五连" + fiveCardType.Count);
        // On the first call (index -1), this picks the first stored straight whose top card beats
        // a. Each card is lowered to rank 1..13, and SortType orders them ace-high unless a 3 is
        // present. So ranks 10, J, Q, K, A give a top of 14, while ranks A, 2, 3, 4, 5 give a top
        // of 5.
        if (index == -1)
        {
            for (int i = 0; i < fiveCardType.Count; i++)
            {
                List<int> t = new List<int>();
                for (int j = 0; j < 5; j++)
                {
                    t.Add(originalCopy[fiveCardType[i][j]] % 100 > 13 ? originalCopy[fiveCardType[i][j]] - 13 : originalCopy[fiveCardType[i][j]]);
                }
                int maxNum = SortType(t, Big2CardType.SFlush)[4];
                if (maxNum % 100 > a % 100)
                {
                    index = i;
                    break;
                }
                // On an equal top rank, the whole value decides, so the higher suit wins.
                if (maxNum % 100 == a % 100 && maxNum > a)
                {
                    index = i;
                    break;
                }
            }
        }

        // An index past the end means the hand straights are used up, so the groups are tried.
        if (fiveCardType.Count > 0 && index > -1 && index < fiveCardType.Count)
        {
            if (isMu)
            {
                Debug.Log("手牌五连能大于上家");
                MThanL = true;
                return;
            }
            RaiseCards(fiveCardType[index]);
        }
        else if (cardGroup.Count > 0 && start > -1)
        {
            //首先判断组合牌能否大于手牌  大于：考虑这个牌型的大小  不大于：直接过
            for (int i = start; i <= cardGroup.Count; i++)
            {
                if (Straight(cardGroup[i]))
                {
                    Debug.Log("如果我有五连  那么数组中第一个数为" + cardGroup[i][0] + "最后一个数为" + cardGroup[i][4]);
                }
                if (isMu && Straight(cardGroup[i]))
                {
                    if (num > Big2CardType.straight)
                    {
                        Debug.Log("我有五连   上家的牌型大于五连");
                        return;
                    }
                    if (num < Big2CardType.straight)
                    {
                        MThanL = true;
                        Debug.Log("我有五连   上家的牌型也不会小于五连");
                        return;
                    }
                    Debug.Log("组合牌组  上家的牌型等于五连");
                }
                if (Straight(cardGroup[i]))
                {
                    // Straight left the group sorted with its top card at [4]. An ace-high run
                    // ends in rank 1, which counts as 14 here; for example 101 gives 14.
                    if ((cardGroup[i][4] % 100 == 1 ? (cardGroup[i][4] + 13) % 100 : cardGroup[i][4] % 100) > a % 100)
                    {
                        if (isMu)
                        {
                            Debug.Log("组合牌组五连能大于上家  数字大于上家");
                            MThanL = true;
                            return;
                        }
                        SelectGroup(i);
                        break;
                    }
                }
                if (Straight(cardGroup[i]) && cardGroup[i][4] % 100 == a % 100 && cardGroup[i][4] > a)
                {
                    if (isMu)
                    {
                        Debug.Log("组合牌组五连能大于上家  花色大于上家");
                        MThanL = true;
                        return;
                    }
                    SelectGroup(i);
                    break;
                }

                // After the last group, index is set to -1 so the next call searches the hand
                // straights again.
                if (i >= cardGroup.Count)
                {
                    groupBtn.gameObject.SetActive(false);
                    groupBtnS.gameObject.SetActive(false);
                    isClickBth = true;
                    start = 1;
                    index = -1;
                    groupIndex = 0;
                }
            }
        }
        else
        {
            groupBtnS.gameObject.SetActive(false);
            groupBtn.gameObject.SetActive(false);
            isClickBth = true;
            start = 1;
            index = -1;
            groupIndex = 0;
        }
    }

    //提示同花
    private void ChooseFlushCard(int num, bool isMust, Big2CardType typeLast)
    {
        Debug.Log("在同花顺中判断同花的 index为:" + index + " 当前的typelast" + typeLast);
        // On the first call, this picks the first flush whose fifth position, the highest card of
        // that suit selection, beats num by rank, or by suit on an equal rank.
        if (index == -1)
        {
            for (int i = 0; i < fiveCardType.Count; i++)
            {
                if (originalCopy[fiveCardType[i][4]] % 100 > num % 100)
                {
                    index = i;
                    break;
                }
                if (originalCopy[fiveCardType[i][4]] % 100 == num % 100 && originalCopy[fiveCardType[i][4]] / 100 > num / 100)
                {
                    index = i;
                    break;
                }
            }
        }
        if (fiveCardType.Count > 0 && index > -1 && index < fiveCardType.Count)
        {
            if (isMust)
            {
                Debug.Log("手牌同花能大于上家");
                MThanL = true;
                return;
            }
            RaiseCards(fiveCardType[index]);
        }
        else if (cardGroup.Count > 0 && start > -1)
        {
            for (int i = start; i <= cardGroup.Count; i++)
            {
                if (isMust && IsFlush(cardGroup[i]))
                {
                    if (typeLast > Big2CardType.flush)
                    {
                        Debug.Log("我有同花   上家的牌型大于同花");
                        return;
                    }
                    if (typeLast < Big2CardType.flush)
                    {
                        MThanL = true;
                        Debug.Log("我有同花   上家的牌型小于同花");
                        return;
                    }
                    Debug.Log("组合牌组  上家的牌型等于同花");
                }

                if (IsFlush(cardGroup[i]))
                {
                    // A top card of rank 1 counts as 14 when a flush group is compared against
                    // num.
                    if ((cardGroup[i][4] % 100 == 1 ? (cardGroup[i][4] + 13) % 100 : cardGroup[i][4] % 100) > num % 100)
                    {
                        if (isMust)
                        {
                            Debug.Log("组合卡组 同花 中  数字大于上家");
                            MThanL = true;
                            return;
                        }
                        SelectGroup(i);
                        break;
                    }
                }
                if (IsFlush(cardGroup[i]) && cardGroup[i][4] % 100 == num % 100 && cardGroup[i][4] > num)
                {
                    if (isMust)
                    {
                        Debug.Log("组合卡组 同花 中  花色大于上家");
                        MThanL = true;
                        return;
                    }
                    SelectGroup(i);
                    break;
                }
                if (i >= cardGroup.Count)
                {
                    groupBtn.gameObject.SetActive(false);
                    groupBtnS.gameObject.SetActive(false);
                    isClickBth = true;
                    start = 1;
                    index = -1;
                    groupIndex = 0;
                }
            }
        }
        else
        {
            groupBtn.gameObject.SetActive(false);
            groupBtnS.gameObject.SetActive(false);
            isClickBth = true;
            start = 1;
            index = -1;
            groupIndex = 0;
        }
    }

    //提示同花顺
    private void SFlush(int num, bool isMust, Big2CardType typeLast)
    {
        // Runs the same first-call search as ChooseStraight, but over the straight flushes in
        // lastCardType.
        if (index == -1)
        {
            for (int i = 0; i < lastCardType.Count; i++)
            {
                List<int> t = new List<int>();
                for (int j = 0; j < 5; j++)
                {
                    t.Add(originalCopy[lastCardType[i][j]] % 100 > 13 ? originalCopy[lastCardType[i][j]] - 13 : originalCopy[lastCardType[i][j]]);
                }
                int maxNum = SortType(t, Big2CardType.SFlush)[4];
                if (maxNum % 100 > num % 100)
                {
                    index = i;
                    break;
                }
                if (maxNum % 100 == num % 100 && maxNum > num)
                {
                    index = i;
                    break;
                }
            }
        }

        if (lastCardType.Count > 0 && index > -1 && index < lastCardType.Count)
        {
            if (isMust)
            {
                MThanL = true;
                return;
            }
            RaiseCards(lastCardType[index]);
        }
        else if (cardGroup.Count > 0 && start > -1)
        {
            for (int i = start; i <= cardGroup.Count; i++)
            {
                // Probe mode again decides by type alone when the previous play is of a different
                // type.
                if (isMust && IsFlush(cardGroup[i]) && Straight(cardGroup[i]))
                {
                    if (typeLast > Big2CardType.SFlush)
                    {
                        Debug.Log("我有同花顺   上家的牌型也不能大于同花");
                        return;
                    }
                    if (typeLast < Big2CardType.SFlush)
                    {
                        MThanL = true;
                        Debug.Log("我有同花顺   上家的牌型小于同花顺");
                        return;
                    }
                    Debug.Log("组合牌组  上家的牌型等于同花顺");
                }
                if (IsFlush(cardGroup[i]) && Straight(cardGroup[i]))
                {
                    if ((cardGroup[i][4] % 100 == 1 ? (cardGroup[i][4] + 13) % 100 : cardGroup[i][4] % 100) > num % 100)
                    {
                        if (isMust)
                        {
                            MThanL = true;
                            return;
                        }
                        SelectGroup(i);
                        break;
                    }
                }
                if (IsFlush(cardGroup[i]) && Straight(cardGroup[i]) && cardGroup[i][4] % 100 == num % 100 && cardGroup[i][4] > num)
                {
                    if (isMust)
                    {
                        MThanL = true;
                        return;
                    }
                    SelectGroup(i);
                    break;
                }
                if (i >= cardGroup.Count)
                {
                    groupBtn.gameObject.SetActive(false);
                    groupBtnS.gameObject.SetActive(false);
                    isClickBth = true;
                    start = 1;
                    index = -1;
                    groupIndex = 0;
                }
            }
        }
        else
        {
            groupBtn.gameObject.SetActive(false);
            groupBtnS.gameObject.SetActive(false);
            isClickBth = true;
            start = 1;
            index = -1;
            groupIndex = 0;
        }
        Debug.Log(isClickBth);
    }

    //牌放下的时候 组合卡取消隐藏
    public void clickCardGroupHide()
    {
        // Lowers and unhighlights the selected group, if there is one, and then clears groupIndex.
        if (groupIndex != 0)
        {
            groupCard.Find(groupIndex.ToString()).localPosition = new Vector3(groupCard.Find(groupIndex.ToString()).localPosition.x, 0, 0);
            setChildVew(groupCard.Find(groupIndex.ToString()).gameObject, false);

            groupCardS.Find(groupIndex.ToString()).localPosition = new Vector3(groupCardS.Find(groupIndex.ToString()).localPosition.x, 0, 0);
            setChildVew(groupCardS.Find(groupIndex.ToString()).gameObject, false);
        }
        groupIndex = 0;
    }

    //同一花色的牌组成五张牌
    private void screenFive(int idx, int key)
    {
        // Needs at least five cards of suit idx. With six or more, a suit that holds a lifted 2
        // (rank 15) leaves out its last card, which is where the 2 sits in ascending order.
        if (fairType.ContainsKey(idx) && fairType[idx].Count >= 5)
        {
            Length = fairType[idx].Count;
            if (fairType[idx].Count >= 6)
            {
                for (int i = 0; i < fairType[idx].Count; i++)
                {
                    if (originalCopy[fairType[idx][i]] % 100 == 15)
                    {
                        Length = fairType[idx].Count - 1;
                        break;
                    }
                }
            }
            // copy keeps the first four cards of the suit, and each later card takes the fifth
            // place in turn. Example: positions [0,2,3,5,7,9] give {0,2,3,5,7} and {0,2,3,5,9}.
            copy.Clear();
            for (int i = 0; i < Length; i++)
            {
                copy.Add(fairType[idx][i]);
                if (copy.Count == 5)
                {
                    List<int> t = new List<int>();
                    fiveCardType.Add(key, t);

                    fiveCardType[key].Add(copy[0]);
                    fiveCardType[key].Add(copy[1]);
                    fiveCardType[key].Add(copy[2]);
                    fiveCardType[key].Add(copy[3]);
                    fiveCardType[key].Add(copy[4]);

                    key++;
                    copy.RemoveAt(4);
                }
            }
        }
        // Suits 1 to 4 are visited. The call for idx 5 finds no bucket and stops the recursion.
        if (idx > 4)
        {
            return;
        }
        screenFive(idx + 1, key);
    }

    //拆开组合卡组 放回原始手牌
    private void UnGroupCard()
    {
        Debug.Log("当前要移除的组合数组为 " + groupIndex);
        // Lifted ranks in the group are lowered back before the cards rejoin originalCard.
        for (int i = 0; i < cardGroup[groupIndex].Count; i++)
        {
            if (cardGroup[groupIndex][i] % 100 == 14 || cardGroup[groupIndex][i] % 100 == 15)
            {
                cardGroup[groupIndex][i] = cardGroup[groupIndex][i] - 13;
            }
            originalCard.Add(cardGroup[groupIndex][i]);
        }

        //移除最后一个牌组时直接移除，否则后面的组合牌组往前移动
        if (groupIndex == cardGroup.Count)
        {
            cardGroup.Remove(groupIndex);
        }
        else
        {
            // Example: removing key 2 from {1,2,3} copies group 3 into key 2 and deletes key 3.
            for (int i = groupIndex; i < cardGroup.Count; i++)
            {
                cardGroup[i] = cardGroup[i + 1];
            }
            cardGroup.Remove(cardGroup.Count);
        }

        // SortCard re-sorts and redraws the hand, and ShowCards switches on the extra slots.
        // showGroupCardNormal, given a group slot rather than the hand, redraws the remaining
        // groups and hides the freed slot.
        SortCard();
        ShowCards(cardNormal);
        showGroupCardNormal(groupCard.Find(groupIndex.ToString()).gameObject, null);
        groupIndex = 0;
    }

    //将每一节点加入五张牌型
    private void AddPointStraight(ref int ops, ref int ith)
    {
        //当连续到最后一张牌的时候  没有下一位值  循环结束
        if (ith + 1 >= originalCopy.Count)
        {
            return;
        }
        // Each following card with the same rank as the fifth card gives another straight with
        // that card in fifth place. ith advances past these cards, so callers resume after the
        // duplicates. Example: ranks 3,4,5,6,7,7 give {0,1,2,3,4} and {0,1,2,3,5}.
        if (originalCopy[ith] % 100 == originalCopy[ith + 1] % 100)
        {
            ith = ith + 1;
            ops = ops + 1;
            List<int> t = new List<int>();
            fiveCardType.Add(ops, t);

            fiveCardType[ops].Add(copy[0]);
            fiveCardType[ops].Add(copy[1]);
            fiveCardType[ops].Add(copy[2]);
            fiveCardType[ops].Add(copy[3]);
            fiveCardType[ops].Add(ith);
            AddPointStraight(ref ops, ref ith);
        }
    }
}
