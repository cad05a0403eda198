/*
 * Shows a time on two digit groups read from the children Num_1 and Num_2, as seconds and
 * hundredths or as minutes and seconds. Initialize must run first, once TATimeGo is set.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class TimeText
{
	public GameObject TATimeGo;
	private NumberBox Num1Box,Num2Box;

	public TimeText()
	{
	
	}
	
	public virtual void Initialize(NumManager NumMan)
	{
		Num1Box = new NumberBox();
		Num2Box = new NumberBox();
	
		// Both groups draw digits from NumMan.ScNumSprites; a missing child makes Find return null
		// and .gameObject throw.
		Num1Box.Initialize(TATimeGo.transform.Find("Num_1").gameObject,NumMan.ScNumSprites);
		Num2Box.Initialize(TATimeGo.transform.Find("Num_2").gameObject,NumMan.ScNumSprites);
		
		Num1Box.Align = NUMALIGN.ZERO;
		Num2Box.Align = NUMALIGN.ZERO;
		
		Num1Box.MojiWidth = 0.3f;
		Num2Box.MojiWidth = 0.3f;
	}
	
	public virtual void SetSecMSecTime(float time)
	{
		int sec = (int)time;
		// Hundredths are truncated, not rounded: 12.345 shows 12 and 34.
		int msec = (int)((time - sec) * 100);
		
		Num1Box.SetNum(sec);
		Num2Box.SetNum(msec);
	}
	
	public virtual void SetMinSecTime(int set_sec)
	{
		// Integer division splits whole seconds; 125 gives 2 minutes and 5 seconds.
		int min = (set_sec / 60);
		// Subtraction gives the remainder, so 59 gives 0 and 59.
		int sec = set_sec - (min * 60);
		
		Num1Box.SetNum(min);
		Num2Box.SetNum(sec);		
	}
}
