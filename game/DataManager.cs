using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// 機能：PlayerPrefsを使って、セーブ・ロードの機能を実装します
/// </summary>
[System.Serializable]
public class DataManager : MonoBehaviour{
	
	/// <summary>
	/// セーブ機能：保存したいデータは3つのタイプ（Int/Float/String）に分けられ、キーがデータ名です
	/// </summary>
	public static bool SaveInt(string key, int data){
		//データを用意して、PlayerPrefsを使って、ローカルのファイルに保存する
		try{
			// Any exception is reported through Global.Assert, which rethrows only when BUILDMODE
			// is not 1; otherwise the caller just gets false.
			PlayerPrefs.SetInt(key, data);
		
			//PlayerPrefs.Saveを実行して、ローカルで作ったファイルを実際に保存する
			PlayerPrefs.Save();
		}catch(Exception ex){
			Global.Assert("error:"+ex);
			return false;
		}
		
		return true;
	}//SaveInt
	
	/// <summary>
	/// Same as SaveInt but for float; writes to disk immediately.
	/// </summary>
	public static bool SaveFloat(string key, float data){
		try{
			//データを用意して、PlayerPrefsを使って、ローカルのファイルに保存する
			PlayerPrefs.SetFloat(key, data);
		
			//PlayerPrefs.Saveを実行して、ローカルで作ったファイルを実際に保存する
			PlayerPrefs.Save();
		}catch(Exception ex){
			Global.Assert("error:"+ex);
			return false;
		}
		return true;
	}//SaveFloat
	
	/// <summary>
	/// Same as SaveInt but for string; writes to disk immediately.
	/// </summary>
	public static bool SaveString(string key, string data){
		try{
			//データを用意して、PlayerPrefsを使って、ローカルのファイルに保存する
			PlayerPrefs.SetString(key, data);
		
			//PlayerPrefs.Saveを実行して、ローカルで作ったファイルを実際に保存する
			PlayerPrefs.Save();
		}catch(Exception ex){
			Global.Assert("error:"+ex);
			return false;
		}
		return true;
	}//SaveString
	
	/// <summary>
	/// Stored as one string joined with ", ", for example {3,0,12} becomes "3, 0, 12"; LoadIntArray
	/// splits it back.
	/// </summary>
	public static bool SaveIntArray(string key,int[] data){
		try{
			//intの配列をstringに変換
			string data_str = new UnityScript.Lang.Array((IEnumerable)data).Join(", ");
			
			//データを用意して、PlayerPrefsを使って、ローカルのファイルに保存する
			PlayerPrefs.SetString(key, data_str);
		
			//PlayerPrefs.Saveを実行して、ローカルで作ったファイルを実際に保存する
			PlayerPrefs.Save();
		}catch(Exception ex){
			Global.Assert("error:"+ex);
			return false;
		}
		return true;
	}//SaveIntArray
	
	
	/// <summary>
	/// The NoCommit variants only stage the value; nothing reaches disk until CommitSaveData runs,
	/// so batch several of these and commit once.
	/// </summary>
	public static bool SaveIntNoCommit(string key, int data){
		//データを用意して、PlayerPrefsを使って、ローカルのファイルに保存する
		try{
			PlayerPrefs.SetInt(key, data);
		}catch(Exception ex){
			Global.Assert("error:"+ex);
			return false;
		}
		return true;
	}//SaveIntNoCommit
	
	public static bool SaveFloatNoCommit(string key, float data){
		try{
			//データを用意して、PlayerPrefsを使って、ローカルのファイルに保存する
			PlayerPrefs.SetFloat(key, data);
		}catch(Exception ex){
			Global.Assert("error:"+ex);
			return false;
		}
		return true;
	}//SaveFloatNoCommit
	
	public static bool SaveStringNoCommit(string key, string data){
		try{
			//データを用意して、PlayerPrefsを使って、ローカルのファイルに保存する
			PlayerPrefs.SetString(key, data);
			
		}catch(Exception ex){
			Global.Assert("error:"+ex);
			return false;
		}
		return true;
	}//SaveStringNoCommit
	
	public static bool SaveIntArrayNoCommit(string key,int[] data){
		try{
			//intの配列をstringに変換
			string data_str = new UnityScript.Lang.Array((IEnumerable)data).Join(", ");
			
			//データを用意して、PlayerPrefsを使って、ローカルのファイルに保存する
			PlayerPrefs.SetString(key, data_str); 
			
		}catch(Exception ex){
			Global.Assert("error:"+ex);
			return false;
		}
		return true;
	}//SaveIntArrayNoCommit
	
