/*
 * Drives the hospital game through the Host engine with text commands (tap, press, move, release,
 * wait) and raw pointer frames, then checks the collected log, scene objects and the XML save. The
 * helpers build on each other: Seated starts and seats the first patient, InWard sends it to a
 * ward, Arrive and Admit bring further patients after scrolling home, and Drag scrolls the
 * building. The GameTest constructor gives each test a fresh data path, so no save exists until
 * the game writes one. The first tests play whole jobs from the start; the later ones pin down
 * save order, id reuse, scroll clamping and loading order.
 */
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

/// <summary>The jobs played from the start, then the rules they rest on.</summary>
public class JobTests : GameTest
{
	/// <summary>
	/// Three steps of mini-game 12, each a press, a drag onto its marker, a release and a wait; the
	/// first eight entries are the thermometer and the towel.
	/// </summary>
	static readonly string[] Cure12 = { "press Thermometer", "move thermoMarker", "release", "wait 5",
		"press towel", "move towelMarker", "release", "wait 5", "press medicine", "move medicineMarker", "release", "wait 7" };

	/// <summary>
	/// Both components are looked up again on every read, so after a scene reload they return the
	/// new scene's instances.
	/// </summary>
	MainGameScript Main { get { return Find<MainGameScript>("hospital"); } }
	BuildingScrollBehaviour Bsb { get { return Find<BuildingScrollBehaviour>("hospital"); } }
	/// <summary>
	/// The path lives under the per-test temp folder, so the file is absent until the game first
	/// saves.
	/// </summary>
	string SavePath { get { return Path.Combine(Application.persistentDataPath, "gameData.xml"); } }
	/// <summary>
	/// The tests expect 10 world units per story: story 1 puts the camera at 10, story 3 at 30.
	/// </summary>
	float CamY { get { return Camera.main.transform.position.y; } }

	void NoErrors() { Assert.DoesNotContain(log, l => l.StartsWith("ERROR")); }
	/// <summary>
	/// Returns the index of the first exact match and fails if there is none; the tests compare two
	/// such indices to check order.
	/// </summary>
	int At(string line) { int i = log.IndexOf(line); Assert.True(i >= 0, line); return i; }

	/// <summary>Start, the Bear arrives, is seated (and taken to its ward, ward3 on floor 2).</summary>
	void Seated() { StartGame(); Play("wait 4", "tap door", "wait 2"); }
	/// <summary>
	/// Tapping the seated bear replaces it with a WardBear(Clone) object in a ward.
	/// </summary>
	void InWard() { Seated(); Play("tap MainBearPrefab(Clone)", "wait 2"); }

