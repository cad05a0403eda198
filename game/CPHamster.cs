/*
 * Gives a race hamster its speed, size and a repeating "chusen" timer, all taken from one data
 * row. Initialize reads the row and sets the fields. The caller then ticks ChusenUpdate, and each
 * time it reports true it can roll DoChusen for a random success check.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CPHamster : Hamster
{
    public int ChusenCountNum;
    public float SpeedUpSuccessPer;
    public int ChusenCount;
    public bool GoalFlg;
    public CPHamster()
    {
    }

    public virtual void Initialize(GameObject go, UnityScript.Lang.Array data)
    {
        HamsterGo = go;
        HamsterAnm = (Animator) go.transform.GetChild(0).GetComponent(typeof(Animator));
        // Each data entry must hold a boxed number of the type being unboxed, and RunSpeed is
        // drawn uniformly between data[2] and data[3].
        float minValue = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(data[2]);
        float maxValue = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(data[3]);
        RunSpeed = UnityEngine.Random.Range(minValue, maxValue);
        ChusenCountNum = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(data[1]);
        SpeedUpSuccessPer = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(data[4]);
        minValue = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(data[5]);
        maxValue = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(data[6]);
        // Only x and y are scaled, so z keeps its prefab value.
        float scale = UnityEngine.Random.Range(minValue, maxValue);
        Vector3 localScale;
        localScale = HamsterGo.transform.localScale;
        localScale.x = scale;
        HamsterGo.transform.localScale = localScale;
        localScale = HamsterGo.transform.localScale;
        localScale.y = scale;
        HamsterGo.transform.localScale = localScale;
        // A larger hamster is lifted so it still rests on the course: scale 1.5 gives y = 0.5 *
        // 1.2 = 0.6, while a scale of 1 or less leaves the position alone.
        if (scale > 1f)
        {
            scale -= 1f;
            Vector3 localPosition;
            localPosition = HamsterGo.transform.localPosition;
            localPosition.y = scale * 1.2f;
            HamsterGo.transform.localPosition = localPosition;
        }

        ChusenCount = 0;
        GoalFlg = false;
    }

    public virtual bool ChusenUpdate()
    {
        bool result;
        result = false;
        // With ChusenCountNum 3, the calls return false, false, true, then the count restarts. A
        // value of 1 or less makes every call return true.
        ChusenCount++;
        if (ChusenCount >= ChusenCountNum)
        {
            result = true;
            ChusenCount = 0;
        }

        return result;
    }

    public virtual bool DoChusen()
    {
        // The integer Range yields 0 to 99, so SpeedUpSuccessPer 0.3 makes 0 to 29 succeed (30%).
        // Values of 1 or more always succeed, and 0 or less never do.
        return UnityEngine.Random.Range(0, 100) < SpeedUpSuccessPer * 100f;
    }
}
