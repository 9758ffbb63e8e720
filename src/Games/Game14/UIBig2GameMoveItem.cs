/*
 * Fills one move-log row from a slash-separated record, showing either a banner text or a head
 * sprite with move text; both public methods parse the record the same way and store it with its
 * index.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIBig2GameMoveItem : MonoBehaviour
{
	public void Setup(string str, int num)
	{
		base.transform.name = num.ToString();
		this.mCurNum = num;
		this.mFixPlayInfo = str;
		// A record like "3/Pass" sets the head for id 3 and the text Pass; "*1/3/Pass" gives the
		// same result, and a non-numeric id makes int.Parse throw.
		string[] array = str.Split(new char[]
		{
			'/'
		});
		// Only an exact "*" first field hides the player info and shows the second field as banner
		// text.
		if (array[0] == "*")
		{
			this.infoParent.SetActive(false);
			this.gameStart.gameObject.SetActive(true);
			this.gameStart.text = array[1];
		}
		else
		{
			this.infoParent.SetActive(true);
			this.gameStart.gameObject.SetActive(false);
			if (array[0] == "*1")
			{
				this.head.sprite = UIUtility.GetHeadSprite(int.Parse(array[1]));
				this.playMove.text = array[2];
			}
			else
			{
				this.head.sprite = UIUtility.GetHeadSprite(int.Parse(array[0]));
				this.playMove.text = array[1];
			}
		}
	}

	/// <summary>
	/// Runs the same steps as Setup under another name.
	/// </summary>
	public void SetBgData(string strBgMsg, int num)
	{
		base.transform.name = num.ToString();
		this.mCurNum = num;
		this.mFixPlayInfo = strBgMsg;
		string[] array = strBgMsg.Split(new char[]
		{
			'/'
		});
		if (array[0] == "*")
		{
			this.infoParent.SetActive(false);
			this.gameStart.gameObject.SetActive(true);
			this.gameStart.text = array[1];
		}
		else
		{
			this.infoParent.SetActive(true);
			this.gameStart.gameObject.SetActive(false);
			if (array[0] == "*1")
			{
				this.head.sprite = UIUtility.GetHeadSprite(int.Parse(array[1]));
				this.playMove.text = array[2];
			}
			else
			{
				this.head.sprite = UIUtility.GetHeadSprite(int.Parse(array[0]));
				this.playMove.text = array[1];
			}
		}
	}

	[SerializeField]
	private Text gameStart;

	[SerializeField]
	private Text playMove;

	[SerializeField]
	private Image head;

	[SerializeField]
	private GameObject infoParent;

	[HideInInspector]
	public string mFixPlayInfo;

	[HideInInspector]
	public int mCurNum;
}
