/*
 * Builds one on-screen addition or subtraction quiz card. Initialize binds three number displays
 * and two sprite renderers under QueBoxGo. SetNewQuestion then picks at random whether the shown
 * result is right or wrong and fills the numbers and operator sprite to match. CheckAnswer later
 * compares the player's choice with that stored outcome. The use flag and MoveStep are plain state
 * that the manager and callers set and read; ResetParam clears both.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class QueBox
{
	public GameObject QueBoxGo;
	private QueBoxManager QBMan;
	private NumberBox[] NumBoxs;
	private SpriteRenderer EnzBoxSpren;
	private ANSWERID AnswerId;
	private bool UsedFlg;
	protected int MoveStep;
	private SpriteRenderer BoxSpren;
	public QueBox(){
	}
	public virtual void Initialize(QueBoxManager q, UnityEngine.Sprite[] sprs)
	{
		QBMan = q;
		
		NumBoxs = new NumberBox[3];
		for (int i = 0; i < 3; ++i){
			NumBoxs[i] = new NumberBox();
			// Children must be named numbox1 to numbox3; slot 0 is the first operand, 1 the
			// second, 2 the shown result.
			NumBoxs[i].Initialize(QueBoxGo.transform.Find("numbox" + (i +1)).gameObject, sprs);
			NumBoxs[i].MojiWidth = 0.4f;
			NumBoxs[i].Align = NUMALIGN.CENTER;
		}
		EnzBoxSpren = (QueBoxGo.transform.Find("siki1").GetComponent("SpriteRenderer") as SpriteRenderer);
		BoxSpren = (QueBoxGo.transform.Find("quebase").GetComponent("SpriteRenderer") as SpriteRenderer);
		UsedFlg = false;
		MoveStep = 0;
		
	}
	
	public virtual void ResetParam(){
		
		UsedFlg = false;
		MoveStep = 0;
	}

	public virtual void SetNewQuestion(QUEKIND k,RANKID r,RACEKINDID rk,TAKIND ta)
	{
		// Integer Range excludes its upper bound, so 5000 of the 10000 values give MARU, an even
		// chance of a correct or a wrong shown result.
		if (UnityEngine.Random.Range(0,10000) < 5000)
			AnswerId = ANSWERID.MARU;
		else
			AnswerId = ANSWERID.BATSU;
		switch(k)
		{
			case QUEKIND.PLUS:
				CreatePlusQuestion(r,rk,ta);
				break;
			case QUEKIND.MINUS:
				CreateMinusQuestion(r,rk,ta);
				break;
		}
	}

	private void CreatePlusQuestion(RANKID r,RACEKINDID rk,TAKIND ta)
	{
		int num1,num2,num3;
		int lim = 0;
		//------ランク別の計算上限値設定
		if (rk == RACEKINDID.TIMEATACK){
			switch(ta){
				case TAKIND.MIN:
					lim = GameSettingData.RankCalcLimit[0];
					break;
				case TAKIND.TIMEATACK2:
					lim = GameSettingData.RankCalcLimit[2];
					break;
				case TAKIND.TIMEATACK3:
					lim = GameSettingData.RankCalcLimit[3];
					break;
				case TAKIND.TIMEATACK4:
					lim = GameSettingData.RankCalcLimit[4];
					break;
			}
		}else{
		  lim = GameSettingData.RankCalcLimit[(int)r];
		}
		//------足し算数値を決める
		num1 = UnityEngine.Random.Range(0,lim);
		// num1 is 0..lim-1 and num2 is 1..lim-1, so the sum is at least 1.
		num2 = UnityEngine.Random.Range(1,lim);
		num3 = num1 + num2;

		//------バツの場合は答えをずらす
		if (AnswerId == ANSWERID.BATSU){
			// The wrong result is drawn from num3-lim up to but excluding num3+lim, clamped to 0
			// and NUMMAX. For example, 3+4=7 with lim 10 draws from 0..16. If the draw lands on 7
			// it becomes 6 or 8, stepping inward at either bound, so a BATSU card never shows the
			// true sum.
			int mn = num3 - lim;
			if (mn < 0) mn = 0;
		
			int mx = num3 + lim;
			if (mx > (int)NUMDEF.NUMMAX) mx = (int)NUMDEF.NUMMAX;
		
			int num4 = UnityEngine.Random.Range(mn,mx);
			if (num3 == num4){
				if (num3 == (int)NUMDEF.NUMMAX) num3--;
				else if (num3 == 0) num3++;
				else{
				  if (UnityEngine.Random.Range(0,1000) < 500)
					num3++;
				  else
					num3--;
				}
			}else{
				num3 = num4;
			}
		}

		//------値をセット	
		NumBoxs[0].SetNum(num1);
		NumBoxs[1].SetNum(num2);
		NumBoxs[2].SetNum(num3);
	
		//------足し算スプライトをセット
		EnzBoxSpren.sprite = QBMan.EnzSprites[0];
	}

	private void CreateMinusQuestion(RANKID r,RACEKINDID rk,TAKIND ta)
	{
		int num1,num2,num3;
		int lim = 0;
		//------ランク別の計算上限値設定
		if (rk == RACEKINDID.TIMEATACK){
			switch(ta){
				case TAKIND.MIN:
					lim = GameSettingData.RankCalcLimit[0];
					break;
				case TAKIND.TIMEATACK2:
					lim = GameSettingData.RankCalcLimit[2];
					break;
				case TAKIND.TIMEATACK3:
					lim = GameSettingData.RankCalcLimit[3];
					break;
				case TAKIND.TIMEATACK4:
					lim = GameSettingData.RankCalcLimit[4];
					break;
			}
		}else{
		  lim = GameSettingData.RankCalcLimit[(int)r];
		}

		//------引く算数値を決める
		num1 = UnityEngine.Random.Range(1,lim);
		// num2 is drawn below num1, so the difference is positive; for example, num1 of 5 gives
		// num2 of 0..4 and a result of 5..1.
		num2 = UnityEngine.Random.Range(0,num1);
		num3 = num1 - num2;

		//------バツの場合は答えをずらす
		if (AnswerId == ANSWERID.BATSU){
			// Same wrong-answer shift as in addition.
			int mn = num3 - lim;
			if (mn < 0) mn = 0;
		
			int mx = num3 + lim;
			if (mx > (int)NUMDEF.NUMMAX) mx = (int)NUMDEF.NUMMAX;
		
			int num4 = UnityEngine.Random.Range(mn,mx);
			if (num3 == num4){
				if (num3 == (int)NUMDEF.NUMMAX) num3--;
				else if (num3 == 0) num3++;
				else{
				  if (UnityEngine.Random.Range(0,1000) < 500)
					num3++;
				  else
					num3--;
				}
			}else{
				num3 = num4;
			}
		}
		
		//------値をセット	
		NumBoxs[0].SetNum(num1);
		NumBoxs[1].SetNum(num2);
		NumBoxs[2].SetNum(num3);
	
		//------引く算スプライトをセット
		EnzBoxSpren.sprite = QBMan.EnzSprites[1];
	}

	public virtual void SetXPosition(float xpos)
	{
		Vector3 v = QueBoxGo.transform.localPosition;
		v.x = xpos;
		QueBoxGo.transform.localPosition = v;
	}

	public virtual void SetUseFlg(bool flg)
	{
		UsedFlg = flg;
	}
	
	public virtual bool GetUseFlg()
	{
		return UsedFlg;
	}

	public virtual void SetMoveStep(int s)
	{
		MoveStep = s;
	}

	public virtual int GetMoveStep()
	{
		return MoveStep;
	}
	#region 解答関数
	public virtual bool CheckAnswer(ANSWERID ans)
	{
		// True when the player's choice matches whether the shown result was left correct or
		// shifted.
		return AnswerId == ans;	
	}
	#endregion
	#region カラー設定関数
	public virtual void SetQboxWhiteColor()
	{
		BoxSpren.color = Color.white;
	}

	public virtual void SetQboxGrayColor()
	{
		// Only the base sprite is tinted; the number displays keep their colour.
		BoxSpren.color = Color.gray;
	}
	#endregion
}
