/*
 * Serializable enum whose MIN and MAX bound its four entries.
 */
using System;

[Serializable]
public enum TAKIND
{
	/// <summary>
	/// MIN shares 0 with TIMEATACK1, so counting from MIN while below MAX visits all four entries.
	/// </summary>
	MIN = 0,
	TIMEATACK1 = 0,
	TIMEATACK2 = 1,
	TIMEATACK3 = 2,
	TIMEATACK4 = 3,
	MAX = 4,
}
