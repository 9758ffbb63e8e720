/*
 * Rolls a row of up to four digit slots from one zero-padded number to another. Init lays out the
 * slots for the digit count, then animates each slot or lights it when its digit stays the same.
 * Equal start and end values skip the roll and go straight to UIGame40Root.dealEnding. The end
 * value is kept so that hide can pass it on to ShowLotteryAnim.
 */
using UnityEngine;
using UnityEngine.UI;

public class LastAmountManager : MonoBehaviour
{
    [SerializeField]
    private LastAmountAni[] localBouns;

    [SerializeField]
    private TextAnimationtest[] localBounS;

    private int pos1;

    /// <summary>
    /// Horizontal offsets for each slot when there are two, three or four digits. A single digit
    /// uses pos1, which is never assigned here and so stays 0.
    /// </summary>
    private int[] pos2 = new int[] {-37, 34};

    private int[] pos3 = new int[] {-77, -2, 72};

    private int[] pos4 = new int[] {-113, -40, 35, 110};

    private bool isH = true;

    private int target = 12345;

    public void Init(int length = 4, int lost = 0, int win = 9999)
    {
        target = win;
        if (lost == win)
        {
            clanEnd();
            return;
        }
        // Both numbers are zero-padded to length. For example, length 4, lost 120 and win 9999
        // give "0120" and "9999". Only the first length characters are read below.
        char[] endData = win.ToString().PadLeft(length, '0').ToCharArray();
        char[] lostData = lost.ToString().PadLeft(length, '0').ToCharArray();
        for (int p = 0; p < localBouns.Length; p++)
        {
            localBouns[p].setLight(false);
        }

        switch (length)
        {
            case 1:
                localBouns[0].set_pos(pos1);
                break;
            case 2:
                localBouns[0].set_pos(pos2[0]);
                localBouns[1].set_pos(pos2[1]);
                break;
            case 3:
                localBouns[0].set_pos(pos3[0]);
                localBouns[1].set_pos(pos3[1]);
                localBouns[2].set_pos(pos3[2]);
                break;
            case 4:
                localBouns[0].set_pos(pos4[0]);
                localBouns[1].set_pos(pos4[1]);
                localBouns[2].set_pos(pos4[2]);
                localBouns[3].set_pos(pos4[3]);
                break;
        }

        for (int i = 0; i < length; i++)
        {
            // Slot 0 always animates, while the other slots animate only when their digit changes.
            // For example, 0120 to 0125 rolls slot 0 from 0 to 0 and slot 3 from 0 to 5, and
            // lights slots 1 and 2.
            if (lostData[i] != endData[i] || i == 0)
            {
				localBouns[i].playAnim(int.Parse(lostData[i].ToString()), int.Parse(endData[i].ToString()));
            }
            else
            {
                localBouns[i].setLight(true);
            }
        }
    }

    public void hide()
    {
        for (var i = 0; i < 4; i++)
        {
            localBouns[i].resetData();
        }
        // Passes the saved end value on before deactivating, and deactivating triggers OnDisable,
        // which withdraws clanEnd from slot 0.
        UIGame40Root.Instance().ShowLotteryAnim(target);
        gameObject.SetActive(false);
    }

	void clanEnd()
	{
		UIGame40Root.Instance().dealEnding();
	}


    void Update()
    {
    }

    void Start()
    {
    }

    void OnEnable()
    {
		localBouns[0].clanAni(clanEnd);
    }

    void OnDisable()
    {
		localBouns[0].removeClanAni(clanEnd);
    }
}
