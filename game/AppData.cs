/*
 * Keeps the game's single save slot: a static GameData in gamedata, written to and read from
 * PlayerPrefs through DataManager. FirstPlayCheck tells a first run from a later one.
 * CreateFirstData builds fresh data and saves all of it, while LoadAllData rebuilds gamedata from
 * the stored keys. Each Save method writes a group of gamedata's fields with the NoCommit calls
 * and then calls CommitSaveData once, so PlayerPrefs.Save runs once per group rather than once per
 * field. Keys come from SaveDataNameStrings, indexed by a SAVENAMES value cast to int.
 */
using UnityEngine;
using System;

//一つだけのセーブデータを使用する
[System.Serializable]
public class AppData : MonoBehaviour{
	
	/// <summary>
	/// Looked up by SAVENAMES value cast to int, so each entry's position must match its SAVENAMES
	/// value; renaming an entry leaves data stored under the old key unread.
	/// </summary>
	[System.NonSerialized]
	public static string[] SaveDataNameStrings = new string[]{
        "Cid",//Selected chara id
        "Exp",//Experience Point
		"Rnk",//Racer Rank
		"Hch",//Have chara 
		"Tne",//Tane
		"Tat",//Time Attack Time
		"Res",//Race Result
		"Lgb",//Last Login Bonus time
		"Pad",//Last Play Ad Video Time
		"lcd"//last cource id
		};
	
	[System.NonSerialized]
	public static bool LoadFlg = false;
		
	//ゲームで使うデータはグローバル扱い
	[System.NonSerialized]
	public static GameData gamedata = null;
	[System.NonSerialized]
	public static RACEKINDID SelectRaceKind;
	[System.NonSerialized]
	public static TAKIND TimeAtackKind;
	[System.NonSerialized]
	public static RaceInfo SelectRaceInfo;
	
	[System.NonSerialized]
	public static int AdmobViewCount = 0; 
	
	/// <summary>
	/// Only the selected-character key is tested, so a save counts as present whenever that one key
	/// exists, whatever the state of the other keys.
	/// </summary>
	public static bool FirstPlayCheck(){
		//セーブデータのそんざんcheck
		return PlayerPrefs.HasKey(SaveDataNameStrings[(int)SAVENAMES.CHARAID]);
	}//FirstPlayCheck

	public static void CreateFirstData(){
		//data作って保存
		gamedata = new GameData();
		gamedata.Initialize();
		// Writing every key at once means FirstPlayCheck returns true on the next launch.
		SaveAllData();
	}//CreateFirstData
	
	/// <summary>
	/// gamedata must already be set by CreateFirstData or LoadAllData, because each line below
	/// dereferences it.
	/// </summary>
	public static void SaveAllData(){
		//全データ保存
		DataManager.SaveIntNoCommit(SaveDataNameStrings[(int)SAVENAMES.CHARAID],(int)gamedata.SelectCharaId);
		DataManager.SaveIntNoCommit(SaveDataNameStrings[(int)SAVENAMES.TOTAL_EXPOINT],gamedata.ExPoint);
		DataManager.SaveIntNoCommit(SaveDataNameStrings[(int)SAVENAMES.RACER_RANK],(int)gamedata.Rank);
		// An array is stored as one string, e.g. HaveChara {1, 0, 1} becomes "1, 0, 1".
		DataManager.SaveIntArrayNoCommit(SaveDataNameStrings[(int)SAVENAMES.HAVE_CHARA],gamedata.HaveChara);
		DataManager.SaveIntNoCommit(SaveDataNameStrings[(int)SAVENAMES.TANE],gamedata.Tane);
		DataManager.SaveFloatArrayNoCommit(SaveDataNameStrings[(int)SAVENAMES.TA_RECORD],gamedata.TATimes);
		DataManager.SaveIntArrayNoCommit(SaveDataNameStrings[(int)SAVENAMES.RACE_RESULT],gamedata.RaceResult);
		// A DateTime is kept as the text of its ToBinary long, which keeps the DateTimeKind with
		// the ticks; LoadAllData reverses this with Convert.ToInt64 and DateTime.FromBinary.
		DataManager.SaveStringNoCommit(SaveDataNameStrings[(int)SAVENAMES.LAST_BONUS_TIME],gamedata.LastLoginBonusTime.ToBinary().ToString());
		DataManager.SaveStringNoCommit(SaveDataNameStrings[(int)SAVENAMES.LAST_AD_TIME],gamedata.LastPlayAdVideoTime.ToBinary().ToString());
		DataManager.SaveIntNoCommit(SaveDataNameStrings[(int)SAVENAMES.LAST_COURSE],(int)gamedata.LastCourseID);
		// A single PlayerPrefs.Save covers all ten keys written above.
		DataManager.CommitSaveData();
	}//SaveAllData
	
