/*
 * Drives fades by restarting the fadein or fadeout state on this GameObject's Animator, which
 * Awake caches first.
 */
using System;
using UnityEngine;

[Serializable]
public class FadeController : MonoBehaviour
{
    public Animator TranstionAnm;

    public FadeController()
    {
    }

    public virtual void Awake()
    {
        TranstionAnm = (Animator)GetComponent(typeof(Animator));
    }

    public virtual void StartFadeIn()
    {
        // Time 0 restarts the state from its start, even if it is already playing.
        TranstionAnm.Play("fadein", -1, 0);
    }

    public virtual void StartFadeOut()
    {
        TranstionAnm.Play("fadeout", -1, 0);
    }

    public virtual void Main()
    {
    }
}
