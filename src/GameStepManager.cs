/*
 * Runs scene steps in id order and moves this object's camera to each step's camera. Initialize
 * gathers and sorts every GameStepInfo, disables their cameras and listeners, and makes this
 * camera the main one. Each StepComplete call takes the next step, sends it PrepareStep, moves
 * there and then sends StartStep. Once the list is empty, it dispatches OnStepsCompleted instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class GameStepManager : DispatchingMonoBehaviour {
	
	private List<GameStepInfo> steps;
	
	private bool initialized;
	
	private GameStepInfo currentStep;

	private int startAtStep = -1;
	
	private float stepWidth;
	
	private bool started = false;
	private bool initOnStart = false;
	
	private uint initStep = 0;

	private void Awake(){
		Debug.Log("GameStepManager awake");
	}
	
	private void Start () {
		started = true;
		if(initOnStart){
			Initialize(initStep);
		}
	}
	
	private void Update () {
	}
	
	public void Initialize(uint startStep){
		
		if(initialized){
			return;
		}
		
		// A call made before Start is stored and replayed from Start.
		if(!started){
			initStep = startStep;
			initOnStart = true;
			return;
		}
		
		FindSteps();
		
		PrepareCameras();
		
		initialized = true;
		
		// Skips the first startStep steps: ids 1,2,3 with startStep 1 begin at id 2. A startStep
		// above the step count makes RemoveRange throw.
		if(startStep > 0){
			steps.RemoveRange(0, (int)startStep);
		}
		
		StepComplete();
	}
	
	private void FindSteps(){
		GameStepInfo[] foundSteps = FindObjectsOfType(typeof(GameStepInfo)) as GameStepInfo[];
		
		steps = new List<GameStepInfo>(foundSteps);
		
		steps.Sort(SortSteps);
		
		foreach(GameStepInfo s in steps){
			s.camera.enabled = false;
			s.camera.tag = string.Empty;
			
			AudioListener listener = s.camera.GetComponent<AudioListener>();
			if(listener != null){
				listener.enabled = false;
			}
		}
	}
	
	private void PrepareCameras(){
		
		if(camera == null){
			gameObject.AddComponent<Camera>();
			gameObject.AddComponent<AudioListener>();
		}
	
		camera.orthographic = true;
		camera.isOrthoGraphic = true;
		camera.orthographicSize = 1;
		camera.tag = "MainCamera";
	}
	
	private int SortSteps(GameStepInfo a, GameStepInfo b){
		if(a.id > b.id){
			return 1;
		}else if(a.id < b.id){
			return -1;
		}else{
			return 0;
		}
	}
	
	public void StepComplete(){
		if(steps.Count > 0){
			currentStep = steps[0];
			steps.RemoveAt(0);
			
			currentStep.gameObject.SendMessage("PrepareStep");
			
			// The tween moves only position, over one second, and OnTween sends StartStep when it
			// ends.
			if(currentStep.doTransition){	
				iTween.MoveTo(gameObject, iTween.Hash(
										"easetype", iTween.EaseType.easeOutCubic, 
										"position", currentStep.camera.transform.position,
										"time", 1.0f,
										"oncompletetarget", gameObject,
										"oncomplete", "OnTween"
										));
			}else{
				camera.transform.position = currentStep.camera.transform.position;
				camera.transform.rotation = currentStep.camera.transform.rotation;
				OnTween();
			}
		}else{
			DispatchMessage("OnStepsCompleted", null);
		}
	}

	private void OnTween(){
		currentStep.gameObject.SendMessage("StartStep");
	}
	
	/// <summary>
	/// False before Initialize. True while the final step runs, because that step has already been
	/// removed from the list.
	/// </summary>
	public bool IsAtLastStep(){
		if(steps != null) {
			return steps.Count == 0;
		}
		else {
				return false;
			}
	}
	
}
