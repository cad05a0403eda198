/*
 * Internal serializable enum of eleven values, starting with NONE at 0.
 */
using System;

[Serializable]
enum TITLEUSERCMD
{
	NONE,
	RACE,
	TIMEATACK,
	RACE1,
	RACE2,
	RACE3,
	RACE4,
	BACK,
	CHARASEL,
	GACHA,
	PLAYAD,
}
