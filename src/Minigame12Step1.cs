/*
 * Runs the thermometer step: it spawns the chosen animal head under animalMarker, tints it with a
 * fever gradient, hands over the thermometer through the panda hand and enables this step's
 * camera. Update waits until the dragged thermometer is within 1.3 units of the head's
 * thermoMarker; StepFinished then locks it, snaps it into the mouth and schedules a timed sequence
 * of Invoke calls ending in EndStep. EndStep turns this camera off, destroys the head and starts
 * Minigame12Step2.
 */
using UnityEngine;

public class Minigame12Step1 : MonoBehaviour {

	private const float AnimalScale = 1f;

	public Color feverColor;
	public bool isActive;
	private AnimationScript head;
	private SM2SpriteGradient gradient;
	private HandAnimationBehaviour pandaHand;
	private GameObject thermometer;
	private GameObject animal;
	private GameObject targetMarker;
	private GameObject medicineTargetMarker;
	private bool isThermometerPlaced;
	private bool isFinished;
	private AnimalSounds animalSounds;

	// Use this for initialization
	void Start () {
		// The camera is disabled here and re-enabled in StartStep, which also registers it with
		// UnityInputDetectorBehaviour.
		EnableCamera(false);
		animalSounds = transform.GetComponent<AnimalSounds>();
		thermometer = GameObject.Find("Thermometer");
		pandaHand = transform.Find("HandPrefab").GetComponent<HandAnimationBehaviour>();
		StartStep();
	}
	
	public void StartStep(){
		CastAnimal();
		// thermoMarker is a child of the spawned head, so CastAnimal must run first.
		targetMarker = animal.transform.FindChild("thermoMarker").gameObject;
		head = animal.GetComponent<AnimationScript>();
		head.showNormalEyes();
		// add fever gradient
		gradient = head.gameObject.AddComponent<SM2SpriteGradient>();
		
		// The gradient runs from the fever colour at the top of the head mesh to white at the
		// bottom.
		gradient.topColor = feverColor;
		gradient.bottomColor = Color.white;
		
		pandaHand.ShowAnItem(thermometer);
		isActive = true;
		EnableCamera(true);
		
		Invoke("BlinkEyes", 1.5f);
	}
	
	// Update is called once per frame
	void Update () {
		if(isFinished || !isActive){
			return;
		}
		
		if(!isThermometerPlaced && IsThermometerDraggedToTarget()){
				StepFinished();
		}
	}
	
	private bool IsThermometerDraggedToTarget(){
		Vector3 target = targetMarker.transform.position;
		Vector3 thermometerPos = thermometer.transform.position;
		// Depth is zeroed on both copies so only x/y distance counts; positions (1,1,5) and
		// (2,1,-3) are 1 apart, inside the 1.3 threshold.
		target.z = thermometerPos.z = 0;
		if ((target - thermometerPos).magnitude < 1.3f){
			return true;
		}
		return false;
	}
	
	private void CastAnimal(){
		//get animal type
		MiniGameAnimal casted = DataStore.GetInstance().AnimalType;

		// The prefab path is built from the animal enum's name between "heads/Head-" and "
		// Prefab".
		GameObject animalRes = (GameObject)Resources.Load("heads/Head-" + casted + " Prefab");
		animal = (GameObject)Instantiate(animalRes);

		// after setting SM2TextureLoader -component get the object from scene - static texture is lost if loaded before
		SM2TextureLoader texLoader = (SM2TextureLoader)FindObjectOfType(typeof(SM2TextureLoader));
		texLoader.AddLoad(animal);
		
		Transform animalMarker = transform.Find ("animalMarker");
		animal.transform.position = animalMarker.position;
		Vector3 bottom = animal.transform.Find("bottomMarker").position;
		Vector3 diff = bottom - animalMarker.position;
		// Shifts the head so its bottomMarker, not its pivot, lands on animalMarker: if
		// bottomMarker sits 2 units below the pivot, the head rises by 2.
		animal.transform.position -= diff;
		Vector3 scale = new Vector3(AnimalScale, AnimalScale, AnimalScale);
		animal.transform.localScale = scale;
	}
	
