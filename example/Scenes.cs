// The engine's part for the scenes: each builder makes the objects that a scene of the game holds and
// fills its scripts' fields, as the engine does when it loads the scene. Card data: src/Cards.csv.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Builders for each scene name. Register must run before Engine.Start, which loads a scene by its
/// registered name, and the card rows it reads stay in Cards for every later Stage call.
/// </summary>
public static class Scenes
{
	// One line a card, in the order of GameManager's MonsterName: name, RarePoint, MatchingType,
	// NeedNumber, held by the easy stage, held by the normal stage.
	static readonly List<string[]> Cards = new List<string[]>();

	/// <summary>
	/// Clearing Cards first keeps a second Register (each Program.Start calls it) from doubling the
	/// deck. The builders are kept by scene name, so registering again replaces them.
	/// </summary>
	public static void Register()
	{
		Cards.Clear();
		// Cards.csv must sit beside the program. Rows starting with # are skipped, and every other
		// row is split at each comma, so no field can hold a comma.
		foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Cards.csv")))
			if (!line.StartsWith("#")) Cards.Add(line.Split(','));

		Engine.Register("Logo", Logo);
		Engine.Register("Main", MainScene);
		// Only the camera: this scene gets no other object.
		Engine.Register("Main_GameSelect", () => MainCamera());
		Engine.Register("MonsterSummons_Easy", () => Stage("Easy"));
		Engine.Register("MonsterSummons_Normal", () => Stage("Normal"));
		// Hard and Tutorial both fall through to the plain GameManager in Stage, and both hold
		// every card.
		Engine.Register("MonsterSummons_Hard", () => Stage("Hard"));
		Engine.Register("Tutorial", () => Stage("Tutorial"));
		Engine.Register("GoogleTest", GoogleTestScene);
	}

	/// <summary>
	/// The parent is set before the position, so x and y are world coordinates that the position
	/// setter turns into an offset from the parent; z is always 0.
	/// </summary>
	static GameObject Make(string name, GameObject parent, float x, float y)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// Returns the same object so it can wrap a call. An inactive object and everything below it
	/// are left out of ActiveObjects, so no frame, Find, click or show reaches them until
	/// SetActive(true).
	/// </summary>
	static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	// A plain collider: the scripts test the pointer on it themselves.
	static GameObject Box(string name, GameObject parent, float x, float y)
	{
		GameObject go = Make(name, parent, x, y);
		go.AddComponent<Collider>();
		return go;
	}

	// NGUI's button: a click on it calls the named method of its target.
	static GameObject Button(string name, GameObject parent, float x, float y, GameObject target, string method)
	{
		// A click sends OnClick to this object, and UIButtonMessage passes it on as a call by name
		// to target. The stage buttons all target UI Root, where the managers are.
		GameObject go = Box(name, parent, x, y);
		UIButtonMessage message = go.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = method;
		return go;
	}

