/*
 * Runs one race scene with plus and minus questions: each correct answer on the Maru or Batsu
 * button speeds up the player's hamster, a wrong one ends the run, and otherwise its speed slowly
 * decays. In a race the player runs against three CP hamsters to a goal distance; in time attack
 * the player runs alone against the clock. Update drives the integer PlayMainStep from setup
 * through fade-in and countdown to racing and then the result board, where ResultMain runs its own
 * ResultStep and coroutines animate the gauge and prize counting. Results are written into
 * AppData.gamedata and saved in the first result step. Coroutines and frame methods pass control
 * only through shared step fields, so their values must stay consistent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;									// ListŽgë—pû«...
using UnityScript.Lang;
using Advertisements;
[System.Serializable]
public class PlayMainScript : MonoBehaviour
{
	/// <summary>
	/// Found through the object tagged "Fade" in Awake; SceneInitialize and ChangeScene use it for
	/// the fade-in and fade-out.
	/// </summary>
	private  FadeController FdCtr;
	public QueBoxManager QboxMan;
	public  NumManager NumMan;
	public CourseManager CusManScr;
	public CharacterObjectManager ChrMan;
	public  RaceData RcDat;
	public  CpHamsterData CpHamDat;
	public  GameObject MainCamGo;
	public  GameObject GuiGrpGo;
	public  GameObject CourseGo;
	public GameObject[] ChrSetPosGo;
	
	public  Animator CenterTxtAnm;
	public Animator RaceCountAnm;
	
	public  GameObject PlayerMakerGo;
	public  GameObject AnswerBtnGrpGo;
	/// <summary>
	/// Index 0 is the Maru button and index 1 the Batsu button, filled in Awake; AnswerBtnImgSprens
	/// uses the same order.
	/// </summary>
	Animator[] AnswerBtnAnm;
	SpriteRenderer[] AnswerBtnImgSprens;
	
	public GameObject GetSeedsGrpGo;
	public NumberBox HaveTaneNumBox;
	
	public GameObject LastKyoriGo;
	public NumberBox LastKyoriNumBox;
	
	public GameObject TATimeGo;
	public NumberBox[] TATimeNumBoxs;
	
	public GameObject GuageIconGo;
	
	/// <summary>
	/// Rebuilt by SetRacePlayers on every SceneInitialize, after the previous instance is
	/// destroyed.
	/// </summary>
	Hamster PLHamster;
	/// <summary>
	/// Always three slots. In time attack they stay null, so CPHamstersUpdate must only run in a
	/// race.
	/// </summary>
	CPHamster[] CPHamsterManArr;
	
	/// <summary>
	/// Boxes that have been handed out and are still moving or waiting. QuestionUpdate removes a
	/// box once it has left the screen.
	/// </summary>
	List<QueBox>  UseQueBoxList;
	/// <summary>
	/// The box whose answer PlayQuestion checks. It is replaced right after a correct answer, while
	/// the old box keeps sliding out through UseQueBoxList.
	/// </summary>
	QueBox NowQueBox;												//  Œ»Ý‚Æ‚«‚Ì–â‘è
	
	public ParticleSystem HiRunParticle;
	
	public GameObject GoalParticleGrpGo;
	
	
	public GameObject prefab_SpeedUpEffect;
	
	public GameObject BtnGachaGo;
	public GameObject BtnTitleGo;
	public GameObject BtnNextRaceGo;
	public GameObject BtnPlayAdGo;
	
	public SpriteRenderer GachaBtnRen;
	public GameObject GachaPointTxtGo;
	
	public Animator AdTanePopAnm;
	public ParticleSystem AdTaneParticle;
	public ParticleSystem AdKemuriParticle;
	
	public SpriteRenderer PlayAdsBtnRen;
	public GameObject UadNextTimeGo;
	public TimeText UadNextTime;
	
	public GameObject ResultGrpGo;
	public GameObject ResultRankingGo;
	public GameObject ResultRetireTextGo;
	public GameObject ResultTATimeGo;
	public NumberBox[] ResultTATimeNumBoxs;
	
	public GameObject ResultPrizeGo;
	public NumberBox ResultPrizeNumBox;
	public NumberBox ResultHaveTaneNumBox;
	public GameObject ResultNextRaceBtnGo;
	public GameObject ResultTitleBtn;
	
	public GameObject ResultHamRankGo;
	public Sprite[] RankingSprites;
	public Sprite[] HamsterRankSprites;
	public GameObject ResultRankGuageBar;
	public GameObject Btn_GachaGo;
	public GameObject Btn_VideoGo;
	
	public GameObject ResultNewIconGo;
	
	GameObject FadeGo;
	
	/// <summary>
	/// Speed added per correct answer, for the player and for each CP hamster whose draw hits.
	/// </summary>
	readonly float ADD_SPEED          = 2;
	/// <summary>
	/// Speed change applied on each decay tick. Because the tick counter rises twice on most
	/// frames, a tick comes every third frame; see PlHamsterUpdate.
	/// </summary>
	readonly float DOWN_SPEED         = -0.01f;
	/// <summary>
	/// Speed divided by this value gives x movement per frame, so speed 10 moves 0.2 units per
	/// frame. Update divides again by 20 for the course scroll.
	/// </summary>
	readonly float CALC_SPEED_VALUE   = 50;
	readonly int   DOWN_SPEED_CNT     = 5;
	
	readonly float WINNERSRUN_SPEED   = 2;
	
	/// <summary>
	/// Local x range of the progress icon: 0% sits at the start value and 100% at the end value.
	/// </summary>
	public readonly float GuageIconStartPos = -2.275f;
	public readonly float GuageIconEndPos = 2.255f;
	
	/// <summary>
	/// 0 init, 1 waiting for fade-in, 2 start countdown, 3 waiting for countdown, 4 start, 5
	/// racing, 6 results. Coroutines and SetPlayerGoal move it as well as Update.
	/// </summary>
	int PlayMainStep;												//  “à•”ˆ—ŠÇ—ps
	/// <summary>
	/// Number of CP hamsters past the goal. It sets the player's place on goal and triggers a
	/// retire when it reaches 3.
	/// </summary>
	int GoalHamsterNum;												//	ƒS[ƒ‹‚µ‚½â‘Új”
	
	/// <summary>
	/// Set by QuestionUpdate when a box reaches x = 0, and cleared as soon as PlayQuestion accepts
	/// an answer, so each box takes exactly one answer.
	/// </summary>
	bool  AnswerInputEnable;										//  “ú‹–“n‚µ’†‚Ì‰“š‚ÌüŒÂÝ
	int  PlayQuestionStep;											//  “ú‹–“n‚µˆ—ŠÇ—på
	/// <summary>
	/// Refreshed every frame by UserAnswerInput: NONE unless a button was tapped in this frame.
	/// </summary>
	ANSWERID UserInputAnswer;										//  “ú‹–“n‚µ=‚³‚Ü‚Ì‰“š
	ANSWERID CommitAnswer;											//  “ú‹–“n‚µ=Œ»Ý“n‚µ’†‚Ì‰“š
	
	/// <summary>
	/// Place from 1 to 4, with 4 also used for retire and miss. Prize, experience and result arrays
	/// are indexed with RaceResultRanking - 1.
	/// </summary>
	int RaceResultRanking;											// ƒŒ[ƒXŒ‹‰Êˆ——p
	float GoalPosX;													//  ƒS[ƒ‹‚ÌW
	RESULTID PlayerResult;											//  Œ‹‰Ê
	/// <summary>
	/// Seeds at race start plus seeds picked up during the run. The stored total becomes this plus
	/// the prize.
	/// </summary>
	int RaceTane;
	/// <summary>
	/// Elapsed time-attack seconds. It only advances in ScoreNumUpdate, so it stops once results
	/// begin.
	/// </summary>
	float TAtime;
	
	/// <summary>
	/// Fixed per race. PLUS_AND_MINUS picks plus or minus again for each question in GetNextQueBox.
	/// </summary>
	QUETYPE NowRaceQueType;											//  Œ»Ý‚ÌƒŒ[ƒX‚ÌŠ|‚¯ŽZ‚Ìí—Þ
	
	/// <summary>
	/// Rank and experience before this race, kept so the result gauge can animate from the old
	/// value after ResultMain has already updated gamedata.
	/// </summary>
	RANKID BeforeRaceRank;
	int BeforeRaceExp;
	bool ResultTANewScore;
	
	/// <summary>
	/// True once the ad cooldown has run out. It gates the Btn_Ad tap in result step 51.
	/// </summary>
	bool UadPushEnableFlg;
	
	/// <summary>
	/// Result board step: 0 scoring, 1 or 5 waiting on the center text, 20 show board, 51 buttons,
	/// 100 restart, 200 ad, 500 hold.
	/// </summary>
	int ResultStep;
	int ResultBordAnimationStep;
	bool ResultBordAnimationExit;
	
	/// <summary>
	/// Tracks whether HiRunParticle is playing, so Play and Stop are only called on a change of the
	/// HI animation state.
	/// </summary>
	bool HiRunParticleFlg;
	
	int ChangeSceneStep;
	
	/// <summary>
	/// Sets up objects that persist across races in this scene. Per-race state is reset again in
	/// SceneInitialize, which Update calls at step 0.
	/// </summary>
	public virtual void  Awake (){
		Application.targetFrameRate = 60;
		
		UserInput.Initialize();										//  Input§Œä
		
		PlayMainStep = 0;
		UseQueBoxList = new List<QueBox>();
		
		GoalHamsterNum = 0;
		
		AnswerInputEnable = false;
		PlayQuestionStep = 0;
		UserInputAnswer = ANSWERID.NONE;
		CommitAnswer = ANSWERID.NONE;
		
		GoalPosX = 0;
		PlayerResult = RESULTID.NONE;
		
		RaceTane = 0;
		
		RaceResultRanking = 0;
		
		BeforeRaceRank		= RANKID.RANK_E;
		BeforeRaceExp = 0;
		
		TAtime = 0;
		
		ResultTANewScore = false;
		
		UadPushEnableFlg = false;
		
		
		HaveTaneNumBox.Initialize(NumMan.QueNumSprites);
		
		ResultPrizeNumBox.Initialize(NumMan.QueNumSprites);
		ResultHaveTaneNumBox.Initialize(NumMan.QueNumSprites);
		
		
		// ImageEffect
		FadeGo = GameObject.FindWithTag("Fade");
		// The fade object is first moved to x = 0. Later FadeGoScrollUpdate keeps it at the
		// camera's x.
		FdCtr = (FadeController)FadeGo.GetComponent(typeof(FadeController));
		
		Vector3 fadePos = FadeGo.transform.localPosition;
		fadePos.x = 0;
		FadeGo.transform.localPosition = fadePos;
		
		
		
		UadNextTime.Initialize(NumMan);
		
		//---- â“š—p‚Ì‚»‚ê‚¼‚êƒRƒ“ƒ|[ƒlƒ“ƒg‚ð‚Æ‚Á‚Ä‚¨‚¢‚Ä‚Ý‚é 
		AnswerBtnAnm = new Animator[2];
		AnswerBtnImgSprens = new SpriteRenderer[2];
		
		// The two buttons are found by child name. Their first child holds the sprite that is
		// greyed out on the result board.
		GameObject tmp = AnswerBtnGrpGo.transform.Find("Btn_Maru").gameObject;
		AnswerBtnAnm[0] = (Animator)tmp.GetComponent(typeof(Animator));
		AnswerBtnImgSprens[0] = (SpriteRenderer)tmp.transform.GetChild(0).GetComponent(typeof(SpriteRenderer));
		
		tmp = AnswerBtnGrpGo.transform.Find("Btn_Batsu").gameObject;
		AnswerBtnAnm[1] = (Animator)tmp.GetComponent(typeof(Animator));
		AnswerBtnImgSprens[1] = (SpriteRenderer)tmp.transform.GetChild(0).GetComponent(typeof(SpriteRenderer));
		
		
		// ƒ^ƒCƒ€ƒAƒ^ƒbƒN‚Ìê‡‚©‚ç‚Í—L–³‚É‚¨‚¢‚Ä‚ ‚Å‚¦‚é
		if(AppData.SelectRaceKind == RACEKINDID.TIMEATACK){
			// The time number boxes are only initialized in time attack, the only mode that shows
			// them.
			TATimeNumBoxs[0].Initialize(NumMan.ScNumSprites);
			TATimeNumBoxs[1].Initialize(NumMan.ScNumSprites);
			
			ResultTATimeNumBoxs[0].Initialize(NumMan.ScNumSprites);
			ResultTATimeNumBoxs[1].Initialize(NumMan.ScNumSprites);
		}
	}

	/// <summary>
	/// Input is updated first, so UserAnswerInput and result step 51 see this frame's touch. Steps
	/// not listed in the switch, such as 1, wait until a coroutine advances PlayMainStep.
	/// </summary>
	public virtual void  Update (){
		UserInput.UpdateFunc();										//  Input§Œä
		
		// Answer taps are read from setup through racing, and are no longer read once results
		// start at step 6.
		if(PlayMainStep < 6) UserAnswerInput();
		
		switch(PlayMainStep){
		// The step moves to 1 before SceneInitialize runs, and the StartFadeIn coroutine started
		// there moves it on to 2.
		case 0: PlayMainStep++; SceneInitialize();			break;
		// The step moves to 3 right away, so the countdown is started only once.
		case 2: PlayMainStep++; StartCoroutine( PlayCountDownAnimation() );	break;
		// Waits until the CountDown state has played through once.
		case 3: if(CheckAnimationExit()) PlayMainStep++;	break;
		
		// Runs one RaceMain in the same frame as the start cue, so racing begins without a gap.
		case 4:
			PlayerMakerGo.SetActive(false);					//  ó‚¯•tŽÒ‘Ò‚¿	
			CenterTxtAnm.Play("Start", -1, 0f);
			SoundManager.Instance.PlaySE(11);
			PlayMainStep++;
			RaceMain();
			break;
			
		case 5: RaceMain(); break;
		case 6: ResultMain(); break;
		default:break;
		}
		
		// The course scrolls with the player's speed on every frame, results included. A speed of
		// 10 gives 10/50/20 = 0.01 per frame.
		CusManScr.ScrollCourse( PLHamster.GetRunSpeed()/CALC_SPEED_VALUE/20 );
		CusManScr.GetItemSeedUpdate();
	}
	
	/// <summary>
	/// Resets a race so that the same scene can run again after "next race" (result step 100 sets
	/// PlayMainStep back to 0).
	/// </summary>
	public virtual void  SceneInitialize (){
		GoalHamsterNum = 0;
		PlayQuestionStep = 0;
		UserInputAnswer = ANSWERID.NONE;
		CommitAnswer = ANSWERID.NONE;
		PlayerResult = RESULTID.NONE;
		AnswerInputEnable = false;
		
		RaceResultRanking = 0;
		ResultTANewScore = false;
		
		ResultGrpGo.SetActive(false);
		ResultPrizeGo.SetActive(false);
		ResultRankingGo.SetActive(false);
		ResultRetireTextGo.SetActive(false);
		ResultTATimeGo.SetActive(false);
		ResultNewIconGo.SetActive(false);
		
		
		// ƒJƒƒ‰‚ðƒÖÝ‚É‚¢‚Ç‚¹‚¤‚·‚é
		MainCamGo.transform.localPosition = new Vector3(0, 0, -50f );
		
		// 3D‹óŠÔ‚ËðŒÈ—ª
		Vector3 fadePos = FadeGo.transform.localPosition;
		// Moves the fade object to the camera's new x, 0 at this point, so the fade covers the
		// view.
		fadePos.x = MainCamGo.transform.localPosition.x;
		FadeGo.transform.localPosition = fadePos;
		
		// '¬’·‚µ‚½, ŒÚ‚µ‚½‚©‚ðƒZ[ƒu
		HaveTaneNumBox.SetNum( AppData.gamedata.Tane );
		// Snapshot of the stored seeds. Pickups add to RaceTane, and the prize is added on top of
		// it in ResultMain.
		RaceTane = AppData.gamedata.Tane;
		
		// These snapshots are taken before ResultMain changes rank and experience, and the gauge
		// animation reads them.
		BeforeRaceRank		= AppData.gamedata.Rank;
		BeforeRaceExp		= AppData.gamedata.ExPoint;
		
		
		if(AppData.SelectRaceKind == RACEKINDID.RACE){
			
			Global.DebugPrint("Kyori:" + AppData.SelectRaceInfo.Kyori );
			LastKyoriGo.SetActive(true);
			LastKyoriNumBox.Initialize(NumMan.ScNumSprites);
			LastKyoriNumBox.SetNum( AppData.SelectRaceInfo.Kyori );
			TATimeGo.SetActive(false);
			
		} else {
			TAtime = 0;
			TATimeNumBoxs[0].SetNum(0);
			TATimeNumBoxs[1].SetNum(0);
			
			TATimeGo.SetActive(true);
			LastKyoriGo.SetActive(false);
		}
		
		// ƒR[ƒX‚Ì‰Šú‰»
		CusManScr.CourseInitialize( AppData.SelectRaceInfo );
		// The goal in local x units. Kyori converted with KYORITOPOS, and turned back with
		// POSTOKYORI in ScoreNumUpdate.
		GoalPosX = AppData.SelectRaceInfo.Kyori*CourseManager.KYORITOPOS;
		
		// ÈŠÇ—p
		SetRacePlayers();
		// Clearing the list only drops the references. QboxMan.Initialize is called next to reset
		// the boxes themselves.
		UseQueBoxList.Clear();
		PlayerMakerGo.SetActive(true);
		
		//  ƒŒ[ƒX‚Ì‹Ž‚Ì•\Ž¦
		Vector3 tmpvec = GuageIconGo.transform.localPosition;
		tmpvec.x = GuageIconStartPos;
		GuageIconGo.transform.localPosition = tmpvec;
		
		
		// ‚¨‚É‚¾‚Ü‚Ýî•ñ‚Ì‰Šú‰»
		QboxMan.Initialize();
		QboxMan.AllQueBoxSetWhite();
		
		AnswerBtnImgSprens[0].color = Color.white;
		AnswerBtnImgSprens[1].color = Color.white;
		
		// Hands out the first question box, which starts sliding in through QuestionUpdate.
		NowQueBox = GetNextQueBox();							// “ú‹–“n‚µŽè‘±‚«
		
		
		SoundManager.Instance.StopBGM();
		// Random.Range with int arguments leaves out the upper bound, so the BGM is track 3, 4 or
		// 5.
		SoundManager.Instance.PlayBGM( Random.Range(3, 6) );
		
		if(AppData.SelectRaceKind == RACEKINDID.RACE){
			// A race uses the question type set for the player's rank. PLUS_OR_MINUS picks one of
			// the two for the whole race, 500 of 1000 values each, so 50% each.
			if( GameSettingData.RankQueType[(int)AppData.gamedata.Rank] == QUETYPE.PLUS_OR_MINUS ){
				if( Random.Range(0, 1000) < 500 ){
					NowRaceQueType = QUETYPE.PLUS;
				} else {
					NowRaceQueType = QUETYPE.MINUS;
				}
			} else {
				NowRaceQueType = GameSettingData.RankQueType[(int)AppData.gamedata.Rank];
			}
		} else {
			// Time attack always mixes plus and minus, one draw per question.
			NowRaceQueType = QUETYPE.PLUS_AND_MINUS;
		}
		// When the fade-in finishes it advances PlayMainStep from 1 to 2.
		StartCoroutine ( StartFadeIn() );
	}
	
	// STEPMAINF‚Ì’†‚ÌŽè‡‚ðŽÀs‚·‚é“ÆŽ©‚ÌŠÖ”ŒQ
	public virtual IEnumerator StartFadeIn (){
		// Waits one second after starting the fade-in, then lets Update start the countdown.
		FdCtr.StartFadeIn();										// ƒtƒFƒCƒhƒCƒ“
		yield return new WaitForSeconds (1.0f);						// ’†‰›•\Ž¦‚ÌŽžŠÔ‚¾‚¯‘Ò‚Â
		PlayMainStep++;
	}
	
	/**
	 *  ƒŒ[ƒXÜüÒ‚Ì“oÚ 
	 */
	public virtual void  SetRacePlayers (){
		
		// Spawns the runners at ChrSetPosGo: slot 0 is the player, named "pl", and in a race slots
		// 1 to 3 hold CP hamsters named "cp1" to "cp3".
		GameObject chrGo    = null;
		CHARAID   chraId     = CHARAID.CHARAMIN;
		GameObject setPosGo = null;
		string chrSetPosName = null;
		
		// ‘O‰ñ“oÚ‚µ‚Ä‚¢‚½‚à‚Ì‚ðíœ/‰ð•ú
		
		// “G“ª: ‘Î“GŽÒver
		if(  !object.ReferenceEquals(CPHamsterManArr, null)) {
			// Previous runners are destroyed first, so a repeated race does not leave old hamsters
			// behind.
			for(int i=0; i<3; i++){
				if(!object.ReferenceEquals(CPHamsterManArr[i], null)) {
					CPHamsterManArr[i].DestroyObject();
					CPHamsterManArr[i] = null;
				}
			}
		}
		// ˆê“ª: Ž©•ªver
		if(!object.ReferenceEquals(PLHamster, null)) {
			PLHamster.DestroyObject();
			PLHamster = null;
		}
		
		
		
		
		// The array is created in both modes; in time attack its slots stay null.
		CPHamsterManArr = new CPHamster[3];
		
		List<UnityScript.Lang.Array> choiceCps = CpHamDat.GetCpHamsterThree ( AppData.gamedata.Rank );
		
		// Four runners in a race, one in time attack. With 1 the loop never reads choiceCps.
		int playerCount;
		if(AppData.SelectRaceKind == RACEKINDID.RACE){
			playerCount = 4;
		} else {
			playerCount = 1;
		}
		
		
		for(int i=0; i<playerCount; i++){
			
			// ”­¶‚³‚¹‚éƒnƒ€ƒXƒ^[‚ðŒˆ‚ß‚é
			// ‚Æ‚è‚ ‚¦‚¸Ý’èŠÔˆá‚¢
			if( i == 0 ){
				chraId = AppData.gamedata.SelectCharaId;
				chrSetPosName = "pl";
			} else {
				Global.DebugPrint( "Data["+i+"] CID:"+ choiceCps[i-1][0] );
				// Element 0 of each chosen CP entry is its character id. The whole entry is then
				// passed to CPHamster.Initialize.
				chraId = (CHARAID)choiceCps[i-1][0];
				chrSetPosName = "cp" + i;
			}
			
			setPosGo = ChrSetPosGo[i];
			
			Global.DebugPrint ( "CID:"+chraId );
			
			// ƒLƒƒƒ‰ƒNƒ^[‚Ì¶¬
			chrGo = ChrMan.CreateCharacter( chraId );
			chrGo.transform.parent = ( setPosGo.transform );
			chrGo.transform.localPosition = new Vector3(0, 0, 0);
			chrGo.transform.localScale    = new Vector3(1, 1, 1);
			chrGo.name = chrSetPosName;
			
			// ¶¬‚µ‚½ƒLƒƒƒ‰‚ðƒNƒ‰ƒXŠ„‚èU‚è
			if( i > 0 ){
				// CP runner i is stored at i - 1, so CPHamsterManArr[0] is the first CP.
				CPHamsterManArr[i-1] = new CPHamster();
				CPHamsterManArr[i-1].Initialize( chrGo , choiceCps[i-1] );
			}
			else {
				PLHamster = new Hamster();
				PLHamster.Initialize( chrGo );
				
				// Only the player gets a hit body. HitItemTane is its callback for seed pickups.
				PLHamster.AddHitBody( ChrMan.CreatePlayerBody() , HitItemTane);
				PLHamster.AddSpeedUpEffect( GameObject.Instantiate ( prefab_SpeedUpEffect, new Vector3(0, 0, 0), Quaternion.identity ) as GameObject);
			}
		}
		
	}
	
	/// <summary>
	/// Only starts the clip and ends at once; CheckAnimationExit at step 3 does the waiting.
	/// </summary>
	public virtual  IEnumerator  PlayCountDownAnimation (){
		
		RaceCountAnm.Play("CountDown", -1, 0f);
		
		yield break;
	}
	
	/// <summary>
	/// Returns true only when the current state is CountDown and its normalized time has reached 1.
	/// </summary>
	public virtual bool CheckAnimationExit (){
		bool Exit = false;
		AnimatorStateInfo stateInfo = RaceCountAnm.GetCurrentAnimatorStateInfo(0);
		if(!(stateInfo.normalizedTime < 1 ) ){
			if( stateInfo.IsName("Base Layer.CountDown") ){
				Exit = true;
			}
		}
		return Exit;
	}
	
	/// <summary>
	/// Runs each race frame in this order: take the answer, move the boxes, move the player, the
	/// gauge, the CPs (race only), the camera and the numbers, then check the CP finish count.
	/// SetPlayerGoal inside PlHamsterUpdate can already switch to step 6.
	/// </summary>
	public virtual void  RaceMain (){
		
		PlayQuestion();
		QuestionUpdate();
		PlHamsterUpdate();
		GuageUpdate();
		
		if(AppData.SelectRaceKind == RACEKINDID.RACE){
			CPHamstersUpdate();
		}
		
		UpdateCameraPos();
		ScoreNumUpdate();
		
		CheckGameOver();
	}
	
	/// <summary>
	/// Called every frame once PlayMainStep is 6. The stepped board logic runs first, then the
	/// runners keep coasting and the ad button and fade position are refreshed.
	/// </summary>
	public virtual void  ResultMain (){
		AnimatorStateInfo stateInfo;
		stateInfo = new AnimatorStateInfo();
		
		switch(ResultStep){
			
		// Runs for one frame. It picks the center text, scores the race into gamedata and saves
		// it. Goal goes to step 1; retire and miss go to step 5.
		case 0:
			if(AppData.SelectRaceKind == RACEKINDID.RACE){
				switch(PlayerResult){
				case RESULTID.GOAL:
					CenterTxtAnm.Play("Goal", -1, 0f);
					SoundManager.Instance.PlaySE(12);
					
					GoalParticleGrpGo.SetActive(true);
					for( int i = 0 ; i < GoalParticleGrpGo.transform.childCount ; i++ ){
						((ParticleSystem)GoalParticleGrpGo.transform.GetChild(i).GetComponent(typeof(ParticleSystem))).Play();
					}
					
					ResultStep = 1;
					break;
					
				case RESULTID.RETIRE:
					CenterTxtAnm.Play("Retire", -1, 0f);
					SoundManager.Instance.StopBGM();
					SoundManager.Instance.PlayBGM( 6 );
					// Retire and miss score as 4th place, index 3 of the prize and result arrays.
					RaceResultRanking = 4;
					ResultStep = 5;
					break;
					
				case RESULTID.MISS:
					CenterTxtAnm.Play("Retire", -1, 0f);
					SoundManager.Instance.StopBGM();
					SoundManager.Instance.PlayBGM( 6 );
					RaceResultRanking = 4;
					ResultStep = 5;
					break;
				}
				
				// Experience only grows below RANK_A. Reaching the threshold raises the rank by
				// one and resets ExPoint to 0, dropping any excess. For example, 80 + 30 against
				// 100 becomes rank + 1 with 0 experience.
				if(AppData.gamedata.Rank < RANKID.RANK_A){
					AppData.gamedata.ExPoint += AppData.SelectRaceInfo.PrizeExp[RaceResultRanking-1] ;
					if(AppData.gamedata.ExPoint >= GameSettingData.RankPoints[(int)AppData.gamedata.Rank]){
						AppData.gamedata.ExPoint = 0;
						AppData.gamedata.Rank = (RANKID)( (int)AppData.gamedata.Rank +1 );
					}
				}
				
				// ultimo:„Zœs
				AppData.gamedata.Tane = RaceTane+AppData.SelectRaceInfo.Prizes[RaceResultRanking-1] ;
				// Adds one to the count for this place. Retire and miss both count under index 3.
				AppData.gamedata.RaceResult[RaceResultRanking-1] ++;
				
				AppData.SaveRaceResult();
				
			} else {
				
				// Time-attack prize index: 0 when the run reached the goal, 3 otherwise.
				int GetPrizeRanking = 0;
				
				if(PlayerResult == RESULTID.GOAL){
					CenterTxtAnm.Play("Goal", -1, 0f);
					GoalParticleGrpGo.SetActive(true);
					for( int i = 0 ; i < GoalParticleGrpGo.transform.childCount ; i++ ){
						((ParticleSystem)GoalParticleGrpGo.transform.GetChild(i).GetComponent(typeof(ParticleSystem))).Play();
					}
					
					GetPrizeRanking = 0;
					
					ResultStep = 1;
				}
				else {
					CenterTxtAnm.Play("Retire", -1, 0f);
					GetPrizeRanking = 3;
					
					ResultStep = 5;
				}
				
				if(AppData.gamedata.Rank < RANKID.RANK_A){
					AppData.gamedata.ExPoint += AppData.SelectRaceInfo.PrizeExp[GetPrizeRanking] ;
					if(AppData.gamedata.ExPoint >= GameSettingData.RankPoints[(int)AppData.gamedata.Rank]){
						AppData.gamedata.ExPoint = 0;
						AppData.gamedata.Rank = (RANKID)( (int)AppData.gamedata.Rank +1 );
					}
				}
				
				// ultimo:„Zœs
				AppData.gamedata.Tane = RaceTane+AppData.SelectRaceInfo.Prizes[GetPrizeRanking] ;
				
				
				// Stores a new best only on a goal and only when it is lower than the stored time.
				// A stored 30.5 against a run of 28.2 writes 28.2 and sets the NEW icon flag.
				if( PlayerResult==RESULTID.GOAL &&  AppData.gamedata.TATimes[(int)AppData.TimeAtackKind] > TAtime ){
					ResultTANewScore = true;
					AppData.gamedata.TATimes[(int)AppData.TimeAtackKind] = TAtime;
				}
				
				AppData.SaveTimeAtackResult();
				
			}
			
			// Greys out the question boxes and answer buttons to show input is over.
			QboxMan.AllQueBoxSetGray();
			AnswerBtnImgSprens[0].color = Color.gray;
			AnswerBtnImgSprens[1].color = Color.gray;
			break;
		
		// Animation‚ÌI—¹‘Ò‚¿
		case 1:
			// Goes to the board once the Goal clip has played through.
			stateInfo = CenterTxtAnm.GetCurrentAnimatorStateInfo(0);									//  ««Ý‚¢‚»ìŒ»ƒAƒjƒMÒ‚±Ò‚±
			if(!(stateInfo.normalizedTime < 1 ) ){	
				if( stateInfo.IsName("Base Layer.Goal") ){
					ResultStep = 20;
				}
			}
			break;
			
		// Animation‚ÌI—¹‘Ò‚¿
		case 5:
			
			// Same wait for the Retire clip, which both retire and miss play.
			stateInfo = CenterTxtAnm.GetCurrentAnimatorStateInfo(0);									//  ««Ý‚¢‚»ìŒ»ƒAƒjƒMÒ‚±Ò‚±
			if(!(stateInfo.normalizedTime < 1 ) ){	
				if( stateInfo.IsName("Base Layer.Retire") ){
					ResultStep = 20;
				}
			}
			break;
			
			
		// î•ñ•\Ž¦
		case 20:
			
			// Runs for one frame: fills in the board and starts ResultBordAnimation, which
			// animates the gauge and then counts the prize.
			ResultGrpGo.SetActive(true);
			
			if(AppData.SelectRaceKind == RACEKINDID.RACE){
				((SpriteRenderer)ResultRankingGo.GetComponent(typeof(SpriteRenderer))).sprite = RankingSprites[(RaceResultRanking-1)];
				// A race shows its place sprite and prize. Time attack shows the time and prize
				// index 0 on a goal, or the retire text and prize index 3.
				ResultRankingGo.SetActive(true);
				ResultPrizeNumBox.SetNum( AppData.SelectRaceInfo.Prizes[RaceResultRanking-1] );
			} else {
				if(PlayerResult == RESULTID.GOAL){
					
					// Splits the time into whole seconds and hundredths: 12.345 shows as 12 and
					// 34.
					int TASec = (int)TAtime;
					int TAMsec = (int)( (TAtime - TASec) * 100);
					ResultTATimeGo.SetActive(true);
					ResultTATimeNumBoxs[0].SetNum(TASec);
					ResultTATimeNumBoxs[1].SetNum(TAMsec);
					ResultPrizeNumBox.SetNum( AppData.SelectRaceInfo.Prizes[0] );
					
					if(ResultTANewScore)	ResultNewIconGo.SetActive(true);
				} else {
					ResultRetireTextGo.SetActive(true);
					ResultPrizeNumBox.SetNum( AppData.SelectRaceInfo.Prizes[3] );
				}
			}
			
			// î•ñ•\Ž¦
			ResultHaveTaneNumBox.SetNum( RaceTane );
			
			// ‚ª‚Ý‚á‚à‚í
			if(AppData.gamedata.Tane >= GameSettingData.GachaPlayPoint){
				// Gacha looks enabled only if the stored seeds, which already include the prize,
				// reach GachaPlayPoint. The tap in step 51 checks again.
				GachaBtnRen.color = Color.white;
				GachaPointTxtGo.SetActive(false);
			}
			else{
				GachaBtnRen.color = Color.gray;
				GachaPointTxtGo.SetActive(true);
			}
			
			((SpriteRenderer)ResultHamRankGo.GetComponent(typeof(SpriteRenderer))).sprite = HamsterRankSprites[(int)BeforeRaceRank];
			
			// ƒOƒ‰ƒt‚ÌŒöŠJŒãˆ—
			StartCoroutine( ResultBordAnimation() );
			
			// Buttons can be used from here, while the board animation is still running in its
			// coroutine.
			ResultStep = 51;
			break;
			
		
		// —L‚èˆ—
		case 51:
			// Reacts to the name of the first touched object. Steps 500 and 200 block further taps
			// until a coroutine or AdVideoFinished sets the step again.
			if(UserInput.GetTouchFirstFlg()){
				string tname= UserInput.GetTouchObjectName();
				Global.DebugPrint("tname:"+tname);
				switch(tname){
					
				// Ÿ¬
				case "Btn_NextRace":
					// PushNextRaceBtn waits for the button animation, then sets step 100 to
					// restart the race.
					ResultStep = 500;
					SoundManager.Instance.PlaySE(0);
					StartCoroutine ( PushNextRaceBtn() );
					break;
				
				// Ÿ¬
				case "Btn_Title":
					ResultStep = 500;
					SoundManager.Instance.PlaySE(0);
					
					StartCoroutine ( ChangeScene(0) );
					break;
					
				case "Btn_Gacha":
					// Below GachaPlayPoint a tap on Btn_Gacha does nothing.
					if(AppData.gamedata.Tane >= GameSettingData.GachaPlayPoint){
						ResultStep = 500;
						SoundManager.Instance.PlaySE(0);
						
						StartCoroutine ( ChangeScene(1) );
					}
					break;
					
				case "Btn_Ad":
					// While the cooldown is running, a tap on Btn_Ad is ignored.
					if(UadPushEnableFlg){
						
						SoundManager.Instance.PlaySE(0);
						ResultStep = 200;
					}
					break;
				}
			}
			break;
		
		
		case 100:
			// ResultStep goes back to 0 for the next results, and PlayMainStep 0 makes Update call
			// SceneInitialize.
			ResultStep = 0;
			PlayMainStep = 0;
			break;
			
		
		case 500:
			break;
			
		case 200:
			// Holds at 500 while the video plays; AdVideoFinished brings the board back to 51.
			ResultStep = 500;
			Advertisement.Show( AdVideoFinished );
			break;
			
		// ‚»‚êˆÈŠO
		default:
			// Unnamed steps such as 2 to 4 and 6 to 19 fall through here, one frame each. Step
			// 500 holds until a coroutine, the ad video or a scene change moves on.
			ResultStep++;
			break;
		}
		
		
		
		// This update is result Step only(Gacha return)
		if(AppData.SelectRaceKind == RACEKINDID.RACE){
			
			if(PlayerResult == RESULTID.GOAL || PlayerResult == RESULTID.RETIRE){
				PlHamsterUpdate();
				CPHamstersUpdate();
				UpdateCameraPos();
				
			} else {
				CPHamstersUpdate();
			}
		} else {
			if(PlayerResult == RESULTID.GOAL || PlayerResult == RESULTID.RETIRE){
				PlHamsterUpdate();
				UpdateCameraPos();
			}
		}
		
		AdBtnPushCheckUpdate();
		FadeGoScrollUpdate();
	}
	
	/// <summary>
	/// Orders the board animation through ResultBordAnimationStep: gauge (0 to 1), then
	/// PlayExGuageAnimation sets 2, which shows the prize and starts the prize count (3). It ends
	/// when PlayGetPrizeAnimation sets ResultBordAnimationExit.
	/// </summary>
	IEnumerator ResultBordAnimation ()
	{
		ResultBordAnimationStep = 0;
		ResultBordAnimationExit = false;
		for(;;)
		{
			switch(ResultBordAnimationStep)
			{
				case 0:
					// Rank here is already the updated one, so a player who has just reached
					// RANK_A gets a full bar and no gauge animation.
					if(AppData.gamedata.Rank < RANKID.RANK_A){
						
						Global.DebugPrint("------ Per:"+ ((float)BeforeRaceExp / (float)GameSettingData.RankPoints[(int)BeforeRaceRank]) );
						
						float beforePer = (float)BeforeRaceExp / (float)GameSettingData.RankPoints[(int)BeforeRaceRank];
						Vector3 beforeScale = ResultRankGuageBar.transform.localScale;
						beforeScale.x = beforePer;
						ResultRankGuageBar.transform.localScale = beforeScale;
						
						ResultBordAnimationStep ++;
						StartCoroutine ( PlayExGuageAnimation() );
					} else {
						Vector3 fullScale = ResultRankGuageBar.transform.localScale;
						fullScale.x = 1;
						ResultRankGuageBar.transform.localScale = fullScale;
						// The gauge is skipped and the loop goes straight to the prize step.
						ResultBordAnimationStep = 2;
					}
					break;
					
				// Waits; PlayExGuageAnimation moves the step to 2 when it is done.
				case 1:
					// œÆ“®’†
					
					break;
					
					
				case 2:
					ResultPrizeGo.SetActive(true);
					// Moves on to 3 before starting the coroutine, so the prize count starts only
					// once.
					ResultBordAnimationStep ++;
					
					StartCoroutine ( PlayGetPrizeAnimation() );	
					break;
					
				case 3:
	
					break;
			}
			
			// Checked after the switch and before yielding, so the loop ends in the frame the
			// prize count finishes.
			if( ResultBordAnimationExit ) {
				break;
			}
			
			yield return null;
		}
		
		ResultBordAnimationStep = 0;
	}
	
	/// <summary>
	/// Grows the bar by 0.01 per frame from the old share of RankPoints to the new one. For example
	/// 30 to 50 out of 100 goes from 0.3 to 0.5 in about 20 frames.
	/// </summary>
	IEnumerator PlayExGuageAnimation (){
		Global.DebugPrint("PlayExGuageAnimation Start");
		
		float nowPer = (float)BeforeRaceExp / (float)GameSettingData.RankPoints[(int)BeforeRaceRank];
		
		// Recomputes the experience gain from the same indices ResultMain used, starting from the
		// snapshot rather than the updated gamedata value.
		int nowExp = 0;
		if(AppData.SelectRaceKind == RACEKINDID.RACE){
			nowExp = (BeforeRaceExp) + AppData.SelectRaceInfo.PrizeExp[RaceResultRanking-1] ;
		} else {
			if(PlayerResult == RESULTID.GOAL){
				nowExp = (BeforeRaceExp) + AppData.SelectRaceInfo.PrizeExp[0] ;
			} else {
				nowExp = (BeforeRaceExp) + AppData.SelectRaceInfo.PrizeExp[3] ;
			}
		}
		
		float targetPer;
		bool RankUpFlg = false;
		
		Global.DebugPrint("nowExp:"+nowExp+" Get:" + GameSettingData.RankPoints[(int)BeforeRaceRank] );
		
		// A gain that reaches the threshold fills the bar to 1 and then plays the rank-up.
		if(nowExp >= GameSettingData.RankPoints[(int)BeforeRaceRank]){
			RankUpFlg = true;
			targetPer = 1;
		} else {
			targetPer = (float)nowExp / (float)GameSettingData.RankPoints[(int)BeforeRaceRank];
		}
		
		Global.DebugPrint("NoePer:"+ nowPer + " targetPer:"+targetPer );
		
		for(;;){
			
			// The last step snaps to the target, so the bar never goes past it.
			if(nowPer + 0.01f >= targetPer ){
				nowPer = targetPer;
				
				Vector3 endScale = ResultRankGuageBar.transform.localScale;
				endScale.x = nowPer;
				ResultRankGuageBar.transform.localScale = endScale;
				break;
			}
			
			nowPer += 0.01f;
			
			Vector3 stepScale = ResultRankGuageBar.transform.localScale;
			stepScale.x = nowPer;
			ResultRankGuageBar.transform.localScale = stepScale;
			yield return null;
			
		}
		
		Global.DebugPrint ( "Rank Up:"+RankUpFlg );
		
		// On rank-up the next rank's sprite is swapped in, the rankup clip plays and the bar drops
		// to 0. The loop waits until the clip has played through once.
		if( RankUpFlg ){
			
			SpriteRenderer spren = (SpriteRenderer)ResultHamRankGo.GetComponent(typeof(SpriteRenderer));
			
			spren.enabled = false;
			// Reads the next entry of HamsterRankSprites, one above the rank before the race.
			spren.sprite = HamsterRankSprites[((int)BeforeRaceRank+1)];
		
			Animator tmpAnm = (Animator)ResultHamRankGo.GetComponent(typeof(Animator));
			tmpAnm.Play("rankup", -1, 0f);
			
			Vector3 resetScale = ResultRankGuageBar.transform.localScale;
			resetScale.x = 0;
			ResultRankGuageBar.transform.localScale = resetScale;
		
			AnimatorStateInfo ainfo = new AnimatorStateInfo();
			for(;;){
				ainfo = tmpAnm.GetCurrentAnimatorStateInfo(0);
				if(!(ainfo.normalizedTime < 1 ) ){	
					if( ainfo.IsName("rankup") ){
						break;
					}
				}
				
				yield return null;
			}
			// Lets ResultBordAnimation move on to the prize step.
			ResultBordAnimationStep = 2;
			
		} else {
			ResultBordAnimationStep = 2;
		}
	}
	
	
	/// <summary>
	/// After a one-second pause, moves the prize into the shown seed total one per frame. A prize
	/// of 30 takes 30 frames. Only the display changes; gamedata.Tane was set in ResultMain.
	/// </summary>
	IEnumerator PlayGetPrizeAnimation ()
	{
		int GetPrize = 0;
		int addTane = 0;
		
		if(AppData.SelectRaceKind == RACEKINDID.RACE){
			GetPrize = AppData.SelectRaceInfo.Prizes[RaceResultRanking-1];
		} else {
			if(PlayerResult == RESULTID.GOAL){
				GetPrize = AppData.SelectRaceInfo.Prizes[0];
			} else {
				GetPrize = AppData.SelectRaceInfo.Prizes[3];
			}
		}
		
		// u‚µ‚ÎŽ~‚ß
		yield return new WaitForSeconds (1.0f);
		
		for(;;){
			// The loop ends once the prize has counted down to 0; a prize of 0 ends it at once.
			if(GetPrize == 0){
				break;
			}
			
			GetPrize--;
			addTane++;
			
			ResultPrizeNumBox.SetNum( GetPrize );
			ResultHaveTaneNumBox.SetNum( RaceTane + addTane );
			HaveTaneNumBox.SetNum( RaceTane + addTane );
			
			
			
			yield return null;
		}
		
		
		// Ends the ResultBordAnimation loop.
		ResultBordAnimationExit = true;
	}
	
	
	/**
	 *  ƒŒ[ƒX’†‚Ì–â‘èˆ—
	 *  —¬‚ê:
	 *  ŽŸ‚Ì–â‘è‚ð¶¬
	 *  â“šü‰º‚ÉŽOŒ³‰‰ŽZˆê‚Â‚¸‚Â“ü‚é
	 *  ‰·‚¤“õ—¼‚ªŽŽÐo‚½‚ç¡”¥²‚Ì‚¢‚©‚µ‚ñî•ñ‚ðXV‚³‚¹‚é
	 *  â“šŽóL	=true
	 *  “üŒÍ‚ªâ“š‚Æˆê’v‚µ‚½‚ç°‚Ì‚¤‚²‚«“x ƒUƒƒƒƒƒ
	 *    @@@@Ÿ‚Ì–â‘è‚ðŽnãÊ’u‚Ö
	 *  •â““°‚°–‚â´ˆêŽžŽ~ Ž~‚Ü‚é
	 *  
	 *  “üŒÍ‚ªâ“š‚Æ‚Ù‚©‚Š‚Ì‹…‚ð“”‚ç‚·
	 *  ‰·‚¤“õ—¼‚ª‹……│‚«Š®—¹‚É‚È‚ç‚Ä
	 *  300ƒ~ƒŠ•bŽžŠÔto•Ô“š
	 *  Žë‚¯“õ‚ê‚ÎI—¹
	 */
	public virtual void  PlayQuestion (){
		
		// Step 0 waits for a tap while a box is at x = 0. Step 10 handles a correct answer and
		// returns to 0 with the next box. Step 20 handles a wrong one, ends the run as MISS and
		// stays at 20.
		switch(PlayQuestionStep){
		case 0:
			// Both checks are needed: a tap made while no box is waiting is dropped, because
			// UserInputAnswer is cleared every frame.
			if(AnswerInputEnable){
				if(UserInputAnswer != ANSWERID.NONE){
					CommitAnswer = UserInputAnswer;
					AnswerInputEnable = false;
					
					// ‰â“š‚Æ“üŒÍ‚·‚é‚à‚Ì‚ð”ä‚×‚é
					if( NowQueBox.CheckAnswer(CommitAnswer) ){
						PlayQuestionStep = 10;
					} else {
						PlayQuestionStep = 20;
					}
				}
			}
			break;
		
		// ¬Œ÷
		case 10:
			// ‚ ‚Á‚Ä‚½CHamster‚É‹ƒZƒbƒg‚µ‚Ä‚Ë
			
			PLHamster.AddRunSpeed( ADD_SPEED );
			// Resetting the decay counter delays the next speed loss after a correct answer.
			PLHamster.DownSpCount = 0;
			PLHamster.PlaySpeedUpEffect();
			SoundManager.Instance.PlaySE(2);
			
			// The answered box slides out in QuestionUpdate step 2, while the next box is handed
			// out right away.
			NowQueBox.SetMoveStep(2);
			
			// Ÿ¬
			NowQueBox = GetNextQueBox();
			
			SoundManager.Instance.PlaySE(2);
			
			// Goes back to waiting. Input opens again only when the new box reaches x = 0.
			PlayQuestionStep = 0;
			break;
			
		// Ž¸”s
		case 20:
			// Ž€–S
			
			PLHamster.SetMissAnimation();
			// A miss stops the hamster at once, and results start on the next frame through
			// PlayMainStep 6.
			PLHamster.SetZeroRunSpeed();
			PLHamster.StopAllParticle();
			SoundManager.Instance.PlaySE(3);
			PlayerResult = RESULTID.MISS;
			PlayMainStep = 6;
			
			break;
			
		default:
			break;
		}
		
	}
	
	// 3ò‚ÆŽ©•ª‚ÌðˆÊÝ’θ‚Æ‘«‚è‚¸
	/// ƒvƒŒƒCƒ„[
    public virtual void  PlHamsterUpdate (){
		
		// ƒŒ[ƒXƒXƒe[ƒ^ƒX‚²‚Æ‚Éˆ—‚ðˆá‚¤
		if(PlayerResult == RESULTID.NONE){
			// ŒÊ¯ì
			PLHamster.DownSpCount = PLHamster.DownSpCount+1;
			// The counter rises before the check and again when below DOWN_SPEED_CNT, so from 0 it
			// goes 1 to 2, 3 to 4, then 5 triggers: speed drops by 0.01 every third frame. While
			// racing the player then moves by speed / 50 and may reach the goal; after goal or
			// retire it only coasts.
			if(PLHamster.DownSpCount >= DOWN_SPEED_CNT ){
				PLHamster.AddRunSpeed(DOWN_SPEED);
				PLHamster.DownSpCount = 0;
			} else {
				PLHamster.DownSpCount = PLHamster.DownSpCount+1;
			}
			
			
			// ±»´ ÊàÀºÝÌÀ×‘¬“x‚ðÏÝ‚é
			PLHamster.AddXPosition( PLHamster.GetRunSpeed()/CALC_SPEED_VALUE );
			
			
			// Starts the dust particles when the hamster enters the HI animation and stops them
			// when it leaves.
			if( !HiRunParticleFlg && PLHamster.GetAnimationState() == HAMANIMEID.HI )
			{
				HiRunParticle.Play();
				HiRunParticleFlg = true;
			}
			else if( HiRunParticleFlg && PLHamster.GetAnimationState() != HAMANIMEID.HI )
			{
				HiRunParticle.Stop();
				HiRunParticleFlg = false;
			}
			
			/**
			 * ESœÏÝ“ü‚è‚Ü‚µ‚½cR
			 */
			if ( !((GoalPosX - PLHamster.GetLocalXPosition()) > 0) ) {
				// The particles are stopped before SetPlayerGoal, since this branch no longer runs
				// once the result is set.
				if(HiRunParticleFlg){
					HiRunParticle.Stop();
					HiRunParticleFlg = false;
				}
				
				SetPlayerGoal();
			}
		}
		else if(PlayerResult == RESULTID.GOAL || PlayerResult == RESULTID.RETIRE){
			
			// Ž~‚Ü‚é–Í‚Å“®‚¢‚Ä‚è‚â‚ª‚é
			
			// ŒÊ¯ì
			PLHamster.DownSpCount = PLHamster.DownSpCount+1;
			// After goal or retire the hamster keeps the same speed decay and movement, so it
			// slows down on screen behind the result board.
			if(PLHamster.DownSpCount >= DOWN_SPEED_CNT ){
				PLHamster.AddRunSpeed(DOWN_SPEED);
				PLHamster.DownSpCount = 0;
			} else {
				PLHamster.DownSpCount = PLHamster.DownSpCount+1;
			}
			
			
			// ±»´ ÊàÀºÝÌÀ×‘¬“x‚ðÏÝ‚é
			PLHamster.AddXPosition( PLHamster.GetRunSpeed()/CALC_SPEED_VALUE );
			
		}
		
	}
	
	// 3òÛÏ°Ýî•ñXV
	/// ƒGƒlƒ~[
    public virtual void  CPHamstersUpdate (){
		// Each CP hamster before the goal may win a speed boost from its own draw, then gets the
		// same decay and movement as the player. Once past the goal it only coasts. Needs all
		// three slots filled, so it runs in races only.
		for(int i=0; i<3; i++){
			
			// ‘¬“xÚ“®
			if(!CPHamsterManArr[i].GoalFlg){
				// ‚¨‚É‚®‚è’†’f”»’è
				if( CPHamsterManArr[i].ChusenUpdate() ){
					// ChusenUpdate decides whether a draw happens this frame, and DoChusen whether
					// it hits. A hit adds ADD_SPEED and resets the decay counter like a correct
					// answer.
					if( CPHamsterManArr[i].DoChusen() ){
						// ‚ ‚Á‚Ä‚½CHamster‚É‹ƒZƒbƒg‚µ‚Ä‚Ë
						
						CPHamsterManArr[i].AddRunSpeed(ADD_SPEED);
						CPHamsterManArr[i].DownSpCount = 0;
					}
				}
				
				// ƒXƒs[ƒh‚Ì’á‰º
				CPHamsterManArr[i].DownSpCount = CPHamsterManArr[i].DownSpCount+1;
				if(CPHamsterManArr[i].DownSpCount >= DOWN_SPEED_CNT ){
					CPHamsterManArr[i].AddRunSpeed(DOWN_SPEED);
					CPHamsterManArr[i].DownSpCount = 0;
				} else {
					CPHamsterManArr[i].DownSpCount = CPHamsterManArr[i].DownSpCount+1;
				}
				
				// ±»´ ÊàÀºÝÌÀ×‘¬“x‚ðÏÝ‚é
				CPHamsterManArr[i].AddXPosition( CPHamsterManArr[i].GetRunSpeed()/CALC_SPEED_VALUE );
				
				/**
				 * ESœÏÝ“ü‚è‚Ü‚µ‚½cR
				 */
				if ( !( (GoalPosX - CPHamsterManArr[i].GetLocalXPosition()) > 0 ) ) {
					
					// GoalFlg makes sure each CP is counted once in GoalHamsterNum.
					CPHamsterManArr[i].GoalFlg = true;
					GoalHamsterNum ++;
				}
			}
			// ƒS[ƒ‹íŽž
			else {
				
				// ƒXƒs[ƒh‚Ì’á‰º
				CPHamsterManArr[i].DownSpCount = CPHamsterManArr[i].DownSpCount+1;
				if(CPHamsterManArr[i].DownSpCount >= DOWN_SPEED_CNT ){
					CPHamsterManArr[i].AddRunSpeed(DOWN_SPEED);
					CPHamsterManArr[i].DownSpCount = 0;
				} else {
					CPHamsterManArr[i].DownSpCount = CPHamsterManArr[i].DownSpCount+1;
				}
				
				CPHamsterManArr[i].AddXPosition( CPHamsterManArr[i].GetRunSpeed()/CALC_SPEED_VALUE );
			}
		}
	}
	
	/// ƒJƒƒ‰UPDATE
    public virtual void  UpdateCameraPos (){
		// The camera follows the player's world x with a 1.5 unit lead ahead.
		float PlpX = PLHamster.GetWorldXPosition() + 1.5f;				//  W‚Å¬Ú“®
		Vector3 camPos = MainCamGo.transform.localPosition;
		camPos.x = PlpX;
		MainCamGo.transform.localPosition = camPos;
	}
	
	
	/// ¡‰ñ•K—v‚È“ú‹–
    public virtual QueBox  GetNextQueBox (){
		// Takes a free box from QboxMan and marks it in use. QuestionUpdate frees it again once it
		// has left the screen.
		QueBox qbox = QboxMan.GetFreeQueBox();							// ”ñŽgpƒLƒ…[ƒ{ƒbƒNƒX‚ðŽæ‚Á‚Ä‚­‚é
		qbox.SetUseFlg(true);											// Žg‚¤‚æŠæ
		
		// „Zœs: ‚È‚É‚àŠ|‚¯ŽZ¬³Œ‚ª‚ ‚é‚ÆŒ‹‰ÊŠô‚ï‚¯‚Ì—]’n‚Í‚ ‚é‚ª·‚µ‚Ü‚¨‚¤‚©
		//		•‰‚Ì”“à‚É–Ê“|‚­‚³‚­‚È‚Á‚ÄØ‚È‚¨‚µ‚à‚­‚Ì‚ÆŽv‚Á‚½
		switch(NowRaceQueType){
			case QUETYPE.PLUS:			qbox.SetNewQuestion( QUEKIND.PLUS, AppData.gamedata.Rank ,AppData.SelectRaceKind, AppData.TimeAtackKind);		break;												//  Œ®Zˆêˆê bƒNƒ‰ƒX‚Å—pˆÓ‚³‚ê‚½â“š“üŒÍ‚Ü‚Å“n‚µ‚Ä‚­‚ê‚éUnion“I‚È‚à‚ÌHžÂ
			case QUETYPE.MINUS:			qbox.SetNewQuestion( QUEKIND.MINUS, AppData.gamedata.Rank ,AppData.SelectRaceKind, AppData.TimeAtackKind);		break;												//  Œ¸ŽZˆêˆê bƒNƒ‰ƒX‚Å—pˆÓ‚³‚ê‚½â“š“üŒÍ‚Ü‚Å“n‚µ‚Ä‚­‚ê‚éUnion“I‚È‚à‚ÌHžÂ
			// Plus and minus each come up for 500 of 1000 values, so each has a 50% chance per
			// question.
			case QUETYPE.PLUS_AND_MINUS:	if(Random.Range(0, 1000) < 500){			qbox.SetNewQuestion( QUEKIND.PLUS, AppData.gamedata.Rank ,AppData.SelectRaceKind, AppData.TimeAtackKind);		} else		qbox.SetNewQuestion( QUEKIND.MINUS, AppData.gamedata.Rank ,AppData.SelectRaceKind, AppData.TimeAtackKind);		break;
			default:break;
		}
		
		// Tracked here so QuestionUpdate moves it every frame.
		UseQueBoxList.Add( qbox );										// “Ç‚Ý’†‚ÌˆÚ“®œs—ñ‚É‚¢‚ê‚Æ‚­
		
		return qbox;													// ¡‹l‚Ü‚ê‚½‚à‚Ì‚ð‚â‚Á‚Ä‚­
	}
	
	/// 1000‚ ‚é•K—v‚ ‚é
    public virtual void  QuestionUpdate (){
		// Moves every box in use by 0.5 per frame according to its move step. A box at x = 8
		// reaches 0 after 16 frames and opens input on the next one.
		int UseBoxCount = UseQueBoxList.Count;
		for(int i=0; i<UseBoxCount; i++){
			GameObject boxGo = UseQueBoxList[i].QueBoxGo;
			// ˆê’UŽæ‚èo‚·
			int moveStep = UseQueBoxList[i].GetMoveStep();
			switch(moveStep){
				// Step 0 slides the box in. When less than 0.5 remains it snaps to x = 0, input
				// opens and the box waits in step 1.
				case 0:
				// ‚Ü‚¾ŽO“_„ˆãé¶‚É‚¢‚é‚Æ‚«
				if(!( boxGo.transform.localPosition.x -0.5f >= 0)){
					Vector3 boxPos = boxGo.transform.localPosition;
					boxPos.x = 0;
					boxGo.transform.localPosition = boxPos;
					
					AnswerInputEnable = true;
					UseQueBoxList[i].SetMoveStep(1);
				} else {
					Vector3 boxPos = boxGo.transform.localPosition;
					boxPos.x -= 0.5f;
					boxGo.transform.localPosition = boxPos;
				}
				break;
				
				case 1:
				// ‚±‚Ìstep‚Ì‚Æ‚«‚Í’P‚É“üŒÍ‚µ‚Ä‚éî•ñ‚ª‚Í‚¢‚Á‚Ä‚­‚é‚Í‚¸
				break;
				
				// Step 2 slides an answered box out. Once past -8 it is placed back at x = 8, set
				// to step 0 and freed for reuse.
				case 2:
				// œÏÝ‚è‚É“ü‚Á‚Ä‚éî•ñ‚ÌˆÚ“®
				if(!( boxGo.transform.localPosition.x -0.5f >= -8)){
					Vector3 boxPos = boxGo.transform.localPosition;
					boxPos.x = 8;
					boxGo.transform.localPosition = boxPos;
					
					
					//	yÝ’è:~‚Ü‚Á‚½‚Æ‚«‚ðo—zñ˜{×³Ý‚É‚·‚é‚â–â‘èŽç‚è’¼‚·‚½‚É‚µ‚½‚¢‚Å‚·
					UseQueBoxList[i].SetMoveStep(0);
					UseQueBoxList[i].SetUseFlg(false);
					// The index and count go down with the removal, so the next box, which moves
					// into slot i, is not skipped.
					UseQueBoxList.RemoveAt(i); i--; UseBoxCount--;
					
				} else {
					Vector3 boxPos = boxGo.transform.localPosition;
					boxPos.x -= 0.5f;
					boxGo.transform.localPosition = boxPos;
				}
				
				break;
			}
		}
	}
	
	/// XVALL
    public virtual void  ScoreNumUpdate (){
		// A race shows the remaining distance, rounded up and 0 at or past the goal. Time attack
		// adds this frame's deltaTime and shows seconds and hundredths.
		if(AppData.SelectRaceKind == RACEKINDID.RACE){
			if(!((GoalPosX - PLHamster.GetLocalXPosition()) <= 0)){
				// Rounding up means 0.2 units left still shows a distance above 0 until the goal
				// is crossed.
				int nokoriKyori = Mathf.CeilToInt( (GoalPosX - PLHamster.GetLocalXPosition())*CourseManager.POSTOKYORI ) ;
				LastKyoriNumBox.SetNum( nokoriKyori );
			} else {
				LastKyoriNumBox.SetNum( 0 );
			}
		} else {
			TAtime += Time.deltaTime;
			
			int intPart = (int)TAtime;
			int decimalPart = (int)((TAtime - intPart) * 100);
			
			TATimeNumBoxs[0].SetNum(intPart);
			TATimeNumBoxs[1].SetNum(decimalPart);
		}
	}
	
	/// XVALL
	public virtual void  GuageUpdate (){
		
		// Progress percent rounded down and clamped to 0 to 100. The icon moves by (2.255 + 2.275)
		// / 100 = 0.0453 per percent, so 50% puts it at -2.275 + 2.265 = -0.01; 100% uses the end
		// position directly.
		int Per = Mathf.FloorToInt( PLHamster.GetLocalXPosition()/GoalPosX *100 );
		
		if(Per > 100){
			Per = 100;
		} else if(Per < 0){
			Per = 0;
		}
		
		if(Per >= 100){
			
			Vector3 sVec = GuageIconGo.transform.localPosition;
			sVec.x = GuageIconEndPos;
			GuageIconGo.transform.localPosition = sVec;
		} else {
			
			float stPosPer = (GuageIconEndPos - GuageIconStartPos)/100;
			float sPos = GuageIconStartPos + (stPosPer*Per);
			Vector3 sVec = GuageIconGo.transform.localPosition;
			sVec.x = sPos;
			GuageIconGo.transform.localPosition = sVec;
		}
	}
	
	/// GOALˆ—
    public virtual void  SetPlayerGoal (){
		
		// The place is one more than the CPs already past the goal. For example with 0 finished
		// the player is 1st, with 2 finished 3rd. Step 6 starts the results on the next frame.
		PlayerResult = RESULTID.GOAL;
		
		
		// ƒS[ƒ‹‚µ‚½â‘Új‚ª0”‚¾‚Á‚½‚çŽ©•ª‚Í1ˆÊ
		RaceResultRanking = GoalHamsterNum+1;
		
		PlayMainStep = 6;
	}
	
	/// ¡Ý‚·‚×‚Ä‚ÌŠJÀª±²ÝÊß‚ªÚ°ÙÇÞÀÝÄØ‚¾‚Á‚½‚ç
    public virtual void  CheckGameOver (){
		// In a race with three CPs, all of them finishing before the player ends the race as
		// RETIRE. Time attack never calls CPHamstersUpdate, so it cannot retire this way.
		if(PlayerResult == RESULTID.NONE && GoalHamsterNum == 3 ){
			// Step 6 hands over to ResultMain, which scores the race as 4th place.
			PlayerResult = RESULTID.RETIRE;
			PlayMainStep = 6;
		}
	}
	
	/// ¨‚¯“n‚µ
    public virtual void  HitItemTane ( GameObject taneGo ){
		
		// Callback from the player's hit body. The course removes the seed and the race seed count
		// goes up by one for display and for the final total.
		CusManScr.GetItemSeed(taneGo);
		
		SoundManager.Instance.PlaySE(14);
		
		RaceTane ++;
		HaveTaneNumBox.SetNum( RaceTane );
	}
		
	/// ° PŒŸ’m
	public virtual void  UserAnswerInput (){
		
		// Reads one tap per frame into UserInputAnswer, and plays the push animation on the tapped
		// button even when no question is waiting.
		UserInputAnswer = ANSWERID.NONE;
		
		if(UserInput.GetTouchFirstFlg()){
			string touchName = UserInput.GetTouchObjectName ();
			
			// ƒLƒƒƒ‰‚ð“®‚©‚·˜H‚Í‚±‚±‚Å“Ë‚Á–£‚Á‚Ä‚ê
			switch(touchName){
			case "Btn_Maru":
				UserInputAnswer = ANSWERID.MARU;
				AnswerBtnAnm[0].Play("push", -1, 0f);
				break;
				
			// Å¼Ä
			case "Btn_Batsu":
				UserInputAnswer = ANSWERID.BATSU;
				AnswerBtnAnm[1].Play("push", -1, 0f);
				break;
			}
			
			
		}
		
	}
	
	/// <summary>
	/// Plays the push animation and waits 0.2 seconds. A race draws a new race for the current
	/// rank, while time attack keeps SelectRaceInfo. Step 100 then restarts the scene loop.
	/// </summary>
	IEnumerator PushNextRaceBtn()
	{
		((Animator)BtnNextRaceGo.GetComponent(typeof(Animator))).Play("push", -1, 0f);
		yield return new WaitForSeconds (0.2f);
		
		if(AppData.SelectRaceKind == RACEKINDID.RACE){

			// Ÿ¬‚Å‚·‚æ,–â‘èî•ñXV
			AppData.SelectRaceInfo = RcDat.RaceChusen(AppData.gamedata.Rank);
		}
		
		
		GoalParticleGrpGo.SetActive(false);
		
		ResultStep = 100;
	}
	
	
	/// <summary>
	/// 0 loads "Title" and 1 loads "Gacha". Fades out for one second, loads the scene with
	/// activation held back for another second, then activates it.
	/// </summary>
	IEnumerator ChangeScene( int scid )
	{
		string scname = null;
		
		switch(scid){
			case 0:
				scname = "Title";
				((Animator)BtnTitleGo.GetComponent(typeof(Animator))).Play("push", -1, 0f);
			break;
			
			case 1:
				((Animator)BtnGachaGo.GetComponent(typeof(Animator))).Play("push", -1, 0f);
				scname = "Gacha";
			break;
		}
		
		FdCtr.StartFadeOut();												// ƒtƒFƒCƒhƒ„[ƒg
		yield return new WaitForSeconds (1.0f);								// ’†‰›•\Ž¦‚ÌŽžŠÔ‚¾‚¯‘Ò‚Â
		
		// With allowSceneActivation false the new scene loads in the background but does not
		// replace this one until the flag is set.
		AsyncOperation async = Application.LoadLevelAsync(scname);			// ƒV[ƒ“ˆÚs
		async.allowSceneActivation = false;
		yield return new WaitForSeconds (1.0f);		

        async.allowSceneActivation = true;									// ƒV[ƒ“‚ðØ‚è‘Ö‚¦‚é
	}
	
	/// <summary>
	/// Counts the ad reward into the shown seed numbers one per frame, starting from the number
	/// shown on the board. The stored total was already raised in AdVideoFinished.
	/// </summary>
	IEnumerator PlayHaveTaneAnimation ()
	{
		int GetTane = GameSettingData.GetAdPoint;
		int DefTane = ResultHaveTaneNumBox.GetNum();
		int addTane = 0;
		
		// u‚µ‚ÎŽ~‚ß
		for(;;){
			if(GetTane == 0){
				break;
			}
			
			GetTane--;
			addTane++;
			
			ResultHaveTaneNumBox.SetNum( DefTane + addTane );
			HaveTaneNumBox.SetNum( DefTane + addTane );
			
			
			yield return null;
		}
	}
	
	
	// Ad video watched to the end: seeds are added and saved with the time, and the button waits
	// for the next interval.
	void AdVideoFinished ()
	{
		AppData.gamedata.Tane += GameSettingData.GetAdPoint;
		AppData.gamedata.LastPlayAdVideoTime = System.DateTime.Now;
		AppData.SavePlayAds();
		
		AdTanePopAnm.Play("TanePop", -1, 0f);
		AdTaneParticle.Play();
		AdKemuriParticle.Play();
		StartCoroutine( PlayHaveTaneAnimation() );
		
		UadPushEnableFlg = false;
		PlayAdsBtnRen.color = Color.gray;
		UadNextTimeGo.SetActive(true);
		
		// Returns the board to step 51 so the buttons work again after the video.
		ResultStep = 51;
	}
	
	/// <summary>
	/// While the button is locked, compares the time since the last video with PlayAdInterval. For
	/// example, with an interval of 600 seconds and 90.4 seconds passed, the button shows 509
	/// seconds left.
	/// </summary>
	void AdBtnPushCheckUpdate ()
	{
		if(!UadPushEnableFlg){
			
			// Œo‰ßŽžŠÔ‚ÌŽæ“¾
			System.TimeSpan passTime = System.DateTime.Now - AppData.gamedata.LastPlayAdVideoTime;
			
			if(passTime.TotalSeconds >= GameSettingData.PlayAdInterval){
				UadPushEnableFlg = true;
				UadNextTimeGo.SetActive(false);
				PlayAdsBtnRen.color = Color.white;
				
			} else {
				// Žæ“¾‚µ‚½Œo‰ßŽžŠÔ(•b)‚©‚çŽ~‚ß‚Ü‚Å‚ÌŽžŠÔ‚ð—^‚¦‚é
				int limit =(int)(GameSettingData.PlayAdInterval - passTime.TotalSeconds);
				
				// Updates the countdown text; it stops once the button is unlocked.
				UadNextTime.SetMinSecTime(limit);
			}
		}
	}
	
	/// <summary>
	/// Keeps the fade object at the camera's x while the camera follows the hamster, so a fade-out
	/// still covers the view.
	/// </summary>
	void FadeGoScrollUpdate ()
	{
		// 3D‹óŠÔ‚ËðŒÈ—ª
		Vector3 fadePos = FadeGo.transform.localPosition;
		fadePos.x = MainCamGo.transform.localPosition.x;
		FadeGo.transform.localPosition = fadePos;
	}
	
	
	public  virtual  void  Main (){
	}
	
}