	/// <summary>The patientId attributes of a section of the save, in file order.</summary>
	string Ids(string section)
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(SavePath);
		// The indexer picks the first child element with that name; an empty section gives an
		// empty string, as in the cure test.
		return string.Join(",", doc.DocumentElement[section].ChildNodes.Cast<XmlElement>().Select(e => e.GetAttribute("patientId")));
	}

	/// <summary>A drag with the pointer moving down by that many world units (the camera goes up as much).</summary>
	void Drag(float units, bool release = true)
	{
		// The pointer path is centred on y = 384: it starts at 384 + 38.4u + 2 and ends 4 + 76.8u
		// pixels lower, at 384 − 38.4u − 2. For u = −3 it goes from 270.8 to 497.2, moving the
		// pointer up 230.4 px so the camera goes down 3 units.
		float y = 384 + units * 38.4f + 2;
		Host.SetPointer(new Vector3(604, y, 0), true); Host.Frame();
		Host.SetPointer(new Vector3(604, y - 4, 0), true); Host.Frame();
		Host.SetPointer(new Vector3(604, y - 4 - units * 76.8f, 0), true); Host.Frame();
		// With release false the pointer stays held, so a test can read the camera before the
		// snap.
		if (release) Play("release", "wait 1.2");
	}

	/// <summary>Scrolls down to the hall, a story per drag.</summary>
	void Home() { for (int i = 0; i < 4 && Bsb.story > 0; i++) Drag(-3); }

	/// <summary>
	/// Gives the first animal in allAnimals with a negative sitId, or null if there is none.
	/// </summary>
	GameObject Waiting() { return Main.allAnimals.FirstOrDefault(a => a.GetComponent<patientScript>().sitId < 0); }

	GameObject Arrive(bool home = true)
	{
		Host.Frame();
		if (home) Home();
		// Runs up to 500 frames for a patient to arrive and returns null if none does. Passing
		// home false keeps the current story, which the restore tests need saved.
		for (int i = 0; i < 500 && Waiting() == null; i++) Host.Frame();
		return Waiting();
	}

	/// <summary>The next patient is let in and seated, and taken to a ward.</summary>
	void Admit(bool toWard)
	{
		GameObject p = Arrive();
		Assert.NotNull(p);
		// The door tap seats the waiting patient; tapping it by name afterwards sends it to a
		// ward.
		Play("tap door", "wait 2");
		if (toWard) Play("tap " + p.name, "wait 2");
	}

	/// <summary>
	/// Loads the main scene again and runs half a second, so the hospital is rebuilt from the save.
	/// </summary>
	void Reload() { Application.LoadLevel("free_version_main"); Host.Run(0.5f); }

	// ---- the jobs ----

	[Fact]
	public void PatientArrivesByElevatorAndIsSaved()
	{
		StartGame();
		Play("wait 2.9");
		// No save exists before the patient arrives; it is written somewhere between 2.9 and 4
		// seconds.
		Assert.False(File.Exists(SavePath));
		Play("wait 1.1");
		AssertLogged("[sound] doorBellSound");
		patientScript p = Find<patientScript>("MainBearPrefab(Clone)");
		Assert.Equal(patientScript.GameType.miniGame2, p.gameType);
		Assert.Equal(0, p.patientId);
		// The first patient gets id 0 and stays unseated (sitId −1) in the elevator, and the save
		// lists it under onFloor.
		Assert.Equal(-1, p.sitId);
		Assert.Equal("elevator", p.transform.parent.name);
		Assert.Equal("0", Ids("onFloor"));
		Play("wait 6");
		Assert.Single(Main.allAnimals);
		// Six seconds later there is still one patient and the bell has rung once.
		Assert.Equal(1, Count("[sound] doorBellSound"));
		NoErrors();
	}

	[Fact]
	public void DoorSeatsTheWaitingPatient()
	{
		Seated();
		patientScript p = Find<patientScript>("MainBearPrefab(Clone)");
		sitScript seat = Find<sitScript>("seat0");
		// The door opens before the seat sound, and the moaning comes before the door closes.
		Assert.True(At("[sprite] door: open") < At("[sound] sitSound"));
		Assert.True(At("[sound] Bear_moaning") < At("[sprite] door: close"));
		Assert.Equal(0, p.sitId);
		Assert.True(seat.hasAnimalOn);
		Assert.Equal(seat.transform.position, p.transform.position);
		Assert.Null(Find<elevatorBehaviour>("elevator").getAnimal());
		Assert.Contains("sitId=\"0\"", File.ReadAllText(SavePath));
		NoErrors();
	}

	[Fact]
	public void SeatedPatientGoesToAWardBed()
	{
		InWard();
		patientScript p = Find<patientScript>("WardBear(Clone)");
		Assert.Null(GameObject.Find("MainBearPrefab(Clone)"));
		wardScript ward = p.transform.parent.GetComponent<wardScript>();
		Assert.Equal(ward.wardId, p.wardId);
		Assert.True(ward.hasAnimal);
		Assert.False(Find<sitScript>("seat0").hasAnimalOn);
		Assert.Equal(ward.floor, Bsb.story);
		// ward3 is on floor 2, so the camera ends at 20.
		Assert.Equal(10f * ward.floor, CamY, 3);
		AssertLogged("[sound] Bear_satisfied");
		// Id 0 moves from onFloor to onWard in the save.
		Assert.Equal("0", Ids("onWard"));
		NoErrors();
	}

	[Fact]
	public void WardPatientStartsItsMiniGame()
	{
		InWard();
		File.Delete(SavePath);
		// With the save removed and the id reset, the checks below show that the tap itself writes
		// the save and sets lastPatientId.
		DataStore.GetInstance().lastPatientId = -1;
		Play("tap WardBear(Clone)");
		Assert.True(File.Exists(SavePath));
		Play("wait 5");
		DataStore ds = DataStore.GetInstance();
		Assert.Equal(MiniGameAnimal.Bear, ds.AnimalType);
		Assert.Equal(patientScript.GameType.miniGame2, ds.GameType);
		Assert.Equal(0, ds.lastPatientId);
		foreach (string l in new[] { "[sound] startGame", "[scene] added loading", "[scene] loaded empty", "[scene] loaded miniGame2",
			"[scene] added backbutton", "[animation] LoadingScreen: loadinganimationout", "miniGame2 started 1 times" }) AssertLogged(l);
		Assert.Contains(log, l => l.StartsWith("[sound] miniGameMusic"));
		Assert.Equal("miniGame2", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void BookBlocksScrollingAndSuitcaseStartsMiniGame5()
	{
		StartGame();
		Play("wait 2.5", "tap billboard");
		Assert.True(BookScript.isPresent());
		// Pressing the billboard while the book is open closes it and leaves the scroll state at
		// NONE; a later drag from the door scrolls again.
		Play("press billboard");
		Assert.Equal(BuildingScrollBehaviour.State.NONE, Bsb.state);
		Assert.False(BookScript.isPresent());
		Play("move door", "release", "wait 1.5");
		Assert.Equal(1, Bsb.story);
		Home();
		Play("tap suitcase", "wait 5");
		// mini-game 5's scene is not in this code: the start reports it missing, and the back button still comes
		Assert.Equal("miniGame5", LoadingScreenScript.nextScene);
		Assert.Equal("ERROR: Level 'miniGame5' couldn't be loaded: it is not in this build", Assert.Single(log, l => l.StartsWith("ERROR")));
		// The exact line "miniGame5" must come before the back button is added.
		Assert.True(At("miniGame5") < At("[scene] added backbutton"));
	}

	[Fact]
	public void WardToysPlayAndCheerTheirFloor()
	{
		StartGame();
		Admit(true); Admit(true); Admit(true); // Bear and Elephant on floor 2, Cow on floor 1
		Play("tap flowerSet", "wait 2.5");
		foreach (string l in new[] { "[sprite] spray: move", "[sprite] spray: spray", "[sound] spraySound", "[sprite] flower: bloom", "[sprite] WardElephant(Clone): satisfied" }) AssertLogged(l);
		int cheered = Count("[sprite] WardBear(Clone): satisfied");
		// The first fan tap starts it and cheers the bear; the second stops it.
		Play("tap fan");
		Assert.True(Count("[sprite] WardBear(Clone): satisfied") > cheered);
		cheered = Count("[sprite] WardBear(Clone): satisfied");
		Play("tap fan");
		foreach (string l in new[] { "[sprite] fan: swing", "[sound] fanSound", "[sprite] fan: stop", "[sound] fanStop" }) AssertLogged(l);
		Assert.Equal(cheered, Count("[sprite] WardBear(Clone): satisfied")); // a stopped fan cheers nobody
		// Scrolls down one story to floor 1, where the Cow's ward is.
		Drag(-3);
		Play("tap radio", "tap windowGlass");
		foreach (string l in new[] { "[sound] radioMusic", "[sprite] radio: play", "[sprite] WardCow(Clone): satisfied", "[sprite] windowGlass: shine" }) AssertLogged(l);
		Home();
		Play("tap zenleTix");
		AssertLogged("[sprite] zenleTix: nod");
		NoErrors();
	}

	[Fact]
	public void DragScrollsAndSnapsUnlessTrashIsDragged()
	{
		StartGame();
		Play("wait 2.5", "press zenleTix", "move door");
		// While the drag is held the camera follows, between 3 and 5 units; the release snaps it
		// to story 1 at 10.
		Assert.InRange(CamY, 3, 5);
		Play("release", "wait 1.5");
		Assert.Equal(1, Bsb.story);
		Assert.Equal(10, CamY, 3);
		Home();
		// A trash piece built from components; dragging it moves the piece instead of the
		// building, which stays at story 0.
		GameObject trash = new GameObject("trashPiece");
		trash.transform.position = new Vector3(1.2f, 3, -1);
		trash.AddComponent<BoxCollider>();
		trash.AddComponent<UnityInputDetectorBehaviour>();
		trash.AddComponent<Drag>();
		trash.AddComponent<TrashPieceScript>();
		Play("press trashPiece", "move door", "release", "wait 1.5");
		Assert.Equal(0, CamY, 3);
		Assert.Equal(0, Bsb.story);
		Assert.Equal(-1, trash.transform.position.y, 1);
		NoErrors();
	}

	[Fact]
	public void HospitalIsRestoredAtStart()
	{
		InWard();
		// A second patient waits in the elevator; staying on floor 2 keeps floor="2" in the save.
		string lift = Arrive(false).name;
		BookScript.showBook(true, 1);
		Assert.Contains("floor=\"2\"", File.ReadAllText(SavePath));
		StartGame(); // a new start on the same save
		Play("wait 2.5");
		Assert.Equal(3, Find<patientScript>("WardBear(Clone)").wardId);
		Assert.True(Find<wardScript>("ward3").hasAnimal);
		// The elevator patient comes back unseated and is again held by the elevator.
		Assert.Equal(-1, Find<patientScript>(lift).sitId);
		Assert.Equal(GameObject.Find(lift), Find<elevatorBehaviour>("elevator").getAnimal());
		Assert.Equal(1, Assert.Single(BookScript.stickers).frame);
		NoErrors();
	}

	[Fact]
	public void FeverGameCuresSavesAndShowsTheBook()
	{
		InWard();
		// level12 forces mini-game 12; this runs the thermometer and towel steps.
		Play("tap level12", "tap WardBear(Clone)", "wait 5", "press Thermometer", "move thermoMarker", "release", "wait 5",
			"press towel", "move towelMarker", "release", "wait 2.5");
		AssertLogged("[sound] burst");
		AssertLogged("[animation] Thermometer: reading");
		SM2SpriteGradient tint = (SM2SpriteGradient)Object.FindObjectOfType(typeof(SM2SpriteGradient));
		Assert.Equal(Color.white, tint.topColor);
		// After the towel step the gradient is white, both its topColor and the mesh's first
		// vertex color.
		Assert.Equal(Color.white, tint.GetComponent<MeshFilter>().sharedMesh.colors[0]);
		Play("wait 2.5", "press medicine", "move medicineMarker", "release", "wait 7");
		foreach (string l in new[] { "[sound] drink", "[particles] effect", "[sound] stars", "[new] recoveryAnimation(Clone)", "[new] book(Clone)" }) AssertLogged(l);
		// The cured patient leaves onWard, and sticker0 is saved with frame 0.
		Assert.Equal("", Ids("onWard"));
		Assert.Contains("<sticker0 frame=\"0\"", File.ReadAllText(SavePath));
		// Tapping the book returns to the hospital without the cured bear, keeping one sticker.
		Play("tap book(Clone)", "wait 5");
		Assert.Equal("free_version_main", Application.loadedLevelName);
		Assert.Null(GameObject.Find("WardBear(Clone)"));
		Assert.Single(BookScript.stickers);
		NoErrors();
	}

	[Fact]
	public void PotionDropMovesByItsOffsetFromThePouringPlace()
	{
		InWard();
		Play("tap level12", "tap WardBear(Clone)", "wait 5");
		Play(Cure12.Take(8).ToArray()); // thermometer and towel
		Medicine potion = Find<Medicine>("medicine");
		Vector3 from = potion.transform.position;
		// With argument (1,0,0), the test expects the potion 0.6 s later to be 2.1 right of and
		// 1.9 above where it stood.
		potion.DropMedicineToMouth(new Vector3(1, 0, 0));
		Play("wait 0.6");
		Assert.Equal(from.x + 2.1f, potion.transform.position.x, 3);
		Assert.Equal(from.y + 1.9f, potion.transform.position.y, 3);
	}

	[Fact]
	public void ScopeCatchesABacterium()
	{
		InWard();
		Play("tap WardBear(Clone)", "wait 5");
		CreateBacteriaScript bacteria = Find<CreateBacteriaScript>("Background");
		// Three bacteria exist at the start; holding the scope on one for a second before release
		// removes it, leaving two.
		Assert.Equal(3, bacteria.count);
		Play("press gameScope", "move bacteria(Clone)", "wait 1", "release");
		AssertLogged("[sprite] bacteria(Clone): caught");
		AssertLogged("[sound] bacteriaScare");
		AssertLogged("[sprite] bacteria(Clone): blast");
		AssertLogged("[sound] bacteriaDie");
		Assert.Equal(2, bacteria.count);
		NoErrors();
	}

	[Fact]
	public void BackButtonCancelsAndReturnsToHospital()
	{
		InWard();
		Play("tap WardBear(Clone)", "wait 5", "tap backbutton", "wait 5");
		AssertLogged("miniGame2 cancelled 1 times");
		Assert.Equal("free_version_main", Application.loadedLevelName);
		// Cancelling leaves the patient in ward 3.
		Assert.Equal(3, Find<patientScript>("WardBear(Clone)").wardId);
		Assert.Null(GameObject.Find("backbutton"));
		NoErrors();
	}

	[Fact]
	public void MusicCrossFadesBetweenTracks()
	{
		InWard();
		GameObject music = GameObject.Find("music(Clone)");
		AudioSource[] sources = music.GetComponentsInChildren<AudioSource>();
		Assert.Equal("mainMusic", Assert.Single(sources).clip.name);
		// Before the game starts, one source plays mainMusic at 0.25.
		Assert.Equal(0.25f, sources[0].volume);
		Play("tap WardBear(Clone)", "wait 1.1");
		sources = music.GetComponentsInChildren<AudioSource>();
		Assert.Equal(2, sources.Length);
		Assert.StartsWith("miniGameMusic", sources[1].clip.name);
		// Mid fade both tracks play: the old one below 0.25, the new one above 0.
		Assert.True(sources[0].volume < 0.25f && sources[1].volume > 0);
		Play("wait 3");
		// The same music object remains, now with only the new track at 0.25.
		Assert.Same(music, GameObject.Find("music(Clone)"));
		sources = music.GetComponentsInChildren<AudioSource>();
		Assert.StartsWith("miniGameMusic", Assert.Single(sources).clip.name);
		Assert.Equal(0.25f, sources[0].volume);
		NoErrors();
	}

	[Fact]
	public void ParentLockOpensParentsPageAndReturnsAtRoof()
	{
		StartGame();
		Play("wait 2.5");
		// The lock's collider is enabled only after the parents button is tapped.
		Assert.False(Find<ParentLock>("ParentLock").collider.enabled);
		Play("tap forParentsButton");
		Assert.True(Find<ParentLock>("ParentLock").collider.enabled);
		// A 1.5 s hold does not open the parents page; the 2.5 s hold below does.
		Play("press ParentLock", "wait 1.5", "release", "wait 3");
		Assert.Equal("free_version_main", Application.loadedLevelName);
		Play("press ParentLock", "wait 2.5", "release", "wait 4");
		Assert.Equal("parents", Application.loadedLevelName);
		Assert.Null(GameObject.Find("backbutton"));
		Play("tap backButton", "wait 6");
		Assert.Equal("free_version_main", Application.loadedLevelName);
		// Coming back from the parents page lands on story 3, with the camera at 30.
		Assert.Equal(3, Bsb.story);
		Assert.Equal(30, CamY, 3);
		NoErrors();
	}

	[Fact]
	public void FullVersionButtonAndPageLanguage()
	{
		Host.Language = SystemLanguage.German;
		try
		{
			StartGame();
			Play("wait 2.5");
			// MainGameScript.Awake, MainScreenOverlay.Start and FullVersionPage.Start each load it
			Assert.Equal(3, Count("Language: German"));
			Assert.Equal(SystemLanguage.German, LanguageManager.language);
			Play("tap fullVersionButton");
			// The button opens the full-version page URL in the browser.
			AssertLogged("[browser] " + StartAnimationScript.fullVersionPageUrl);
			NoErrors();
		}
		finally { Host.Language = SystemLanguage.English; }
	}

	[Fact]
	public void StatisticsCountStartsCancelsAndCompletions()
	{
		InWard();
		// Starts mini-game 12, cancels it, starts it again, then cures the patient.
		Play("tap level12", "tap WardBear(Clone)", "wait 5", "tap backbutton", "wait 5", "tap WardBear(Clone)", "wait 5");
		Play(Cure12);
		foreach (string l in new[] { "miniGame12 started 1 times", "miniGame12 cancelled 1 times", "miniGame12 started 2 times", "miniGame12 finished 1 times" }) AssertLogged(l);
		// The counter is 1 after two starts and one finish; PlayerPrefs is also written as a
		// tab-separated file under the data path.
		Assert.Equal(1, PlayerPrefs.GetInt("minigameplayedtimes"));
		Assert.Contains("minigameplayedtimes\t1", File.ReadAllText(Path.Combine(Host.DataPath, "PlayerPrefs.txt")));
		NoErrors();
	}

	// ---- the rules ----

	[Fact]
	public void SaveHasItsSectionsInOrderAndSurvivesReload()
	{
		StartGame();
		Admit(false); Admit(true); // Bear on seat0, the next in a ward, a third in the elevator
		string lift = Arrive(false).name;
		BookScript.showBook(true, 2);
		XmlDocument doc = new XmlDocument();
		doc.Load(SavePath);
		Assert.Equal("GameData", doc.DocumentElement.Name);
		// The root's six child sections must appear in exactly this order.
		Assert.Equal(new[] { "UserStatistics", "Stickers", "onFloor", "onWard", "lastFloorIndex", "trash" },
			doc.DocumentElement.ChildNodes.Cast<XmlNode>().Select(n => n.Name));
		string before = Patients();
		int story = Bsb.story;
		// A nonzero story shows that the scroll position, not just the default, survives the
		// reload.
		Assert.NotEqual(0, story);
		Reload();
		Assert.Equal(before, Patients());
		Assert.Equal(story, Bsb.story);
		patientScript inWard = Main.allAnimals.Select(a => a.GetComponent<patientScript>()).Single(p => p.wardId >= 0);
		Assert.True(inWard.transform.parent.GetComponent<wardScript>().hasAnimal);
		Assert.True(Find<sitScript>("seat0").hasAnimalOn);
		Assert.Equal(Find<sitScript>("seat0").transform.position, GameObject.Find("MainBearPrefab(Clone)").transform.position);
		Assert.Equal(GameObject.Find(lift), Find<elevatorBehaviour>("elevator").getAnimal());
		Assert.Equal(2, Assert.Single(BookScript.stickers).frame);
		NoErrors();
	}

	/// <summary>
	/// One sorted string of each patient's name, animal, game, id and then "/seat/ward", so
	/// allAnimals order does not affect the comparison.
	/// </summary>
	string Patients()
	{
		return string.Join(";", Main.allAnimals.Select(a => a.GetComponent<patientScript>())
			.Select(p => p.name + p.animalType + p.gameType + p.patientId + "/" + p.sitId + "/" + p.wardId).OrderBy(s => s));
	}

	[Fact]
	public void MiniGameUpdateRemovesOnlyTheCuredPatient()
	{
		// With no save, an update does not create one.
		DataPersistence.MiniGameUpdate(0, true);
		Assert.False(File.Exists(SavePath));
		StartGame();
		Admit(true); Admit(true); Arrive(); // ids 0 and 1 in wards, 2 in the elevator
		Assert.Equal("0,1", Ids("onWard"));
		// An uncured result keeps the patient; a cure removes only id 1, and the elevator patient
		// 2 stays in onFloor.
		DataPersistence.MiniGameUpdate(1, false);
		Assert.Equal("0,1", Ids("onWard"));
		DataPersistence.MiniGameUpdate(1, true);
		Assert.Equal("0", Ids("onWard"));
		Assert.Equal("2", Ids("onFloor"));
		NoErrors();
	}

	[Fact]
	public void FreeVersionPoolsAndSmallestUnusedIds()
	{
		StartGame();
		for (int i = 0; i < 4; i++) Admit(true);
		// every ward is taken: no fifth patient comes
		Play("wait 20");
		Assert.Equal(4, Main.allAnimals.Count);
		NoErrors();
		patientScript[] ps = Main.allAnimals.Select(a => a.GetComponent<patientScript>()).OrderBy(p => p.patientId).ToArray();
		Assert.Equal(new[] { 0, 1, 2, 3 }, ps.Select(p => p.patientId));
		Assert.Equal(new[] { MiniGameAnimal.Bear, MiniGameAnimal.Cat, MiniGameAnimal.Cow, MiniGameAnimal.Elephant }, ps.Select(p => p.animalType).OrderBy(a => a));
		var games = ps.Select(p => p.gameType).ToList();
		// Remove drops one of each; the Single check fails if any of the three games is missing,
		// so the one game left over must repeat miniGame1 or miniGame2.
		foreach (var g in new[] { patientScript.GameType.miniGame1, patientScript.GameType.miniGame2, patientScript.GameType.miniGame11 }) games.Remove(g);
		Assert.Contains(Assert.Single(games), new[] { patientScript.GameType.miniGame1, patientScript.GameType.miniGame2 });
		// patient 1 is cured: the next one takes id 1, and the one animal no patient holds
		DataPersistence.MiniGameUpdate(1, true);
		Reload();
		GameObject next = Arrive();
		Assert.Equal(1, next.GetComponent<patientScript>().patientId);
		// ps is sorted by id, so ps[1] is the cured patient.
		Assert.Equal(ps[1].animalType, next.GetComponent<patientScript>().animalType);
	}

	[Fact]
	public void SeatedPatientStaysWhenEveryWardIsTaken()
	{
		Seated();
		// Marks every ward taken without placing patients.
		foreach (wardScript w in Main.allWard) w.hasAnimal = true;
		Play("tap MainBearPrefab(Clone)", "wait 2");
		patientScript p = Find<patientScript>("MainBearPrefab(Clone)");
		Assert.Equal(0, p.sitId);
		Assert.Equal(-1, p.wardId);
		// The patient stays on seat0 with its collider on, so it can be tapped again; the camera
		// stays at story 0.
		Assert.True(p.collider.enabled);
		Assert.True(Find<sitScript>("seat0").hasAnimalOn);
		Assert.Equal(Find<sitScript>("seat0").transform.position, p.transform.position);
		Assert.Equal(0, Bsb.story);
		Assert.Null(GameObject.Find("WardBear(Clone)"));
		NoErrors();
	}

	[Fact]
	public void ScrollSnapsToAStoryClamped()
	{
		StartGame();
		Play("wait 2.5");
		BuildingScrollBehaviour bsb = Bsb;
		// Drags under one unit snap back and drags over one unit move a story: 0.8 keeps story 0,
		// 1.2 reaches 1, −0.8 stays at 1, −1.2 returns to 0.
		Drag(0.8f);
		Assert.Equal(0, bsb.story);
		Drag(1.2f);
		Assert.Equal(1, bsb.story);
		Drag(-0.8f);
		Assert.Equal(1, bsb.story);
		Assert.Equal(10, CamY, 3);
		Drag(-1.2f);
		Assert.Equal(0, bsb.story);
		// While held, a −3 drag from story 0 keeps the camera at 0.
		Drag(-3, false);
		Assert.Equal(0, CamY, 3);
		Play("release", "wait 1.2");
		Assert.Equal(0, bsb.story);
		Drag(1.2f); Drag(1.2f);
		Assert.Equal(2, bsb.story);
		// A 10.2 drag from story 2 is held at 30, and story 3 is the top.
		Drag(10.2f, false);
		Assert.Equal(30, CamY, 3);
		Play("release", "wait 1.2");
		Assert.Equal(3, bsb.story);
		Assert.Equal(30, CamY, 3);
		NoErrors();
	}

	[Fact]
	public void LoadingScreenRunsItsPhasesInOrder()
	{
		InWard();
		Play("tap WardBear(Clone)", "wait 5");
		int[] order = { At("[scene] added loading"), At("[scene] loaded empty"), At("[scene] loaded miniGame2"),
			At("[animation] LoadingScreen: loadinganimationout"), At("[scene] added backbutton"), At("miniGame2 started 1 times"), At("[sound] loadingClose") };
		// The seven indices must already be in ascending order, so these lines were logged in this
		// sequence.
		Assert.Equal(order.OrderBy(i => i), order);
		Assert.True(LoadingScreenScript.isInstanceNull());
		Assert.Null(GameObject.Find("LoadingScreen"));
		// The later trip to the parents page adds no back button, so it is added once in the whole
		// test.
		Play("tap backbutton", "wait 5", "tap forParentsButton", "press ParentLock", "wait 2.5", "release", "wait 5");
		Assert.True(At("[scene] loaded free_version_main") < At("[scene] loaded parents"));
		Assert.Equal(1, Count("[scene] added backbutton"));
		Assert.Null(GameObject.Find("LoadingScreen"));
		NoErrors();
	}

	[Fact]
	public void DebugLevelButtonForcesTheWardPatientsGame()
	{
		InWard();
		Play("tap level12", "tap WardBear(Clone)");
		// The level12 button overrides the patient's game both on the patient and in DataStore, so
		// miniGame2 is never loaded.
		Assert.Equal(patientScript.GameType.miniGame12, Find<patientScript>("WardBear(Clone)").gameType);
		Assert.Equal(patientScript.GameType.miniGame12, DataStore.GetInstance().GameType);
		Play("wait 5");
		AssertLogged("[scene] loaded miniGame12");
		Assert.DoesNotContain("[scene] loaded miniGame2", log);
		NoErrors();
	}
}
