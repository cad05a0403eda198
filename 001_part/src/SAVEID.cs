[System.Serializable]
public enum SAVEID
{
	/// <summary>
	/// Each key's numeric value is its position, so append new keys only.
	/// </summary>
	NOWCHARA,
	EXPOINT,
	PLRANK,
	HAVECHARA,
	TANE,
	TATIME,
	RACERESULT,
	LOGINBONUS,
	PLAYAD,
	LASTCOURSEID,
}
