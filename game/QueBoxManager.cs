/*
 * Pools the quiz cards: Awake binds each card to this manager and the number sprites, and
 * Initialize parks every card at x 8 and clears its state.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class QueBoxManager : MonoBehaviour
{
	public NumManager NumMan;
	public QueBox[] QueBoxs;
	public Sprite[] EnzSprites;

	public virtual void Awake ()
	{
		
		//------クエボックス初期化
		for (int i = 0; i < QueBoxs.Length; ++i)
			QueBoxs[i].Initialize(this,NumMan.QueNumSprites);
	
	}
	
	public virtual void Initialize ()
	{
		
		for (int i = 0; i < QueBoxs.Length; ++i)
		{
			QueBoxs[i].SetXPosition(8.0f);
			QueBoxs[i].ResetParam();
		}
	}

	public virtual QueBox GetFreeQueBox()
	{
		QueBox qb = null;
		for (int i = 0; i < QueBoxs.Length; ++i)
		{
			if (QueBoxs[i].GetUseFlg() == false)
			{
				qb = QueBoxs[i];
				break;
			}
		}
		// The lookup does not set the flag, so callers must mark the card used or keep getting it
		// back; when all cards are busy it asserts and returns null.
		if (qb == null)
			Global.Assert("[ERROR][GetFreeQueBox]空きボックスが足りない！");

		return qb;
	}
	
	#region カラー関連
	public virtual void AllQueBoxSetWhite()
	{
		for (int i = 0; i < QueBoxs.Length; ++i)
			QueBoxs[i].SetQboxWhiteColor();
	}

	public virtual void AllQueBoxSetGray()
	{
		for (int i = 0; i < QueBoxs.Length; ++i)
			QueBoxs[i].SetQboxGrayColor();
	}
	#endregion
}
