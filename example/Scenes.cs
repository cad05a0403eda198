// The host's part: builds each scene the game loads, with the objects, children, tags and
// components its scripts look up. Sprites, textures and clips are blank placeholders named for
// what they show (digit sprites "0" to "9").
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static void Register()
	{
		// Each builder runs when the game loads the scene of that name, so these names must match
		// the ones scenes are loaded by.
		Engine.RegisterScene("Title", Title);
		Engine.RegisterScene("Play", Play);
		Engine.RegisterScene("Gacha", Gacha);
		Engine.RegisterScene("CharaSelect", CharaSelect);
		Engine.RegisterScene("TestScene", TestScene);
	}

	// ---- helpers

	static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		// Set the parent first. Setting the parent keeps the world position, so the coordinates
		// set next are local to the parent; in the other order they would be taken as world
		// coordinates.
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static Sprite[] Sprites(params string[] names)
	{
		// Every call makes new blank sprites, so two sprites with one name are still different
		// objects.
		return Array.ConvertAll(names, n => new Sprite { name = n });
	}

	static Sprite[] Numbered(string prefix, int count)
	{
		string[] names = new string[count];
		// Each name is the prefix plus the index: Numbered("hamster", 32) gives "hamster0" to
		// "hamster31".
		for (int i = 0; i < count; i++) names[i] = prefix + i;
		return Sprites(names);
	}

	static SpriteRenderer Img(GameObject go, string sprite)
	{
		SpriteRenderer ren = go.AddComponent<SpriteRenderer>();
		// With null the renderer gets no sprite.
		if (sprite != null) ren.sprite = Sprites(sprite)[0];
		return ren;
	}

	static T With<T>(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) where T : Component, new()
	{
		return Go(name, parent, x, y, z).AddComponent<T>();
	}

	static BoxCollider2D Collider(GameObject go, float w, float h)
	{
		BoxCollider2D col = go.AddComponent<BoxCollider2D>();
		col.size = new Vector2(w, h);
		return col;
	}

	// A tappable button: an Animator and a collider, its image on child 0.
	static GameObject Btn(string name, GameObject parent, float x, float y, string sprite, float z = 0)
	{
		GameObject go = Go(name, parent, x, y, z);
		go.AddComponent<Animator>();
		Collider(go, 1.6f, 0.7f);
		// The image must be the first child added, because BtnImg reads child 0; later children
		// such as GachaPointTxt come after it.
		Img(Go("img", go), sprite);
		return go;
	}

	static SpriteRenderer BtnImg(GameObject button) { return (SpriteRenderer)button.transform.GetChild(0).GetComponent(typeof(SpriteRenderer)); }

	// A NumberBox object: one child a digit slot.
	static GameObject Digits(string name, GameObject parent, float x, float y, int count)
	{
		GameObject go = Go(name, parent, x, y);
		// Slot i sits 0.3 right of slot i-1, so five slots span x 0 to 1.2.
		for (int i = 0; i < count; i++) Img(Go("d" + i, go, i * 0.3f), null);
		return go;
	}

	static NumberBox Number(GameObject box, NUMALIGN align = NUMALIGN.LEFT)
	{
		return new NumberBox { BoxObj = box, Align = align };
	}

	// A TimeText object: Num_1 and Num_2.
	static TimeText Timer(string name, GameObject parent, float x, float y, int digits1, int digits2)
	{
		GameObject go = Go(name, parent, x, y);
		Digits("Num_1", go, 0, 0, digits1);
		// Num_2 starts after Num_1's digits plus a 0.2 gap. With 3 digits that is 0.3*3+0.2 = 1.1,
		// the same x that Play gives MSec.
		Digits("Num_2", go, digits1 * 0.3f + 0.2f, 0, digits2);
		return new TimeText { TATimeGo = go };
	}

	static ParticleSystem Particle(string name, GameObject parent = null)
	{
		return With<ParticleSystem>(name, parent);
	}

	static NumManager Numbers(GameObject go)
	{
		NumManager num = go.AddComponent<NumManager>();
		// Digit sprite i is named for digit i, "0" to "9". The two sets are separate copies.
		num.QueNumSprites = Numbered("", 10);
		num.ScNumSprites = Numbered("", 10);
		return num;
	}

	// The hamsters: each a root with child 0 (Animator, image) holding the run particles.
	static CharacterObjectManager Characters(GameObject go)
	{
		CharacterObjectManager chr = go.AddComponent<CharacterObjectManager>();
		// There are 32 hamsters, the same count as CharaSprites in Gacha and CharaSelect; index i
		// is hamster i.
		chr.CharacterPrefabs = new GameObject[32];
		for (int i = 0; i < 32; i++)
		{
			GameObject root = Go("hamster" + i);
			// The body is the root's only child, so it is child 0. The particles hang under the
			// body, not under the root.
			GameObject body = Go("body", root);
			body.AddComponent<Animator>();
			Img(body, "hamster" + i);
			Go("RunParticle", body).AddComponent<ParticleSystem>();
			Go("HiRunParticle", body).AddComponent<ParticleSystem>();
			chr.CharacterPrefabs[i] = Engine.Prefab(root);
		}
		return chr;
	}

	static Texture Tex(string name) { return new Texture { name = name }; }

	static AudioClip[] Clips(params string[] names)
	{
		return Array.ConvertAll(names, n => new AudioClip { name = n });
	}

	// What every game scene has: the camera, the fade and the sound object.
	static GameObject Common(float camZ = -10)
	{
		GameObject cam = Go("Main Camera", null, 0, 0, camZ);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();

		GameObject fade = Go("Fade", null, 10, 0, -5);
		fade.tag = "Fade";
		fade.AddComponent<Animator>();
		fade.AddComponent<FadeController>();

		GameObject snd = Go("SoundManager");
		// Every scene that calls Common makes another sound object; SoundManager.Awake keeps the
		// first one as Instance.
		snd.tag = "DontDestroyObject";
		snd.AddComponent<DontDestroyObject>();
		SoundManager sm = snd.AddComponent<SoundManager>();
		// The first AudioSource is for BGM and the second for SE, both on this one object.
		sm.BGMSource = snd.AddComponent<AudioSource>();
		sm.SESource = snd.AddComponent<AudioSource>();
		// SoundManager plays clips by index, so this order is the id order: BGM in BGMNAME order,
		// as SoundManager's field comment says.
		sm.BGMClips = Clips("title bgm", "chara select bgm", "gacha bgm", "race bgm 1", "race bgm 2", "race bgm 3", "retire bgm");
		// SE ids are these positions: "button se" is 0 and "seed se" is 14.
		sm.SEClips = Clips("button se", "back se", "speed up se", "miss se", "se 4", "hamhun se", "capsule open se", "capsule shake se",
			"capsule drop se", "run se", "count se", "start se", "goal se", "present se", "seed se");
		return cam;
	}

	// ---- scenes

	static void Title()
	{
		Common();
		GameObject main = Go("TitleMain");
		TitleMainScripts t = main.AddComponent<TitleMainScripts>();
		main.AddComponent<BugoScript>();
		t.NumMan = Numbers(main);
		t.ChrMan = Characters(main);
		t.RcDat = main.AddComponent<RaceData>();

		// At z 10 the background lies behind the sprites at z 0.
		MeshRenderer bg = With<MeshRenderer>("BG", null, 0, 0, 10);
		bg.material.mainTexture = Tex("title background");
		t.BGRen = bg;
		t.TitleLogoGo = Go("TitleLogo", null, 0, 1.8f);
		Img(t.TitleLogoGo, "title logo");

		t.ChrGrpGo = Go("ChrGrp", null, 0, 0.5f);
		t.CharaRtAnm = t.ChrGrpGo.AddComponent<Animator>();
		Collider(Go("HamsterCollider", null, 0, 0.5f), 1.5f, 1.5f);
		GameObject hamhun = Go("Hamhun");
		hamhun.AddComponent<Animator>();
		Img(hamhun, "hamhun");
		t.Prefab_Hamhun = Engine.Prefab(hamhun);

		GameObject menu = Go("MainMenu");
		t.MainMenuAnm = menu.AddComponent<Animator>();
		t.Btn_RaceAnm = Btn("Btn_Race", menu, -1.2f, -1.5f, "race").GetComponent<Animator>();
		t.Btn_TAAnm = Btn("Btn_TimeAtack", menu, 1.2f, -1.5f, "time attack").GetComponent<Animator>();
		t.Btn_TA1Anm = Btn("Btn_TimeAtack1", menu, -1.2f, -2.3f, "time attack 1").GetComponent<Animator>();
		t.Btn_TA2Anm = Btn("Btn_TimeAtack2", menu, 1.2f, -2.3f, "time attack 2").GetComponent<Animator>();
		t.Btn_TA3Anm = Btn("Btn_TimeAtack3", menu, -1.2f, -3.1f, "time attack 3").GetComponent<Animator>();
		t.Btn_TA4Anm = Btn("Btn_TimeAtack4", menu, 1.2f, -3.1f, "time attack 4").GetComponent<Animator>();
		t.Btn_BackAnm = Btn("Btn_Back", menu, 0, -3.9f, "back").GetComponent<Animator>();

		t.GachaBtnGo = Btn("Btn_Gacha", null, -1.8f, -4.7f, "gacha");
		t.GachaBtnRen = BtnImg(t.GachaBtnGo);
		t.GachaPointTxtGo = Go("GachaPointTxt", t.GachaBtnGo, 0, 0.4f);
		Img(t.GachaPointTxtGo, "100 seeds needed");
		t.CharaSelBtnGo = Btn("Btn_Chara", null, 0, -4.7f, "chara select");
		t.PlayAdBtnGo = Btn("Btn_Ad", null, 1.8f, -4.7f, "ad video");
		t.PlayAdsBtnRen = BtnImg(t.PlayAdBtnGo);

		t.HaveTane = Number(Digits("HaveTane", null, -2.4f, 4.5f, 5));
		t.RankSpriteRen = Img(Go("Rank", null, 1.2f, 4.5f), null);
		// Index 0 is rank E and index 4 is rank A; Play's HamsterRankSprites use the same order.
		t.RankSprites = Sprites("rank E", "rank D", "rank C", "rank B", "rank A");
		t.ExpGuageBarGo = Go("ExpBar", null, 1.2f, 4.0f);
		Img(t.ExpGuageBarGo, "exp bar");
		t.TAHiScores = new TimeText[4];
		// Four rows 0.5 apart, at y 3.4, 2.9, 2.4 and 1.9, each with 3 plus 2 digits.
		for (int i = 0; i < 4; i++) t.TAHiScores[i] = Timer("TAHiScore" + (i + 1), null, -2.4f, 3.4f - i * 0.5f, 3, 2);

		t.PresentBoxBodyGo = Go("PBoxBody", null, 1.8f, 2.4f);
		Collider(t.PresentBoxBodyGo, 1, 1);
		Img(t.PresentBoxBodyGo, "present box");
		t.TaneParticle = Particle("TaneParticle");
		t.KemuriParticle = Particle("KemuriParticle");
		GameObject pop = Go("PresentBoxPop", null, 1.2f, 3.2f);
		t.PresentBoxPopAnm = pop.AddComponent<Animator>();
		t.PresentBoxPopNumBox = Number(Digits("PopNum", pop, 0, 0, 3));
		t.PresentBoxPopTimeText = Timer("PopTime", pop, 0, -0.4f, 2, 2);
	}

	static void Play()
	{
		// The camera is at z -50 and GuiGrp sits 10 in front of it at world z -40, nearer than any
		// scene object. Physics2D.OverlapPoint therefore gives a GUI button the tap over a course
		// collider at the same point.
		GameObject cam = Common(-50);
		GameObject main = Go("PlayMain");
		PlayMainScript p = main.AddComponent<PlayMainScript>();
		QueBoxManager qbm = main.AddComponent<QueBoxManager>();
		CourseManager cus = main.AddComponent<CourseManager>();
		p.QboxMan = qbm;
		p.CusManScr = cus;
		// QueBoxManager and PlayMainScript share one NumManager.
		p.NumMan = qbm.NumMan = Numbers(main);
		p.ChrMan = Characters(main);
		p.RcDat = main.AddComponent<RaceData>();
		p.CpHamDat = main.AddComponent<CpHamsterData>();
		p.MainCamGo = cam;

		GameObject body = Go("PlayerBody");
		body.AddComponent<PlayerBody>();
		Collider(body, 0.8f, 0.8f);
		p.ChrMan.PlayerBodyPrefab = Engine.Prefab(body);
		GameObject effect = Go("SpeedUpEffect");
		effect.AddComponent<Animator>();
		p.prefab_SpeedUpEffect = Engine.Prefab(effect);

		// The course: seeds lie on the player's line (y -1.4); the set positions stand 1.5 before
		// the course origin, as the goal line's offset says.
		p.CourseGo = cus.CourseGo = Go("Course", null, 0, 0, 10);
		cus.CourseGo.AddComponent<MeshRenderer>();
		cus.CourseTex = new[] { Tex("course 1"), Tex("course 2"), Tex("course 3"), Tex("course 4") };
		cus.ItemSeedGrpGo = Go("ItemSeedGrp");
		GameObject seed = Go("seed");
		seed.tag = "ItemSeed";
		seed.AddComponent<Animator>();
		Collider(seed, 0.5f, 0.5f);
		Img(Go("img", seed), "seed");
		cus.ItemSeedPrefab = Engine.Prefab(seed);
		cus.GoalLineGo = Go("GoalLine");
		Img(cus.GoalLineGo, "goal line");
		p.ChrSetPosGo = new GameObject[4];
		// Index 0 is the player and 1 to 3 are SetPos_cp1 to SetPos_cp3, at y -1.4, -0.6, 0.2 and
		// 1.0, all at x -1.5.
		for (int i = 0; i < 4; i++) p.ChrSetPosGo[i] = Go(i == 0 ? "SetPos_pl" : "SetPos_cp" + i, null, -1.5f, -1.4f + i * 0.8f);
		// PlayerMaker follows set position 0 and sits 0.8 above it.
		p.PlayerMakerGo = Go("PlayerMaker", p.ChrSetPosGo[0], 0, 0.8f);
		Img(p.PlayerMakerGo, "you");
		p.HiRunParticle = Particle("HiRunParticle");
		p.GoalParticleGrpGo = Go("GoalParticleGrp");
		Particle("GoalParticle1", p.GoalParticleGrpGo);
		Particle("GoalParticle2", p.GoalParticleGrpGo);
		p.GoalParticleGrpGo.SetActive(false);

		// What follows the camera.
		GameObject gui = p.GuiGrpGo = Go("GuiGrp", cam, 0, 0, 10);
		// Index 0 is "+" and index 1 is "-".
		qbm.EnzSprites = Sprites("+", "-");
		qbm.QueBoxs = new QueBox[3];
		for (int i = 0; i < 3; i++)
		{
			// All three boxes stand at the same place, x 8 in the GUI. Each holds numbox1, siki1,
			// numbox2, "=" and numbox3 from left to right.
			GameObject box = Go("QueBox" + (i + 1), gui, 8, 2);
			Img(Go("quebase", box), "question box");
			Digits("numbox1", box, -2.2f, 0, 3);
			Img(Go("siki1", box, -1.1f, 0), null);
			Digits("numbox2", box, -0.8f, 0, 3);
			Img(Go("equal", box, 0.3f, 0), "=");
			Digits("numbox3", box, 0.6f, 0, 3);
			qbm.QueBoxs[i] = new QueBox { QueBoxGo = box };
		}
		p.AnswerBtnGrpGo = Go("AnswerBtnGrp", gui, 0, -4);
		Btn("Btn_Maru", p.AnswerBtnGrpGo, -1.2f, 0, "maru");
		Btn("Btn_Batsu", p.AnswerBtnGrpGo, 1.2f, 0, "batsu");
		p.HaveTaneNumBox = Number(Digits("HaveTane", gui, -2.4f, 4.5f, 5));
		cus.GetItemSeedGrpGo = p.GetSeedsGrpGo = Go("GetItemSeedGrp", gui);
		cus.ItemSeedGetMovePosGo = Go("SeedGetPos", cus.GetItemSeedGrpGo, -2.6f, 4.5f);
		p.LastKyoriGo = Go("LastKyori", gui, 1.2f, 4.5f);
		p.LastKyoriNumBox = Number(Digits("Num", p.LastKyoriGo, 0, 0, 4));
		p.TATimeGo = Go("TATime", gui, 1.0f, 4.5f);
		// Seconds take three slots; the fraction takes two, starting at x 1.1 right after them.
		p.TATimeNumBoxs = new[] { Number(Digits("Sec", p.TATimeGo, 0, 0, 3)), Number(Digits("MSec", p.TATimeGo, 1.1f, 0, 2), NUMALIGN.ZERO) };
		// The icon's start x is read from the script's own GuageIconStartPos field while the scene
		// is built.
		p.GuageIconGo = Go("GuageIcon", Go("Guage", gui, 0, 3.8f), p.GuageIconStartPos, 0);
		Img(p.GuageIconGo, "guage icon");
		p.CenterTxtAnm = With<Animator>("CenterTxt", gui);
		p.RaceCountAnm = With<Animator>("RaceCount", gui);

		// The result board.
		GameObject board = p.ResultGrpGo = Go("ResultGrp", gui, 0, 0, -1);
		p.ResultRankingGo = Go("ResultRanking", board, 0, 2.8f);
		Img(p.ResultRankingGo, null);
		p.RankingSprites = Sprites("1st", "2nd", "3rd", "4th");
		p.ResultRetireTextGo = Go("ResultRetireText", board, 0, 2.8f);
		Img(p.ResultRetireTextGo, "retire");
		p.ResultTATimeGo = Go("ResultTATime", board, -0.5f, 2.8f);
		p.ResultTATimeNumBoxs = new[] { Number(Digits("Sec", p.ResultTATimeGo, 0, 0, 3)), Number(Digits("MSec", p.ResultTATimeGo, 1.1f, 0, 2), NUMALIGN.ZERO) };
		p.ResultNewIconGo = Go("ResultNewIcon", board, 1.8f, 2.8f);
		Img(p.ResultNewIconGo, "new record");
		p.ResultPrizeGo = Go("ResultPrize", board, 0, 2.0f);
		p.ResultPrizeNumBox = Number(Digits("PrizeNum", p.ResultPrizeGo, 0, 0, 3));
		p.ResultHaveTaneNumBox = Number(Digits("ResultHaveTane", board, 0, 1.4f, 5));
		p.ResultHamRankGo = Go("ResultHamRank", board, -1.5f, 0.6f);
		p.ResultHamRankGo.AddComponent<Animator>();
		Img(p.ResultHamRankGo, null);
		p.HamsterRankSprites = Sprites("rank E", "rank D", "rank C", "rank B", "rank A");
		p.ResultRankGuageBar = Go("ResultRankGuageBar", board, 0.5f, 0.6f);
		Img(p.ResultRankGuageBar, "exp bar");
		// Each result button is held in two fields that refer to one object.
		p.BtnNextRaceGo = p.ResultNextRaceBtnGo = Btn("Btn_NextRace", board, -1.2f, -0.6f, "next race");
		p.BtnTitleGo = p.ResultTitleBtn = Btn("Btn_Title", board, 1.2f, -0.6f, "title");
		p.BtnGachaGo = p.Btn_GachaGo = Btn("Btn_Gacha", board, -1.2f, -1.6f, "gacha");
		p.GachaBtnRen = BtnImg(p.BtnGachaGo);
		p.GachaPointTxtGo = Go("GachaPointTxt", p.BtnGachaGo, 0, 0.4f);
		Img(p.GachaPointTxtGo, "100 seeds needed");
		p.BtnPlayAdGo = p.Btn_VideoGo = Btn("Btn_Ad", board, 1.2f, -1.6f, "ad video");
		p.PlayAdsBtnRen = BtnImg(p.BtnPlayAdGo);
		p.PlayAdsBtnRen.color = Color.gray;
		// UadNextTimeGo is the timer's own root object.
		p.UadNextTime = Timer("UadNextTime", p.BtnPlayAdGo, -0.4f, 0.4f, 2, 2);
		p.UadNextTimeGo = p.UadNextTime.TATimeGo;
		p.AdTanePopAnm = With<Animator>("AdTanePop", board, 1.2f, -0.9f);
		p.AdTaneParticle = Particle("AdTaneParticle", board);
		p.AdKemuriParticle = Particle("AdKemuriParticle", board);
	}

	static void Gacha()
	{
		GameObject cam = Common();
		// This scene's camera also gets an Animator.
		cam.AddComponent<Animator>();
		GachaMainScript g = With<GachaMainScript>("GachaMain");
		g.MainCamGo = cam;
		g.MainBodyGo = Go("MainBody");
		g.MainBodyGo.AddComponent<Animator>();
		g.CapsuleAnmGo = Go("CapsuleAnm", g.MainBodyGo);
		g.CapsuleAnmGo.AddComponent<Animator>();
		g.CapsuleSGo = Go("CapsuleS", g.CapsuleAnmGo);
		g.CapsuleSGo.AddComponent<Animator>();
		g.CapsuleTopSpren = Img(Go("CapsuleTop", g.CapsuleSGo, 0, 0.3f), null);
		g.CapsuleUnderSpren = Img(Go("CapsuleUnder", g.CapsuleSGo, 0, -0.3f), null);
		// Top and under sprites share one order, so a single index gives both halves of the same
		// color.
		g.CapsuleColorSpritesTop = Sprites("red top", "blue top", "green top", "yellow top");
		g.CapsuleColorSpritesUnder = Sprites("red under", "blue under", "green under", "yellow under");
		g.GetBgGo = Go("GetBg", null, 0, 0, 1);
		g.GetBgGo.AddComponent<Animator>();
		Img(g.GetBgGo, "light");
		g.HamsterGo = Go("Hamster", null, 0, 1);
		g.HamsterGo.AddComponent<Animator>();
		g.GetHamSpren = Img(Go("GetHam", g.HamsterGo), null);
		g.CharaSprites = Numbered("hamster", 32);
		g.NewGo = Go("New", null, 1.5f, 2);
		Img(g.NewGo, "new");
		g.NewGo.SetActive(false);
		g.TapBtnGo = Btn("TapBtn", null, 0, -4, "tap");
		g.DropParticle = Particle("DropParticle");
		g.DonParticle = Particle("DonParticle");
		g.OpenParticle = Particle("OpenParticle");
	}

	static void CharaSelect()
	{
		Common();
		CharaSelectMain c = With<CharaSelectMain>("CharaSelectMain");
		GameObject cell = Go("cell");
		cell.AddComponent<Animator>();
		Collider(cell, 1.4f, 1.4f);
		Img(Go("BgImg", cell), null);
		Img(Go("img", Go("Chara", cell)), null);
		c.CharaselPrefab = Engine.Prefab(cell);
		c.ChGrpGo = Go("ChGrp");
		c.SelectCursor = Go("SelectCursor", null, 0, 0, -0.5f);
		Img(c.SelectCursor, "cursor");
		// OK sits at z -1, nearer the camera than a cell at z 0, so a tap where they overlap goes
		// to OK.
		c.BtnOKAnm = Btn("Btn_OK", null, 0, -4.3f, "OK", -1).GetComponent<Animator>();
		c.CharaSprites = Numbered("hamster", 32);
		c.CharaBGSprites = Sprites("selected bg", "locked bg", "owned bg");
	}

	static void TestScene()
	{
		// There is no Common here, so this scene has no camera, fade or sound object.
		TestScene t = With<TestScene>("TestScene");
		t.ShowAlvitroSDKBtn = With<Button>("ShowAlvitroSDKBtn");
		t.AuthBtn = With<Button>("AuthBtn");
	}
}
