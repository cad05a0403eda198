/*
 * Shows an integer using one SpriteRenderer per child of BoxObj, one digit per child, with each
 * digit's sprite taken from an array indexed by digit value. Initialize reads the children and the
 * box's starting x. After that, SetNum clamps the value and hands it to one of four layout
 * routines chosen by Align.
 */
using UnityEngine;

//テキストメッシュで数字を描画する
[System.Serializable]
public class NumberBox{
	
	public GameObject BoxObj = null;
	
	//数字の配置指定
	public NUMALIGN Align = NUMALIGN.LEFT;//配置基準
	
	private Sprite[] NumSprites;
	private SpriteRenderer[] NumSprens = null;
	private int NowNum = 0;
	private int MaxKeta = 0;
	public float MojiWidth = 0;
	private int MaxNum = 0;//設定できる最大値
	private float DefXpos = 0;
	
	public NumberBox(){
		BoxObj = null;
		Align = NUMALIGN.LEFT;
		NumSprens = null;
		NowNum = 0;
		MaxKeta = 0;
		MojiWidth = 0;
		MaxNum = 0;
		DefXpos = 0;
	}
	
	//初期化
	public virtual void Initialize(GameObject objGo,Sprite[] sprs){
		BoxObj = objGo;
		Initialize(sprs);
	}//Initilize
	public virtual void Initialize(Sprite[] sprs){
		NumSprites = sprs;
		// Digit capacity is the child count, and child order is digit order.
		MaxKeta = BoxObj.transform.childCount;
		NumSprens = new SpriteRenderer[MaxKeta];
		for(var i=0;i<MaxKeta;i++){
			NumSprens[i] = BoxObj.transform.GetChild(i).GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;//何か理由があって頑張る
		}
		// E.g. 3 children give 10^3-1 = 999.
		MaxNum = (int)Mathf.Pow(10,MaxKeta)-1;//999とか9999
		// Read once here; center alignment offsets from this value, not from the current position.
		DefXpos =BoxObj.transform.localPosition.x;
		SetNum(0);
	}//Initialize
	
	//数字を更新する
	public virtual void SetNum(int n){
		// Only the upper bound is clamped: 12345 in a 3-digit box shows 999.
		if(n > MaxNum)n = MaxNum;//タイムとか心配
		NowNum = n;
		switch(Align){
			case NUMALIGN.LEFT: SetNumAlignLeft(n); break;
			case NUMALIGN.CENTER: SetNumAlignCenter(n); break;
			case NUMALIGN.RIGHT: SetNumAlignRight(n); break;
			case NUMALIGN.ZERO: SetNumAlignZero(n); break;
		}//switch
	}//SetNum
	
	//数字を得る
	public virtual int GetNum(){
		return NowNum;
	}//GetNum
	
	
	//左づめ
	private void SetNumAlignLeft(int n){
		
		// E.g. 42 with 3 children: child 0 shows 4, child 1 shows 2, child 2 is hidden.
		var numstr = n+string.Empty;
		var cnt = numstr.Length;
		for(var i=0;i<MaxKeta;i++){			
			if(i < cnt){
				NumSprens[i].enabled = true;
				// NumSprites needs ten sprites in digit order, because the digit value is the
				// index.
				NumSprens[i].sprite = NumSprites[ int.Parse(numstr.Substring(i,1)) ];
			}else{
				NumSprens[i].enabled = false;
			}
		}//for
	}//SetNumAlignLeft
	
	//中央ぞろえ
	private void SetNumAlignCenter(int n){
		var numstr = n+string.Empty;
		var cnt = numstr.Length;
		var i = 0;
		for(i=0;i<MaxKeta;i++){			
			if(i < cnt){
				NumSprens[i].enabled = true;
				NumSprens[i].sprite = NumSprites[ int.Parse(numstr.Substring(i,1)) ];
			}else{
				NumSprens[i].enabled = false;
			}
		}//for
		
		// Moves the box half a character width per unused slot: MaxKeta 4, value 42 and MojiWidth
		// 10 give DefXpos + 10. With MojiWidth at 0 it does not move.
		var posx = DefXpos + (MaxKeta-cnt)*(MojiWidth/2);
		BoxObj.transform.localPosition = new Vector3(posx,BoxObj.transform.localPosition.y,BoxObj.transform.localPosition.z);
	}//SetNumAlignCenter
	
	//右づめ
	private void SetNumAlignRight(int n){
		string numstr =null;
		numstr = n+string.Empty;
		var cnt = numstr.Length;
		for(var i = MaxKeta-1;i >= 0;i--){
			var disp_n = i-(MaxKeta-1);
			
			if(disp_n < cnt){
			
				// Maps child i to a digit counted from the string's end: MaxKeta 3 and value 42
				// give child 2 '2', child 1 '4', and child 0 nn = -1, so it is hidden.
				var nn = cnt-(MaxKeta-1-i)-1;
				if(nn >= 0){
					NumSprens[i].enabled = true;
					NumSprens[i].sprite = NumSprites[ int.Parse(numstr.Substring(nn,1)) ];
				}else{
					NumSprens[i].enabled = false;
				}
			}else{
				NumSprens[i].enabled = false;
			}
		}
	}//SetNumAlignRight
	
	//右づめで先頭に0
	private void SetNumAlignZero(int n){
		string numstr =null;
		// Zero-pads to MaxKeta digits, e.g. 42 with 3 children becomes "042", so every child is
		// shown.
		numstr = n.ToString("D"+MaxKeta);
		var cnt = numstr.Length;
		for(var i=0;i<MaxKeta;i++){			
			if(i < cnt){
				NumSprens[i].enabled = true;
				NumSprens[i].sprite = NumSprites[ int.Parse(numstr.Substring(i,1)) ];
			}else{
				NumSprens[i].enabled = false;
			}
		}//for
	}//SetNumAlignZero
	
}//NumberBox
