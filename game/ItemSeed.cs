/*
 * Holds one collectible seed object with its Animator and an "img" sprite child. The course parks
 * it, places it along the track, and once it is collected, GetMoveAnmUpdate flies it to the target
 * point given to Initialize over 20 calls.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ItemSeed
{
    public GameObject obj;
    public SpriteRenderer spren;
    public Animator anm;
    private bool used;
    private Vector2 mvPos;
    private Vector2 mvVal;
    private bool mvflg;
    private int mvCnt;
    private int mvStep;
    public ItemSeed()
    {
        obj = null;
        anm = null;
        used = false;
    }

    public virtual void Initialize(GameObject go, Vector3 gmPos)
    {
        obj = go;
        // Local position is zeroed here, and the caller sets x and y afterward.
        obj.transform.localPosition = new Vector3(0, 0, 0);
        anm = (Animator) obj.GetComponent(typeof(Animator));
        spren = (SpriteRenderer) obj.transform.Find("img").GetComponent(typeof(SpriteRenderer));
        spren.enabled = true;
        used = false;
        mvPos = gmPos;
    }

    public virtual void Reset()
    {
        // y -20 keeps the seed off the course until SetOnCourse sets y to -1.4. Clearing mvStep
        // lets the collect animation run again in the next race.
        obj.transform.localPosition = new Vector3(0, -20f, 0);
        spren.enabled = true;
        used = false;
        mvStep = 0;
        anm.Play("default", -1, 0);
    }

    public virtual void SetPositionX(float sx)
    {
        Vector3 localPosition;
        localPosition = obj.transform.localPosition;
        localPosition.x = sx;
        obj.transform.localPosition = localPosition;
    }

    public virtual void SetOnCourse()
    {
        Vector3 localPosition;
        localPosition = obj.transform.localPosition;
        localPosition.y = -1.4f;
        obj.transform.localPosition = localPosition;
    }

    public virtual void GetMoveAnmUpdate()
    {
        switch (mvStep)
        {
            case 0:
                anm.Play("big");
                mvflg = true;
                mvCnt = 0;
                // The step is one twentieth of the remaining offset: from (0, -1.4) to (10, 5) it
                // is (0.5, 0.32). The cast to Vector2 drops z, so the step never moves z.
                mvVal = (mvPos - (Vector2) obj.transform.localPosition) / 20f;
                mvStep++;
                break;
            case 1:
                mvCnt++;
                // Calls 1 to 19 move the seed by one step, and call 20 snaps it to the exact
                // target, so small float errors do not add up. The snap sets z to 0.
                if (mvCnt == 20)
                {
                    obj.transform.localPosition = mvPos;
                    anm.Play("get", -1, 0);
                    mvStep++;
                }
                else
                {
                    obj.transform.localPosition = obj.transform.localPosition + ((Vector3) mvVal);
                }

                break;
            // Finished: later calls leave the seed where it is.
            case 2:
                break;
        }
    }
}
