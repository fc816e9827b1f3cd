/*
 * Runs the towel step, started by Minigame12Step1: it spawns the animal head, applies the fever
 * gradient, enables and tags its camera, starts blinking and hands over the towel. When the
 * dragged towel is within one unit of towelMarker, it is locked and tweened onto the head, steam
 * and sizzling start, and an iTween fade takes the gradient's top from the fever colour to white.
 * When the fade completes, steam stops, the animal sounds relieved, the towel leaves after 1 s and
 * EndStep starts Minigame12Step3 after 1.8 s.
 */
using UnityEngine;


public class Minigame12Step2 : MonoBehaviour {
	private const float AnimalScale = 1f;
	
	public Color feverColor;
	private bool isActive;
	private GameObject towel;
	private GameObject animal;
	private AnimationScript head;
	private GameObject targetMarker;
	private SM2SpriteGradient gradient;
	private bool isTowelPlaced;
	private HandAnimationBehaviour pandaHand;
	private ParticleEmitter steamEmiter;
	private AudioSource sizzlingSound;
	private AnimalSounds animalSounds;
	private Transform animalMarker;

	// Use this for initialization
	void Start () {
		EnableCamera(false);
		towel = transform.Find("towel").gameObject;
		pandaHand = transform.Find("HandPrefab").GetComponent<HandAnimationBehaviour>();
		steamEmiter = transform.Find("Steam").GetComponent<ParticleEmitter>();
		sizzlingSound = transform.Find("sizzlingSound").GetComponent<AudioSource>();
		animalSounds = transform.GetComponent<AnimalSounds>();
		animalMarker = transform.Find ("animalMarker");
		// Steam stays off until the towel is placed.
		steamEmiter.emit = false;
	}
	
	void Update () {
		// isTowelPlaced makes placement happen once; after it Update does nothing.
		if(!isActive || isTowelPlaced){
			return;
		}
		
		if(IsTowelDraggedToTarget()){
			TowelPlaced();
		}
	}
	
	public void StartStep(){
		CastAnimal();
		head = animal.GetComponent<AnimationScript>();
		gradient = head.gameObject.AddComponent<SM2SpriteGradient>();
		gradient.topColor = feverColor;
		gradient.bottomColor = Color.white;
		EnableCamera(true);
		
		// towelMarker belongs to the newly spawned head, so it is read after CastAnimal.
		targetMarker = animal.transform.FindChild("towelMarker").gameObject;
		isActive = true;
		head.showNormalEyes();
		
		BlinkEyes();

		GiveTowel();
	}
	
	private void CastAnimal(){
		//get animal type
		MiniGameAnimal casted = DataStore.GetInstance().AnimalType;
		
		GameObject animalRes = (GameObject)Resources.Load("heads/Head-" + casted + " Prefab");
		animal = (GameObject)Instantiate(animalRes);

		SM2TextureLoader texLoader = (SM2TextureLoader)FindObjectOfType(typeof(SM2TextureLoader));
		texLoader.AddLoad(animal);
		
		// The head is moved by the gap between its bottomMarker and animalMarker, so its bottom
		// sits on the marker.
		animal.transform.position = animalMarker.position;
		Vector3 bottom = animal.transform.Find("bottomMarker").position;
		Vector3 diff = bottom - animalMarker.position;
		animal.transform.position -= diff;
	}
	
	private bool IsTowelDraggedToTarget(){
		Vector3 target = targetMarker.transform.position;
		Vector3 towelPos = towel.transform.position;
		target.z = towelPos.z = 0;
		// Only x/y count since depth is zeroed; the towel must come within 1 unit, closer than the
		// 1.3 used for thermometer and potion.
		if ((target - towelPos).magnitude < 1f){
			return true;
		}
		return false;
	}
	
	private void BlinkEyes(){
		if(isTowelPlaced){
			return;
		}
		head.BlinkEyes();
		Invoke("BlinkEyes", UnityEngine.Random.Range(3f, 6f));
	}

	private void GiveTowel(){
		pandaHand.ShowAnItem(towel);
	}
	
	private void TowelPlaced(){
		// Tween towel
		Vector3 target = targetMarker.transform.position;
		// The towel lands 0.2 above the marker at its own depth.
		target.y += 0.2f;
		target.z = towel.transform.position.z;

		Towel towelScript = ((Towel)towel.GetComponent("Towel"));
		towelScript.PlacedOnHead();
		towelScript.TweenToCorrectPosition(target);
		isTowelPlaced = true;
		// Steam starts 0.1 s after placement and the cooling fade 0.6 s after that.
		Invoke("EmitSteams", 0.1f);
	}
	
	private void EmitSteams(){
		// move steam emiter to towel
		Vector3 steamPos = targetMarker.transform.position;
		steamPos.z = steamEmiter.transform.position.z;
		steamEmiter.transform.position = steamPos;
		
		steamEmiter.emit = true;
		Invoke("CoolFeverDown", 0.6f);
		sizzlingSound.audio.Play();
		head.LookUp();
	}
	
	private void CoolFeverDown(){
		// iTween interpolates the colour over 1.2 s, calling OnUpdateColor on this object during
		// the fade and OnCooledDown at the end.
		iTween.ValueTo(gameObject, iTween.Hash("from", feverColor, "to", Color.white, "time", 1.2f, "onupdate", "OnUpdateColor", "oncomplete", "OnCooledDown"));
	}

	 private void OnUpdateColor(Color newcolor) { 
	 	Debug.Log("update color");
		// Only the top colour changes; SM2SpriteGradient sees the difference on its Update and
		// rewrites the mesh colours.
		gradient.topColor = newcolor;
	 } 
	
	private void OnCooledDown(){
		steamEmiter.emit = false;
		AnimalRelief();
		Invoke("TowelAway", 1f);
		Invoke("EndStep", 1.8f);
	}
	
	private void TowelAway(){
		Towel towelScript = ((Towel)towel.GetComponent("Towel"));
		towelScript.MoveAway();
	}
	
	
	private void AnimalRelief(){
		//get animal type
		MiniGameAnimal casted = DataStore.GetInstance().AnimalType;		
		
		animalSounds.playSound(casted, AnimalSounds.AnimalSound.relieved);

		head.AnimationRight();

	}
	
	private void EndStep(){
		EnableCamera(false);
		isActive = false;
		DestroyImmediate(animal);
		
		// So that raycast does not hit this camera
		Camera targetCamera = transform.FindChild("camera").camera;
		targetCamera.tag = string.Empty;
		
		GameObject.Find("Step3").GetComponent<Minigame12Step3>().StartStep();
		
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
	
	private void Cough(){
		//AnimalCoughs
		head.Cough();
	}
	
}