	static UILabel Label(string name, GameObject parent, float x, float y, string text)
	{
		UILabel label = Make(name, parent, x, y).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UISprite Bar(string name, GameObject parent, float y)
	{
		UISprite bar = Make(name, parent, 0, y).AddComponent<UISprite>();
		// Every bar starts half full.
		bar.fillAmount = 0.5f;
		return bar;
	}

	// Missing art: a blank texture with a name.
	static Texture Blank(string name)
	{
		return new Texture { name = name };
	}

	/// <summary>
	/// The MainCamera tag is what Camera.main looks for, and UICamera on the same object turns a
	/// mouse release over a collider into OnClick. The Camera returned is the one that the managers
	/// get as Cam or UICam.
	/// </summary>
	static Camera MainCamera()
	{
		GameObject go = new GameObject("Main Camera");
		go.tag = "MainCamera";
		go.AddComponent<UICamera>();
		return go.AddComponent<Camera>();
	}

	/// <summary>
	/// The first scene: a resizing camera, LogoChange on its own object, and a background whose
	/// texture is the blank named Logo, with MultiSolution beside it.
	/// </summary>
	static void Logo()
	{
		MainCamera().gameObject.AddComponent<CameraResize>();
		new GameObject("Logo").AddComponent<LogoChange>();
		GameObject background = new GameObject("Background");
		background.AddComponent<Renderer>().material.SetTexture("_MainTex", Blank("Logo"));
		background.AddComponent<MultiSolution>();
	}

	/// <summary>
	/// SocialScript and Metaps share one object, which SocialScript's Awake marks to survive scene
	/// loads. The ads button calls ShowFullScreenAds on that object.
	/// </summary>
	static void MainScene()
	{
		MainCamera();
		GameObject social = new GameObject("SocialNetwork");
		social.AddComponent<SocialScript>();
		social.AddComponent<Metaps>();
		new GameObject("NumberStringTest").AddComponent<NumberStringTest>().testNum = new int[] { 1, 2, 4, 5 };
		Button("ShowFullScreenAds", null, 0, -0.8f, social, "ShowFullScreenAds");
	}

	/// <summary>
	/// The GoogleTest fields point at plain boxes and text meshes laid out in rows: Hit above, the
	/// three show and submit boxes on y 0, and sign-in and unlock below.
	/// </summary>
	static void GoogleTestScene()
	{
		MainCamera();
		GoogleTest test = new GameObject("GoogleTest").AddComponent<GoogleTest>();
		test.btn = Box("Hit", null, 0, 0.4f);
		test.Show = new GameObject[] { Box("ShowAchievements", null, -0.3f, 0), Box("ShowLeaderboards", null, 0, 0), Box("SubmitScore", null, 0.3f, 0) };
		test.LogInOut = new GameObject[] { Box("SignIn", null, -0.3f, -0.3f), Box("Unlock", null, 0.3f, -0.3f) };
		test.textT = Make("Text", null, 0, 0.7f).AddComponent<TextMesh>().gameObject;
		test.strT = Make("ScoreText", null, 0, 0.6f).AddComponent<TextMesh>().gameObject;
	}

	// The three stages and the tutorial: "UI Root" holds the stage's game manager, its roulette manager
	// and CardManager, with the labels, bars, popups, buttons, reels and cards that their fields point at.
	static void Stage(string mode)
	{
		bool tutorial = mode == "Tutorial";
		Camera cam = MainCamera();
		GameObject root = new GameObject("UI Root");
		// These are dynamic because the managers are different types whose fields are set by name
		// below; a field that a type lacks fails only when its line runs. Easy and Normal get
		// their own managers, while Hard and Tutorial get the plain GameManager.
		dynamic game = root.AddComponent(mode == "Easy" ? typeof(GameManager_Easy) : mode == "Normal" ? typeof(GameManager_Normal) : typeof(GameManager));
		dynamic roulette = root.AddComponent(tutorial ? typeof(Tutorial_RoluettManager) : typeof(New_RouletteManager));
		CardManager cardManager = root.AddComponent<CardManager>();

		// Which cards a stage holds: Easy takes rows with 1 in column 4, and Normal takes rows
		// with 1 in column 5. For Hard and Tutorial the test mode != "Normal" is true, so every
		// row is held.
		List<string[]> held = Cards.FindAll(card => mode == "Easy" ? card[4] == "1" : mode != "Normal" || card[5] == "1");
		GameObject[] deck = new GameObject[held.Count];
		// Room for 77 cards: a held count above 77 throws at profiles[i], and slots past the held
		// count stay null.
		Texture[] profiles = new Texture[77];
		// One array shared by every card, in CardPaper's order: summonable, not summonable,
		// summoned.
		Texture[] papers = { Blank("Summonable"), Blank("NotSummonable"), Blank("Summoned") };
		GameObject board = Make("Cards", root, 0, 0);
		for (int i = 0; i < held.Count; i++)
		{
			// Eleven cards a row, 0.1 apart, with rows going down: card 12 sits at (-0.4, -0.35).
			float x = -0.5f + 0.1f * (i % 11), y = -0.25f - 0.1f * (i / 11);
			// Named after its card. The collider lets a click reach MonsterCard, and the renderer
			// is what CardPaperChange sets.
			GameObject go = Box(held[i][0], board, x, y);
			go.AddComponent<Renderer>();
			MonsterCard card = go.AddComponent<MonsterCard>();
			card.RarePoint = int.Parse(held[i][1]);
			card.MatchingType = int.Parse(held[i][2]);
			// The space-separated fourth column: "3 5 7" gives {3, 5, 7}. An empty or non-numeric
			// entry makes int.Parse throw, and the stage is not built.
			card.NeedNumber = Array.ConvertAll(held[i][3].Split(' '), int.Parse);
			// The index among the held cards, not the file row, so it matches deck and profiles.
			card.CardNumber = i;
			// The name label sits just below the card and stays empty until MonsterNameOpen fills
			// it.
			card.NameLabel = Label("Label", go, x, y - 0.03f, "");
			card.CardPaper = papers;
			profiles[i] = Blank(held[i][0]);
			deck[i] = go;
		}
		cardManager.MonsterCard = deck;
		cardManager.Cam = cam;
		// In the tutorial all three stage flags are false.
		cardManager.isTutorials = tutorial;
		cardManager.Easy = mode == "Easy";
		cardManager.Normal = mode == "Normal";
		cardManager.Hard = mode == "Hard";

		game.MonsterCardDeck = deck;
		game.MonsterProfile = profiles;
		game.UICam = cam;
		game.isTutorial = tutorial;
		game.ScoreLabel = Label("ScoreLabel", root, -0.4f, 0.95f, "0");
		// Starts as "0/ " followed by the held card count.
		game.SummonCntText = Label("SummonCnt", root, 0.4f, 0.95f, "0/ " + held.Count);
		game.HumanL = Label("HumanL", root, -0.4f, 0.85f, "");
		game.MonsterL = Label("MonsterL", root, 0.4f, 0.85f, "");
		game.MonsterBar = Bar("MonsterBar", root, 0.9f);
		game.HumanBar = Bar("HumanBar", root, 0.88f);
		game.GroupPointLine = Make("GroupPointLine", root, -0.07f, 0.9f);
		// Thirteen effect prefabs, outside the scene until copied, tagged Effect and placed at z
		// -0.1.
		GameObject[] effects = new GameObject[13];
		for (int i = 0; i < 13; i++)
		{
			effects[i] = Engine.Prefab("Effect" + i);
			effects[i].tag = "Effect";
			effects[i].transform.position = new Vector3(0, 0.3f, -0.1f);
		}
		game.Effect = effects;
		GameObject[] points = new GameObject[5];
		string[] scores = { "500", "750", "1150", "1650", "3000" };
		// Five hidden score popups, Point1 to Point5, reading +500 up to +3000.
		for (int i = 0; i < 5; i++) points[i] = Hidden(Label("Point" + (i + 1), root, 0, 0.7f, "+" + scores[i]).gameObject);
		game.ScoreText = points;

		GameObject newCard = Hidden(Make("NewCardPopUp", root, 0, 0.3f));
		GameObject repeat = Hidden(Make("RepeatPopUp", root, 0, 0.3f));
		// PopUp order: 0 is the new-card popup, 1 its portrait, 2 the repeat popup and 3 its
		// portrait.
		game.PopUp = new GameObject[] {
			newCard, Make("Portrait", newCard, 0, 0.4f).AddComponent<Renderer>().gameObject,
			repeat, Make("Portrait", repeat, 0, 0.4f).AddComponent<Renderer>().gameObject };
		// Each quit button sits inside its popup, so it can be clicked only while that popup is
		// shown.
		Button("PopUpQuit", newCard, 0, 0.1f, root, "PopUpQuit");
		Button("PopUpQuit", repeat, 0, 0.1f, root, "PopUpQuit");

		GameObject pause = Hidden(Make("PausePop", root, 0, 0.3f));
		game.PausePop = new GameObject[] { pause };
		// PausePopOn stays on the root at the top right; PausePopOff lives inside the hidden pause
		// popup.
		Button("PausePopOn", root, 0.45f, 0.95f, root, "PausePopOn");
		Button("PausePopOff", pause, 0, 0.4f, root, "PausePopOff");
		game.StageClearObj = Hidden(Make("StageClear", root, 0, 0.3f));
		GameObject result = Hidden(Make("GameResult", root, 0, 0.3f));
		// GameResult: 0 is the popup, and 1 and 2 are its point and monster labels.
		game.GameResult = new GameObject[] { result, Label("ResultPoint", result, 0, 0.4f, "").gameObject, Label("ResultMonster", result, 0, 0.35f, "").gameObject };
		// The pause and result popups get the same three buttons, all sent to UI Root.
		foreach (GameObject popup in new GameObject[] { pause, result })
		{
			Button("GoToMain", popup, -0.3f, 0.2f, root, "GoToMain");
			Button("GoToGameSelectMenu", popup, 0, 0.2f, root, "GoToGameSelectMenu");
			Button("ResetGame", popup, 0.3f, 0.2f, root, "ResetGame");
		}

		// Twelve item prefabs, one per reel item number, each holding a clickable Sprite1 child
		// with MaterialCard. Copies made from them carry that child along.
		GameObject[] items = new GameObject[12];
		for (int i = 0; i < 12; i++)
		{
			items[i] = Engine.Prefab("Item" + i);
			Box("Sprite1", items[i], 0, 0).AddComponent<MaterialCard>().isTutorials = tutorial;
		}
		GameObject[] reels = new GameObject[7], ups = new GameObject[7], downs = new GameObject[7];
		for (int i = 0; i < 7; i++)
		{
			// Seven reels 0.163 apart: reel 0 at x -0.487 and reel 6 at 0.491. Each has Up and
			// Down boxes above and below it at the same x.
			float x = -0.487f + 0.163f * i;
			MoveReelz reel = Make("Reel" + i, root, x, 0.035f).AddComponent<MoveReelz>();
			reel.ReelNumber = i;
			reel.isTutorials = tutorial;
			reels[i] = reel.gameObject;
			ups[i] = Box("Up", root, x, 0.15f);
			downs[i] = Box("Down", root, x, -0.08f);
		}
		// The same button starts the tutorial's Step1 or the stages' Mixed.
		GameObject mix = Button("MixBtn", root, 0, -0.15f, root, tutorial ? "Step1" : "Mixed");
		roulette.MonsterItem = items;
		roulette.MonsterItemGrid = Make("Grid", root, 0, 0);
		roulette.HoldObj = Engine.Prefab("Hold");
		roulette.Cam = cam;
		roulette.MixBtn = mix;
		roulette.Reelz = reels;
		roulette.RouletteUpBtn = ups;
		roulette.RouletteDownBtn = downs;
		// Only New_RouletteManager gets the stage flags.
		if (!tutorial)
		{
			roulette.Easy = mode == "Easy";
			roulette.Normal = mode == "Normal";
			roulette.Hard = mode == "Hard";
		}

		GameObject sound = Make("Sound", root, 0, 0);
		sound.AddComponent<AudioSource>();
		SoundManager soundManager = sound.AddComponent<SoundManager>();
		// Index order as SoundManager's field notes: 4 is ReelStep and 6 is Summon.
		string[] clips = { "Click", "Hold", "Mix", "PopUp", "ReelStep", "Clear", "Summon" };
		for (int i = 0; i < 7; i++) soundManager.Sound[i] = new AudioClip { name = clips[i] };
		soundManager.RouletteSound = new AudioClip { name = "Roulette" };

		// Tutorial only: five steps, of which only the first starts shown. Later arrows wait
		// hidden inside their steps or beside their first arrow.
		if (tutorial)
		{
			TutorialManager guide = root.AddComponent<TutorialManager>();
			guide.MixBtn = mix;
			for (int i = 0; i < 5; i++)
			{
				guide.Step[i] = Make("TutorialStep" + (i + 1), root, 0, 0.6f);
				if (i > 0) Hidden(guide.Step[i]);
			}
			// Golem and Gnome: the two cards that the tutorial's fixed spin completes.
			guide.MonsterCardObj = new GameObject[] { deck[2], deck[7] };
			guide.Step2 = new GameObject[] { Make("CardArrow1", root, deck[2].transform.position.x, -0.15f), Hidden(Make("CardArrow2", root, deck[7].transform.position.x, -0.15f)) };
			// The reel arrows point at reel 0's Up and Down boxes and sit inside step 3, so they
			// show only with it.
			guide.Step3_Arrow = new GameObject[] { Make("ReelArrow1", guide.Step[2], ups[0].transform.position.x, 0.2f), Hidden(Make("ReelArrow2", guide.Step[2], downs[0].transform.position.x, -0.12f)) };
			guide.Step4_Arrow = new GameObject[] { Make("MixArrow1", guide.Step[3], 0, -0.1f), Hidden(Make("MixArrow2", guide.Step[3], 0, -0.1f)) };
			// The Step4 and NextStage buttons live inside steps 4 and 5, so each is clickable only
			// while its step is shown.
			Button("Step4", guide.Step[3], 0.3f, 0.6f, root, "Step4");
			Button("NextStage", guide.Step[4], 0.3f, 0.6f, root, "NextStage");
		}
	}
}
