/*
 * Turns per-rank course tables into RaceInfo objects. RaceChusen builds the table for a rank
 * through nested checks, draws one row with UnityEngine.Random.Range, and unboxes its ten columns
 * into a new RaceInfo. GetTimeAtackCourseData does the same from a fixed four-row table, but
 * chooses the row by the numeric value of its TAKIND argument instead of at random. Both methods
 * rebuild their tables on every call and return a new RaceInfo each time, so no state passes
 * between calls. Rows are read by column position: course id, distance, four prizes, then four
 * experience values.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

/// <summary>
/// Describes one race: the course, the distance stored in Kyori, and four prizes with four
/// experience values, one pair for each finishing place.
/// </summary>
[Serializable]
public class RaceInfo
{
	/// <summary>
	/// Set from column 0 of the chosen row. Within each random table every course id appears once,
	/// so each course listed for a rank has the same chance of being drawn.
	/// </summary>
	public COURSEID CourseId;

	/// <summary>
	/// Holds the column 1 integer unchanged, for example 300 for the COURSEIDMIN row of the RANK_E
	/// table, or 2000 for time-trial row 3.
	/// </summary>
	public int Kyori;

	/// <summary>
	/// Both methods in RaceData allocate exactly four entries here, with index i taken from column
	/// 2 + i of the row.
	/// </summary>
	public int[] Prizes;

	/// <summary>
	/// Both methods allocate four entries here, with index i taken from column 6 + i of the row.
	/// </summary>
	public int[] PrizeExp;
}

/// <summary>
/// Holds no fields. Each method's result depends only on its argument and, for RaceChusen, on
/// UnityEngine.Random.
/// </summary>
[Serializable]
public class RaceData : MonoBehaviour
{
    /// <summary>
    /// Picks one course at random from the table for the given rank. Each row holds the course id,
    /// the distance, four prize values, then four experience values. An unlisted rank yields a null
    /// table and fails at the length read.
    /// </summary>
    public virtual RaceInfo RaceChusen(RANKID lv)
    {
        // This three-row RANK_E table is kept only when lv is RANK_E; every other rank replaces it
        // below. Each row needs at least ten entries because the reads go up to column 9. Columns
        // 1 to 9 hold integer literals, which UnboxInt32 reads back as ints.
        Array courseTable = (Array)new object[][]
        {
            new object[]
            {
                COURSEID.COURSEIDMIN,
                300,
                10,
                5,
                2,
                0,
                8,
                6,
                3,
                1
            },
            new object[]
            {
                COURSEID.COURSE2,
                600,
                20,
                10,
                5,
                0,
                8,
                6,
                3,
                1
            },
            new object[]
            {
                COURSEID.COURSE3,
                800,
                20,
                10,
                5,
                0,
                8,
                6,
                3,
                1
            }
        };
        // The nested checks choose a table per rank in the same way as the opponent tables: E
        // keeps the default, then D, C, B and A, and anything else gets null.
        if (lv != RANKID.RANK_E)
        {
            // Reached for every rank except RANK_E. As with the opponent tables, the tables appear
            // in reverse rank order in the source. Each rank's table sits in the else of the check
            // that names it, except RANK_A, whose table is in the if. The number of courses grows
            // with rank: 3 for E, 5 for D, 6 for C, 7 for B and 8 for A.
            if (lv != RANKID.RANK_D)
            {
                // Ranks other than E and D continue here. The else of this check builds the
                // six-row RANK_C table, COURSEIDMIN to COURSE6.
                if (lv != RANKID.RANK_C)
                {
                    // Ranks other than E, D and C continue here. The else builds the seven-row
                    // RANK_B table, which adds COURSE7.
                    if (lv != RANKID.RANK_B)
                    {
                        // Only RANK_A passes this check, and it is the only rank whose table
                        // includes COURSE8. Its COURSE7 and COURSE8 rows are the only rows in
                        // RaceData with a nonzero value in column 5, which becomes Prizes[3].
                        if (lv == RANKID.RANK_A)
                        {
                            // All experience values in the RANK_A table are 0, so races at this
                            // rank give prizes but no experience.
                            courseTable = (Array)new object[][]
                            {
                                new object[]
                                {
                                    COURSEID.COURSEIDMIN,
                                    800,
                                    30,
                                    15,
                                    10,
                                    0,
                                    0,
                                    0,
                                    0,
                                    0
                                },
                                new object[]
                                {
                                    COURSEID.COURSE2,
                                    1000,
                                    50,
                                    30,
                                    20,
                                    0,
                                    0,
                                    0,
                                    0,
                                    0
                                },
                                new object[]
                                {
                                    COURSEID.COURSE3,
                                    1500,
                                    60,
                                    30,
                                    10,
                                    0,
                                    0,
                                    0,
                                    0,
                                    0
                                },
                                new object[]
                                {
                                    COURSEID.COURSE4,
                                    2000,
                                    80,
                                    60,
                                    30,
                                    0,
                                    0,
                                    0,
                                    0,
                                    0
                                },
                                new object[]
                                {
                                    COURSEID.COURSE5,
                                    999,
                                    80,
                                    50,
                                    20,
                                    0,
                                    0,
                                    0,
                                    0,
                                    0
                                },
                                new object[]
                                {
                                    COURSEID.COURSE6,
                                    1111,
                                    80,
                                    50,
                                    20,
                                    0,
                                    0,
                                    0,
                                    0,
                                    0
                                },
                                new object[]
                                {
                                    COURSEID.COURSE7,
                                    777,
                                    77,
                                    55,
                                    22,
                                    7,
                                    0,
                                    0,
                                    0,
                                    0
                                },
                                new object[]
                                {
                                    COURSEID.COURSE8,
                                    2222,
                                    100,
                                    60,
                                    30,
                                    10,
                                    0,
                                    0,
                                    0,
                                    0
                                }
                            };
                        }
                        else
                        {
                            // Leaves courseTable null, so the Range call below throws.
                            courseTable = null;
                        }
                    }
                    else
                    {
                        // The RANK_B rows follow the pattern of the lower ranks: column 5,
                        // Prizes[3], is 0 and column 9, PrizeExp[3], is 1 in every row.
                        courseTable = (Array)new object[][]
                        {
                            new object[]
                            {
                                COURSEID.COURSEIDMIN,
                                800,
                                20,
                                9,
                                3,
                                0,
                                15,
                                10,
                                5,
                                1
                            },
                            new object[]
                            {
                                COURSEID.COURSE2,
                                1000,
                                30,
                                15,
                                10,
                                0,
                                20,
                                15,
                                10,
                                1
                            },
                            new object[]
                            {
                                COURSEID.COURSE3,
                                1400,
                                35,
                                20,
                                10,
                                0,
                                20,
                                15,
                                10,
                                1
                            },
                            new object[]
                            {
                                COURSEID.COURSE4,
                                1800,
                                40,
                                20,
                                10,
                                0,
                                25,
                                15,
                                10,
                                1
                            },
                            new object[]
                            {
                                COURSEID.COURSE5,
                                999,
                                50,
                                20,
                                10,
                                0,
                                20,
                                15,
                                10,
                                1
                            },
                            new object[]
                            {
                                COURSEID.COURSE6,
                                1111,
                                50,
                                20,
                                10,
                                0,
                                20,
                                15,
                                10,
                                1
                            },
                            new object[]
                            {
                                COURSEID.COURSE7,
                                777,
                                50,
                                20,
                                10,
                                0,
                                20,
                                15,
                                10,
                                1
                            }
                        };
                    }
                }
                else
                {
                    // RANK_C table. Its first row, COURSEIDMIN, gives prizes 15, 8, 4, 0 and
                    // experience 10, 8, 6, 1.
                    courseTable = (Array)new object[][]
                    {
                        new object[]
                        {
                            COURSEID.COURSEIDMIN,
                            600,
                            15,
                            8,
                            4,
                            0,
                            10,
                            8,
                            6,
                            1
                        },
                        new object[]
                        {
                            COURSEID.COURSE2,
                            1000,
                            25,
                            12,
                            6,
                            0,
                            15,
                            10,
                            5,
                            1
                        },
                        new object[]
                        {
                            COURSEID.COURSE3,
                            1200,
                            30,
                            15,
                            8,
                            0,
                            15,
                            10,
                            5,
                            1
                        },
                        new object[]
                        {
                            COURSEID.COURSE4,
                            1400,
                            40,
                            20,
                            10,
                            0,
                            15,
                            10,
                            5,
                            1
                        },
                        new object[]
                        {
                            COURSEID.COURSE5,
                            999,
                            50,
                            20,
                            10,
                            0,
                            15,
                            10,
                            5,
                            1
                        },
                        new object[]
                        {
                            COURSEID.COURSE6,
                            1111,
                            50,
                            20,
                            10,
                            0,
                            15,
                            10,
                            5,
                            1
                        }
                    };
                }
            }
            else
            {
                // RANK_D table, with five rows from COURSEIDMIN to COURSE5. The first three prizes
                // rise from 12, 6, 2 in the first row to 40, 20, 10 in the last.
                courseTable = (Array)new object[][]
                {
                    new object[]
                    {
                        COURSEID.COURSEIDMIN,
                        500,
                        12,
                        6,
                        2,
                        0,
                        8,
                        6,
                        3,
                        1
                    },
                    new object[]
                    {
                        COURSEID.COURSE2,
                        800,
                        16,
                        8,
                        4,
                        0,
                        8,
                        6,
                        3,
                        1
                    },
                    new object[]
                    {
                        COURSEID.COURSE3,
                        1000,
                        20,
                        10,
                        5,
                        0,
                        10,
                        6,
                        3,
                        1
                    },
                    new object[]
                    {
                        COURSEID.COURSE4,
                        1200,
                        30,
                        15,
                        8,
                        0,
                        10,
                        6,
                        5,
                        1
                    },
                    new object[]
                    {
                        COURSEID.COURSE5,
                        999,
                        40,
                        20,
                        10,
                        0,
                        10,
                        8,
                        5,
                        1
                    }
                };
            }
        }
        // A new RaceInfo is created on each call, so callers can change the returned object
        // without affecting later draws.
        RaceInfo raceInfo = new RaceInfo();
        // The upper bound of Range is exclusive, so every row can be picked and the index never
        // overruns.
        int rowIndex = UnityEngine.Random.Range(0, courseTable.length);
        // Reads the drawn row as a plain object. With the three-row RANK_E table, rowIndex is 0, 1
        // or 2.
        object rowObj = courseTable[rowIndex];
        // The row is converted to an Array only when it is not one already. The converted value is
        // used just for the reads below and is not written back into the table.
        if (!(rowObj is Array))
        {
            rowObj = RuntimeServices.Coerce(rowObj, typeof(Array));
        }
        // From here on the row is read only by column position, so adding a column anywhere but
        // the end shifts every value read after it.
        Array row = (Array)rowObj;
        // The cast to COURSEID needs the boxed enum stored in the row, which is why column 0 holds
        // COURSEID values rather than plain integers.
        raceInfo.CourseId = (COURSEID)row[0];
        // UnboxInt32 turns the boxed integer in column 1 into Kyori. For the RANK_A COURSE5 row
        // that is 999.
        raceInfo.Kyori = RuntimeServices.UnboxInt32(row[1]);
        // Sends columns 2 to 5 as one line of text to Global.DebugPrint. The string is built
        // before the call whatever DebugPrint then does with it, and nothing here reads a result
        // back.
        Global.DebugPrint("r2:" + row[2] + " r3:" + row[3] + " r4:" + row[4] + " r5:" + row[5]);
        // Allocated after the row is read, with a fixed length of four whatever table was used.
        raceInfo.Prizes = new int[4];
        raceInfo.PrizeExp = new int[4];
        // Columns 2 to 5 map to Prizes[0] to [3] and columns 6 to 9 to PrizeExp[0] to [3]. For
        // example, the first RANK_E row gives prizes 10, 5, 2, 0 and experience 8, 6, 3, 1.
        for (int i = 0; i < 4; i++)
        {
            // The prize for slot i comes from column 2 + i. For example, the RANK_A COURSE7 row
            // gives Prizes 77, 55, 22, 7.
            raceInfo.Prizes[i] = RuntimeServices.UnboxInt32(row[2 + i]);
            // The experience for slot i comes from column 6 + i. In that same RANK_A row all four
            // are 0.
            raceInfo.PrizeExp[i] = RuntimeServices.UnboxInt32(row[6 + i]);
        }
        // The returned RaceInfo has all four fields set, with both arrays filled.
        return raceInfo;
    }

    /// <summary>
    /// Time-trial courses are fixed by kind, not drawn at random. The value of rk is used directly
    /// as a row index, so it must be between 0 and 3.
    /// </summary>
    public virtual RaceInfo GetTimeAtackCourseData(TAKIND rk)
    {
        // A new RaceInfo is returned on every call, as in RaceChusen.
        RaceInfo raceInfo = new RaceInfo();
        // Only first place, index 0, and the last slot, index 3, carry nonzero values. For
        // example, row 0 gives prize 5 with experience 2 for first place, and experience 1 in the
        // last slot.
        Array courseTable = (Array)new object[][]
        {
            new object[]
            {
                COURSEID.COURSEIDMIN,
                500,
                5,
                0,
                0,
                0,
                2,
                0,
                0,
                1
            },
            new object[]
            {
                COURSEID.COURSE2,
                1000,
                10,
                0,
                0,
                0,
                3,
                0,
                0,
                1
            },
            new object[]
            {
                COURSEID.COURSE3,
                1500,
                15,
                0,
                0,
                0,
                4,
                0,
                0,
                1
            },
            new object[]
            {
                COURSEID.COURSE4,
                2000,
                20,
                0,
                0,
                0,
                5,
                0,
                0,
                1
            }
        };
        // The enum's numeric value picks the row directly, so the rows are in TAKIND order. For
        // example, a value of 2 selects the COURSE3 row with distance 1500. A new time-trial kind
        // needs a matching row appended to this table.
        object rowObj = courseTable[(int)rk];
        // Same conversion as in RaceChusen. The converted row is used only for the reads below.
        if (!(rowObj is Array))
        {
            rowObj = RuntimeServices.Coerce(rowObj, typeof(Array));
        }
        Array row = (Array)rowObj;
        // Column 0 must hold a boxed COURSEID for this cast, as in the random tables.
        raceInfo.CourseId = (COURSEID)row[0];
        // Distances run 500, 1000, 1500 and 2000 across rows 0 to 3.
        raceInfo.Kyori = RuntimeServices.UnboxInt32(row[1]);
        raceInfo.Prizes = new int[4];
        raceInfo.PrizeExp = new int[4];
        // Uses the same column mapping as RaceChusen. For example, row 3 gives Prizes 20, 0, 0, 0
        // and PrizeExp 5, 0, 0, 1.
        for (int i = 0; i < 4; i++)
        {
            raceInfo.Prizes[i] = RuntimeServices.UnboxInt32(row[2 + i]);
            raceInfo.PrizeExp[i] = RuntimeServices.UnboxInt32(row[6 + i]);
        }
        return raceInfo;
    }

	/// <summary>
	/// Main has an empty body, so calling it has no effect.
	/// </summary>
	public virtual void Main()
	{
	}
}
