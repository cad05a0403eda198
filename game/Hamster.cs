/*
 * Wraps a hamster GameObject for the race and keeps its speed clamped between MIN_SPEED and
 * MAX_SPEED. When speed crosses HIRUN_SPEED it swaps between the Run and Hi animations and their
 * particle objects, and while running it scales the animation rate with speed. Initialize binds
 * the Animator and the "RunParticle" and "HiRunParticle" objects under child 0, and it must run
 * before the animation and particle methods. A hit body and a speed-up effect can be attached as
 * children, and DestroyObject removes them with the hamster.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Hamster
{
    /// <summary>
    /// The constructor sets these limits to 1, 50 and 24.
    /// </summary>
    protected readonly float MIN_SPEED;
    protected readonly float MAX_SPEED;
    protected readonly float HIRUN_SPEED;
    public GameObject HamsterGo;
    protected Animator HamsterAnm;
    protected float RunSpeed;
    public int DownSpCount;
    /// <summary>
    /// Records the animation last started through this class; AddRunSpeed decides its transitions
    /// from this value instead of asking the Animator.
    /// </summary>
    public HAMANIMEID NowAnimation;
    public GameObject PlayerBodyGo;
    public Animator PlayerSpeedUpeffectAnm;
    public GameObject RunParticleGo;
    public GameObject HiRunParticleGo;
    public Hamster()
    {
        MIN_SPEED = 1f;
        MAX_SPEED = 50f;
        HIRUN_SPEED = 24f;
    }

    public virtual void Initialize(GameObject go)
    {
        RunSpeed = MIN_SPEED;
        NowAnimation = HAMANIMEID.RUN;
        DownSpCount = 0;
        HamsterGo = go;
        HamsterAnm = (Animator) go.transform.GetChild(0).GetComponent(typeof(Animator));
        RunParticleGo = go.transform.GetChild(0).Find("RunParticle").gameObject;
        HiRunParticleGo = go.transform.GetChild(0).Find("HiRunParticle").gameObject;
        PlayerBodyGo = null;
        PlayerSpeedUpeffectAnm = null;
    }

    public virtual void SetRunAnimation()
    {
        NowAnimation = HAMANIMEID.RUN;
        HamsterAnm.Play("Run", -1, 0);
    }

    public virtual void SetHiRunAnimation()
    {
        NowAnimation = HAMANIMEID.HI;
        HamsterAnm.Play("Hi", -1, 0);
    }

    public virtual void SetMissAnimation()
    {
        NowAnimation = HAMANIMEID.MISS;
        HamsterAnm.Play("Miss", -1, 0);
    }

    public virtual void PlayRunParticle()
    {
        RunParticleGo.SetActive(true);
    }

    public virtual void StopRunParticle()
    {
        RunParticleGo.SetActive(false);
    }

    public virtual void PlayHiRunParticle()
    {
        HiRunParticleGo.SetActive(true);
    }

    public virtual void StopHiRunParticle()
    {
        HiRunParticleGo.SetActive(false);
    }

    public virtual void StopAllParticle()
    {
        RunParticleGo.SetActive(false);
        HiRunParticleGo.SetActive(false);
    }

    public virtual void SetPosition(Vector2 p)
    {
        // Passing a Vector2 sets the local z to 0.
        HamsterGo.transform.localPosition = p;
    }

    public virtual void AddXPosition(float a)
    {
        float newX = HamsterGo.transform.localPosition.x + a;
        Vector3 localPosition;
        localPosition = HamsterGo.transform.localPosition;
        localPosition.x = newX;
        HamsterGo.transform.localPosition = localPosition;
    }

    public virtual float GetLocalXPosition()
    {
        return HamsterGo.transform.localPosition.x;
    }

    public virtual float GetWorldXPosition()
    {
        return HamsterGo.transform.position.x;
    }

    public virtual HAMANIMEID GetAnimationState()
    {
        return NowAnimation;
    }

    /// <summary>
    /// Adds sp to the speed rather than replacing it, clamped to the limits: 45 + 10 gives 50, and
    /// 3 - 5 gives 1. Animation and particles are left unchanged.
    /// </summary>
    public virtual void SetRunSpeed(float sp)
    {
        if (RunSpeed + sp <= MAX_SPEED)
        {
            if (RunSpeed + sp >= MIN_SPEED)
            {
                RunSpeed += sp;
            }
            else
            {
                RunSpeed = MIN_SPEED;
            }
        }
        else
        {
            RunSpeed = MAX_SPEED;
        }
    }

    public virtual float GetRunSpeed()
    {
        return RunSpeed;
    }

    /// <summary>
    /// Applies the same clamp as SetRunSpeed and then switches state. From 20 with asp 5, speed
    /// reaches 25, at least 24, while in RUN, so the hamster switches to Hi. Dropping below 24
    /// while in HI returns it to Run. A MISS state is never changed here. The method returns the
    /// new speed.
    /// </summary>
    public virtual float AddRunSpeed(float asp)
    {
        if (RunSpeed + asp <= MAX_SPEED)
        {
            if (RunSpeed + asp >= MIN_SPEED)
            {
                RunSpeed += asp;
            }
            else
            {
                RunSpeed = MIN_SPEED;
            }
        }
        else
        {
            RunSpeed = MAX_SPEED;
        }

        if (NowAnimation == HAMANIMEID.RUN && RunSpeed >= HIRUN_SPEED)
        {
            SetHiRunAnimation();
            StopRunParticle();
            PlayHiRunParticle();
            // Hi plays at normal rate because UpdateRunAnimationSpeed only adjusts the RUN state.
            HamsterAnm.speed = 1f;
        }
        else
        {
            if (NowAnimation == HAMANIMEID.HI && RunSpeed < HIRUN_SPEED)
            {
                PlayRunParticle();
                StopHiRunParticle();
                SetRunAnimation();
            }
        }

        // This runs after the transition, so a hamster that has just dropped back to Run gets its
        // scaled rate straight away.
        UpdateRunAnimationSpeed();
        return RunSpeed;
    }

    public virtual void SetZeroRunSpeed()
    {
        // This skips the MIN_SPEED clamp, and the next AddRunSpeed or SetRunSpeed call pulls the
        // speed up to at least 1.
        RunSpeed = 0;
    }

    protected virtual void UpdateRunAnimationSpeed()
    {
        if (NowAnimation == HAMANIMEID.RUN)
        {
            // Speed 11 gives (11 - 1) / 10 = 1, an animation rate of 2. The rate reaches the cap
            // of 3 at speed 21, and speed 0 gives 0.9.
            float addAnmSpeed = (RunSpeed - MIN_SPEED) / 10f;
            if (1f + addAnmSpeed <= 3f)
            {
                HamsterAnm.speed = 1f + addAnmSpeed;
            }
            else
            {
                HamsterAnm.speed = 3f;
            }
        }
    }

    public virtual void AddHitBody(GameObject body, Action<GameObject> cb)
    {
        // The body is placed at the hamster's origin and wired to the given callback. It must
        // carry a PlayerBody component, and a body attached earlier is no longer tracked once a
        // new one is added.
        body.transform.parent = HamsterGo.transform;
        body.transform.localPosition = new Vector3(0, 0, 0);
        PlayerBodyGo = body;
        ((PlayerBody) PlayerBodyGo.GetComponent(typeof(PlayerBody))).CallBack = cb;
    }

    public virtual void RemoveHitBody()
    {
        if (PlayerBodyGo != null)
        {
            UnityEngine.Object.Destroy(PlayerBodyGo);
            PlayerBodyGo = null;
        }
    }

    public virtual void AddSpeedUpEffect(GameObject efgo)
    {
        efgo.transform.parent = HamsterGo.transform;
        // PlaySpeedUpEffect uses the Animator stored here, so it needs this call to have run
        // first.
        efgo.transform.localPosition = new Vector3(-1.5f, 0.3f, -1.1f);
        PlayerSpeedUpeffectAnm = (Animator) efgo.GetComponent(typeof(Animator));
    }

    public virtual void PlaySpeedUpEffect()
    {
        PlayerSpeedUpeffectAnm.Play("speedup", -1, 0);
    }

    public virtual void DestroyObject()
    {
        // The body is destroyed on its own because it may not be a child of HamsterGo if the
        // hamster was reassigned.
        if (PlayerBodyGo != null)
        {
            UnityEngine.Object.Destroy(PlayerBodyGo);
            PlayerBodyGo = null;
        }

        // Destroying HamsterGo also destroys its attached children.
        if (HamsterGo != null)
        {
            UnityEngine.Object.Destroy(HamsterGo);
            // Clearing both references makes a repeated call do nothing.
            HamsterGo = null;
        }
    }
}
