// The host's part: builds in code the scene objects that a Unity scene file would hold, each named after the
// field that holds it. Story space is reference pixels: x -512..512, y -384..384, objects at z 150, the cameras
// at the origin with orthographicSize 384, so one unit is one pixel of the 768-high screen.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Layer given to every object made by Button. BuildHub moves four of its buttons back to layer
	/// 0, so those keep their BitClick and both textures but leave this layer.
	/// </summary>
	const int TapLayer = 9;

	/// <summary>
	/// Every builder here starts from this: a new GameObject under parent, or at the root when
	/// parent is null, placed at world position (x, y, z). z defaults to 150, the story depth,
	/// while cameras, holders and controllers pass 0.
	/// </summary>
	static Transform Node(string name, Transform parent, float x, float y, float z = 150)
	{
		var obj = new GameObject(name);
		obj.transform.parent = parent;
		obj.transform.position = new Vector3(x, y, z);
		return obj.transform;
	}

	/// <summary>A visible quad: a renderer, and a box of w x h for raycasts.</summary>
	static Transform Quad(string name, Transform parent, float x, float y, float w, float h, float z = 150)
	{
		Transform t = Node(name, parent, x, y, z);
		// The texture takes the object's own name, so the line that Engine.Describe writes for a
		// visible quad names it twice: once as the object and once as its texture.
		t.gameObject.AddComponent<Renderer>().material.mainTexture = Tex(name);
		t.localScale = new Vector3(w, h, 10);
		return t;
	}

	/// <summary>A tappable button: on the tap layer, with BitClick and its two textures.</summary>
	static Transform Button(string name, Transform parent, float x, float y, float w, float h, float z = 150)
	{
		Transform t = Quad(name, parent, x, y, w, h, z);
		t.gameObject.layer = TapLayer;
		// The quad's own texture is named name, and the two BitClick textures are name-1 and
		// name-2, so show output tells the three apart.
		BitClick click = t.gameObject.AddComponent<BitClick>();
		click.originalImage = Tex(name + "-1");
		click.changedImage = Tex(name + "-2");
		return t;
	}

	static Texture2D Tex(string name)
	{
		// Every texture is a fresh 64 x 64 one, and only its name tells it from the others.
		return new Texture2D(64, 64) { name = name };
	}

	static Texture2D[] Texs(string name, int count)
	{
		// Names follow array syntax, so index i holds the texture named name[i]: Texs("numImage",
		// 10) gives numImage[0] to numImage[9].
		var list = new Texture2D[count];
		for (int i = 0; i < count; i++) list[i] = Tex(name + "[" + i + "]");
		return list;
	}

	static T Add<T>(Transform t) where T : Component, new()
	{
		return t.gameObject.AddComponent<T>();
	}

	static Camera MakeCamera(string name, Transform parent)
	{
		Camera cam = Add<Camera>(Node(name, parent, 0, 0, 0));
		// Each camera gets its own node at the origin, z 0, with its parent left to the caller:
		// storyCam carries the cool-down bar as a child.
		cam.orthographicSize = 384;
		return cam;
	}

	static WLHeart MakeHeart(Transform scene)
	{
		// The holder sits at x -400, over the middle heart, and number matches the three heart
		// quads made below.
		WLHeart heart = Add<WLHeart>(Node("_heart", scene, -400, 330));
		heart.number = 3;
		heart.fullImage = Tex("fullImage");
		heart.emptyImage = Tex("emptyImage");
		heart.heartTrans = new Transform[3];
		// Heart i is at x -450 + 50 i, so at -450, -400 and -350, each 40 wide, at y 330, just
		// under the top edge at 384.
		for (int i = 0; i < 3; i++) heart.heartTrans[i] = Quad("heartTrans[" + i + "]", heart.transform, -450 + 50 * i, 330, 40, 40);
		return heart;
	}

	static WLScore MakeScore(string name, Transform scene, float x, float y)
	{
		WLScore score = Add<WLScore>(Node(name, scene, x, y));
		score.numImage = Texs("numImage", 10);
		// For the game scores at x 350, digit i lies at 440 - 40 i, so at 440, 400, 360 and 320.
		// The rightmost, 36 wide, ends at 458, inside the 512 edge.
		score.scoreTrans = new Transform[4];
		// Digit 0 is the ones digit, so the digits run right to left.
		for (int i = 0; i < 4; i++) score.scoreTrans[i] = Quad("scoreTrans[" + i + "]", score.transform, x + 90 - 40 * i, y, 36, 48);
		return score;
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	/// <summary>The card game: WLControl with its 14 scene slots, and everything the scenes are given.</summary>
	public static WLControl BuildCards()
	{
		var util = new GameObject("wlUtil").AddComponent<WLUtil>();
		WLTracker tracker = Add<WLTracker>(Node("tracker", null, 0, 0, 0));
		util.tracker = tracker;
		// objects has cosIDNum + 1 entries. Slot 0 is a bare node with no Renderer, so show never
		// lists it. Slots 1 to 9 are visible 150 x 100 quads.
		tracker.cosIDNum = 9;
		tracker.cam = MakeCamera("cam", null);
		tracker.sceneLight = Add<Light>(Node("sceneLight", null, 0, 0, 0));
		tracker.objects = new Transform[10];
		tracker.objects[0] = Node("objects[0]", null, 0, 0);
		for (int i = 1; i <= 9; i++) tracker.objects[i] = Quad("objects[" + i + "]", null, 0, 0, 150, 100);

		util.storyCam = MakeCamera("storyCam", null);
		// The cool-down bar is a child of the story camera at depth 5, far nearer the cameras than
		// the scene objects at 150.
		util.coolDownBar = Node("coolDownBar", util.storyCam.transform, 0, 0, 5);
		util.coolDownScript = Add<BitCoolDown>(util.coolDownBar);
		util.coolDownScript.bar = Quad("bar", util.coolDownBar, 0, 0, 20, 100, 5).gameObject;
		util.sourceBGM = Add<AudioSource>(Node("sourceBGM", null, 0, 0, 0));
		util.sourceSE = Add<AudioSource>(Node("sourceSE", null, 0, 0, 0));
		util.resBGM = new[] { Clip("MAIN") };
		util.resSE = new AudioClip[7];
		// Clip i is named after (WLUtil.eSE)i, so resSE's index and the enum value line up for i
		// from 0 to 6.
		for (int i = 0; i < 7; i++) util.resSE[i] = Clip(((WLUtil.eSE)i).ToString());

		// Prefabs wait under an inactive holder; their clones are placed in the game scenes.
		Transform prefabs = Node("prefabs", null, 0, 0);
		// With the holder inactive, no prefab is active in the hierarchy, so Engine.Tick runs none
		// of the prefabs' behaviours. Only clones placed elsewhere run.
		prefabs.gameObject.SetActive(false);

		WLControl control = Add<WLControl>(Node("wlControl", null, 0, 0, 0));
		control.wlUtil = util;
		// A full-screen 1024 x 768 plane at z 100, in front of the objects at 150 as seen from
		// cameras at z 0.
		control.bluePlane = Quad("bluePlane", null, 0, 0, 1024, 768, 100);
		control.scenes = new Transform[14];
		for (int i = 0; i < 14; i++) control.scenes[i] = Node("scenes[" + i + "]", null, 0, 0, 0);
		// Slots 0 and 4 to 10 get WLSceneEmpty. Slots 1 to 3 and 11 to 13 get their scene
		// components from the builders below, so each of the 14 slots holds one scene component.
		for (int i = 0; i < 14; i++)
			if (i != 1 && i != 2 && i != 3 && i < 11) Add<WLSceneEmpty>(control.scenes[i]);

		WLSceneMain main = BuildHub(control.scenes[1], util);
		WLSceneLearning facts = BuildFacts(control.scenes[2], util);
		WLSceneResult result = BuildResult(control.scenes[3], util);
		BuildGame1(control.scenes[11], util, prefabs);
		BuildGame2(control.scenes[12], util, prefabs);
		BuildGame3(control.scenes[13], util, prefabs);

		// Built after the scenes, because gameObj and clickObj take objects that the scene
		// builders made.
		Localization localization = Add<Localization>(Node("localization", null, 0, 0, 0));
		localization.wlUtil = util;
		// The first two entries come from the hub. The last two are new quads placed in slot 3,
		// the result scene, at (0, 250) and (-200, 100).
		localization.gameObj = new[] { main._popSelect.gameObject, main._popWarning.gameObject,
			Quad("gameObj[2]", control.scenes[3], 0, 250, 400, 100).gameObject,
			Quad("gameObj[3]", control.scenes[3], -200, 100, 200, 60).gameObject };
		// Each of these five was made by Button, so each has a BitClick, including _gameWord and
		// _factsWord, which were moved off the tap layer.
		localization.clickObj = new[] { Click(main._gameWord), Click(main._factsWord), Click(facts._objHome),
			Click(result._restart), Click(result._home) };

		WLGUI gui = Add<WLGUI>(Node("wlGUI", null, 0, 0, 0));
		gui.buttonTextStyle = new GUIStyle { fontSize = 24 };
		// At z 300 the camera plane lies farther from the cameras than the backgrounds at 200 and
		// the objects at 150.
		gui.cameraPlane = Quad("cameraPlane", null, 0, 0, 1024, 768, 300);
		gui.sdk = Add<metaioSDK>(Node("sdk", null, 0, 0, 0));
		gui.isShowBack = gui.isShowBG = gui.isShowMarker = true;
		return control;
	}

	static BitClick Click(Transform t)
	{
		// The cast gives null when t has no BitClick. Every caller here passes an object made by
		// Button, which always has one.
		return (BitClick)t.GetComponent(typeof(BitClick));
	}

	static WLSceneMain BuildHub(Transform scene, WLUtil util)
	{
		WLSceneMain main = Add<WLSceneMain>(scene);
		main.wlUtil = util;
		main._game = Button("_game", scene, -200, 0, 200, 150);
		main._gameWord = Button("_gameWord", scene, -200, -120, 200, 60);
		// Only _game, _facts, _popWarning and the nine picker items stay on the tap layer. The
		// word labels and both freeplay objects go back to layer 0.
		main._gameWord.gameObject.layer = 0;
		main._facts = Button("_facts", scene, 200, 0, 200, 150);
		main._factsWord = Button("_factsWord", scene, 200, -120, 200, 60);
		main._factsWord.gameObject.layer = 0;
		main._freeplay = Button("_freeplay", scene, 0, 200, 150, 100);
		main._freeplay.gameObject.layer = 0;
		main._freeplayWord = Button("_freeplayWord", scene, 0, 130, 150, 40);
		main._freeplayWord.gameObject.layer = 0;
		main._todo = Quad("_todo", scene, 0, 280, 150, 40);
		// Both pop-ups sit at z 140, just in front of the hub's objects at 150.
		main._popWarning = Button("_popWarning", scene, 0, 0, 600, 400, 140);
		main._popSelect = Quad("_popSelect", scene, 0, 0, 900, 700, 140);
		// Item i is at x -250 + 250 (i % 3) and y 200 - 200 (i / 3), at z 130, in front of the
		// picker at 140. For example, i = 4 gives (0, 0), the centre, and i = 8 gives (250, -200).
		main._popSelectedItem = new Transform[9];
		// The picker's nine books in a 3 x 3 grid, book 1 top left.
		for (int i = 0; i < 9; i++)
			main._popSelectedItem[i] = Button("_popSelectedItem[" + i + "]", main._popSelect, -250 + 250 * (i % 3), 200 - 200 * (i / 3), 200, 150, 130);

		// The moving decoration starts at the bottom-left corner, and the image cycler sits at the
		// matching bottom-right corner.
		BitMove move = Add<BitMove>(Quad("decorationMove", scene, -450, -300, 60, 40));
		move.moveDelta = new Vector3(200, 0, 0);
		move.speedFactor = 0.5f;
		BitImageRepeat images = Add<BitImageRepeat>(Quad("decorationImages", scene, 450, -300, 60, 60));
		images._images = Texs("_images", 3);
		return main;
	}

	static WLSceneLearning BuildFacts(Transform scene, WLUtil util)
	{
		WLSceneLearning facts = Add<WLSceneLearning>(scene);
		facts.wlUtil = util;
		// Nine books, matching the nine picker items and the length-9 texture arrays below.
		facts._totalBooks = 9;
		facts._objHome = Button("_objHome", scene, -420, 300, 140, 100);
		facts._objPrev = Button("_objPrev", scene, -420, -300, 140, 100);
		facts._objNext = Button("_objNext", scene, 420, -300, 140, 100);
		facts._imgBG = Texs("_imgBG", 3);
		facts._objBG = Quad("_objBG", scene, 0, 0, 1024, 768, 200);

		// layout is reused: first it holds the facts page, then the question page.
		Transform layout = facts._objFactsLayout = Node("_objFactsLayout", scene, 0, 0, 0);
		// Arrays made with new hold only null entries. Only those filled through Texs hold
		// textures, and show prints no texture name for a quad whose texture is null.
		facts._imgFactsBoard = new Texture2D[3];
		facts._objFactsBoard = Quad("_objFactsBoard", layout, 0, 0, 800, 600, 160);
		facts._imgFactsTitle = new Texture2D[9];
		facts._objFactsTitle = Quad("_objFactsTitle", layout, 0, 250, 400, 60);
		facts._imgFactsContent = new Texture2D[18];
		facts._objFactsContent = Quad("_objFactsContent", layout, 100, 0, 400, 300);
		facts._imgFactsChild = Texs("_imgFactsChild", 9);
		facts._objFactsChild = Quad("_objFactsChild", layout, -300, -150, 100, 100);
		facts._imgFactsAdult = Texs("_imgFactsAdult", 9);
		facts._objFactsAdult = Quad("_objFactsAdult", layout, -300, 50, 100, 100);
		facts._imgFactsPic1 = Texs("_imgFactsPic1", 9);
		facts._objFactsPic1 = Quad("_objFactsPic1", layout, -150, 150, 100, 100);
		facts._imgFactsPic2 = Texs("_imgFactsPic2", 9);
		facts._objFactsPic2 = Quad("_objFactsPic2", layout, -150, -150, 100, 100);

		layout = facts._objQALayout = Node("_objQALayout", scene, 0, 0, 0);
		facts._imgQABoard = new Texture2D[3];
		facts._objQABoard = Quad("_objQABoard", layout, 0, 0, 800, 600, 160);
		facts._objQATitle = Quad("_objQATitle", layout, 0, 250, 400, 60);
		// 27 entries: nine books times three questions, the same length as the answer table below.
		facts._imgQAQuestion = new Texture2D[27];
		facts._objQAQuestion = Quad("_objQAQuestion", layout, 0, 120, 600, 100);
		facts._imgQAOptionA = new Texture2D[27];
		facts._imgQAOptionAfail = new Texture2D[27];
		facts._objQAOptionA = Button("_objQAOptionA", layout, -250, -50, 200, 100);
		facts._imgQAOptionB = new Texture2D[27];
		facts._imgQAOptionBfail = new Texture2D[27];
		facts._objQAOptionB = Button("_objQAOptionB", layout, 0, -50, 200, 100);
		facts._imgQAOptionC = new Texture2D[27];
		facts._imgQAOptionCfail = new Texture2D[27];
		facts._objQAOptionC = Button("_objQAOptionC", layout, 250, -50, 200, 100);
		facts._imgQAAnswer = new Texture2D[27];
		facts._objQAAnswer = Quad("_objQAAnswer", layout, 0, -180, 600, 80);
		facts._imgQAResult = new Texture2D[4];
		facts._objQAResult = new Transform[3];
		// Result marks at x -250, 0 and 250, the x of options A, B and C, placed at z 140, nearer
		// the cameras than the options.
		for (int i = 0; i < 3; i++) facts._objQAResult[i] = Quad("_objQAResult[" + i + "]", layout, -250 + 250 * i, 30, 60, 60, 140);
		facts._objQAChild = Quad("_objQAChild", layout, -350, -150, 100, 100);
		facts._objQAAdult = Quad("_objQAAdult", layout, -350, 50, 100, 100);
		// The right option (0 A, 1 B, 2 C) of each of the three questions of the nine books.
		facts._dataQACorrectAnsder = new int[27];
		// i % 3 cycles through A, B, C: question 0 is A, question 1 is B, question 2 is C,
		// question 3 is A again, and index 7 gives 1, so B.
		for (int i = 0; i < 27; i++) facts._dataQACorrectAnsder[i] = i % 3;
		return facts;
	}

	static WLSceneResult BuildResult(Transform scene, WLUtil util)
	{
		WLSceneResult result = Add<WLSceneResult>(scene);
		result.wlUtil = util;
		result._home = Button("_home", scene, -200, -200, 200, 120);
		result._restart = Button("_restart", scene, 200, -200, 200, 120);
		// Both scores share x 100, one 100 higher than the other, so their digits stack in columns
		// at x 190, 150, 110 and 70.
		result._currentScore = MakeScore("_currentScore", scene, 100, 100);
		result._highScore = MakeScore("_highScore", scene, 100, 0);
		result._imgBG = Texs("_imgBG", 3);
		result._objBG = Quad("_objBG", scene, 0, 0, 1024, 768, 200);
		return result;
	}

	/// <summary>A moving prefab: type 0 costs a heart, type 1 scores; it crosses the screen along moveDelta.</summary>
	static WLNpcControl Npc(string name, Transform prefabs, WLUtil util, float x, float y, int type, Vector3 moveDelta, bool rotates)
	{
		// Each moving object is made under the holder passed in, the inactive prefab holder in
		// every call here, with an 80 x 80 collider rectangle at (0, 0).
		WLNpcControl npc = Add<WLNpcControl>(Quad(name, prefabs, x, y, 80, 80));
		npc.wlUtil = util;
		npc.type = type;
		npc.moveDelta = moveDelta;
		npc.collider = new[] { new Rect(0, 0, 80, 80) };
		if (rotates) Add<BitRotate>(npc.transform);
		return npc;
	}

	static void BuildGame1(Transform scene, WLUtil util, Transform prefabs)
	{
		WLSceneGame1 game = Add<WLSceneGame1>(scene);
		game.wlUtil = util;
		game.s3_parent = Node("s3_parent", scene, 0, 0, 0);
		game._heart = MakeHeart(scene);
		game._score = MakeScore("_score", scene, 350, 330);
		// Waves enter on the left and cross to the right, enemies at y 0 and 150, food at -150 and 0; some waves
		// shift them up to 300 up or down, all within the screen.
		Vector3 across = new Vector3(3000, 0, 0);
		// Start x -600 puts each 80-wide prefab, from -640 to -560, wholly left of the -512 edge.
		// Entries 0 and 1 are type 0 and entries 2 and 3 are type 1. Only entries 1 and 2 rotate.
		game.s3_enemy = new[] {
			Npc("s3_enemy[0]", prefabs, util, -600, 0, 0, across, false).transform,
			Npc("s3_enemy[1]", prefabs, util, -600, 150, 0, across, true).transform,
			Npc("s3_enemy[2]", prefabs, util, -600, -150, 1, across, true).transform,
			Npc("s3_enemy[3]", prefabs, util, -600, 0, 1, across, false).transform };
	}

	static void BuildGame2(Transform scene, WLUtil util, Transform prefabs)
	{
		WLSceneGame2 game = Add<WLSceneGame2>(scene);
		game.wlUtil = util;
		game._parent = Node("_parent", scene, 0, 0, 0);
		game._heart = MakeHeart(scene);
		game._score = MakeScore("_score", scene, 350, 330);
		// Waves fall from above the screen through the lower half, where the card is kept.
		Vector3 down = new Vector3(0, -3000, 0);
		game._enemy = new Transform[2];
		// Start y 450 puts each 80-high prefab, from 410 to 490, wholly above the 384 edge. Only
		// enemy 1 rotates.
		for (int i = 0; i < 2; i++) game._enemy[i] = Npc("_enemy[" + i + "]", prefabs, util, -400, 450, 0, down, i == 1).transform;
		game._food = new Transform[6];
		// The six food prefabs are type 1 and share one start point. Food 0, 2 and 4 rotate.
		for (int i = 0; i < 6; i++) game._food[i] = Npc("_food[" + i + "]", prefabs, util, -400, 450, 1, down, i % 2 == 0).transform;
	}

	static void BuildGame3(Transform scene, WLUtil util, Transform prefabs)
	{
		WLSceneGame3 game = Add<WLSceneGame3>(scene);
		game.wlUtil = util;
		game._parent = Node("_parent", scene, 0, 0, 0);
		game._heart = MakeHeart(scene);
		game._score = MakeScore("_score", scene, 350, 330);
		// Food appears in place, 150 to 1050 right of and up to 320 below the prefab: in the lower half, where
		// the card is kept.
		game._food = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			// Unlike the other games' moving objects, these get no moveDelta, and only food 0
			// rotates.
			WLNpcControl1 food = Add<WLNpcControl1>(Quad("_food[" + i + "]", prefabs, -600, 0, 80, 80));
			food.wlUtil = util;
			food.collider = new[] { new Rect(0, 0, 80, 80) };
			if (i == 0) Add<BitRotate>(food.transform);
			game._food[i] = food.transform;
		}
		// Two hazards that sweep the lower half.
		game._enemy = new Transform[2];
		// Hazard 0 starts at (-350, -300) with 700 along x. Hazard 1 starts at (0, -300) with 300
		// along y.
		Vector3[] sweep = { new Vector3(700, 0, 0), new Vector3(0, 300, 0) };
		for (int i = 0; i < 2; i++)
		{
			// The hazards sit directly under the scene slot, not the inactive prefab holder, so
			// their behaviours run whenever that slot is active.
			WLNpcControl2 hazard = Add<WLNpcControl2>(Quad("_enemy[" + i + "]", scene, -350 + 350 * i, -300, 100, 100));
			hazard.wlUtil = util;
			hazard.collider = new[] { new Rect(0, 0, 100, 100) };
			Add<BitMoveRepeat>(hazard.transform).moveDelta = sweep[i];
			game._enemy[i] = hazard.transform;
		}
	}
}
