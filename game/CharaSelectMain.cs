/*
 * Builds a scrolling grid of character tiles and lets the player pick one, then saves the pick and
 * returns to the title scene. Start instantiates one tile per character under ChGrpGo, and Update
 * drives a small step machine: step 1 polls input and scrolls each frame. When OK is tapped, step
 * 10 blocks input while OKButtonPush runs, that coroutine sets step 11, and Update then starts
 * BackTitleScene exactly once. SelectCharaId, swipeSpeed and CharaManArr are shared between the
 * input, scroll and save paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CharaSelectMain : MonoBehaviour
{
	public GameObject CharaselPrefab;

    public GameObject ChGrpGo;

    /// <summary>
    /// Holds one tile per character id, filled in Start; indexes must match SelectCharaId and
    /// AppData.gamedata.HaveChara.
    /// </summary>
    private GameObject[] CharaManArr;

    public Animator BtnOKAnm;

    public Sprite[] CharaSprites;

    /// <summary>
    /// Background sprites are indexed as 0 for the selected tile, 1 for a character not owned and 2
    /// for an owned but unselected one.
    /// </summary>
    public Sprite[] CharaBGSprites;

    public GameObject SelectCursor;

	private FadeController FdCtr;

	/// <summary>
	/// Steps are 0 (one idle frame), 1 (interactive), 10 (waiting on OKButtonPush), 11 (start
	/// leaving) and 12 (leaving, nothing more to do).
	/// </summary>
	private int CharaSelectMainStep;

	private int SelectCharaId;

	/// <summary>
	/// Vertical scroll amount applied to ChGrpGo per frame; it is set by dragging, decays toward
	/// zero and is zeroed by a new touch or at a scroll limit.
	/// </summary>
	private float swipeSpeed;

    public virtual void Awake()
    {
        // UserInput must be initialised here, before Update starts calling UserInput.UpdateFunc
        // every frame.
        UserInput.Initialize();
        this.CharaSelectMainStep = 0;
        this.SelectCharaId = 0;
        this.swipeSpeed = 0;
        this.FdCtr = (FadeController)GameObject.FindWithTag("Fade").GetComponent(typeof(FadeController));
        // The fade object is moved to x = 0 so it lines up with the screen before Start calls
        // StartFadeIn.
        Vector3 fadePosition = GameObject.FindWithTag("Fade").transform.localPosition;
        fadePosition.x = 0;
        GameObject.FindWithTag("Fade").transform.localPosition = fadePosition;
    }

    public virtual void Start()
    {
        this.SelectCharaId = (int)AppData.gamedata.SelectCharaId;
        Vector3 createPos = new Vector3(0f, 0f, 0f);
        GameObject charaGo = null;
        int row = 0;
        int column = 0;
        this.CharaManArr = new GameObject[(int)CHARAID.CHARAMAX];
        for (int i = 0; i < (int)CHARAID.CHARAMAX; i++)
        {
            // Tiles are laid out three per row, 1.6 units apart: for i = 4, row is 1 and column is
            // 1, so localPosition is (0, 2.4, 0).
            charaGo = (GameObject)UnityEngine.Object.Instantiate(this.CharaselPrefab, createPos, Quaternion.identity);
            SpriteRenderer charaSpren = (SpriteRenderer)charaGo.transform.Find("Chara").GetChild(0).GetComponent(typeof(SpriteRenderer));
            SpriteRenderer bgSpren = (SpriteRenderer)charaGo.transform.Find("BgImg").GetComponent(typeof(SpriteRenderer));
            charaSpren.sprite = this.CharaSprites[i];
            // The name "c" plus the index is what UserInputFunc matches against the touched
            // object's name.
            charaGo.name = "c" + i;
            charaGo.transform.parent = this.ChGrpGo.transform;
            row = i / 3;
            column = i % 3;
            charaGo.transform.localPosition = new Vector3(-1.6f + column * 1.6f, 4f - row * 1.6f, 0f);
            // The saved selection is tested first, so it is highlighted even when HaveChara marks
            // it as not owned.
            if (this.SelectCharaId == i)
            {
                ((Animator)charaGo.GetComponent(typeof(Animator))).Play("select", -1, 0f);
                bgSpren.sprite = this.CharaBGSprites[0];
                Vector3 cursorPosition = this.SelectCursor.transform.localPosition;
                cursorPosition.x = charaGo.transform.localPosition.x;
                this.SelectCursor.transform.localPosition = cursorPosition;
                cursorPosition = this.SelectCursor.transform.localPosition;
                cursorPosition.y = charaGo.transform.localPosition.y;
                this.SelectCursor.transform.localPosition = cursorPosition;
            }
            else if (AppData.gamedata.HaveChara[i] == 0)
            {
                // Characters not owned are drawn as black silhouettes.
                charaSpren.color = Color.black;
                bgSpren.sprite = this.CharaBGSprites[1];
            }
            else
            {
                bgSpren.sprite = this.CharaBGSprites[2];
            }
            this.CharaManArr[i] = charaGo;
        }
        SoundManager.Instance.StopBGM();
        SoundManager.Instance.PlayBGM(1);
        this.FdCtr.StartFadeIn();
    }

    public virtual void Update()
    {
        UserInput.UpdateFunc();
        // Steps 12 and above fall through the default case and do nothing, so the scene waits for
        // the level load.
        switch (this.CharaSelectMainStep)
        {
            case 0:
                this.CharaSelectMainStep++;
                break;
            case 1:
                this.UserInputFunc();
                this.CharacterSwipeAnimation();
                break;
            default:
                if (this.CharaSelectMainStep == 10)
                {
                    break;
                }
                if (this.CharaSelectMainStep == 11)
                {
                    // Advancing to 12 before starting the coroutine keeps BackTitleScene from
                    // being started again on the next frame.
                    this.CharaSelectMainStep++;
                    this.StartCoroutine(this.BackTitleScene());
                }
                break;
        }
    }

    public virtual IEnumerator BackTitleScene()
    {
        // The one-second wait lets the fade-out play before the Title scene load begins.
        this.FdCtr.StartFadeOut();
        yield return new WaitForSeconds(1f);
        AsyncOperation async = Application.LoadLevelAsync("Title");
        yield return async;
    }

    public virtual void UserInputFunc()
    {
        string touchObjectName;
        // A new touch either presses OK or selects a tile, and it always stops any scroll in
        // progress.
        if (UserInput.GetTouchFirstFlg())
        {
            touchObjectName = UserInput.GetTouchObjectName();
            if (touchObjectName == "Btn_OK")
            {
                // Setting step 10 before starting the coroutine takes Update out of step 1, so no
                // further taps or swipes are handled.
                this.CharaSelectMainStep = 10;
                this.StartCoroutine(this.OKButtonPush());
            }
            else if (touchObjectName != string.Empty && touchObjectName.Substring(0, 1) == "c")
            {
                for (int i = 0; i < (int)CHARAID.CHARAMAX; i++)
                {
                    if (this.CharaManArr[i].name == touchObjectName)
                    {
                        // Tapping a character that is not owned leaves the current selection
                        // unchanged.
                        if (AppData.gamedata.HaveChara[i] > 0)
                        {
                            // The previous tile is reset to idle with the owned background before
                            // SelectCharaId moves, then the new tile gets the select animation,
                            // cursor and selected background.
                            SpriteRenderer spriteRenderer = (SpriteRenderer)this.CharaManArr[this.SelectCharaId].transform.Find("BgImg").GetComponent(typeof(SpriteRenderer));
                            ((Animator)this.CharaManArr[this.SelectCharaId].GetComponent(typeof(Animator))).Play("idle", -1, 0f);
                            spriteRenderer.sprite = this.CharaBGSprites[2];
                            this.SelectCharaId = i;
                            spriteRenderer = (SpriteRenderer)this.CharaManArr[this.SelectCharaId].transform.Find("BgImg").GetComponent(typeof(SpriteRenderer));
                            ((Animator)this.CharaManArr[this.SelectCharaId].GetComponent(typeof(Animator))).Play("select", -1, 0f);
                            Vector3 cursorPosition = this.SelectCursor.transform.localPosition;
                            cursorPosition.x = this.CharaManArr[this.SelectCharaId].transform.localPosition.x;
                            this.SelectCursor.transform.localPosition = cursorPosition;
                            cursorPosition = this.SelectCursor.transform.localPosition;
                            cursorPosition.y = this.CharaManArr[this.SelectCharaId].transform.localPosition.y;
                            this.SelectCursor.transform.localPosition = cursorPosition;
                            spriteRenderer.sprite = this.CharaBGSprites[0];
                            SoundManager.Instance.PlaySE(0);
                        }
                        break;
                    }
                }
            }
            this.swipeSpeed = 0;
        }
        else if (UserInput.GetTouchMoveFlg())
        {
            // Drag distance is scaled into scroll speed and clamped to [-1, 1]: a delta of 35
            // gives 0.5, and a delta of 140 gives 2, which is clamped to 1.
            this.swipeSpeed = UserInput.GetTouchDeltaPosition().y / 70;
            if (!(this.swipeSpeed <= 1f))
            {
                this.swipeSpeed = 1f;
            }
            else if (!(this.swipeSpeed >= -1f))
            {
                this.swipeSpeed = -1f;
            }
        }
        else
        {
            UserInput.GetTouchEndFlg();
        }
    }

    public virtual IEnumerator OKButtonPush()
    {
        this.BtnOKAnm.Play("push", -1, 0f);
        SoundManager.Instance.PlaySE(0);
        // The selection is written back to the shared game data and persisted before the scene
        // changes.
        AppData.gamedata.SelectCharaId = (CHARAID)this.SelectCharaId;
        AppData.SaveUseCharacter();
        // The short wait lets the push animation and sound start before Update leaves the
        // selection screen.
        yield return new WaitForSeconds(0.1f);
        this.CharaSelectMainStep = 11;
    }

    public virtual void CharacterSwipeAnimation()
    {
        float groupY = this.ChGrpGo.transform.localPosition.y;
        // Group y is kept within [0, 9.2]; reaching either limit pins y there and zeroes the speed
        // so scrolling stops dead.
        if (!(groupY + this.swipeSpeed <= 9.2f))
        {
            groupY = 9.2f;
            Vector3 groupPosition = this.ChGrpGo.transform.localPosition;
            groupPosition.y = groupY;
            this.ChGrpGo.transform.localPosition = groupPosition;
            this.swipeSpeed = 0;
        }
        else if (!(groupY + this.swipeSpeed >= 0f))
        {
            groupY = 0f;
            Vector3 groupPosition = this.ChGrpGo.transform.localPosition;
            groupPosition.y = groupY;
            this.ChGrpGo.transform.localPosition = groupPosition;
            this.swipeSpeed = 0;
        }
        else
        {
            Vector3 groupPosition = this.ChGrpGo.transform.localPosition;
            groupPosition.y = groupY + this.swipeSpeed;
            this.ChGrpGo.transform.localPosition = groupPosition;
        }
        // Speed moves 0.02 toward zero each frame with no time scaling, and any overshoot is
        // snapped to zero: 0.05 becomes 0.03, then 0.01, then 0.
        if (!(this.swipeSpeed <= 0f))
        {
            this.swipeSpeed -= 0.02f;
            if (!(this.swipeSpeed >= 0f))
            {
                this.swipeSpeed = 0;
            }
        }
        else if (!(this.swipeSpeed >= 0f))
        {
            this.swipeSpeed += 0.02f;
            if (!(this.swipeSpeed <= 0f))
            {
                this.swipeSpeed = 0;
            }
        }
        // The cursor follows the selected tile every frame, copying the tile's world x and y into
        // its own local position so it scrolls with the group.
        Vector3 cursorPosition = this.SelectCursor.transform.localPosition;
        cursorPosition.x = this.CharaManArr[this.SelectCharaId].transform.position.x;
        this.SelectCursor.transform.localPosition = cursorPosition;
        cursorPosition = this.SelectCursor.transform.localPosition;
        cursorPosition.y = this.CharaManArr[this.SelectCharaId].transform.position.y;
        this.SelectCursor.transform.localPosition = cursorPosition;
    }

    public virtual void Main()
    {
    }
}
