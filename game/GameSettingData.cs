/*
 * Holds static tuning tables and constants; instances carry no state of their own. The readonly
 * arrays cannot be reassigned, but their elements can still be written at runtime.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GameSettingData : MonoBehaviour
{
    [NonSerialized]
    public static readonly int LoginBonusInterval = 21600;

    [NonSerialized]
    public static readonly QUETYPE[] RankQueType = new QUETYPE[]
    {
        QUETYPE.PLUS,
        QUETYPE.MINUS,
        QUETYPE.PLUS_OR_MINUS,
        QUETYPE.PLUS_OR_MINUS,
        QUETYPE.PLUS_AND_MINUS
    };

    [NonSerialized]
    public static readonly int[] LoginBonusGetPoints = new int[]
    {
        40,
        60,
        80,
        100,
        120,
        140,
        150
    };

    [NonSerialized]
    public const int GetAdPoint = 100;

    [NonSerialized]
    public const int GachaPlayPoint = 100;

    [NonSerialized]
    public const int PlayAdInterval = 90;

    [NonSerialized]
    public static readonly int[] RankPoints = new int[]
    {
        50,
        80,
        500,
        1000
    };

    [NonSerialized]
    public static readonly int[] RankCalcLimit = new int[]
    {
        10,
        10,
        30,
        100,
        200
    };

	public GameSettingData()
	{
	}

	public virtual void Main()
	{
	}
}