	/// <summary>
	/// An absent int key comes back as DataManager.LoadInt's -99999 and an absent array key as
	/// null, so every key should have been written before, as CreateFirstData does.
	/// </summary>
	public static void LoadAllData(){
		//データ取得
		gamedata = new GameData();
		gamedata.SelectCharaId = (CHARAID)DataManager.LoadInt(SaveDataNameStrings[(int)SAVENAMES.CHARAID]);
		gamedata.ExPoint = DataManager.LoadInt(SaveDataNameStrings[(int)SAVENAMES.TOTAL_EXPOINT]);
		gamedata.Rank = (RANKID)DataManager.LoadInt(SaveDataNameStrings[(int)SAVENAMES.RACER_RANK]);
		gamedata.HaveChara = DataManager.LoadIntArray(SaveDataNameStrings[(int)SAVENAMES.HAVE_CHARA]);
		gamedata.Tane = DataManager.LoadInt(SaveDataNameStrings[(int)SAVENAMES.TANE]);
		gamedata.TATimes = DataManager.LoadFloatArray(SaveDataNameStrings[(int)SAVENAMES.TA_RECORD]);
		gamedata.RaceResult = DataManager.LoadIntArray(SaveDataNameStrings[(int)SAVENAMES.RACE_RESULT]);
		string str = DataManager.LoadString(SaveDataNameStrings[(int)SAVENAMES.LAST_BONUS_TIME]);
		gamedata.LastLoginBonusTime = DateTime.FromBinary(System.Convert.ToInt64(str));
		str = DataManager.LoadString(SaveDataNameStrings[(int)SAVENAMES.LAST_AD_TIME]);
		gamedata.LastPlayAdVideoTime = DateTime.FromBinary(System.Convert.ToInt64(str));
		gamedata.LastCourseID = (COURSEID)DataManager.LoadInt(SaveDataNameStrings[(int)SAVENAMES.LAST_COURSE]);
	}//LoadAllData
	
	/// <summary>
	/// Writes only what a race changes; TA_RECORD, HAVE_CHARA, CHARAID and both times keep their
	/// stored values.
	/// </summary>
	public static void SaveRaceResult(){
		DataManager.SaveIntNoCommit(SaveDataNameStrings[(int)SAVENAMES.TOTAL_EXPOINT],gamedata.ExPoint);
		DataManager.SaveIntNoCommit(SaveDataNameStrings[(int)SAVENAMES.RACER_RANK],(int)gamedata.Rank);
		DataManager.SaveIntNoCommit(SaveDataNameStrings[(int)SAVENAMES.TANE],gamedata.Tane);
		DataManager.SaveIntArrayNoCommit(SaveDataNameStrings[(int)SAVENAMES.RACE_RESULT],gamedata.RaceResult);
		DataManager.SaveIntNoCommit(SaveDataNameStrings[(int)SAVENAMES.LAST_COURSE],(int)gamedata.LastCourseID);
		DataManager.CommitSaveData();
	}//SaveRaceResult
	
	/// <summary>
	/// Same set of keys as SaveRaceResult, but with TATimes stored in place of RaceResult.
	/// </summary>
	public static void SaveTimeAtackResult(){
		DataManager.SaveIntNoCommit(SaveDataNameStrings[(int)SAVENAMES.TOTAL_EXPOINT],gamedata.ExPoint);
		DataManager.SaveIntNoCommit(SaveDataNameStrings[(int)SAVENAMES.RACER_RANK],(int)gamedata.Rank);
		DataManager.SaveIntNoCommit(SaveDataNameStrings[(int)SAVENAMES.TANE],gamedata.Tane);
		DataManager.SaveFloatArrayNoCommit(SaveDataNameStrings[(int)SAVENAMES.TA_RECORD],gamedata.TATimes);
		DataManager.SaveIntNoCommit(SaveDataNameStrings[(int)SAVENAMES.LAST_COURSE],(int)gamedata.LastCourseID);
		DataManager.CommitSaveData();
	}//SaveTimeAtackResult
	
	/// <summary>
	/// Owned characters, Tane and the selected character are committed together by one Save.
	/// </summary>
	public static void SaveGachaResult(){
		DataManager.SaveIntArrayNoCommit(SaveDataNameStrings[(int)SAVENAMES.HAVE_CHARA],gamedata.HaveChara);
		DataManager.SaveIntNoCommit(SaveDataNameStrings[(int)SAVENAMES.TANE],gamedata.Tane);
		DataManager.SaveIntNoCommit(SaveDataNameStrings[(int)SAVENAMES.CHARAID],(int)gamedata.SelectCharaId);
		DataManager.CommitSaveData();
	}//SaveGachaResult
	
	public static void SaveUseCharacter(){
		DataManager.SaveIntNoCommit(SaveDataNameStrings[(int)SAVENAMES.CHARAID],(int)gamedata.SelectCharaId);
		DataManager.CommitSaveData();
	}//SaveUseCharacter
	
	//ログインボーナスの保存
	public static void SaveLoginBonus(){
		// Tane and the bonus time go out in the same commit.
		DataManager.SaveIntNoCommit(SaveDataNameStrings[(int)SAVENAMES.TANE],gamedata.Tane);
		DataManager.SaveStringNoCommit(SaveDataNameStrings[(int)SAVENAMES.LAST_BONUS_TIME],gamedata.LastLoginBonusTime.ToBinary().ToString());
		DataManager.CommitSaveData();
	}//SaveLoginBonus
	
	//広告再生による種獲得のセーブ
	public static void SavePlayAds(){
		// Tane and the ad time go out in the same commit.
		DataManager.SaveIntNoCommit(SaveDataNameStrings[(int)SAVENAMES.TANE],gamedata.Tane);
		DataManager.SaveStringNoCommit(SaveDataNameStrings[(int)SAVENAMES.LAST_AD_TIME],gamedata.LastPlayAdVideoTime.ToBinary().ToString());
		DataManager.CommitSaveData();
	}//SavePlayAds
	
}//AppData
