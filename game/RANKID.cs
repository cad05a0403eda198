/// <summary>
/// Serializable enum whose ordinal rises from RANK_E (0) to RANK_A (4).
/// </summary>
[System.Serializable]
public enum RANKID
{
	RANK_E,
	RANK_D,
	RANK_C,
	RANK_B,
	RANK_A,
}