	/// <summary>
	/// Elements are joined with ", ", so a value whose text contains ", " would split into extra
	/// entries on load.
	/// </summary>
	public static bool SaveFloatArrayNoCommit(string key,float[] data){
		try{
			//floatの配列をstringに変換
			string data_str = new UnityScript.Lang.Array((IEnumerable)data).Join(", ");
			
			//データを用意して、PlayerPrefsを使って、ローカルのファイルに保存する
			PlayerPrefs.SetString(key, data_str); 
				
		}catch(Exception ex){
			Global.Assert("error:"+ex);
			return false;
		}
		return true;
	}//SaveFloatArrayNoCommit
	
	/// <summary>
	/// A string element containing ", " would come back as several elements.
	/// </summary>
	public static bool SaveStringArrayNoCommit(string key,string[] data){
		try{
			//stringの配列をstringに変換
			string data_str = new UnityScript.Lang.Array((IEnumerable)data).Join(", ");
			
			//データを用意して、PlayerPrefsを使って、ローカルのファイルに保存する
			PlayerPrefs.SetString(key, data_str); 
				
		}catch(Exception ex){
			Global.Assert("error:"+ex);
			return false;
		}
		return true;
	}//SaveStringArrayNoCommit
	
	/// <summary>
	/// Flushes everything staged by the NoCommit calls in one write.
	/// </summary>
	public static bool CommitSaveData(){
		try{
			//PlayerPrefs.Saveを実行して、ローカルで作ったファイルを実際に保存する
			PlayerPrefs.Save();
		}catch(Exception ex){
			Global.Assert("error:"+ex);
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// ロード機能：保存したデータは3つのタイプ（Int/Float/String）に分けられ、キーがデータ名です
	/// </summary>
	public static int LoadInt(string key){
		//PlayerPrefs.GetIntを使用して、保存してあるデータのうちでキーが「key」なものを引き出す
		return PlayerPrefs.GetInt(key, -99999);
	}//LoadInt
	
	/// <summary>
	/// Returns -99999 when the key is missing, the same sentinel as LoadInt.
	/// </summary>
	public static float LoadFloat(string key){
		//PlayerPrefs.GetFloatを使用して、保存してあるデータのうちでキーが「key」なものを引き出す
		return PlayerPrefs.GetFloat(key, -99999);
	}//LoadFloat
	
	/// <summary>
	/// Returns null when the key is missing; the array loaders rely on this to return null.
	/// </summary>
	public static string LoadString(string key){
		//PlayerPrefs.GetStringを使用して、保存してあるデータのうちでキーが「key」なものを引き出す
		return PlayerPrefs.GetString(key, null);
	}//LoadString
	
	public static int[] LoadIntArray(string key){
		string data_str = LoadString(key);
		if(data_str != null){
			// Splits on the ", " of the join; an empty array was stored as "" and gives no element.
			string[] data_strList = data_str.Split(new string[]{", "}, StringSplitOptions.RemoveEmptyEntries);
			var cnt = data_strList.Length;
			var data = new int[cnt];
			
			for(var i=0;i<cnt;i++){
				data[i] = UnityScript.Lang.UnityBuiltins.parseInt(data_strList[i]);
			}
			return data;
		}else{
			return null;
		}
	}//LoadIntArray
	
	public static float[] LoadFloatArray(string key){
		string data_str = LoadString(key);
		if(data_str != null){
			// Same split as LoadIntArray.
			string[] data_strList = data_str.Split(new string[]{", "}, StringSplitOptions.RemoveEmptyEntries);
			var cnt = data_strList.Length;
			var data = new float[cnt];
			
			for(var i=0;i<cnt;i++){
				data[i] = UnityScript.Lang.UnityBuiltins.parseFloat(data_strList[i]);
			}
			return data;
		}else{
			return null;
		}
	}//LoadFloatArray
	
	public static string[] LoadStringArray(string key){
		string data_str = LoadString(key);
		if(data_str != null){
			// Splits on the ", " of the join; an empty array was stored as "" and gives no element.
			string[] data_strList = data_str.Length == 0 ? new string[0] : data_str.Split(new string[]{", "}, StringSplitOptions.None);
			var cnt = data_strList.Length;
			var data = new string[cnt];
			
			for(var i=0;i<cnt;i++){
				data[i] = data_strList[i];
			}
			return data;
		}else{
			return null;
		}
	}//LoadStringArray
	
}//DataManager
