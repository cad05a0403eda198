/*
 * Serializable player record holding selection, progress, currency and timestamps; Initialize
 * resets every field to new-player defaults.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GameData
{
	public CHARAID SelectCharaId;

	public int ExPoint;

	public RANKID Rank;

	/// <summary>
	/// One entry per character id; CharaSelectMain treats zero as not owned and any positive value
	/// as owned.
	/// </summary>
	public int[] HaveChara;

	public float[] TATimes;

	public int Tane;

	public int[] RaceResult;

	public DateTime LastLoginBonusTime;

	public DateTime LastPlayAdVideoTime;

	public COURSEID LastCourseID;

    public virtual void Initialize()
    {
        this.SelectCharaId = CHARAID.CHARAMIN;
        this.ExPoint = 0;
        this.Rank = RANKID.RANK_E;
        this.HaveChara = new int[(int)CHARAID.CHARAMAX];
        // Only the first character starts out owned.
        this.HaveChara[0] = 1;
        this.TATimes = new float[(int)TAKIND.MAX];
        for (int i = 0; i < (int)TAKIND.MAX; i++)
        {
            // Every TATimes entry starts at the 999.99f placeholder.
            this.TATimes[i] = 999.99f;
        }
        this.Tane = 100;
        // RaceResult always has four zeroed entries, independent of any enum size.
        this.RaceResult = new int[4];
        this.LastLoginBonusTime = DateTime.Now;
        this.LastPlayAdVideoTime = new DateTime(2015, 11, 1, 12, 0, 0, DateTimeKind.Local);
        this.LastCourseID = COURSEID.COURSEIDMIN;
    }
}