	private void StepFinished(){
		// Guard keeps the sequence from being scheduled twice.
		if(isFinished){
			return;
		}
		isFinished = true;
		
		Thermometer thermometerScript = ((Thermometer)thermometer.GetComponent("Thermometer"));
		thermometerScript.EnableDragging(false);
		isThermometerPlaced = true;
		ShowThermometerTargetMarker(false);
		PlaceThermometerToMouth();
		
		// Timeline after the snap: thermometer animation at 0.3 s with look-up 0.5 s later,
		// thermometer away at 2.1 s, sigh at 3 s and step end at 4 s.
		Invoke("PlayThermometerAnimation", 0.3f);
		Invoke("AnimalRelief", 3f);
		Invoke("ThermometerAway", 2.1f);
		Invoke("EndStep", 4f);
		
	}
	
	private void ThermometerAway(){
		Thermometer thermometerScript = ((Thermometer)thermometer.GetComponent("Thermometer"));
		thermometerScript.MoveAway();
	}
	
	private void PlaceThermometerToMouth(){
		// CancelInvoke clears every pending call on this component, including the repeating
		// BlinkEyes, before StepFinished schedules its timeline.
		CancelInvoke();
		Vector3 targetPlace = targetMarker.transform.position;
		// The thermometer is placed 0.3 right and 1.1 above thermoMarker at its own depth, then
		// rotated -20 degrees around z.
		targetPlace.y += 1.1f;
		targetPlace.x += 0.3f;
		targetPlace.z = thermometer.transform.position.z;
		thermometer.transform.position = targetPlace;
		Vector3 rotation = Vector3.zero;
		rotation.z = -20;
		thermometer.transform.Rotate(rotation);
		GameObject spriteDown = thermometer.transform.Find("spriteDown").gameObject;
		// spriteDown stays hidden while it sits in the mouth; Thermometer.MoveAway shows it again.
		spriteDown.renderer.enabled = false;
	}
	
	public void ShowThermometerTargetMarker(bool show){
		if(show){
			// The marker prefab is created once and parented 0.3 in front of thermoMarker; later
			// calls only toggle its renderer.
			if(medicineTargetMarker == null){
				medicineTargetMarker = (GameObject)Object.Instantiate (Resources.Load ("pointMark"));
				medicineTargetMarker.GetComponent<PackedSprite>().PlayAnim("red");
				medicineTargetMarker.transform.parent = targetMarker.transform;
				medicineTargetMarker.transform.localPosition = Vector3.zero + new Vector3(0,0,-0.3f);
			}else{
				medicineTargetMarker.renderer.enabled = true;
				}
		}else if(medicineTargetMarker != null){
			medicineTargetMarker.renderer.enabled = false;    
		}
	}
	
	private void Cough(){
		//AnimalCoughs
		head.Cough();
		Invoke("Cough", UnityEngine.Random.Range(1f, 2f));
	}
	
	private void BlinkEyes(){
		// Each blink queues the next 3 to 6 seconds later, until the thermometer is placed.
		if(!isThermometerPlaced){
			head.BlinkEyes();
			Invoke("BlinkEyes", UnityEngine.Random.Range(3f, 6f));
		}
	}
	
	private void LookUp(){
		head.CheckUp();
	}
	
	private void NormalEyes(){
		head.showNormalEyes();
	}
	
	private void PlayThermometerAnimation(){
		Thermometer thermometerScript = ((Thermometer)thermometer.GetComponent("Thermometer"));
		thermometerScript.PlayThermometerAnimation();
		Invoke("LookUp", 0.5f);
	}
	
	private void AnimalRelief(){
		PlaySighSound();
		head.Sigh();
	}
	
	private void PlaySighSound(){
		//get animal type
		MiniGameAnimal casted = DataStore.GetInstance().AnimalType;		
		animalSounds.playSound(casted, AnimalSounds.AnimalSound.sigh);
	}
	
	
	private void EndStep(){
		EnableCamera(false);
		
		// target cam off
		Camera targetCamera = transform.FindChild("camera").camera;
		// Clearing the tag keeps this camera from being found as the tagged main camera after the
		// step ends.
		targetCamera.tag = string.Empty;
		
		DestroyImmediate(animal);
		GameObject.Find("Step2").GetComponent<Minigame12Step2>().StartStep();
	}
	
	/// <summary>
	/// Toggles the camera and any AudioListener on it together, and on enable routes touch input
	/// through this camera.
	/// </summary>
	private void EnableCamera(bool enable){
		Camera targetCamera = transform.FindChild("camera").camera;
		targetCamera.enabled = enable;
		AudioListener audioListener = targetCamera.GetComponent<AudioListener>();
		if(audioListener != null){
			audioListener.enabled = enable;
		}
		if(enable){
			UnityInputDetectorBehaviour.setCamera(targetCamera);
		}
	}
	
}
