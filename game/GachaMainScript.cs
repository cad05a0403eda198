/*
 * Runs the gacha scene as a numbered step machine inside Update. Odd steps are waiting states, and
 * a coroutine started from the step before them moves GachaMainStep on by assigning it directly.
 * The flow is: spend points and draw a character, fade in, wait for a tap, play the capsule
 * animation, wait for a second tap, then fade out and load the Title scene. GachaSet saves the
 * result before any animation plays.
 */
using Boo.Lang.Runtime;
using System.Collections;
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GachaMainScript : MonoBehaviour
{
    private FadeController FdCtr;
    public GameObject MainBodyGo;
    public GameObject GetBgGo;
    public GameObject CapsuleAnmGo;
    public GameObject CapsuleSGo;
    public GameObject HamsterGo;
    public GameObject MainCamGo;
    public GameObject TapBtnGo;
    public GameObject NewGo;
    public SpriteRenderer CapsuleTopSpren;
    public SpriteRenderer CapsuleUnderSpren;
    public Sprite[] CapsuleColorSpritesTop;
    public Sprite[] CapsuleColorSpritesUnder;
    public ParticleSystem DropParticle;
    public ParticleSystem DonParticle;
    public ParticleSystem OpenParticle;
    public SpriteRenderer GetHamSpren;
    public Sprite[] CharaSprites;
    /// <summary>
    /// Current step from 0 to 9. Update advances only steps 0, 2, 4, 6 and 8; the coroutines set
    /// the rest.
    /// </summary>
    private int GachaMainStep;
    /// <summary>
    /// True when the drawn character was not owned before; it makes AnimationPlay show NewGo.
    /// </summary>
    private bool NewFlg;
    public virtual void Awake()
    {
        UserInput.Initialize();
        GachaMainStep = 0;
        NewFlg = false;
        // An object tagged "Fade" that carries a FadeController must exist; it is looked up three
        // times and moved to x 0.
        FdCtr = (FadeController) GameObject.FindWithTag("Fade").GetComponent(typeof(FadeController));
        Vector3 localPosition;
        localPosition = GameObject.FindWithTag("Fade").transform.localPosition;
        localPosition.x = 0;
        GameObject.FindWithTag("Fade").transform.localPosition = localPosition;
        SoundManager.Instance.StopBGM();
        SoundManager.Instance.PlayBGM(2);
    }

    public virtual void Update()
    {
        // Input is refreshed before the step checks below read the touch flag.
        UserInput.UpdateFunc();
        switch (GachaMainStep)
        {
            // Step 0 is left at once, so the draw and the fade-in start a single time; PlayFadein
            // later jumps straight to 2.
            case 0:
                GachaSet();
                StartCoroutine(PlayFadein());
                GachaMainStep++;
                break;
            case 1:
                break;
            case 2:
                // Moving to an odd step before starting the coroutine means further taps are
                // ignored while the button animation plays.
                if (UserInput.GetTouchFirstFlg())
                {
                    GachaMainStep++;
                    StartCoroutine(PushTapBtn());
                }

                break;
            case 3:
                break;
            case 4:
                GachaMainStep++;
                StartCoroutine(AnimationPlay());
                break;
            case 5:
                break;
            case 6:
                if (UserInput.GetTouchFirstFlg())
                {
                    GachaMainStep++;
                    StartCoroutine(PushGoNextTapBtn());
                }

                break;
            case 7:
                break;
            case 8:
                GachaMainStep++;
                StartCoroutine(BackTitleScene());
                break;
            case 9:
                break;
        }
    }

    public virtual void GachaSet()
    {
        // Points are spent and then clamped at zero, so Tane 3 with a cost of 5 ends at 0 and the
        // draw still goes ahead.
        AppData.gamedata.Tane -= GameSettingData.GachaPlayPoint;
        if (AppData.gamedata.Tane < 0)
        {
            AppData.gamedata.Tane = 0;
        }

        // The integer Range gives 1 to CHARAMAX - 1, so id 0 is never drawn. HaveChara and
        // CharaSprites therefore need at least CHARAMAX entries.
        int charaId = UnityEngine.Random.Range(1, (int)CHARAID.CHARAMAX);
        if (AppData.gamedata.HaveChara[charaId] == 0)
        {
            NewFlg = true;
        }

        AppData.gamedata.HaveChara[charaId] = 1;
        AppData.gamedata.SelectCharaId = (CHARAID) charaId;
        AppData.SaveGachaResult();
        GetHamSpren.sprite = CharaSprites[charaId];
        // Colors 0 to 3 index both capsule arrays with the same value, so the top and bottom
        // halves always match and each array needs four entries.
        int colorIndex = UnityEngine.Random.Range(0, 4);
        CapsuleTopSpren.sprite = CapsuleColorSpritesTop[colorIndex];
        CapsuleUnderSpren.sprite = CapsuleColorSpritesUnder[colorIndex];
    }
    public virtual IEnumerator PlayFadein()
    {
        FdCtr.StartFadeIn();
        yield return new WaitForSeconds(1f);
        GachaMainStep = 2;
    }

    private IEnumerator PushTapBtn()
    {
        ((Animator) TapBtnGo.GetComponent(typeof(Animator))).Play("btn_push", -1, 0);
        SoundManager.Instance.PlaySE(0);
        yield return new WaitForSeconds(0.2f);
        TapBtnGo.SetActive(false);
        // Button taps hand control back to Update through fixed steps: this one sets 4 to start
        // the animation, and PushGoNextTapBtn sets 8 to leave the scene.
        GachaMainStep = 4;
    }

    private IEnumerator PushGoNextTapBtn()
    {
        ((Animator) TapBtnGo.GetComponent(typeof(Animator))).Play("btn_push", -1, 0);
        SoundManager.Instance.PlaySE(0);
        yield return new WaitForSeconds(0.2f);
        TapBtnGo.SetActive(false);
        GachaMainStep = 8;
    }

    public virtual IEnumerator AnimationPlay()
    {
        // The whole sequence takes about 3.3 seconds (0.8 + 0.1 + 0.1 + 0.8 + 0.5 + 1) before the
        // tap button comes back.
        SoundManager.Instance.PlaySE(7);
        ((Animator) MainBodyGo.GetComponent(typeof(Animator))).Play("vibe", -1, 0);
        yield return new WaitForSeconds(0.8f);
        ((Animator) MainCamGo.GetComponent(typeof(Animator))).Play("zoom", -1, 0);
        ((Animator) MainBodyGo.GetComponent(typeof(Animator))).Play("drop", -1, 0);
        yield return new WaitForSeconds(0.1f);
        DropParticle.Play();
        SoundManager.Instance.PlaySE(8);
        yield return new WaitForSeconds(0.1f);
        DonParticle.Play();
        yield return new WaitForSeconds(0.8f);
        ((Animator) CapsuleAnmGo.GetComponent(typeof(Animator))).Play("movecenter", -1, 0);
        yield return new WaitForSeconds(0.5f);
        SoundManager.Instance.PlaySE(6);
        ((Animator) CapsuleSGo.GetComponent(typeof(Animator))).Play("open", -1, 0);
        ((Animator) GetBgGo.GetComponent(typeof(Animator))).Play("fadein", -1, 0);
        ((Animator) HamsterGo.GetComponent(typeof(Animator))).Play("pop", -1, 0);
        OpenParticle.Play();
        if (NewFlg)
        {
            NewGo.SetActive(true);
        }

        yield return new WaitForSeconds(1f);
        TapBtnGo.SetActive(true);
        // Incrementing from step 5 reaches step 6, which waits for the tap to continue, so this
        // relies on the step still being 5 here.
        GachaMainStep++;
    }

    public virtual IEnumerator BackTitleScene()
    {
        FdCtr.StartFadeOut();
        yield return new WaitForSeconds(1f);
        AsyncOperation async;
        // The coroutine waits on the async load until the Title scene has loaded.
        async = Application.LoadLevelAsync("Title");
        yield return async;
    }

    public virtual void Main()
    {
    }
}
