// The host's part for the story scene, built as the cards scene is (see Scenes.cs). worldLifeTracker doesn't mirror:
// a card at translation (X, Y) stands at (X, Y, 150).
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The story: stages that card 3 walks through, objects that slide while their card is seen, the overlay, a geo
	/// object, the orbit camera and an image builder. The tracker comes first, so a frame's tracking is seen by the
	/// scripts in that same frame.
	/// </summary>
	public static void BuildStory()
	{
		worldLifeTracker tracker = Add<worldLifeTracker>(Node("tracker", null, 0, 0, 0));
		tracker.cosIDNum = 4;
		tracker.objects = new Transform[5];
		tracker.objects[0] = Node("objects[0]", null, 0, 0);
		for (int i = 1; i <= 4; i++) tracker.objects[i] = Quad("objects[" + i + "]", null, 0, 0, 80, 80);

		// Card 3 is brought to s0_camara, then to s1_obj, then over each s2_rotateObj.
		birdControl bird = Add<birdControl>(Node("birdControl", null, 0, 0, 0));
		bird.tracker = tracker;
		bird.bg = Quad("bg", null, 0, 0, 1024, 768, 250);
		bird.stages = new Transform[3];
		for (int i = 0; i < 3; i++) bird.stages[i] = Node("stages[" + i + "]", null, 0, 0, 0);
		bird.s0_camara = Quad("s0_camara", bird.stages[0], 200, 100, 80, 80);
		bird.s1_obj = Quad("s1_obj", bird.stages[1], 300, -100, 80, 80);
		bird.s2_rotateObj = new Transform[3];
		for (int i = 0; i < 3; i++) bird.s2_rotateObj[i] = Quad("s2_rotateObj[" + i + "]", bird.stages[2], 100 + 150 * i, -250, 50, 50);

		storyControl story = Add<storyControl>(Node("storyControl", null, 0, 0, 0));
		story.tracker = tracker;
		story.movingSize = 4;
		story.state = new int[5];
		story.moveObjs = new Transform[5];
		story.moveObjs[0] = Node("moveObjs[0]", null, -130, 300);
		for (int i = 1; i <= 4; i++)
		{
			// A part 40 to the right: the object's turn about the vertical shows in the part's x and z.
			story.moveObjs[i] = Quad("moveObjs[" + i + "]", null, -130, 300 - 100 * i, 60, 60);
			Quad("sway[" + i + "]", story.moveObjs[i], -90, 300 - 100 * i, 20, 20);
		}

		// Card 1's pose shifted 111 m east and north of a device at gps 60 10.
		metaioTrackerLLA geo = Add<metaioTrackerLLA>(Quad("geo", null, 0, 0, 40, 40));
		geo.latitude = 60.001;
		geo.longitude = 10.002;

		Camera cam = MakeCamera("cam", null);
		WorldLifeGUI gui = Add<WorldLifeGUI>(Node("worldLifeGUI", null, 0, 0, 0));
		gui.tracker = tracker;
		gui.buttonTextStyle = new GUIStyle { fontSize = 24 };
		// The video background rides on the camera, so its line in show is the camera's position.
		gui.cameraPlane = Quad("cameraPlane", cam.transform, 0, 0, 1024, 768, 0);
		gui.sdk = Add<metaioSDK>(Node("sdk", null, 0, 0, 0));
		gui.isShowBack = gui.isShowBG = gui.isShowMarker = true;
		Add<RotateCamAtOrigin>(cam.transform).TargetLookAt = bird.stages[0];

		// The prefab waits under an inactive holder; each copy goes under the builder at (350, 300, 150).
		Transform prefabs = Node("prefabs", null, 0, 0);
		prefabs.gameObject.SetActive(false);
		ImageBuilder builder = Add<ImageBuilder>(Node("imageBuilder", null, 350, 300, 100));
		builder.refObj = Quad("refObj", prefabs, 0, 0, 10, 10).gameObject;
		builder.refMaterial = new Material { name = "refMaterial" };
		builder.textureList = new[] { new Texture2D(512, 256) { name = "textureList[0]" } };
	}
}
