/// <summary>
/// Serializable enum of four values, PLUS through PLUS_AND_MINUS, numbered 0 to 3.
/// </summary>
[System.Serializable]
public enum QUETYPE
{
	PLUS,
	MINUS,
	PLUS_OR_MINUS,
	PLUS_AND_MINUS,
}
