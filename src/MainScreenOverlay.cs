/*
 * Sets up the main screen overlay. It loads the system language, and registers itself as an
 * external listener on the input detectors of the forParentsButton and Screen children. It also
 * plays the parent button's animation and its pop-up sound.
 */
using UnityEngine;

public class MainScreenOverlay : DispatchingMonoBehaviour {
	
	public static IMainScreenOverlayConnector connector;
	
	private ScreenPromotionScript2 screen;
	private Transform parentButton;
	private Transform screenButton;
	private PromotionScene promotionScene;
	private ParentLock parentLock;
	private BuildingScrollBehaviour building;
	private PlayButtonBehaviour mainscenePlayButton;
	
	private void Start () {
		LanguageManager.Load(Application.systemLanguage);
		
		screen = UnityObjectHelper.FindObjectByType<ScreenPromotionScript2>();
		
		parentButton = transform.Find("forParentsButton");
		parentButton.GetComponent<UnityInputDetectorBehaviour>().addExternalListener(gameObject);
		
		screenButton = transform.Find("Screen");
		screenButton.GetComponent<UnityInputDetectorBehaviour>().addExternalListener(gameObject);
		
		// Passes on the static connector, so it must be assigned before this Start runs.
		ParentsPageManager2.connector = connector;
		
		promotionScene = UnityObjectHelper.FindObjectByType<PromotionScene>();
		parentLock = UnityObjectHelper.FindObjectByType<ParentLock>();
		
		mainscenePlayButton = FindObjectOfType(typeof(PlayButtonBehaviour)) as PlayButtonBehaviour;
		building = FindObjectOfType(typeof(BuildingScrollBehaviour)) as BuildingScrollBehaviour;
	}
	
	private void OnTouch(UnityInputDetectorTouch touch){
	}
	
	public void ShowParentButton(bool animated){
		// When animated, the clip starts at 0 percent and plays; otherwise it is set straight to
		// 100 percent.
		if(animated){
			AnimationHelper.SetToPercentageAndPlay(animation, 0.0f);
		}else{
			AnimationHelper.SetToPercentage(animation, 1.0f);
		}
	}
	
	private void OnParentButtonAnimation(){
		parentButton.FindChild("PopUpSound").audio.Play();
	}
}
