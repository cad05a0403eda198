/*
 * Supplies computer-controlled opponents for a race, chosen by rank. GetCpHamsterThree asks
 * GetCpHamstersAllDataByRankId for the table that matches the rank, shuffles that table in place
 * with random swaps, and returns its first three rows as a new list. The table method builds a new
 * UnityScript Array of boxed rows on every call and picks it through nested rank checks. No state
 * is kept between calls, so one call's shuffle never reaches a later call. Randomness comes from
 * UnityEngine.Random's shared generator, so seeding that generator elsewhere changes which
 * opponents are drawn.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

/// <summary>
/// The component declares no fields. Both methods work only from their rank argument and
/// UnityEngine.Random, so every instance behaves the same and separate instances share nothing
/// through this class.
/// </summary>
[Serializable]
public class CpHamsterData : MonoBehaviour
{
	/// <summary>
	/// The constructor is empty and there is no per-instance state for it to set up. Unity creates
	/// MonoBehaviour instances itself, so any setup this component needs belongs in Awake or Start,
	/// not here.
	/// </summary>
	public CpHamsterData()
	{
	}

    /// <summary>
    /// Returns three opponent rows drawn at random from the table for the given rank. The table
    /// must hold at least three rows, or the reads of slots 1 and 2 fail; a null table, as returned
    /// for an unlisted rank, fails at the length read.
    /// </summary>
    public virtual List<Array> GetCpHamsterThree(RANKID lv)
    {
        // Each entry of the list is one whole table row, so callers read the character id and
        // tuning values by the same column positions as the table.
        List<Array> list = new List<Array>();
        // The table is a new allocation on each call, so shuffling it in place below changes
        // nothing that another caller can see. Its row count sets how many swaps the loop makes:
        // the RANK_E and RANK_B tables have 10 rows, RANK_D and RANK_C have 11, and RANK_A has 19,
        // so a RANK_A call makes 19 swaps.
        Array table = this.GetCpHamstersAllDataByRankId(lv);
        // Shuffles in place by swapping each slot with a slot picked from the whole range, not
        // only the part still unshuffled. Every row can still land in the first three slots, but
        // the orderings do not come out equally likely.
        for (int i = 0; i < table.length; i++)
        {
            // The upper bound of the integer Range is exclusive, so swapIndex is always a valid
            // index between 0 and length - 1.
            int swapIndex = UnityEngine.Random.Range(0, table.length);
            // The current row is held aside before slot i is overwritten, so the two assignments
            // below make a swap and no row is lost or duplicated.
            object rowObj = table[i];
            // When a slot already holds an Array, the coercion is skipped. Only the value held
            // aside is coerced. The row copied into slot i on the next line keeps whatever form it
            // had, while the coerced row is written to slot swapIndex. After the loop, the slots
            // can therefore hold a mix of coerced and uncoerced rows.
            if (!(rowObj is Array))
            {
                // Rows are built as object[] and reach here as loose objects, so they are coerced
                // to Array before the swap; the later reads of slots 0 to 2 coerce again for the
                // same reason.
                rowObj = RuntimeServices.Coerce(rowObj, typeof(Array));
            }
            // The cast relies on the value being an Array by this point, either from the start or
            // through the coercion above.
            Array row = (Array)rowObj;
            // Slot i takes the row that sat at swapIndex. When swapIndex equals i, this line and
            // the next both write slot i, and the row ends up where it started. For example, with
            // a 10-row table and i = 4, a draw of 4 leaves slot 4 holding its own row.
            table[i] = table[swapIndex];
            // Because swapIndex ranges over the whole table, a row moved ahead of i can move again
            // when the loop reaches its new slot. For example, at i = 0 with swapIndex = 7 the
            // first row goes to slot 7, and at i = 7 it is swapped once more to wherever that draw
            // points. A row moved behind i is not visited by the loop again, but a later draw can
            // still pull it forward into the current slot.
            table[swapIndex] = row;
        }
        // The first three slots after the shuffle are the picks. Since rows are only swapped, the
        // three are distinct rows, but a character that appears twice in a table could be chosen
        // twice.
        list.Add((Array)RuntimeServices.Coerce(table[0], typeof(Array)));
        // Slot 1 is the second pick. Each of the five tables built by GetCpHamstersAllDataByRankId
        // holds at least 10 rows, so for ranks E to A this read and the next stay in range.
        list.Add((Array)RuntimeServices.Coerce(table[1], typeof(Array)));
        // Slot 2 is the third and last pick. Rows from slot 3 onward are shuffled but never
        // returned, so with a 10-row table seven rows go unused on each call, and with the 19-row
        // RANK_A table sixteen do.
        list.Add((Array)RuntimeServices.Coerce(table[2], typeof(Array)));
        // The list holds exactly three rows in slot order, so index 0 for a caller is the row that
        // landed in slot 0. The list and the rows in it come from this call alone, so a caller may
        // keep or change them without affecting later calls.
        return list;
    }

    /// <summary>
    /// Builds a fresh table on every call, so callers may shuffle or change the result without
    /// touching any shared state.
    /// </summary>
    public virtual Array GetCpHamstersAllDataByRankId(RANKID lv)
    {
        // Each row holds the character id, an integer, and five floats. Readers find the values by
        // position, so a new row must keep the same order and count. The default table is the
        // RANK_E table and is kept only when lv is RANK_E.
        Array hamsterTable = (Array)new object[][]
        {
            new object[]
            {
                CHARAID.CHARAMIN,
                80,
                1f,
                3f,
                0.35f,
                0.8f,
                1.2f
            },
            new object[]
            {
                CHARAID.CHARA2,
                80,
                1f,
                3f,
                0.35f,
                0.8f,
                1.2f
            },
            new object[]
            {
                CHARAID.CHARA3,
                80,
                1f,
                3f,
                0.35f,
                0.8f,
                1.2f
            },
            new object[]
            {
                CHARAID.CHARA4,
                80,
                1f,
                3f,
                0.35f,
                0.8f,
                1.2f
            },
            new object[]
            {
                CHARAID.CHARA5,
                80,
                1f,
                3f,
                0.35f,
                0.3f,
                1f
            },
            new object[]
            {
                CHARAID.CHARA8,
                75,
                1f,
                3f,
                0.35f,
                0.8f,
                2f
            },
            new object[]
            {
                CHARAID.CHARA9,
                75,
                1f,
                3f,
                0.35f,
                0.8f,
                1.2f
            },
            new object[]
            {
                CHARAID.CHARA10,
                75,
                1f,
                3f,
                0.35f,
                0.8f,
                1.2f
            },
            new object[]
            {
                CHARAID.CHARA6,
                70,
                2f,
                5f,
                0.4f,
                0.6f,
                2f
            },
            new object[]
            {
                CHARAID.CHARA12,
                90,
                1f,
                1f,
                0.6f,
                0.4f,
                1.6f
            }
        };
        // The nested checks select one table per rank: E keeps the default, then D, C, B and A
        // each replace it. Any other value falls to the innermost else and gets null.
        if (lv != RANKID.RANK_E)
        {
            // Only ranks other than RANK_E reach this check. The tables sit in reverse rank order
            // in the source. The RANK_A table is innermost, and the RANK_B, RANK_C and RANK_D
            // tables follow in the else blocks of the checks for those ranks. So each rank's table
            // is in the else of the check that names it, except RANK_A, whose table is in the if.
            // The RANK_D table, in this check's else, repeats the CHARA6 and CHARA12 rows of the
            // RANK_E table with the same values.
            if (lv != RANKID.RANK_D)
            {
                // Reached for ranks other than E and D. The RANK_C table, in this check's else
                // block, shares its CHARA11 row unchanged with the RANK_D table. Its CHARA7 row
                // differs from the RANK_D one only in the last value, 1.2 against 1.6. Its CHARA23
                // row carries the same values as the CHARA23 row in the RANK_B table.
                if (lv != RANKID.RANK_C)
                {
                    // Reached for ranks other than E, D and C. The RANK_B table sits in this
                    // check's else block, and it shares no character with the RANK_E table. It is
                    // the only table in this method with a boxed int among its float columns.
                    if (lv != RANKID.RANK_B)
                    {
                        // Only RANK_A passes this check. Any rank value that fails all five
                        // comparisons reaches the else below. The RANK_A table is the only one
                        // with a CHARA32 row. It is also the only one where the integer after the
                        // character id drops as low as 30, against a lowest value of 50 in RANK_B
                        // and 60 in RANK_D and RANK_C.
                        if (lv == RANKID.RANK_A)
                        {
                            // The RANK_A table is the largest, with 19 rows.
                            hamsterTable = (Array)new object[][]
                            {
                                new object[]
                                {
                                    CHARAID.CHARAMIN,
                                    55,
                                    1f,
                                    3f,
                                    0.45f,
                                    0.8f,
                                    1.2f
                                },
                                new object[]
                                {
                                    CHARAID.CHARA15,
                                    55,
                                    1f,
                                    3f,
                                    0.45f,
                                    0.8f,
                                    2f
                                },
                                new object[]
                                {
                                    CHARAID.CHARA9,
                                    55,
                                    1f,
                                    3f,
                                    0.45f,
                                    0.3f,
                                    1.2f
                                },
                                new object[]
                                {
                                    CHARAID.CHARA10,
                                    55,
                                    1f,
                                    3f,
                                    0.45f,
                                    0.5f,
                                    1.2f
                                },
                                new object[]
                                {
                                    CHARAID.CHARA17,
                                    50,
                                    1f,
                                    3f,
                                    0.45f,
                                    0.8f,
                                    1.2f
                                },
                                new object[]
                                {
                                    CHARAID.CHARA21,
                                    50,
                                    1f,
                                    3f,
                                    0.45f,
                                    0.8f,
                                    2f
                                },
                                new object[]
                                {
                                    CHARAID.CHARA24,
                                    50,
                                    1f,
                                    3f,
                                    0.45f,
                                    0.8f,
                                    2f
                                },
                                new object[]
                                {
                                    CHARAID.CHARA25,
                                    50,
                                    1f,
                                    3f,
                                    0.45f,
                                    0.3f,
                                    1.2f
                                },
                                new object[]
                                {
                                    CHARAID.CHARA26,
                                    50,
                                    1f,
                                    3f,
                                    0.45f,
                                    0.8f,
                                    2f
                                },
                                new object[]
                                {
                                    CHARAID.CHARA27,
                                    50,
                                    1f,
                                    3f,
                                    0.45f,
                                    0.8f,
                                    1.2f
                                },
                                new object[]
                                {
                                    CHARAID.CHARA6,
                                    50,
                                    2f,
                                    5f,
                                    0.55f,
                                    0.6f,
                                    1.4f
                                },
                                new object[]
                                {
                                    CHARAID.CHARA12,
                                    40,
                                    1f,
                                    1f,
                                    0.65f,
                                    0.8f,
                                    2f
                                },
                                new object[]
                                {
                                    CHARAID.CHARA11,
                                    50,
                                    2f,
                                    4f,
                                    0.55f,
                                    0.8f,
                                    2f
                                },
                                new object[]
                                {
                                    CHARAID.CHARA7,
                                    50,
                                    3f,
                                    6f,
                                    0.65f,
                                    0.3f,
                                    1.2f
                                },
                                new object[]
                                {
                                    CHARAID.CHARA30,
                                    40,
                                    1f,
                                    2f,
                                    0.65f,
                                    0.3f,
                                    2f
                                },
                                new object[]
                                {
                                    CHARAID.CHARA31,
                                    50,
                                    1f,
                                    2f,
                                    0.55f,
                                    0.3f,
                                    2f
                                },
                                new object[]
                                {
                                    CHARAID.CHARA18,
                                    60,
                                    8f,
                                    12f,
                                    0.45f,
                                    0.3f,
                                    2f
                                },
                                new object[]
                                {
                                    CHARAID.CHARA23,
                                    50,
                                    1f,
                                    2f,
                                    0.65f,
                                    1.2f,
                                    2f
                                },
                                new object[]
                                {
                                    CHARAID.CHARA32,
                                    30,
                                    10f,
                                    15f,
                                    0.75f,
                                    0.6f,
                                    1.4f
                                }
                            };
                        }
                        else
                        {
                            // A null return makes GetCpHamsterThree throw when it reads length, so
                            // every rank passed in must have a table here.
                            hamsterTable = null;
                        }
                    }
                    else
                    {
                        // In the CHARA18 row of this table the third value is the integer 8, not
                        // 8f, so it is boxed as an int while the other tables store a float there.
                        // Code that unboxes that slot as a float would not accept it as written.
                        hamsterTable = (Array)new object[][]
                        {
                            new object[]
                            {
                                CHARAID.CHARA24,
                                65,
                                1f,
                                3f,
                                0.35f,
                                0.8f,
                                2f
                            },
                            new object[]
                            {
                                CHARAID.CHARA25,
                                65,
                                1f,
                                3f,
                                0.35f,
                                0.8f,
                                1.2f
                            },
                            new object[]
                            {
                                CHARAID.CHARA26,
                                60,
                                1f,
                                3f,
                                0.35f,
                                0.8f,
                                2f
                            },
                            new object[]
                            {
                                CHARAID.CHARA27,
                                60,
                                1f,
                                3f,
                                0.35f,
                                0.3f,
                                1.2f
                            },
                            new object[]
                            {
                                CHARAID.CHARA28,
                                55,
                                1f,
                                3f,
                                0.35f,
                                0.8f,
                                1.2f
                            },
                            new object[]
                            {
                                CHARAID.CHARA29,
                                55,
                                1f,
                                3f,
                                0.35f,
                                0.3f,
                                1.2f
                            },
                            new object[]
                            {
                                CHARAID.CHARA18,
                                70,
                                8,
                                12f,
                                0.3f,
                                0.3f,
                                2f
                            },
                            new object[]
                            {
                                CHARAID.CHARA23,
                                60,
                                1f,
                                2f,
                                0.6f,
                                1.2f,
                                2f
                            },
                            new object[]
                            {
                                CHARAID.CHARA30,
                                50,
                                1f,
                                2f,
                                0.6f,
                                0.3f,
                                2f
                            },
                            new object[]
                            {
                                CHARAID.CHARA31,
                                50,
                                5f,
                                15f,
                                0.5f,
                                0.3f,
                                2f
                            }
                        };
                    }
                }
                else
                {
                    // The RANK_C table has 11 rows.
                    hamsterTable = (Array)new object[][]
                    {
                        new object[]
                        {
                            CHARAID.CHARA15,
                            70,
                            1f,
                            3f,
                            0.35f,
                            0.8f,
                            1.2f
                        },
                        new object[]
                        {
                            CHARAID.CHARA16,
                            70,
                            1f,
                            3f,
                            0.35f,
                            0.8f,
                            2f
                        },
                        new object[]
                        {
                            CHARAID.CHARA17,
                            70,
                            1f,
                            3f,
                            0.35f,
                            0.8f,
                            1.5f
                        },
                        new object[]
                        {
                            CHARAID.CHARA18,
                            70,
                            1f,
                            3f,
                            0.35f,
                            0.3f,
                            1.2f
                        },
                        new object[]
                        {
                            CHARAID.CHARA20,
                            70,
                            1f,
                            3f,
                            0.35f,
                            0.8f,
                            2f
                        },
                        new object[]
                        {
                            CHARAID.CHARA21,
                            70,
                            1f,
                            3f,
                            0.35f,
                            0.8f,
                            2f
                        },
                        new object[]
                        {
                            CHARAID.CHARA22,
                            70,
                            1f,
                            3f,
                            0.35f,
                            0.8f,
                            1.2f
                        },
                        new object[]
                        {
                            CHARAID.CHARA11,
                            65,
                            2f,
                            4f,
                            0.5f,
                            0.8f,
                            2f
                        },
                        new object[]
                        {
                            CHARAID.CHARA7,
                            60,
                            3f,
                            6f,
                            0.6f,
                            0.3f,
                            1.2f
                        },
                        new object[]
                        {
                            CHARAID.CHARA19,
                            70,
                            8f,
                            12f,
                            0.3f,
                            0.5f,
                            2f
                        },
                        new object[]
                        {
                            CHARAID.CHARA23,
                            60,
                            1f,
                            2f,
                            0.6f,
                            1.2f,
                            2f
                        }
                    };
                }
            }
            else
            {
                // The RANK_D table has 11 rows, and several characters here also appear in the
                // RANK_E table.
                hamsterTable = (Array)new object[][]
                {
                    new object[]
                    {
                        CHARAID.CHARA8,
                        75,
                        1f,
                        3f,
                        0.35f,
                        0.8f,
                        1.2f
                    },
                    new object[]
                    {
                        CHARAID.CHARA9,
                        75,
                        1f,
                        3f,
                        0.35f,
                        0.8f,
                        2f
                    },
                    new object[]
                    {
                        CHARAID.CHARA10,
                        75,
                        1f,
                        3f,
                        0.35f,
                        0.3f,
                        1.2f
                    },
                    new object[]
                    {
                        CHARAID.CHARA13,
                        75,
                        1f,
                        3f,
                        0.35f,
                        0.8f,
                        1.2f
                    },
                    new object[]
                    {
                        CHARAID.CHARA14,
                        75,
                        1f,
                        3f,
                        0.35f,
                        0.8f,
                        1.5f
                    },
                    new object[]
                    {
                        CHARAID.CHARA15,
                        70,
                        1f,
                        3f,
                        0.35f,
                        0.8f,
                        1.2f
                    },
                    new object[]
                    {
                        CHARAID.CHARA16,
                        70,
                        1f,
                        3f,
                        0.35f,
                        0.6f,
                        1.2f
                    },
                    new object[]
                    {
                        CHARAID.CHARA6,
                        70,
                        2f,
                        5f,
                        0.4f,
                        0.6f,
                        2f
                    },
                    new object[]
                    {
                        CHARAID.CHARA12,
                        90,
                        1f,
                        1f,
                        0.6f,
                        0.4f,
                        1.6f
                    },
                    new object[]
                    {
                        CHARAID.CHARA11,
                        65,
                        2f,
                        4f,
                        0.5f,
                        0.8f,
                        2f
                    },
                    new object[]
                    {
                        CHARAID.CHARA7,
                        60,
                        3f,
                        6f,
                        0.6f,
                        0.3f,
                        1.6f
                    }
                };
            }
        }
        // The result can be null, but only for a rank outside E to A.
        return hamsterTable;
    }

    /// <summary>
    /// Main has an empty body, so calling it has no effect. Nothing in this class depends on it.
    /// </summary>
    public virtual void Main()
	{
	}
}
