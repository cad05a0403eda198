/*
 * Runs the title screen as a step-number state machine driven from Update. Step 0 loads or creates
 * the save data and lays out the screen. Step 1, or step 22 in the time-attack submenu, polls
 * touches each frame by the name of the touched object. Most actions jump to a step that starts a
 * coroutine, then sit on the next idle step until that coroutine moves the step on or loads
 * another scene. Present box and hamster touches run side coroutines without leaving the input
 * step, and the present box changes the shared counters in AppData.gamedata.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TitleMainScripts : MonoBehaviour {
	//キャラクターアニメーション用
	public CharacterObjectManager ChrMan;
	
	public NumManager NumMan;               //数字スプライト取得用
	public RaceData RcDat;                  //ゲームモードデータ
	
	/// <summary>
	/// Looked up by the "Fade" tag in Awake; SceneInitialize fades in through it and ChangeScene
	/// fades out through it.
	/// </summary>
	private FadeController FdCtr;           //フェードコントローラー
	
	
	public GameObject ChrGrpGo;
	
	
	//メイン用
	public GameObject    TitleLogoGo;
	public GameObject    CharaSelBtnGo;
	public GameObject    GachaBtnGo;
	public GameObject    PlayAdBtnGo;
	
	public MeshRenderer BGRen;              //背景メッシュ
	Material BGMat;                         //背景マテリアル
	
	
	//メインステップ処理用
	private int TitleMainStep;    //メイン処理のステップ管理用
	private int BeforeMainStep;//メイン処理のステップ管理用。１つ前のステップ
	
	
	//アニメーター関係
	public Animator MainMenuAnm;        //メインメニュー用アニメーター
	public Animator CharaRtAnm;         //キャラのアニメーター
	
	public Animator Btn_RaceAnm;        //レースのボタンアニメーター
	public Animator Btn_TAAnm;          //タイムアタックのボタンアニメーター
	public Animator Btn_BackAnm;        //戻るボタンアニメーター
	
	public Animator Btn_TA1Anm;         //タイムアタック１のボタンアニメーター
	public Animator Btn_TA2Anm;         //タイムアタック２のボタンアニメーター
	public Animator Btn_TA3Anm;         //タイムアタック３のボタンアニメーター
	public Animator Btn_TA4Anm;         //タイムアタック４のボタンアニメーター
	
	
	public NumberBox HaveTane;          //持ってるパンカス
	public TimeText[] TAHiScores;       //タイムアタックのハイスコア表示用
	/// <summary>
	/// Drawn for the current rank in SceneInitialize, but copied to AppData.SelectRaceInfo only
	/// when the race button leads to SelectRace; time-attack picks write their own course data to
	/// that field instead.
	/// </summary>
	RaceInfo NextCourseData;            //次のレースで走るためのデータ
	
	/// <summary>
	/// Set while PlayHaveTaneAnimationCoroutine is counting, so a second start returns at once; the
	/// running loop rereads the live total each frame, so a later bonus is still reached.
	/// </summary>
	private bool HaveTaneAnmPlayFlg;    //所持パンカス表示の更新中かどうか
	/// <summary>
	/// Can fall behind AppData.gamedata.Tane after the present box adds points; the counting
	/// coroutine closes the gap.
	/// </summary>
	private int HaveTaneViewNum;        //表示中の所持パンカス
	private int ChangeSceneStep;
	
	
	//背景スクロール用
	float bgscrolloffset;
	
	//パンカスガチャ用
	public bool UadPushEnableFlg;       //Adのボタン押せますか？
	public SpriteRenderer GachaBtnRen;  //パンカスで引く事が出来るかどうか
	public GameObject GachaPointTxtGo;  //パンカスが足りない時に表示する
	
	//AD用のパンカス獲得演出
	public Animator AdTanePopAnm;       //AD用のパンカス獲得演出のアニメーション
	public ParticleSystem AdTaneParticle;
	public ParticleSystem AdKemuriParticle;
	public SpriteRenderer PlayAdsBtnRen;//広告再生ボタン
	public GameObject UadNextTimeGo;    //次の広告までの時間を表示するオブジェクト
	public TimeText UadNextTime;        //次の広告までの時間を表示
	
	
	//プレゼントボックス用ギミック
	public GameObject PresentBoxBodyGo;
	
	public ParticleSystem TaneParticle;         //プレゼント開封時のタネパーティクル
	public ParticleSystem KemuriParticle;       //プレゼント開封時のケムリパーティクル
	public NumberBox PresentBoxPopNumBox;       //獲得したパンカスの数表示
	public TimeText PresentBoxPopTimeText;      //獲得したら次獲得出来る時間を書いておく
	public Animator PresentBoxPopAnm;           //ポップアップアニメーター
	
	//現在のランクを表示
	public SpriteRenderer RankSpriteRen;
	
	public Sprite[] RankSprites;        //ランク用スプライト
	
	
	//現行ハムスターの経験値表示用
	public GameObject ExpGuageBarGo;
	
	//ハムハムエフェクト
	public GameObject Prefab_Hamhun;
	
	
	public virtual void  Awake (){
		
		//まずはステップ設定
		
		TitleMainStep = 0;              //最初のステップは0
		BeforeMainStep = 0;             //１つ前のステップも0
		
		// Renderer.material gives this renderer its own material instance, so the offset changes
		// in TitleBGScroll affect only this background.
		BGMat = BGRen.material;         //背景は現行の背景を取得
		
		//UAdボタン押して良いかどうか
		UadPushEnableFlg = false;       //最初は無効にしておいて
		
		// These NumberBox and TimeText objects are initialized here, before SceneInitialize writes
		// values into them on the first Update.
		HaveTane.Initialize(this.NumMan.QueNumSprites );            //NumberBox初期化
		
		for(int i = 0; i < TAHiScores.Length; i++ ){  //タイムアタック用Timetext初期化
			TAHiScores[i].Initialize( this.NumMan );
		}
		
		PresentBoxPopNumBox.Initialize(this.NumMan.QueNumSprites );     //プレゼントボックス用NumberBox初期化
		PresentBoxPopTimeText.Initialize(this.NumMan);              //プレゼントボックス用TimeText初期化
		
		
		//フェードコントローラーを取得
		FdCtr = (FadeController)GameObject.FindWithTag("Fade").GetComponent(typeof(FadeController));
		// The fade object's local x is set to 0 each time the title scene wakes; y and z keep
		// their values.
		Vector3 fadepos = GameObject.FindWithTag("Fade").transform.localPosition;
		fadepos.x = 0.0f;
		GameObject.FindWithTag("Fade").transform.localPosition = fadepos;
		
		
		UserInput.Initialize();         //こっちもついでに初期化
		
	}
	
	
	public virtual void  Update (){
		
		// Must run before the switch so that MenuUserInput1 and MenuUserInput2 see this frame's
		// touch.
		UserInput.UpdateFunc();         //ユーザーからのタッチ情報更新
		
		//メインステップ処理
		switch(TitleMainStep){
			// Runs once: after SceneInitialize the step moves to 1, so later frames only poll
			// input.
			case 0://データ初期化
				
				SceneInitialize();          //データ書き込みとか
				
				AddMainStep();
				break;
				
			case 1://メニューでユーザーの入力待ち
				MenuUserInput1();
				break;
				
			// Race goes through SelectRace in the same frame and jumps straight to 50, so the
			// scene change starts on the next frame.
			case 10://レース選択s
				SelectRace();               //レース選択のステップ移行
				
				ChangeMainStep(50);
				break;
				
			// The step moves to 21 before the coroutine starts. Step 21 does nothing while
			// ChangeMenuToTimeAtack waits about 0.35 s; the coroutine's own AddMainStep then moves
			// to 22 and the submenu takes input.
			case 20://タイムアタックボタン番号1を押したよ
				AddMainStep();
				
				StartCoroutine(ChangeMenuToTimeAtack());        //タイムアタックメニューに変更
				break;
				
			case 21://めにゅーの切り替えアニメーション終了を待つ
				
				break;
				
			case 22://タイムアタックメニューでユーザーの入力待ち
				MenuUserInput2();           //タイムアタック用のメニュー処理
				break;
				
			case 23:
				
				break;
				
			// Same pattern in reverse: step 41 idles until ChangeMenuToMode sets step 1 directly.
			case 40://戻るボタンを押したよ
				AddMainStep();
				
				StartCoroutine(ChangeMenuToMode());             //レースや、タイムアタックを選択するメニューに変更
				break;
				
			case 41://めにゅーの切り替えアニメーション終了を待つ
				
				break;
				
			// Moving to 51 first keeps this case from starting ChangeScene again on the next
			// frame; both the race route and the time-attack courses arrive here.
			case 50://レース再生
				
				AddMainStep();
				
				StartCoroutine(ChangeScene(0));                 //再生モードに変更
				
				break;
				
			case 51:
				
				break;
				
			// Gacha (100) and character select (200) follow the same start-once-then-idle pattern,
			// with ChangeScene ids 2 and 1.
			case 100://ガチャへボタン
				
				
				AddMainStep();
				
				StartCoroutine(ChangeScene(2));		       //ガチャ画面に変更
				
				break;
			case 101:
				
				break;
				
			case 150:
				
				break;
				
			case 151:
				
				break;
				
			case 200://キャラ選択ボタン
				
				
				AddMainStep();
				
				StartCoroutine(ChangeScene(1));		        //キャラ選択画面に変更
				
				break;
			case 201:
				
				break;
				
				
		}
		
		
		// Runs every frame in every step, including while a scene load is pending.
		TitleBGScroll();                                    //背景スクロール
		
	}

	//メインステップ操作関数-----------------------------------------
	public virtual void  AddMainStep (){
		// In both step functions, BeforeMainStep keeps the step being left.
		BeforeMainStep = TitleMainStep;
		TitleMainStep++;
	}
	
	public virtual void  ChangeMainStep( int st ){
		BeforeMainStep = TitleMainStep;
		TitleMainStep = st;
	}

	//----------------------------------------------------------
	// シーン切り替え用関数
	//----------------------------------------------------------
	public virtual void  SceneInitialize (){
		
		
		// AppData.LoadFlg stays set after the first pass, so returning to the title scene reuses
		// the loaded data instead of reading or creating it again.
		if(!AppData.LoadFlg){       //データ読みこみ
			if(AppData.FirstPlayCheck()){
				AppData.LoadAllData();          //全部読み込み
			}else{
				AppData.CreateFirstData();      //初プレーだからデータ書き込み
			}
			
			AppData.LoadFlg = true;
		}
		
		
		// The display and its counter start equal, so the count-up coroutine has nothing to do
		// until points are added.
		HaveTane.SetNum( AppData.gamedata.Tane );
		HaveTaneViewNum = AppData.gamedata.Tane;
		
		//所持数が一定数より多ければ引けるように
		if(AppData.gamedata.Tane >= GameSettingData.GachaPlayPoint){
			
			// Exactly GachaPlayPoint already counts as enough; MenuUserInput1 and MenuUserInput2
			// apply the same >= test before allowing step 100.
			GachaBtnRen.color = Color.white;
			GachaPointTxtGo.SetActive(false);
		}else{
			GachaBtnRen.color = Color.gray;
			GachaPointTxtGo.SetActive(true);
		}
		
		
		// The created object's first child must carry an Animator with a "Run" state, because the
		// cast result is used directly.
		GameObject chara_go = ChrMan.CreateCharacter( AppData.gamedata.SelectCharaId );       //選んだキャラを生成
		
		chara_go.transform.parent = ChrGrpGo.transform;                         //このオブジェクトを親に
		chara_go.transform.localPosition = new Vector3( 0, 0, 0 );                 //相対位置を０に
		((Animator)chara_go.transform.GetChild(0).GetComponent(typeof(Animator))).Play("Run",-1,0);  //走るアニメを再生
		chara_go.name = "PlayerSelectChara";
		
		NextCourseData = RcDat.RaceChusen(AppData.gamedata.Rank);              //レーストナメント用のデータを取り出す
		
		
		//タイムアタックハイスコア用
		for(int i = 0; i < TAHiScores.Length; i++ ){
			// TATimes must hold at least as many entries as TAHiScores has slots; slot i shows
			// TATimes[i].
			TAHiScores[i].SetSecMSecTime( AppData.gamedata.TATimes[i] );
		}
		
		//前回の受け取りから一定時間たっていればプレゼントを表示
		if( (System.DateTime.Now - AppData.gamedata.LastLoginBonusTime).TotalSeconds >= GameSettingData.LoginBonusInterval ){
			PresentBoxBodyGo.SetActive(true);       //プレゼントボタンを表示
		}else{
			PresentBoxBodyGo.SetActive(false);      //プレゼントボタンも消しておく
		}
		
		
		// The rank's integer value indexes RankSprites, so the array order must follow the RANKID
		// order.
		RankSpriteRen.sprite = RankSprites[ (int)AppData.gamedata.Rank ] ;     //現在のランクを表示
		
		
		// RankPoints is only read below RANK_A; at the top rank the bar is drawn full instead.
		if( (int)AppData.gamedata.Rank < (int)RANKID.RANK_A){
			// Example: ExPoint 30 against a RankPoints entry of 120 gives 0.25, a bar a quarter of
			// its full width.
			float per = ((float)( AppData.gamedata.ExPoint) )/ ( (float)(GameSettingData.RankPoints[ (int)AppData.gamedata.Rank ]) );     //グレードの経験値が何パーセントか計算
			Vector3 s = ExpGuageBarGo.transform.localScale ;        //現在のハイスコアバーのスケールを取得
			
			s.x = per;
			ExpGuageBarGo.transform.localScale = s;       //横幅変更
		}else{
			Vector3 s = ExpGuageBarGo.transform.localScale ;        //現在のハイスコアバーのスケールを取得
			
			s.x = 1;
			ExpGuageBarGo.transform.localScale = s;       //横幅変更
			
		}
		
		
		SoundManager.Instance.StopBGM();
		
		SoundManager.Instance.PlayBGM( (int)BGMNAME.TITLE );      //BGM再生
		
		
		// The fade-in starts last, after every displayed value has been set.
		FdCtr.StartFadeIn();            //フェードイン
	}

	public virtual void  SelectRace (){
		// The course drawn in SceneInitialize is handed over here, just before step 50 starts the
		// scene change.
		AppData.SelectRaceInfo = NextCourseData;			//レースで使うデータを保管
		
		Btn_RaceAnm.Play("push",-1,0);          //押してのアニメーションを始める
		
	}



	public virtual IEnumerator ChangeMenuToTimeAtack () {      //タイムアタックメニューへ変更
		
		Btn_TAAnm.Play("push",-1,0);          //押してのアニメーションを始める
		
		// The 0.15 s lets the push animation show before the menu moves; the further 0.2 s covers
		// "change1to2" before input resumes at step 22.
		yield return new WaitForSeconds(0.15f);
		
		MainMenuAnm.Play("change1to2",-1,0);          //押してのアニメーションを始める
		
		
		yield return new WaitForSeconds(0.2f);
		
		AddMainStep();
		
	}

	public virtual System.Collections.IEnumerator  ChangeMenuToMode () {       //モード選択へ変更
		Btn_BackAnm.Play("push",-1,0);          //押してのアニメーションを始める
		
		yield return new WaitForSeconds(0.15f);
		
		MainMenuAnm.Play("change2to1",-1,0);          //押してのアニメーションを始める



		yield return new WaitForSeconds(0.2f);
		
		
		// Sets step 1 directly rather than adding to the current step, because the idle step here
		// is 41.
		ChangeMainStep(1); 
		
		
	}
	
	/// <summary>
	/// Called with 1 to 4 from MenuUserInput2. Any other id plays no button animation but still
	/// reaches step 50 after 0.15 s.
	/// </summary>
	public virtual IEnumerator SelectTimeAtackCourse(int id) { //タイムアタックのコース選択
		
		switch( id ){
			case 1://コース１を選択したとき
				
				Btn_TA1Anm.Play("push",-1,0);          //押してのアニメーションを始める
				
				break;
				
			case 2://コース２を選択したとき
				Btn_TA2Anm.Play("push",-1,0);          //押してのアニメーションを始める
				break;
				
			case 3:
				Btn_TA3Anm.Play("push",-1,0);          //押してのアニメーションを始める
				break;
				
			case 4:
				Btn_TA4Anm.Play("push",-1,0);          //押してのアニメーションを始める
				break;
				
		}
		
		// The step stays at 23 during this wait, so no further course touches are handled.
		yield return new WaitForSeconds(0.15f);
		
		ChangeMainStep(50);
	}
	
	//メインメニュー用
	public virtual void  MenuUserInput1 (){
		// Touches on names that match no case fall through the switch with no effect, leaving the
		// step at 1.
		if(UserInput.GetTouchFirstFlg()){        //画面のどこかに指が触ってたら
			
			string objname = UserInput.GetTouchObjectName();     //タッチしているオブジェクトの名前を取得
			
			switch ( objname ) {
				case "Btn_Race"://レースボタンが押されたら
					
					
					AppData.SelectRaceKind = RACEKINDID.RACE;
					ChangeMainStep(10);
					
					SoundManager.Instance.PlaySE( 0 );
					break;
					
				case "Btn_TimeAtack"://タイムアタックボタンが押されたら
					
					// BugoScript must sit on this same GameObject. Without Premium, the step stays
					// at 1 and Auth is called instead.
					BugoScript BugoObject = (BugoScript)this.gameObject.GetComponent(typeof(BugoScript));     //ブーゴのスクリプトを取得しておく
					
					if(BugoObject.Premium()){
						AppData.SelectRaceKind = RACEKINDID.TIMEATACK;
						ChangeMainStep(20);
						
						SoundManager.Instance.PlaySE( 0 );
					}else{
						BugoObject.Auth();
						
					}
					
					break;
					
				case "Btn_Gacha"://ガチャボタンが押されたら
					
					// Below the threshold the touch is ignored with no sound.
					if(AppData.gamedata.Tane >= GameSettingData.GachaPlayPoint){       //持っているパンカスが100以上だったら
						ChangeMainStep(100);                    //ガチャシーンに移行
						
						
						SoundManager.Instance.PlaySE( 0 );
					}
					break;
					
				case "Btn_Ad"://AD再生ボタンが押されたら
					
					if(UadPushEnableFlg){
						SoundManager.Instance.PlaySE( 0 );
					}
					
					
					break;
				case "Btn_Chara"://キャラ選択ボタンが押されたら
					
					
					ChangeMainStep(200);                    //キャラセレシーンに移行
					
					SoundManager.Instance.PlaySE( 0 );
					
					break;
					
				// Present box and hamster touches start coroutines without changing the step, so
				// the menu keeps taking input while they play.
				case "PBoxBody":
					StartCoroutine( PushPresentBox() );            //プレゼントボックス演出
					break;
					
				case "HamsterCollider"://ハムスターが触られたら
					TouchHamster();
					break;
					
					
			}
		}
	}

	public virtual void  MenuUserInput2 (){
		
		if(UserInput.GetTouchFirstFlg()){        //画面のどこかに指が触ってたら
			
			string objname = UserInput.GetTouchObjectName();     //タッチしているオブジェクトの名前を取得
			
			switch ( objname ) {
				
				case "Btn_TimeAtack1"://コース1ボタンが押されたら
					
					// Each course sets TimeAtackKind and SelectRaceInfo before AddMainStep moves
					// the step from 22 to 23, so the data is in place when SelectTimeAtackCourse
					// reaches step 50.
					AppData.TimeAtackKind = TAKIND.MIN;
					AppData.SelectRaceInfo = RcDat.GetTimeAtackCourseData(TAKIND.MIN);		//TA用データをそのまま取得
					
					AddMainStep();
					
					StartCoroutine(SelectTimeAtackCourse(1));
					
					SoundManager.Instance.PlaySE( 0 );
					break;
					
				case "Btn_TimeAtack2"://コース2ボタンが押されたら
					
					AppData.TimeAtackKind = TAKIND.TIMEATACK2;
					AppData.SelectRaceInfo = RcDat.GetTimeAtackCourseData(TAKIND.TIMEATACK2);		//TA用データをそのまま取得
					
					AddMainStep();
					
					StartCoroutine(SelectTimeAtackCourse(2));
					
					SoundManager.Instance.PlaySE( 0 );
					
					break;
				case "Btn_TimeAtack3"://コース3ボタンが押されたら
					
					
					AppData.TimeAtackKind = TAKIND.TIMEATACK3;
					AppData.SelectRaceInfo = RcDat.GetTimeAtackCourseData(TAKIND.TIMEATACK3);		//TA用データをそのまま取得
					
					AddMainStep();
					
					StartCoroutine(SelectTimeAtackCourse(3));
					
					
					SoundManager.Instance.PlaySE( 0 );
					
					break;
					
				case "Btn_TimeAtack4"://コース4ボタンが押されたら
					
					AppData.TimeAtackKind = TAKIND.TIMEATACK4;
					AppData.SelectRaceInfo = RcDat.GetTimeAtackCourseData(TAKIND.TIMEATACK4);		//TA用データをそのまま取得
					
					AddMainStep();
					
					StartCoroutine(SelectTimeAtackCourse(4));
					
					SoundManager.Instance.PlaySE( 0 );
					
					break;
					
				case "Btn_Back"://戻るボタンが押されたら
					
					// The back button uses sound 1, where the other buttons use 0.
					ChangeMainStep(40);
					
					SoundManager.Instance.PlaySE( 1 );
					
					break;
				// The gacha, ad, character, present box and hamster touches behave as they do in
				// MenuUserInput1.
				case "Btn_Gacha"://ガチャボタンが押されたら
					
					if(AppData.gamedata.Tane >= GameSettingData.GachaPlayPoint){       //持っているパンカスが100以上だったら
						ChangeMainStep(100);                    //ガチャシーンに移行
						
						
						SoundManager.Instance.PlaySE( 0 );
					}
					break;
					
				case "Btn_Ad"://AD再生ボタンが押されたら
					
					if(UadPushEnableFlg){
						
						SoundManager.Instance.PlaySE( 0 );
					}
					
					
					break;
				case "Btn_Chara"://キャラ選択ボタンが押されたら
					
					
					ChangeMainStep(200);                    //キャラセレシーンに移行
					
					SoundManager.Instance.PlaySE( 0 );
					
					break;
					
				case "PBoxBody":
					StartCoroutine( PushPresentBox() );            //プレゼントボックス演出
					break;
					
				case "HamsterCollider"://ハムスターが触られたら
					TouchHamster();
					break;
					
			}
		}
		
	}


	private void  TitleBGScroll (){
		// The offset moves by -0.2 per second; at 60 fps that is about -0.0033 a frame. Wrapping
		// below -1 keeps the value in [-1, 0), so the pattern repeats every 5 seconds without
		// growing, while y stays at 0.5.
		bgscrolloffset += Time.deltaTime * -0.2f;                        //背景スクロールオフセット計算
		
		if(bgscrolloffset < -1)    bgscrolloffset += 1;
		
		BGMat.mainTextureOffset = new Vector2(bgscrolloffset,0.5f);       //テクスチャオフセット変更
		
	}



	public virtual System.Collections.IEnumerator  PushPresentBox(){
		
		
		// The box is hidden before the reward is granted. It is shown again only by a later
		// SceneInitialize, once the interval has passed.
		PresentBoxBodyGo.SetActive(false);        //プレゼント削除
		
		TaneParticle.Play();
		KemuriParticle.Play();
		
		SoundManager.Instance.PlaySE( 13 );
		
		
		//ランダムで獲得してるよ
		int ran = Random.Range( 0, GameSettingData.LoginBonusGetPoints.Length);     //選択肢の個数の中から抽選
		
		
		// The points and the time are saved before the 0.5 s wait, so the reward is recorded even
		// if another button changes the scene during the animation.
		AppData.gamedata.Tane += GameSettingData.LoginBonusGetPoints[ ran ] ;       //抽選されたパンカスを追加
		AppData.gamedata.LastLoginBonusTime = System.DateTime.Now;                  //現在時刻を刻む
		
		AppData.SaveLoginBonus();       //ログインボーナスを記録
		
		yield return new WaitForSeconds(0.5f);
		
		
		PresentBoxPopNumBox.SetNum( GameSettingData.LoginBonusGetPoints[ ran ] );     //獲得したパンカスの数を表示
		PresentBoxPopAnm.Play("TanePop",-1,0);          //上のほうからパンカスが現れるアニメーション
		
		StartCoroutine( PlayHaveTaneAnimationCoroutine() );      //持ってるパンカスの表示を更新
		
		
		// This only enables the button; Tane only grew here, so a button that is already white
		// stays white.
		if(AppData.gamedata.Tane >= GameSettingData.GachaPlayPoint){                       //パンカスが足りてきたらガチャボタンを有効化
			
			GachaBtnRen.color = Color.white;
			GachaPointTxtGo.SetActive(false);
		}
		
		
		//次の獲得できる時間を表示
		var coroutine = StartCoroutine( PlayPopTimeAnimationCoroutine() );           //コルーチン処理をしていく、アニメーション開始時刻から指定分だけ引くよ
		
		
		
		yield return new WaitForSeconds(2f);
		
		// The popup's countdown refreshes every frame for 2 s and is then stopped, leaving the
		// last value on screen.
		StopCoroutine( coroutine );
		
	}

	public virtual System.Collections.IEnumerator  PlayPopTimeAnimationCoroutine(){
		System.TimeSpan ts = default(System.TimeSpan);
		int s = default(int);
		
		while ( true ) {
			ts  = System.DateTime.Now - AppData.gamedata.LastLoginBonusTime;      //時間差を計算
			// Example: with an interval of 86400 and 100 seconds elapsed, s = 86400 - 100 - 18000
			// = 68300; the cast to int truncates the fractional seconds toward zero.
			s   = (int)(GameSettingData.LoginBonusInterval - ts.TotalSeconds - 18000);     //指定した感覚 - 経過時間 - ５時間（これで５時間差解決）
			
			PresentBoxPopTimeText.SetMinSecTime( s );                   //現在から指定した感覚を引いた時間を表示
			
			yield return null;
		}
	}
	
	public virtual System.Collections.IEnumerator  PlayHaveTaneAnimationCoroutine(){   //持ってるパンカスの数を表示するよ

		if(HaveTaneAnmPlayFlg)  yield break;     //再生してたら抜ける
		
		HaveTaneAnmPlayFlg = true;              //更新中
		
		while(true){
			if(HaveTaneViewNum == AppData.gamedata.Tane ){    //一致してるので抜けて
				break;
			}
			
			// Counts by 5 while the display is more than 5 short, then by 1. Example: with 100
			// shown and 112 held, the display goes to 105, 110, 111 and 112 over four frames, then
			// the loop exits.
			if((HaveTaneViewNum + 5) <  AppData.gamedata.Tane  ){      //ずれてたら足していく
				HaveTaneViewNum = HaveTaneViewNum + 5;
				
				HaveTane.SetNum( HaveTaneViewNum );
			}else{
				HaveTaneViewNum++;
				
				HaveTane.SetNum( HaveTaneViewNum );
			}
			
			yield return null;
			
		}
		
		HaveTaneAnmPlayFlg = false;     //終了
		
	}
	
	
	
	
	
	/// <summary>
	/// scid 0, 1 and 2 pick "Play", "CharaSelect" and "Gacha", and each plays its matching
	/// character or button animation.
	/// </summary>
	private IEnumerator  ChangeScene(int scid){       //シーン切り替え
		
		
		string scname = null;
		
		
		switch(scid){
			case 0://レース再生シーン
				scname = "Play";
				
				
				CharaRtAnm.Play("run",-1,0);          //走るアニメを再生
				
				SoundManager.Instance.PlaySE( 9 );
				
				break;
				
			case 1://キャラ選択シーン
				scname = "CharaSelect";
				
				((Animator)CharaSelBtnGo.GetComponent(typeof(Animator))).Play("push",-1,0);     //押してのアニメーションを始める
				
				break;
			case 2://ガチャシーン
				scname = "Gacha";
				
				((Animator)GachaBtnGo.GetComponent(typeof(Animator))).Play("push",-1,0);     //押してのアニメーションを始める
				
				break;
				
				
		}
		
		//フェードアウト開始
		FdCtr.StartFadeOut();
		
		
		// The fade-out gets 1 s before loading starts, and activation is held back for another
		// second, so the scene switches about 2 s after the button step.
		yield return new WaitForSeconds( 1.0f );
		
		AsyncOperation async = Application.LoadLevelAsync(scname);    //シーンＳを読み込み
		
		async.allowSceneActivation = false;
		
		yield return new WaitForSeconds( 1.0f );
		
		async.allowSceneActivation = true;                                 //シーンを有効化、ここで切り替わる
		
	}
	
	//-------------------------------------------------------------------
	//メインのボタンが押されたときの処理
	//-------------------------------------------------------------------
	//ハムスター
	private void TouchHamster(){
		StartCoroutine(PlayHamhun());
	}
	//ちょっと再生する
	private IEnumerator PlayHamhun(){
		// Each hamster touch creates its own copy, so several can overlap; each copy is destroyed
		// 2 s after it appears.
		GameObject hun_go = (GameObject)Instantiate(Prefab_Hamhun, new Vector3(0,0,0), Quaternion.identity);
		hun_go.transform.parent = ChrGrpGo.transform;
		hun_go.transform.localPosition = new Vector3(0,0,0);
		
		//se再生
		SoundManager.Instance.PlaySE(5);

		yield return new WaitForSeconds(2.0f);

		Destroy(hun_go);
	}
}
