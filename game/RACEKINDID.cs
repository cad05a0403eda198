/// <summary>
/// Serializable enum with two values: RACE is 0, TIMEATACK is 1.
/// </summary>
[System.Serializable]
public enum RACEKINDID
{
	RACE,
	TIMEATACK,
}
