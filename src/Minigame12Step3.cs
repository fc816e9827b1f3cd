/*
 * Runs the final medicine step, started by Minigame12Step2: it enables and tags its camera, spawns
 * the head, starts a recurring cough and hands over the potion. Once the potion is within 1.3
 * units of medicineMarker, StartGiveMedicine opens the mouth, snaps the potion to the marker and
 * hands control to Medicine, which calls back PlayDropPotionAnimation, StopPlayDropPotionAnimation
 * and StepComplited. Completion plays the satisfied sound and recovery animation, then endGame
 * removes the back button, emits stars, records the mini game as done and shows the recovery book
 * 2.5 s later.
 */
using UnityEngine;

public class Minigame12Step3 : MonoBehaviour {

	private const float AnimalScale = 1f;
	private bool isActive;
	private AnimationScript head;
	private HandAnimationBehaviour pandaHand;
	private GameObject potion;
	private GameObject animal;
	private GameObject targetMarker;
	private GameObject medicineTargetMarker;
	private bool isPotionPlaced;
	private bool isFinished;
	private bool isMouthOpen;
	private GameObject potionDrop;
	private GameObject potionLiquid;
	private AudioSource drinkSound;
	private AnimalSounds animalSounds;
	private ParticleEmitter starEmiter;
	private Transform animalMarker;

	// Use this for initialization
	void Start () {
		EnableCamera(false);
		potion = transform.Find("medicine").gameObject;
		animalSounds = transform.GetComponent<AnimalSounds>();
		potionDrop = transform.Find("potion/potionDrop").gameObject;
		starEmiter = transform.Find("effect").GetComponent<ParticleEmitter>();
		starEmiter.emit = false;

		potionLiquid = transform.Find("potion/potionLiquid").gameObject;
		
		drinkSound = transform.Find("drinkSound").GetComponent<AudioSource>();
		
		animalMarker = transform.Find ("animalMarker");
		
		pandaHand = transform.Find("HandPrefab").GetComponent<HandAnimationBehaviour>();
	}
	
	// Update is called once per frame
	void Update () {
		if(!isActive || isPotionPlaced){
			return;
		}
		
		if(IsPotionDraggedToTarget()){
			StartGiveMedicine();
		}
	}
	
	public void StartStep(){
		Debug.Log ("Start Step 3");
		// isActive is set before Cough so the first cough actually plays.
		isActive = true;
		EnableCamera(true);
		CastAnimal();
		targetMarker = animal.transform.FindChild("medicineMarker").gameObject;

		head = animal.GetComponent<AnimationScript>();
		head.showNormalEyes();		
		
		Cough();
		HandPotion();
	}
	
	private bool IsPotionDraggedToTarget(){
		Vector3 target = targetMarker.transform.position;
		Vector3 potionPos = potion.transform.position;

		target.z = potionPos.z = 0;
		
		if ((target - potionPos).magnitude < 1.3f){
			return true;
		}
		return false;
	}
	
	private void CastAnimal(){
		//get animal type
		MiniGameAnimal casted = DataStore.GetInstance().AnimalType;
		
		GameObject animalRes = (GameObject)Resources.Load("heads/Head-" + casted + " Prefab");
		animal = (GameObject)Instantiate(animalRes);
		// after setting SM2TextureLoader -component get the object from scene - static texture is lost if loaded before
		SM2TextureLoader texLoader = (SM2TextureLoader)FindObjectOfType(typeof(SM2TextureLoader));
		texLoader.AddLoad(animal);
		
		animal.transform.position = animalMarker.position;
		Vector3 bottom = animal.transform.Find("bottomMarker").position;
		Vector3 diff = bottom - animalMarker.position;
		animal.transform.position -= diff;
	}
	
	private void Cough(){
		//AnimalCoughs
		if(!isMouthOpen && isActive){
			//get animal type
			MiniGameAnimal casted = DataStore.GetInstance().AnimalType;

			animalSounds.playSound(casted, AnimalSounds.AnimalSound.cough);
			head.Cough();
			// A second head-only cough follows 0.7 s later, rechecked against mouth and active
			// state.
			Invoke("SecondCough", 0.7f);
		}
		// Cough reschedules itself every 4 to 6 seconds in any state but only plays while active
		// with the mouth closed, so it keeps ticking silently after the step ends.
		Invoke("Cough", UnityEngine.Random.Range(4f, 6f));
	}
	
