using UnityEngine;
using static Build;

/// <summary>
/// The scenes the scripts load, built as Unity would load them: the objects, children, components,
/// names and field values the scripts look up, with placeholder art. A story of the hospital is 10
/// units high; the camera shows 10 units, so story n is seen with the camera at y = 10 n.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Host.RegisterScene("main", () => Hospital(false));
		Host.RegisterScene("free_version_main", () => Hospital(true));
		Host.RegisterScene("loading", Loading);
		Host.RegisterScene("empty", () => { });
		Host.RegisterScene("backbutton", BackButtonScene);
		Host.RegisterScene("miniGame12", MiniGame12);
		Host.RegisterScene("miniGame2", MiniGame2);
		Host.RegisterScene("parents", Parents);
	}

	/// <summary>The hospital; the free version also has the full version button and page.</summary>
	static void Hospital(bool free)
	{
		Transform cam = Cam("Main Camera", null, 0, 0, -50).transform;
		GameObject overlay = Obj("overlay", cam, 0, 0, 2);
		overlay.AddComponent<MainScreenOverlay>();
		Anim(overlay, true, "parentButtonIn", 0.5f, 0.4f, "OnParentButtonAnimation");
		GameObject parentsButton = Touchable("forParentsButton", overlay.transform, -5.8f, 4.3f, 0, 1.2f, 1);
		parentsButton.AddComponent<ForParentsButtonBehaviour>();
		Sound(Obj("PopUpSound", parentsButton.transform, 0, 0, 0), "popUp");
		Touchable("Screen", overlay.transform, 5.8f, 4.3f, 0, 1.2f, 1);
		Touchable("ParentLock", cam, 0, 0, 1, 4, 3).AddComponent<ParentLock>();
		GameObject debug = Obj("DebugButtons", cam, 0, -4.5f, 2);
		debug.AddComponent<DebugButtons>();
		int[] levels = { 1, 2, 5, 11, 12 };
		for (int i = 0; i < levels.Length; i++)
		{
			Touchable("level" + levels[i], debug.transform, -2 + i, 0, 0, 0.8f, 0.6f).AddComponent<tk2dTextMesh>().text = levels[i].ToString();
		}
		if (free)
		{
			Touchable("fullVersionButton", cam, 5.8f, -4.3f, 2, 1.2f, 1).AddComponent<FullVersionButton>();
			Obj("fullVersionPage", null, 0, 0, 0).AddComponent<FullVersionPage>();
		}

		GameObject main = Obj("hospital", null, 0, 0, 0);
		main.AddComponent<BuildingScrollBehaviour>();
		MainGameScript game = main.AddComponent<MainGameScript>();
		game.musicPrefab = (GameObject)Resources.Load("music");
		Sound(main, "startGame");

		Transform hall = Obj("hall", main.transform, 0, 0, 0).transform;
		Touchable("door", hall, 4.5f, -1, 0, 2, 3, "open", "close");
		Touchable("billboard", hall, -4.5f, 2, 0, 2, 1.5f);
		Touchable("suitcase", hall, -5.5f, -3.5f, 0, 1, 1);
		Touchable("zenleTix", hall, -2.5f, 3, 0, 1, 1.5f, "nod").AddComponent<zenleTixBehaviour>();
		for (int i = 0; i < 3; i++) Obj("seat" + i, hall, -2 + 2 * i, -2.5f, 0).AddComponent<sitScript>().sitId = i;
		GameObject elevator = Obj("elevator", hall, 4.5f, 6.5f, 0.5f);
		Sprite(elevator, 2, 2);
		elevator.AddComponent<elevatorBehaviour>().travelDistance = 5;

		// two ward floors; story 3, the roof, holds no ward
		for (int floor = 1; floor <= 3; floor++)
		{
			Transform f = Obj("floor" + floor, main.transform, 0, 10 * floor, 1).transform;
			Sprite(f.gameObject, 13.3f, 10);
			for (int w = 0; w < 2 && floor < 3; w++)
			{
				GameObject ward = Obj("ward" + (2 * (floor - 1) + w), f, w == 0 ? -3 : 3, 0, -0.5f);
				wardScript ws = ward.AddComponent<wardScript>();
				ws.floor = floor;
				ws.wardId = 2 * (floor - 1) + w;
				Obj("bedMarker", ward.transform, 0, -1.5f, -0.5f);
			}
		}
		GameObject radio = Touchable("radio", main.transform.Find("floor1"), -5.5f, 2.5f, -1, 1, 1, "play");
		radio.AddComponent<radioBehaviour>();
		Sound(radio, "radioMusic").clip.length = 4;
		Touchable("windowGlass", main.transform.Find("floor1"), 0, 3, -1, 2, 1.5f, "shine").AddComponent<windowGlassBehaviour>();

		Transform floor2 = main.transform.Find("floor2");
		GameObject flowers = Touchable("flowerSet", floor2, -5.5f, 2.5f, -1, 1.5f, 1.5f);
		flowers.AddComponent<flowerSetBehaviour>();
		Anim(flowers, false, "flowerSet", 2, 0.2f, "sprayMove", 0.6f, "sprayWater", 1.2f, "flowerBloom", 1.8f, "sprayPutDown");
		GameObject spray = Obj("spray", flowers.transform, -0.4f, 0.2f, -0.1f);
		Sprite(spray, 0.5f, 0.8f, "spray", "move");
		Sound(spray, "spraySound");
		spray.AddComponent<sprayBehaviour>();
		GameObject flower = Obj("flower", flowers.transform, 0.3f, 0, -0.1f);
		Sprite(flower, 0.6f, 1, "bloom");
		flower.AddComponent<flowerBehaviour>();

		GameObject fan = Touchable("fan", floor2, 5.5f, 2.5f, -1, 1.2f, 1.2f);
		fan.GetComponent<PackedSprite>().AddAnimation("swing", 1, true);
		fan.GetComponent<PackedSprite>().AddAnimation("slow", 0.5f, false);
		fan.GetComponent<PackedSprite>().AddAnimation("stop", 0.5f, false);
		Sound(fan, "fanSound").loop = true;
		fan.AddComponent<FanBehaviour>().fanStop = Clip("fanStop");
		Obj("trashArea", floor2, 5, -3.5f, 0).AddComponent<TrashAreaScript>().id = 2;

		Sound(Obj("sitSound", null, 0, 0, 0), "sitSound");
		Sound(Obj("doorSound", null, 0, 0, 0), "doorSound");
		Sound(Obj("doorBellSound", null, 0, 0, 0), "doorBellSound");
		GameObject sounds = Obj("AnimalSounds", null, 0, 0, 0);
		Sound(sounds, null);
		sounds.AddComponent<AnimalSounds>();
	}

	/// <summary>The loading screen, added on top of the scene it leaves.</summary>
	static void Loading()
	{
		GameObject screen = Obj("LoadingScreen", null, 0, 0, 0);
		Sound(screen, null);
		Animation animation = Anim(screen, false, "loadinganimation", 1);
		AddClip(animation, "loadinganimationout", 1);
		LoadingScreenScript loading = screen.AddComponent<LoadingScreenScript>();
		loading.loadingClip = Clip("loading");
		loading.closeLoadingClip = Clip("loadingClose");
	}

	/// <summary>The back button, added over a mini-game, with a camera to take its touch where the game has none.</summary>
	static void BackButtonScene()
	{
		Transform cam = Cam("BackButtonCamera", null, 0, 0, -10).transform;
		Touchable("backbutton", cam, -5.8f, 4.3f, 1, 1, 1).AddComponent<BackButton>();
	}

	/// <summary>
	/// Mini-game 12, the fever: three steps, each with its camera, the helper's hand, the place of the
	/// animal's head and its tool. A tool waits off screen until the hand brings it.
	/// </summary>
	static void MiniGame12()
	{
		Color fever = new Color(1, 0.4f, 0.3f);
		Minigame12Step1 step1 = Step("Step1", true).AddComponent<Minigame12Step1>();
		step1.feverColor = fever;
		Minigame12Step2 step2 = Step("Step2", false).AddComponent<Minigame12Step2>();
		step2.feverColor = fever;
		Transform step3 = Step("Step3", false).transform;
		step3.gameObject.AddComponent<Minigame12Step3>();

		GameObject thermometer = Tool("Thermometer", step1.transform, 0.5f, 2);
		thermometer.AddComponent<Thermometer>().pandaHand = step1.transform.Find("HandPrefab").GetComponent<HandAnimationBehaviour>();
		Anim(thermometer, false, "reading", 1);
		Sound(Obj("burstSound", thermometer.transform, 0, 0, 0), "burst");
		Sprite(Obj("spriteDown", thermometer.transform, 0, -0.8f, -0.1f), 0.5f, 0.4f);

		GameObject towel = Tool("towel", step2.transform, 1.5f, 1);
		towel.AddComponent<Towel>().pandaHand = step2.transform.Find("HandPrefab").GetComponent<HandAnimationBehaviour>();
		Obj("Steam", step2.transform, 0, 0, -3).AddComponent<ParticleEmitter>();
		Sound(Obj("sizzlingSound", step2.transform, 0, 0, 0), "sizzling");

		GameObject medicine = Tool("medicine", step3, 0.8f, 1.5f);
		medicine.AddComponent<Medicine>().pandaHand = step3.Find("HandPrefab").GetComponent<HandAnimationBehaviour>();
		Anim(medicine, false, "PotionRotate", 0.6f, 0.5f, "RotationFinished");
		Sprite(Obj("top", medicine.transform, 0, 0.8f, -0.1f), 0.5f, 0.3f);
		Obj("dropPlace", medicine.transform, -0.3f, 0.9f, 0);
		Transform potion = Obj("potion", step3, 0, 0, -2.5f).transform;
		foreach (string drop in new[] { "potionDrop", "potionLiquid" })
		{
			GameObject part = Obj(drop, potion, 0, -0.5f, 0);
			Sprite(part, 0.2f, 0.6f);
			part.renderer.enabled = false;
			part.AddComponent<tk2dAnimatedSprite>();
		}
		GameObject stars = Obj("effect", step3, 0, 0, -3);
		stars.AddComponent<ParticleEmitter>();
		Sound(stars, "stars");
		Sound(Obj("drinkSound", step3, 0, 0, 0), "drink");

		Obj("TextureLoader", null, 0, 0, 0).AddComponent<SM2TextureLoader>();
	}

	/// <summary>A step of mini-game 12 at the origin, with its camera (the first one on), hand and head marker.</summary>
	static GameObject Step(string name, bool tagged)
	{
		GameObject step = Obj(name, null, 0, 0, 0);
		Sound(step, null);
		step.AddComponent<AnimalSounds>();
		Cam("camera", step.transform, 0, 0, -10).tag = tagged ? "MainCamera" : "Untagged";
		GameObject hand = Obj("HandPrefab", step.transform, 4, -3, -1);
		Sprite(hand, 1.5f, 1.5f);
		hand.AddComponent<HandAnimationBehaviour>();
		Obj("animalMarker", step.transform, 0, -4, 0);
		return step;
	}

	/// <summary>A draggable tool, waiting off screen.</summary>
	static GameObject Tool(string name, Transform step, float width, float height)
	{
		GameObject tool = Touchable(name, step, 20, 0, -2, width, height);
		tool.AddComponent<Drag>();
		return tool;
	}

	/// <summary>Mini-game 2: the face part, then bacteria over the background to catch with the scope.</summary>
	static void MiniGame2()
	{
		Cam("camera", null, 0, 0, -10);
		Anim(Obj("Game2", null, 0, 0, 0), false, "face", 2).gameObject.AddComponent<Game2Behaviour>();
		GameObject background = Obj("Background", null, 0, 0, 0);
		Sprite(background, 10, 7);
		background.AddComponent<CreateBacteriaScript>().count = 3;
		Touchable("gameScope", null, -5, -3.5f, -0.1f, 1, 1).AddComponent<Drag>();
		Sound(Obj("bacteriaSoundSet", null, 0, 0, 0), null);
	}

	/// <summary>The page for parents, with its way back.</summary>
	static void Parents()
	{
		Cam("camera", null, 0, 0, -10);
		GameObject page = Obj("ParentsPage", null, 0, 0, 0);
		Sprite(page, 12, 9);
		Touchable("backButton", page.transform, -5.8f, 4.3f, -1, 1, 1);
		page.AddComponent<ParentsPageManager2>();
	}
}
