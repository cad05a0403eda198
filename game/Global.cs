using UnityEngine;
using System;

/// <summary>
/// グローバルな設定。
/// </summary>
[System.Serializable]
public class Global : MonoBehaviour{
	
	/////////////////////////////////////////////////////////////////////////////////
	//ビルドモードの設定(開発:0,ストア:1)
	[System.NonSerialized]
	public static readonly int BUILDMODE = (int)MODEID.RELEASE;
	
	
	//ログレベル設定。LOGLEVELで列挙されたENUMを入れる。
	[System.NonSerialized]
	public static readonly LOGLEVEL DebugLevel = LOGLEVEL.ERROR;
	
	//デバイスタイプの設定
	public const string platform = "android";
	
	/// <summary>
	/// These are computed once, when the class is first used, from whatever Camera.main is at that
	/// moment; they do not follow later camera or screen changes.
	/// </summary>
	[System.NonSerialized]
	public static readonly UnityEngine.Vector2 DispMin = Camera.main.ViewportToWorldPoint(new Vector2(0,0));
	
	[System.NonSerialized]
	public static readonly UnityEngine.Vector2 DispMax = Camera.main.ViewportToWorldPoint(new Vector2(1,1));
	
	/// <summary>
	/// Viewport 1.5 lies beyond the right and top screen edges, half a screen further than DispMax.
	/// </summary>
	[System.NonSerialized]
	public static readonly UnityEngine.Vector2 DispMax1half = Camera.main.ViewportToWorldPoint(new Vector2(1.5f,1.5f));
	
	/// <summary>
	/// Viewport 2 lies a full screen beyond the right and top edges.
	/// </summary>
	[System.NonSerialized]
	public static readonly UnityEngine.Vector2 DispMax2Bai = Camera.main.ViewportToWorldPoint(new Vector2(2,2));
	
	//遊び方のURL
	public const string PlayStudyGoURL = "http://jp.vellerix.example/android_webview.html";
	
	/*
	    デバッグ文字表示関数。何らかのアクションが起きた時は 0 を入れる(成功)。
		ログレベルによって表示分けする。
	*/
	public static void DebugPrint(String str){
		// Level 0 prints only when DebugLevel is at its lowest value.
		DebugPrint(str,(int)LOGLEVEL.DEBUG);
	}//DebugPrint
	
	
	//ログレベルによるデバッグ文字列の表示分け(情報)
	public static void InfoPrint(String str){
		DebugPrint(str,(int)LOGLEVEL.INFO);
	}//InfoPrint
	
	//ログレベルによるデバッグ文字列の表示分け(警告)
	public static void WarnPrint(String str){
		DebugPrint(str,(int)LOGLEVEL.WARN);
	}//WarnPrint
	
	//ログレベルによるデバッグ文字列の表示分け(エラー)
	public static void ErrorPrint(String str){
		DebugPrint(str,(int)LOGLEVEL.ERROR);
	}//ErrorPrint
	
	//ログレベルによるデバッグ文字列の表示分け
	public static void DebugPrint(String str,int lv){
		// A message prints only if its level is at or above DebugLevel, so with DebugLevel set to
		// ERROR just ErrorPrint gets through.
		if((int)DebugLevel <= lv){
			switch(lv){
				case (int)LOGLEVEL.DEBUG: Debug.Log("[Unity][DEBUG]" + str); break; //通常デバッグ	
				case (int)LOGLEVEL.INFO: Debug.Log("[INFO]" + str); break; //情報	
				case (int)LOGLEVEL.WARN: Debug.Log("[WARN]" + str); break; //警告
				case (int)LOGLEVEL.ERROR: Debug.Log("[ERROR]" + str); break; //エラー	
			}//swtich
		}//if
	}//DebugPrint
	
	//asertを作った。
	public static void Assert(String str){
		ErrorPrint(str);
		// Throws only in builds where BUILDMODE is not 1; in store mode the error is logged and
		// the method returns normally.
		if(BUILDMODE!=(int)MODEID.RELEASE)throw new Exception(str);
	}
	
}//class Global