	private void SecondCough(){
		if(!isMouthOpen && isActive){
			head.Cough();
		}
		
	}
	
	public void OpenMouth(bool open){
		if(!isActive){
			return;
		}
		if(open){
			head.OpenMouthForMedicine();
			isMouthOpen = true;
		}else{
			// A closed mouth is shown by switching the head to its blink animation.
			head.BlinkEyes();
			isMouthOpen = false;
		}
	}
	
	private void HandPotion(){
		pandaHand.ShowAnItem(potion);
	}
	
	public void StartGiveMedicine(){
		if(isPotionPlaced){
			return;
		}
		OpenMouth(true);
		//position target
		Vector3 positionAnimation = targetMarker.transform.position;
		positionAnimation.z = potion.transform.position.z;
		// Snapping the potion onto the marker first makes the x and y difference below zero, so
		// Medicine moves it by its fixed offset alone.
		potion.transform.position = positionAnimation;
		
		Vector3 potionDifference = new Vector3();
		potionDifference.x = targetMarker.transform.position.x - potion.transform.position.x;
		potionDifference.y = targetMarker.transform.position.y - potion.transform.position.y;
		Medicine potionScript = ((Medicine)potion.GetComponent("Medicine"));
		potionScript.DropMedicineToMouth(potionDifference);
		
		// Set after the hand-off so Update stops checking the drag.
		isPotionPlaced = true;
	}
	
	public void PlayDropPotionAnimation(){
		Debug.Log("Play drop animation");
		// Moves the potion effect parent to the bottle's dropPlace child so the liquid and drop
		// sprites appear there.
		Transform dropPlace = potion.transform.Find("dropPlace");
		Transform dropParent = transform.Find("potion");
		dropParent.position = dropPlace.position;

		potionLiquid.renderer.enabled = true;
		potionDrop.renderer.enabled = true;
		potionLiquid.GetComponent<tk2dAnimatedSprite>().Play();
		potionDrop.GetComponent<tk2dAnimatedSprite>().Play();
		drinkSound.audio.Play();
	}
	
	public void StopPlayDropPotionAnimation(){
		Debug.Log("Stop drop animation");
		potionLiquid.renderer.enabled = false;
		potionDrop.renderer.enabled = false;
		potionLiquid.GetComponent<tk2dAnimatedSprite>().Stop();
		potionDrop.GetComponent<tk2dAnimatedSprite>().Stop();
		drinkSound.audio.Stop();
	}
	
	public void StepComplited(){
		// Ignores calls once the step is inactive, so completion runs once.
		if(!isActive){
			return;
		}

		//get animal type
		MiniGameAnimal casted = DataStore.GetInstance().AnimalType;		
		animalSounds.playSound(casted, AnimalSounds.AnimalSound.satisfied);
		
		head.AnimationRecovery();
		isActive = false;
		endGame ();
	}
	
	private void EnableCamera(bool enable){
		Camera targetCamera = transform.FindChild("camera").camera;
		targetCamera.enabled = enable;
		AudioListener audioListener = targetCamera.GetComponent<AudioListener>();
		if(audioListener != null){
			audioListener.enabled = enable;
		}
		if(enable){
			UnityInputDetectorBehaviour.setCamera(targetCamera);
			//need to have tag for raycast
			targetCamera.tag = "MainCamera";
		}
	}
	
	private void endGame()
	{
		// FindObjectOfType returns one BackButton in the scene, and its whole GameObject is
		// destroyed.
		Destroy( ((BackButton)FindObjectOfType( typeof( BackButton ) ) ).gameObject);
		
		isActive = false;

		starEmiter.emit = true;
		starEmiter.audio.Play ();
		Invoke("showBook", 2.5f);

		// Marks the current patient's mini game as completed, using the patient id kept in
		// DataStore.
		DataPersistence.MiniGameUpdate( DataStore.GetInstance().lastPatientId, true);
	}

	private void showBook() {
		Debug.Log("show book");
		starEmiter.emit = false;
		RecoveryAnimationScript.show();
	}

}
