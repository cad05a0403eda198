/// <summary>
/// Serializable enum in which NONE is 0, ahead of GOAL, MISS and RETIRE.
/// </summary>
[System.Serializable]
public enum RESULTID
{
	NONE,
	GOAL,
	MISS,
	RETIRE,
}
