//回答
[System.Serializable]
public enum ANSWERID : int {
	/// <summary>
	/// NONE is 0, so an ANSWERID field left unset reads as NONE, since a C# enum defaults to zero.
	/// </summary>
	NONE = 0,
	MARU = 1,
	BATSU = 2,
}

//キャラクター
[System.Serializable]
public enum CHARAID : int {
	/// <summary>
	/// CHARAMIN shares 0 with CHARA1, and CHARAMAX at 32 is one past CHARA32, so a loop from
	/// CHARAMIN while below CHARAMAX visits all 32 characters.
	/// </summary>
	CHARAMIN = 0,
	CHARA1 = 0,
	CHARA2 = 1,
	CHARA3 = 2,
	CHARA4 = 3,
	CHARA5 = 4,
	CHARA6 = 5,
	CHARA7 = 6,
	CHARA8 = 7,
	CHARA9 = 8,
	CHARA10 = 9,
	CHARA11 = 10,
	CHARA12 = 11,
	CHARA13 = 12,
	CHARA14 = 13,
	CHARA15 = 14,
	CHARA16 = 15,
	CHARA17 = 16,
	CHARA18 = 17,
	CHARA19 = 18,
	CHARA20 = 19,
	CHARA21 = 20,
	CHARA22 = 21,
	CHARA23 = 22,
	CHARA24 = 23,
	CHARA25 = 24,
	CHARA26 = 25,
	CHARA27 = 26,
	CHARA28 = 27,
	CHARA29 = 28,
	CHARA30 = 29,
	CHARA31 = 30,
	CHARA32 = 31,
	CHARAMAX = 32,
}

//コース
[System.Serializable]
public enum COURSEID : int {
	/// <summary>
	/// COURSEIDMIN shares 0 with COURSE1, and COURSEIDMAX at 8 is one past COURSE8, which gives a
	/// count of eight courses.
	/// </summary>
	COURSEIDMIN = 0,
	COURSE1 = 0,
	COURSE2 = 1,
	COURSE3 = 2,
	COURSE4 = 3,
	COURSE5 = 4,
	COURSE6 = 5,
	COURSE7 = 6,
	COURSE8 = 7,
	COURSEIDMAX = 8,
}

//CPハムスターのデータ項目
[System.Serializable]
public enum CPHAMDATAIDX : int {
	SPRITEID = 0,
	CHUCOUNT = 1,
	FIRSTSP_MIN = 2,
	FIRSTSP_MAX = 3,
	CHUHIT_PER = 4,
	SCALE_MIN = 5,
	SCALE_MAX = 6,
}

//ハムスターのアニメーション
[System.Serializable]
public enum HAMANIMEID : int {
	RUN = 0,
	HI = 1,
	MISS = 2,
}

//ログレベル
[System.Serializable]
public enum LOGLEVEL : int {
	DEBUG = 0,
	INFO = 1,
	WARN = 2,
	ERROR = 3,
}

//動作モード
[System.Serializable]
public enum MODEID : int {
	DEBUG = 0,
	RELEASE = 1,
}

//数字の寄せ方
[System.Serializable]
public enum NUMALIGN : int {
	LEFT = 0,
	CENTER = 1,
	RIGHT = 2,
	ZERO = 3,
}

//数字の範囲
[System.Serializable]
public enum NUMDEF : int {
	/// <summary>
	/// NUMMIN and NUMMAX mark the ends of the range, 0 and 999.
	/// </summary>
	NUMMIN = 0,
	NUMMAX = 999,
}

//問題の種類
[System.Serializable]
public enum QUEKIND : int {
	PLUS = 0,
	MINUS = 1,
}

//BGM
[System.Serializable]
public enum BGMNAME : int {
	TITLE = 0,
}
