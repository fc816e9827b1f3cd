/*
 * Runs the main building scene. Start wires this object as an external touch listener on the door,
 * billboard, suitcase, decorations and patients, then loads saved data. It fills the static animal
 * and mini-game pools once per run and moves the camera to the ground floor or the roof. Every
 * three seconds TryToAddNewAnimal may spawn a patient into the elevator. Touch releases then drive
 * each patient from door to seat, from seat to a ward on its floor, and from ward into its mini
 * game, which is loaded through the additive "loading" scene. Persistence is saved after each of
 * these changes.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class MainGameScript : MonoBehaviour
{
    public enum MainGameState
    {
        Splash ,
        Option,
        Free ,
        UserFingerDragScene ,
        InSceneMiniGame ,
        DragPatient ,
        PlayMiniGame,
    };
   
    private const float patientDistance = 0.5f;

	private static int levelOverride = 0;

    public MainGameState state;
    public List<GameObject> allAnimals;
    private GameObject touchedAnimal;
    public BuildingScrollBehaviour bsb;
	
	private DataPersistence ds;
	public wardScript [] allWard;
	private sitScript [] allSits;
	private Vector3 patientOriginalPlace;
	private GameObject door;
	private Transform billboard;
	private Transform suitCase;
	public Vector3 animalDefaultPosition = new Vector3(-0.19F,-0.3F,-25);
    public GameObject musicPrefab;
    public GameObject FPSPrefab;

	private elevatorBehaviour elevator;
	private AnimalSounds animalSounds;

	/// <summary>
	/// These statics survive scene reloads, so the pool reset and the initial ground-floor move
	/// happen only on the first Start of a run.
	/// </summary>
	static bool firstTime = true;
    static bool goToRoofNextTime = false;
    public static void GoToRoofNextTime()
    {
        goToRoofNextTime = true;
    }

    static bool isFreeVersion = false;
    /// <summary>
    /// Recomputes the flag from CrossPromotionScript2.gameId on every call and stores it.
    /// </summary>
    public static bool IsFreeVersion()
    {
        isFreeVersion = CrossPromotionScript2.gameId == FREE_VERSION_GAME_ID;
        Debug.Log("Is free version: " + isFreeVersion);
        return isFreeVersion;
    }

    private const int FREE_VERSION_GAME_ID = 7;

    void Awake()
    {
        Input.multiTouchEnabled = false;
        LanguageManager.Load(Application.systemLanguage);
    }

    void OnEnable()
    {
        
    }

    public static void setOverrideLevel(int i)
    {
        levelOverride = i;
    }

	// Use this for initialization
	void Start () 
    {


        isFreeVersion = CrossPromotionScript2.gameId == FREE_VERSION_GAME_ID;
        Debug.Log("Is free version: " + isFreeVersion);

        if(GameObject.FindObjectOfType(typeof(FPSReadOut)) == null)
        {
        }
		
		MusicScript music = GameObject.FindObjectOfType(typeof(MusicScript)) as MusicScript;
		if(music == null)
		{
			music = (Instantiate(musicPrefab) as GameObject).GetComponent<MusicScript>();
		}

		music.playMainMusic();

		// Physics.gravity is global, so the weaker gravity set here stays in effect until
		// OnDestroy restores the default.
		Physics.gravity = new Vector3(0, -4, 0);
        state = MainGameState.Free;
		allAnimals = new List<GameObject>();
        allWard = GameObject.FindObjectsOfType(typeof(wardScript)) as wardScript[];
		allSits  = GameObject.FindObjectsOfType(typeof(sitScript)) as sitScript[];
        bsb = GameObject.FindObjectOfType(typeof(BuildingScrollBehaviour)) as BuildingScrollBehaviour;

        door = transform.Find("hall/door").gameObject;
		door.GetComponent<UnityInputDetectorBehaviour> ().addExternalListener (this.gameObject);

        billboard = transform.Find("hall/billboard");
		billboard.GetComponent<UnityInputDetectorBehaviour>().addExternalListener(this.gameObject);

        suitCase = transform.Find("hall/suitcase");
        suitCase.GetComponent<UnityInputDetectorBehaviour>().addExternalListener(this.gameObject);

		elevator = this.GetComponentInChildren<elevatorBehaviour>();
		animalSounds = GameObject.FindObjectOfType(typeof(AnimalSounds)) as AnimalSounds;


		radioBehaviour[] rb = this.GetComponentsInChildren<radioBehaviour>();
		foreach(radioBehaviour r in rb)
		{
			r.GetComponent<UnityInputDetectorBehaviour>().addExternalListener(this.gameObject);
		}
		
		flowerSetBehaviour[] fsb = this.GetComponentsInChildren<flowerSetBehaviour>();
		foreach(flowerSetBehaviour fb in fsb)
		{
			fb.GetComponent<UnityInputDetectorBehaviour>().addExternalListener(this.gameObject);
		}
		
		windowGlassBehaviour[] wgb = this.GetComponentsInChildren<windowGlassBehaviour>();
		foreach(windowGlassBehaviour w in wgb)
		{
			w.GetComponent<UnityInputDetectorBehaviour>().addExternalListener(this.gameObject);
		}

        zenleTixBehaviour dpb = this.GetComponentInChildren<zenleTixBehaviour>();

        dpb.GetComponent<UnityInputDetectorBehaviour>().addExternalListener(this.gameObject);

        DataPersistence.LoadData();

		if (firstTime)
		{
			firstTime = false;
            resetPlayList();
            resetAnimalList();

            // When the roof is requested, the ground-floor move is skipped so the roof move below
            // is the only animation started.
            if (!goToRoofNextTime)
            {
                bsb.GoToStair(0, 2.0F);
            }
		}

        if (goToRoofNextTime)
        {
            goToRoofNextTime = false;
            bsb.GoToStair(3, 2.0F);
        }

	    // Starts the spawn loop; TryToAddNewAnimal reschedules itself, so it keeps running every
	    // three seconds.
	    Invoke("TryToAddNewAnimal", 3.0F);
	}

    /// <summary>
    /// Static pool of animal types not yet handed out; entries are removed as they are used, and
    /// the pool is refilled when it becomes empty.
    /// </summary>
    private static List<MiniGameAnimal> animalList;
    private void resetAnimalList()
    {
        MiniGameAnimal [] allAnimalEnum = (MiniGameAnimal[])Enum.GetValues(typeof(MiniGameAnimal));
        animalList = new List<MiniGameAnimal>(allAnimalEnum);
        if(isFreeVersion)
        {
            animalList.Clear();
            animalList.Add(MiniGameAnimal.Bear);
            animalList.Add(MiniGameAnimal.Cat);
            animalList.Add(MiniGameAnimal.Cow);
            animalList.Add(MiniGameAnimal.Elephant);
        }

        patientScript[] patientScriptList = GameObject.FindObjectsOfType(typeof(patientScript)) as patientScript[];
        foreach(patientScript ps in patientScriptList)
        {
            // Types already carried by patients in the scene are taken out, so a refill does not
            // repeat an animal that is currently present.
            if (animalList.Contains(ps.animalType))
            {
                Debug.Log("patientscript GO:" + ps.gameObject);
                Debug.Log(ps.animalType + " was already assigned");
                animalList.Remove(ps.animalType);
            }
        }
    }

    private static List<patientScript.GameType> playList = null;
    private void resetPlayList()
    {
        Debug.Log("resetPlayList()");

        patientScript.GameType[] results = (patientScript.GameType[])Enum.GetValues(typeof(patientScript.GameType));
        playList = new List<patientScript.GameType>(results);
        // miniGame5 is reached through the suitcase instead, so patients never get it.
        playList.Remove(patientScript.GameType.miniGame5);

        if (isFreeVersion)
        {
            playList.Clear();
            playList.Add(patientScript.GameType.miniGame1);
            playList.Add(patientScript.GameType.miniGame2);
            playList.Add(patientScript.GameType.miniGame11);
            // Random.Range with int bounds excludes the upper bound, so this duplicates miniGame1
            // or miniGame2 and the free pool holds four entries.
            playList.Add(playList[UnityEngine.Random.Range(0, 2)]);
        }

        patientScript[] patientScriptList = GameObject.FindObjectsOfType(typeof(patientScript)) as patientScript[];
        foreach (patientScript ps in patientScriptList)
        {
    

            if (playList.Contains(ps.gameType))
            {
                Debug.Log(ps.gameType + " was already assigned");
                // List.Remove drops only the first match, so the duplicated free-version entry can
                // survive one assigned patient.
                playList.Remove(ps.gameType);
            }
        }
    }

    private void OnOpenDoorAnimationDone(SpriteBase sp)
    {
        // The delegate is cleared first so the close animation played later does not call this
        // handler again.
        door.GetComponent<PackedSprite>().SetAnimCompleteDelegate(null);
        Invoke("PutInDoorAnimalToSit", 0.5F);
        Invoke("PlayDoorCloseAnimation", 1.0F);
    }

    private const float CUSTOMER_WAIT_TIMER = 6.0F;

    private void PutInDoorAnimalToSit()
    {
        foreach (GameObject ani in allAnimals)
        {
            // Only the first patient without a seat is handled on each call; it leaves the
            // elevator and takes the first free seat, if any.
            if (ani.GetComponent<patientScript>().sitId < 0)
            {
                emptyElevator();
                foreach (sitScript sit in allSits)
                {
                    if (!sit.hasAnimalOn)
                    {
                        GameObject.Find("sitSound").audio.Play();
                        ani.GetComponent<patientScript>().sitId = sit.sitId;
                        sit.hasAnimalOn = true;
                        ani.transform.position = sit.gameObject.transform.position;
                        
                        DataPersistence.SaveData();
                        break;
                    }
                }

				// The moaning sound plays even when every seat was taken.
				animalSounds.playSound(ani.GetComponent<patientScript>().animalType, AnimalSounds.AnimalSound.moaning);

                break;
            }
        }

    }

    private void emptyElevator()
    {
        GameObject currAnimal = elevator.getAnimal();
        // Without an animal, the elevator stays where it is.
        if(currAnimal != null)
        {
            currAnimal.transform.parent = this.transform;
            elevator.moveUp();
        }
        
    }

	public void addAnimalToElevator(GameObject animal)
	{
		elevator.addAnimal(animal);
	}

    private void PlayDoorCloseAnimation()
    {
        door.GetComponent<PackedSprite>().PlayAnim(1);
    }

    private bool ignoreTouch = false;

    private void startGame(patientScript.GameType t)
    {
        // Blocks every later touch on this object while the scene change is under way.
        ignoreTouch = true;
        iTween.Stop();
        // The enum name doubles as the scene name, e.g. miniGame3.
        LoadingScreenScript.nextScene = System.Enum.GetName(typeof(patientScript.GameType), t);
        Debug.Log(LoadingScreenScript.nextScene);
        audio.Play();
        Application.LoadLevelAdditive("loading");
    }

    private void OnTouchRelease(UnityInputDetectorTouch t)
    {
        // Touches count only while no loading screen exists and no scroll or trash drag is in
        // progress; the branches are tested in order, and the first match wins.
        if(LoadingScreenScript.isInstanceNull())
        {
            if(ignoreTouch) return;
            if(TrashPieceScript.isPieceIsBeingDragged()) return;
            if(bsb.isDragging()) return;
			
            if (t.source.transform == door.transform)
            {
				GameObject.Find("doorSound").audio.Play();
                door.GetComponent<PackedSprite>().SetAnimCompleteDelegate(OnOpenDoorAnimationDone);
                door.GetComponent<PackedSprite>().PlayAnim(0);
            }
            else if(t.source.transform == billboard)
            {
                BookScript.showBook(false, 0);
            }
            else if (t.source.transform == suitCase)
            {
                startGame(patientScript.GameType.miniGame5);
            }
            else if (t.source.GetComponent<zenleTixBehaviour>() != null)
            {
                t.source.GetComponent<zenleTixBehaviour>().nod();
            }
            else if (t.source.GetComponent<radioBehaviour>() != null)
            {
                t.source.GetComponent<radioBehaviour>().playMusic();
            }
            else if (t.source.GetComponent<windowGlassBehaviour>() != null)
            {
                t.source.GetComponent<windowGlassBehaviour>().animateGlass();
            }
            else if (t.source.GetComponent<flowerSetBehaviour>() != null)
            {
                t.source.GetComponent<flowerSetBehaviour>().play();
            }
            else if(t.source.gameObject.GetComponent<patientScript>() != null)
            {
                touchedAnimal = t.source.gameObject;
                
                // A patient with a ward starts its own mini game, while a seated one is moved to a
                // ward; a patient with neither does nothing.
                if(touchedAnimal.GetComponent<patientScript>().wardId > -1)
                {

                    DataPersistence.SaveData();

					// A positive override replaces the patient's game, e.g. 4 selects miniGame4.
					if(levelOverride > 0)
					{
						touchedAnimal.GetComponent<patientScript>().gameType = (patientScript.GameType)
							System.Enum.Parse(typeof(patientScript.GameType), "miniGame" + levelOverride);
					}

                    DataStore ds = DataStore.GetInstance();
                    ds.AnimalType = touchedAnimal.GetComponent<patientScript>().animalType;
                    ds.GameType = touchedAnimal.GetComponent<patientScript>().gameType;
                    ds.lastPatientId = touchedAnimal.GetComponent<patientScript>().patientId;

                    startGame(DataStore.GetInstance().GameType);
                }
                else if(touchedAnimal.GetComponent<patientScript>().sitId > -1)
                {
                    List<wardScript> wsList = new List<wardScript>();
                    foreach(wardScript ws in allWard) 
                    {
						if(!ws.hasAnimal){
                            wsList.Add(ws);
						}
                    }

                    // With every ward taken, the patient stays seated and nothing else changes.
                    if(wsList.Count > 0)
                    { 
						int sitId = t.source.gameObject.GetComponent<patientScript>().sitId;
						foreach(sitScript sit in allSits)
						{
							if(sit.sitId == sitId)
							{
								sit.hasAnimalOn = false;
							}
						}
						
						// The ward is reserved and the seat freed now, before the move, so other
						// touches cannot claim them during the one-second tween.
						wardScript ws2 = wsList[UnityEngine.Random.Range(0, wsList.Count)];
						ws2.hasAnimal = true;
						
					
                        object [] param = new UnityEngine.Object[2] {t.source.gameObject, ws2};
                        // Disabling the collider stops the moving patient from being touched
                        // again.
                        t.source.GetComponent<BoxCollider>().enabled = false;

                        Vector3 targetPos = ws2.transform.FindChild("bedMarker").position;
                        
                        iTween.MoveTo(t.source.gameObject, iTween.Hash("position", targetPos ,
                                                        "time", 1, 
                                                        "oncomplete", "OnAnimalMoveToWardFromSit" , 
                                                        "oncompletetarget", this.gameObject, 
                                                        "oncompleteparams", param));
                        
                        // The camera follows to the ward's floor with the one-second GoToStair,
                        // which does not lock scrolling.
                        this.GetComponent<BuildingScrollBehaviour>().GoToStair(ws2.floor);


                        DataPersistence.SaveData();
                        Debug.Log("data svaed");
                    }
                }
            }
             
        }

    }
	
	public static Vector3 getWardPosition(Transform ward, Transform animal)
	{
		Vector3 wardPosi = new Vector3();
		Transform bedMarker = ward.FindChild("bedMarker");
		wardPosi = bedMarker.position;
		Vector3 animalBottom = animal.FindChild("bottomMarker").transform.localPosition;
		// Subtracting the animal's bottomMarker offset makes the animal's bottom rest on the bed
		// marker. Example: marker (2, 5, -1), bottom offset (0, -0.4, 0) gives (2, 5.4, -1); z is
		// then reset to the marker's z.
		wardPosi -= animalBottom;
		wardPosi.z = bedMarker.transform.position.z;
		return wardPosi;
	}
	
    private void OnAnimalMoveToWardFromSit(object o)
    {
        GameObject animal = (GameObject)((object [])o) [0];
        wardScript ward   = (wardScript)((object [])o) [1];
      
        animal.transform.parent = ward.transform;
        animal.gameObject.GetComponent<patientScript>().wardId = ward.wardId;
		
		int animalId = 0;
		patientScript ps = animal.GetComponent<patientScript>();
		// Looks up the list index by patientId so the seated object can be replaced by its ward
		// version.
		foreach(GameObject ani in allAnimals)
		{
			if(ani.GetComponent<patientScript>().patientId == animal.GetComponent<patientScript>().patientId)
			break;
			++animalId;
		}
		
		// The seated object is swapped for a ward-specific prefab, named Ward plus the animal
		// name, that takes over its type, game, ids and place in allAnimals.
		UnityEngine.Object wardAnimalPrefab  = UnityEngine.Resources.Load("MainBuildingWardAnimal/Ward" + Enum.GetName(typeof(MiniGameAnimal), ps.animalType));

        GameObject wardAnimal = Instantiate(wardAnimalPrefab) as GameObject;
        wardAnimal.GetComponent<patientScript>().animalType = ps.animalType;
        wardAnimal.GetComponent<patientScript>().gameType = ps.gameType;
        wardAnimal.GetComponent<patientScript>().patientId = ps.patientId;
        wardAnimal.GetComponent<patientScript>().wardId = ps.wardId;
        wardAnimal.GetComponent<patientScript>().sitId = ps.sitId;
        wardAnimal.transform.parent = ward.transform;
        wardAnimal.transform.position = getWardPosition(ward.transform, wardAnimal.transform);
        animal.transform.parent = null;
        GameObject.Destroy(animal);
        // The ward object is appended at the end rather than at the old index.
        this.allAnimals.RemoveAt(animalId);
        this.allAnimals.Add(wardAnimal);
        DataPersistence.SaveData();

	    wardAnimal.GetComponent<UnityInputDetectorBehaviour>().addExternalListener(this.gameObject); 

	    animalSounds.playSound(wardAnimal.GetComponent<patientScript>().animalType, AnimalSounds.AnimalSound.satisfied);
    }
    
	// Update is called once per frame
	void Update () 
    {
        // Only the Free state does any work; every other state's update is empty.
        switch (state)
        {
            case MainGameState.Splash:
                SplashUpdate();
                break;

            case MainGameState.Option:
                OptionUpdate();
                break;

            case MainGameState.Free:
                FreeUpdate();
                break;

            case MainGameState.UserFingerDragScene:
                FingerDragUpdate();
                break;

            case MainGameState.InSceneMiniGame:
                InSceneMiniGameUpdate();
                break;
                
            case MainGameState.DragPatient:
                DragPatientUpdate();
                break;

            case MainGameState.PlayMiniGame:
                MiniGameUpdate();
                break;
        }
	}

    void SplashUpdate()
    {

    }

    void OptionUpdate()
    {

    }

    bool assertValidNumberOfAnimals()
    {
        bool result = true;

        int wardCount = allWard.Length;
        int animalCount = allAnimals.Count;
        // Allows a new patient only while patients are fewer than wards, e.g. 4 wards and 3
        // patients allow one more.
        if (animalCount >= wardCount)
        {
            result = false;
        }

        return result;
    }

    void TryToAddNewAnimal()
    {
        bool allow = true;
        if (!assertValidNumberOfAnimals())
        {
            allow = false;
        }

        // A patient without a seat is still in the elevator or at the door; a new one is spawned
        // only when none is waiting, a seat is free, the elevator is still and there is room.
        bool hasAnimals = false;
        foreach (GameObject animal in allAnimals)
        {
            if (animal.GetComponent<patientScript>().sitId < 0)
            {
                hasAnimals = true;
                break;
            }
        }

        bool hasSitSpot = false;
        foreach (sitScript sit in allSits)
        {
            if (!sit.hasAnimalOn)
            {
                hasSitSpot = true;
                break;
            }
        }

        bool isElevatorMoving = elevator.isElevatorMoving();

        if (hasSitSpot && !hasAnimals 
            && !isElevatorMoving && allow)
        {
            // Empty pools are refilled before drawing, minus the types already in the scene.
            if (animalList.Count == 0)
            {
                resetAnimalList();
            }

            if(playList.Count == 0)
            {
                resetPlayList();
            }

            int randomIndex = Mathf2.BetterRandomInt(0, animalList.Count - 1);
            MiniGameAnimal ma = animalList[randomIndex];
            Debug.Log("assigned animal " + ma);



            animalList.RemoveAt(randomIndex);

            
            UnityEngine.Object prefabAnimal = UnityEngine.Resources.Load("main/animals/Main" + System.Enum.GetName(typeof(MiniGameAnimal), ma)+ "Prefab");

            prefabAnimal = UnityEngine.Object.Instantiate(prefabAnimal);
            
            GameObject newAnimal = prefabAnimal as GameObject;
        
            newAnimal.transform.parent = this.transform.root;

            newAnimal.GetComponent<patientScript>().animalType = ma;


            randomIndex = Mathf2.BetterRandomInt(0, playList.Count - 1);
            newAnimal.GetComponent<patientScript>().gameType = playList[randomIndex];

            Debug.Log(">>>> assigned game: " + playList[randomIndex]);

            playList.RemoveAt(randomIndex);

            // Picks the smallest patientId not in use, e.g. with ids 0, 1 and 3 taken it returns
            // 2.
            int patientId = 0;
            while (true)
            {
                bool adjust = true;
                foreach (GameObject animal in allAnimals)
                {
                    if (animal.GetComponent<patientScript>().patientId == patientId)
                    {
                        adjust = false;
                        break;
                    }
                }

                if (adjust)
                {
                    break;
                }

                ++patientId;
            }

            newAnimal.GetComponent<patientScript>().patientId = patientId;
            newAnimal.transform.position = this.animalDefaultPosition;
           
            elevator.addAnimal(newAnimal);
   

            GameObject.Find("doorBellSound").audio.Play();
			
            newAnimal.GetComponent<UnityInputDetectorBehaviour>().addExternalListener(this.gameObject);
		    allAnimals.Add(newAnimal);
            DataPersistence.SaveData();
        }

        // Rescheduled whether or not a patient was added.
        Invoke("TryToAddNewAnimal", 3.0F);
    }

    /// <summary>
    /// (-1, -1, -1) marks that no press position has been recorded.
    /// </summary>
    static Vector3 lastPos = new Vector3(-1, -1, -1);
    void FreeUpdate()
    {

        if (Input.GetMouseButton(0))
        {
            
            // The first frame of a press records its screen position; moving more than 25 pixels
            // from it switches to UserFingerDragScene, and a release clears the record.
            if (Vector3.Distance(lastPos, new Vector3(-1, -1, -1)) < 0.001f)
            {
                lastPos = Input.mousePosition;
            }
            else if (Vector3.Distance(lastPos, Input.mousePosition) > 25)
            {
                state = MainGameState.UserFingerDragScene;
                lastPos = new Vector3(-1, -1, -1);
            }
        }
        else
        {
            lastPos = new Vector3(-1, -1, -1);
        }

       
        
    }

    void FingerDragUpdate()
    {

    }

  
    void InSceneMiniGameUpdate()
    {

    }

    void DragPatientUpdate()
    {

    }

    void MiniGameUpdate()
    {

    }

    void OnDestroy()
    {
        // Restores the usual Earth gravity, undoing the -4 set in Start.
        Physics.gravity = new UnityEngine.Vector3(0,-9.81F,0);
    }
}
