/// <summary>
/// Serializable enum of ten values, ordinals running from CHARAID (0) to LAST_COURSE (9).
/// </summary>
[System.Serializable]
public enum SAVENAMES
{
	CHARAID,
	TOTAL_EXPOINT,
	RACER_RANK,
	HAVE_CHARA,
	TANE,
	TA_RECORD,
	RACE_RESULT,
	LAST_BONUS_TIME,
	LAST_AD_TIME,
	LAST_COURSE,
}
