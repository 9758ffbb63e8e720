/*
 * Fills two containers, one horizontal and one vertical, with one row per bet type taken from a
 * PayoutData object. SetData or write casts the object, clears both containers and runs WriteData
 * once per container. WriteData checks each bet-type pair in a fixed order and hands each valid
 * pair to CreateItem. CreateItem formats the pair according to CurType, so CurType must be set
 * before SetData is called.
 */
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;

namespace Game7
{
	public class UIGame7DataPayout : UIGame7DataBase
	{
		
		public PayoutOrLimit CurType;
		public enum PayoutOrLimit
		{
			Payout,
			Limit
		}
		[SerializeField]
		private GameObject mContentH;
		[SerializeField]
		private GameObject mContentV;
		[SerializeField]
		private GameObject mItemPrefabH;
		[SerializeField]
		private GameObject mItemPrefabV;
		/// <summary>
		/// The placeholders are swapped by plain text replacement, not string.Format; a template
		/// "{0}:{1}" with values [1, 35] becomes "1:35".
		/// </summary>
		private readonly string STR_TYPE_LEFT = "{0}";
		private readonly string STR_TYPE_RIGHT = "{1}";

		private void Start()
		{
		}

		public void SetData(object _a)
		{
			// A non-PayoutData argument throws on the cast. A null argument passes the cast and
			// then throws in WriteData.
			var data = (PayoutData)_a;
			// Destroy is deferred to the end of the frame, so childCount does not shrink inside
			// ClearAllChild's loops and every old row is reached.
			ClearAllChild();
			WriteData(data, mContentH, mItemPrefabH);
			WriteData(data, mContentV, mItemPrefabV);
		}
		
		void CreateItem(float[] _values, GameObject _target,GameObject _prefab ,string _subText)
		{
			var go = Instantiate(_prefab, _target.transform);
			go.SetActive(true);
			// Relies on hierarchy order: the first Text is the label and the second is the value.
			// A prefab with fewer than two Text components throws here.
			var texts = go.GetComponentsInChildren<Text>();
			texts[0].text = _subText;
			var value = string.Empty;
			switch (CurType)
			{
				case PayoutOrLimit.Payout:
					value = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PAYOUT_TYPE_VALUE);
					value = value.Replace(STR_TYPE_LEFT,_values[0] + string.Empty);
					value = value.Replace(STR_TYPE_RIGHT,_values[1] + string.Empty);
					break;
				case PayoutOrLimit.Limit:
					// The cast to int truncates each bound, so 2.9 becomes 2 before GetKg is
					// called.
					value = UIGame7Config.GetKg((int)_values[0]) + " - " + UIGame7Config.GetKg((int)_values[1]);
					break;
			}

			texts[1].text = value;
		}
		
		private void OnEnable()
		{
		}
		
		private void ClearAllChild()
		{
			for (int _i = 0; _i < mContentH.transform.childCount; _i++)
			{
				Destroy(mContentH.transform.GetChild(_i).gameObject);
			}
			
			for (int _i = 0; _i < mContentV.transform.childCount; _i++)
			{
				Destroy(mContentV.transform.GetChild(_i).gameObject);
			}
		}
		
		private void OnDestroy()
		{
			mContentH = null;
			mContentV = null;
			mItemPrefabH = null;
			mItemPrefabV = null;
		}

		private void WriteData(PayoutData _data, GameObject _target,GameObject _prefabs)
		{

			// A pair becomes a row only if it is non-null, holds exactly two values and has a
			// nonzero second value. The order of these checks sets the order of the rows.
			if (_data.straight != null && _data.straight.Length == 2 && _data.straight[1] != 0)
			{
				CreateItem(_data.straight, _target, _prefabs,LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PAYOUT_TYPE_STRAIGHTSINGLE));
			}

			if (_data.redblack != null && _data.redblack.Length == 2 && _data.redblack[1] != 0)
			{
				CreateItem(_data.redblack, _target, _prefabs,LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PAYOUT_TYPE_REDBLACK));
			}

			if (_data.smallbig != null && _data.smallbig.Length == 2 && _data.smallbig[1] != 0)
			{
				CreateItem(_data.smallbig, _target, _prefabs,LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PAYOUT_TYPE_SMALLBIG));
			}

			if (_data.evenodd != null && _data.evenodd.Length == 2 && _data.evenodd[1] != 0)
			{
				CreateItem(_data.evenodd, _target, _prefabs,LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PAYOUT_TYPE_EVENODD));
			}

			if (_data.dozen != null && _data.dozen.Length == 2 && _data.dozen[1] != 0)
			{
				CreateItem(_data.dozen, _target, _prefabs,LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PAYOUT_TYPE_DOZEN));
			}

			if (_data.head != null && _data.head.Length == 2 && _data.head[1] != 0)
			{
				CreateItem(_data.head, _target, _prefabs,LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PAYOUT_TYPE_HEAD));
			}

			if (_data.evenoddbig != null && _data.evenoddbig.Length == 2 && _data.evenoddbig[1] != 0)
			{
				CreateItem(_data.evenoddbig, _target, _prefabs,LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PAYOUT_TYPE_BIGEVENODD));
			}

			if (_data.evenoddsmall != null && _data.evenoddsmall.Length == 2 && _data.evenoddsmall[1] != 0)
			{
				CreateItem(_data.evenoddsmall, _target, _prefabs,LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PAYOUT_TYPE_SMALLEVENODD));
			}
		}

		/// <summary>
		/// Performs the same steps as SetData.
		/// </summary>
		public void write(object  _a)
		{
			var data = (PayoutData)_a;
			ClearAllChild();
			WriteData(data, mContentH, mItemPrefabH);
			WriteData(data, mContentV, mItemPrefabV);
		}
	}
}
