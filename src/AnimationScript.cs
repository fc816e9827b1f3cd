/*
 * Drives the face and body sprites of a mini-game animal patient through four mood states and
 * several one-off gestures. The animal kind is read from DataStore each time the component is
 * enabled, and every animation method branches on it to choose which named scene objects to show,
 * hide or play. The tears, arm, patch and eye-colour methods and the four Animation* methods
 * record the requested flag or state first, but touch the scene only after Start has set inited.
 * Start then replays those recorded values, so calls made before Start are applied then. The
 * gesture methods (Cough, Sigh, BlinkEyes and the rest) and the eyelid methods have no such guard
 * and act at once.
 */
using System;
using UnityEngine;

	public class AnimationScript : MonoBehaviour
	{
		private void Awake()
		{
		}

		private void OnEnable()
		{
			// Re-read on every enable, so a DataStore change between disable and enable takes
			// effect. On the first enable this runs before Start, so the branches Start triggers
			// already see the right animal.
			this.miniGameAnimal = DataStore.GetInstance().AnimalType;
			Debug.Log("minigameAnimal = " + this.miniGameAnimal);
		}

		private void Start()
		{
			// Set before the replay below; otherwise every guarded method would only store its
			// flag and return.
			this.inited = true;
			// GameObject.Find searches the whole scene and returns null when no active object has
			// that name, so the check lets scenes without a hand start cleanly.
			GameObject hand = GameObject.Find("Hand");
			if (hand != null)
			{
				hand.renderer.enabled = false;
			}
			// AnimationDefault sets state to Default, so the switch below then runs
			// AnimationDefault again. A state requested before Start is overridden: with
			// defaultOnStart true and state Wrong, the final state is Default.
			if (this.defaultOnStart)
			{
				this.AnimationDefault();
			}
			if (this.doShowNormalEyes)
			{
				this.showNormalEyes();
			}
			else
			{
				this.showRedEyes();
			}
			if (this.armsShown)
			{
				this.showArms();
			}
			else
			{
				this.hideArms();
			}
			if (this.patchShown)
			{
				this.showArmPatch();
			}
			else
			{
				this.hideArmPatch();
			}
			if (this.tearsShown)
			{
				this.showTears();
			}
			else
			{
				this.hideTears();
			}
			// ShowEyeLid and HideEyeLid do not write eyelidShown, so this branch follows only the
			// field's initial value. HideEyeLid also starts eye clips, but the state switch below
			// plays its own eye clip afterwards for any state but None.
			if (this.eyelidShown)
			{
				this.ShowEyeLid();
			}
			else
			{
				this.HideEyeLid();
			}
			// State.None matches no case, so a component that was never given a state ends Start
			// with only the visibility flags applied.
			switch (this.state)
			{
				case AnimationScript.State.Default:
					this.AnimationDefault();
					break;
				case AnimationScript.State.Wrong:
					this.AnimationWrong();
					break;
				case AnimationScript.State.Right:
					this.AnimationRight();
					break;
				case AnimationScript.State.Recovered:
					this.AnimationRecovery();
					break;
			}
		}

		/// <summary>
		/// Needs scene objects named "tears", "EyeLeft" and "EyeRight"; if one is missing, Find
		/// returns null and the chained call throws.
		/// </summary>
		public void showTears()
		{
			this.tearsShown = true;
			if (!this.inited)
			{
				return;
			}
			// GetComponentsInChildren also returns a renderer on the "tears" object itself, so the
			// root is toggled together with its descendants.
			Renderer[] componentsInChildren = GameObject.Find("tears").GetComponentsInChildren<Renderer>();
			// These eyes are found scene-wide. showNormalEyes and showRedEyes look for direct
			// children of this object instead, which may be different objects if names repeat.
			GameObject.Find("EyeLeft").GetComponent<PackedSprite>().RevertToStatic();
			GameObject.Find("EyeRight").GetComponent<PackedSprite>().RevertToStatic();
			foreach (Renderer renderer in componentsInChildren)
			{
				renderer.enabled = true;
			}
		}

		public void hideTears()
		{
			this.tearsShown = false;
			if (!this.inited)
			{
				return;
			}
			foreach (Renderer renderer in GameObject.Find("tears").GetComponentsInChildren<Renderer>())
			{
				renderer.enabled = false;
			}
		}

		public void showArmPatch()
		{
			this.patchShown = true;
			if (!this.inited)
			{
				return;
			}
			// Only the first Renderer found on WristInterface or below is toggled; any further
			// renderers keep their current state.
			GameObject.Find("WristInterface").GetComponentInChildren<Renderer>().enabled = true;
		}

		public void hideArmPatch()
		{
			this.patchShown = false;
			if (!this.inited)
			{
				return;
			}
			GameObject.Find("WristInterface").GetComponentInChildren<Renderer>().enabled = false;
		}

		/// <summary>
		/// Normal eyes use clip 1 and red eyes clip 0 on both eye sprites. For the dog, the tongue
		/// is hidden as well, but showRedEyes does not bring it back.
		/// </summary>
		public void showNormalEyes()
		{
			this.doShowNormalEyes = true;
			if (!this.inited)
			{
				return;
			}
			base.transform.FindChild("EyeLeft").GetComponent<PackedSprite>().PlayAnim(1);
			base.transform.FindChild("EyeRight").GetComponent<PackedSprite>().PlayAnim(1);
			if (this.miniGameAnimal.Equals(MiniGameAnimal.Dog))
			{
				GameObject.Find("Tongue").renderer.enabled = false;
			}
		}

		public void showRedEyes()
		{
			this.doShowNormalEyes = false;
			if (!this.inited)
			{
				return;
			}
			base.transform.FindChild("EyeLeft").GetComponent<PackedSprite>().PlayAnim(0);
			base.transform.FindChild("EyeRight").GetComponent<PackedSprite>().PlayAnim(0);
		}

		/// <summary>
		/// Showing the arms hides this object's child "Hand" when one exists. AnimationRecovery
		/// checks armsShown before re-enabling the scene-wide Hand for the cow and monkey.
		/// </summary>
		public void showArms()
		{
			this.armsShown = true;
			if (!this.inited)
			{
				return;
			}
			base.transform.FindChild("arms").renderer.enabled = true;
			if (base.transform.FindChild("Hand") != null)
			{
				base.transform.FindChild("Hand").renderer.enabled = false;
			}
		}

		/// <summary>
		/// Not guarded by inited, so it needs the "arms" and "WristInterface" children to exist.
		/// Vector3 is a struct, so each changed copy must be assigned back. Only world z changes: d
		/// = 5 puts the arms at z 5 and the wrist interface at z 4.9.
		/// </summary>
		public void setArmsDepth(float d)
		{
			Vector3 position = base.transform.FindChild("arms").transform.position;
			position.z = d;
			base.transform.FindChild("arms").transform.position = position;
			position = base.transform.FindChild("WristInterface").transform.position;
			position.z = d - 0.1f;
			base.transform.FindChild("WristInterface").transform.position = position;
		}

		/// <summary>
		/// Does not re-enable the "Hand" that showArms hid.
		/// </summary>
		public void hideArms()
		{
			this.armsShown = false;
			if (!this.inited)
			{
				return;
			}
			base.transform.FindChild("arms").renderer.enabled = false;
		}

		/// <summary>
		/// transform.Find looks only under this object. A Transform that was not found converts to
		/// false, so a missing eyelid is skipped rather than throwing.
		/// </summary>
		public void ShowEyeLid()
		{
			Transform eyelidLeft = base.transform.Find("EyelidLeft");
			Transform eyelidRight = base.transform.Find("EyelidRight");
			if (eyelidLeft)
			{
				eyelidLeft.renderer.enabled = true;
			}
			if (eyelidRight)
			{
				eyelidRight.renderer.enabled = true;
			}
		}

		public void HideEyeLid()
		{
			Transform eyelidLeft = base.transform.Find("EyelidLeft");
			Transform eyelidRight = base.transform.Find("EyelidRight");
			if (eyelidLeft)
			{
				eyelidLeft.renderer.enabled = false;
			}
			if (eyelidRight)
			{
				eyelidRight.renderer.enabled = false;
			}
			// After the lids are hidden, elephant and cat eyes play clip 0 and every other
			// animal's eyes play clip 2.
			switch (this.miniGameAnimal)
			{
				case MiniGameAnimal.Elephant:
				case MiniGameAnimal.Cat:
					GameObject.Find("eyeAnimationLeft").GetComponent<PackedSprite>().PlayAnim(0);
					GameObject.Find("eyeAnimationRight").GetComponent<PackedSprite>().PlayAnim(0);
					break;
				default:
					GameObject.Find("eyeAnimationLeft").GetComponent<PackedSprite>().PlayAnim(2);
					GameObject.Find("eyeAnimationRight").GetComponent<PackedSprite>().PlayAnim(2);
					break;
			}
		}

		private void Update()
		{
		}

		/// <summary>
		/// Each mood method keeps one index scheme. The shared "Mouth" sprite plays clip 0 for
		/// Default, 1 for Wrong, 2 for Right and 3 for Recovered. Both eye sprites end on clip 3,
		/// 0, 1 and 2 respectively. Lookups are scene-wide, so only the current animal's parts may
		/// be present.
		/// </summary>
		public void AnimationDefault()
		{
			this.state = AnimationScript.State.Default;
			if (!this.inited)
			{
				return;
			}
			if (this.miniGameAnimal.Equals(MiniGameAnimal.Dog))
			{
				GameObject.Find("Tongue").renderer.enabled = false;
				base.transform.Find("Nose").GetComponent<PackedSprite>().PlayAnim(0);
			}
			else if (this.miniGameAnimal.Equals(MiniGameAnimal.Cat))
			{
				GameObject.Find("Hand").GetComponent<PackedSprite>().PlayAnim(0);
				GameObject.Find("Mouth").GetComponent<PackedSprite>().PlayAnim(0);
			}
			else if (this.miniGameAnimal.Equals(MiniGameAnimal.Pig))
			{
				Debug.Log("miniGameAnimal.Pig-animationDefault");
				GameObject.Find("Nostril").GetComponent<PackedSprite>().PlayAnim(0);
				GameObject.Find("Mouth").GetComponent<PackedSprite>().PlayAnim(0);
			}
			else if (this.miniGameAnimal.Equals(MiniGameAnimal.Cow))
			{
				// For the cow and monkey, showArms hides the child Hand, and the scene-wide Hand
				// is hidden as well.
				this.showArms();
				GameObject.Find("Hand").renderer.enabled = false;
				GameObject.Find("Mouth").GetComponent<PackedSprite>().PlayAnim(0);
				GameObject.Find("Ear").GetComponent<PackedSprite>().PlayAnim(0);
			}
			else if (this.miniGameAnimal.Equals(MiniGameAnimal.Elephant))
			{
				GameObject.Find("Blush").renderer.enabled = false;
			}
			else if (this.miniGameAnimal.Equals(MiniGameAnimal.Monkey))
			{
				this.showArms();
				GameObject.Find("Hand").renderer.enabled = false;
				GameObject.Find("Mouth").GetComponent<PackedSprite>().PlayAnim(0);
			}
			else if (!this.miniGameAnimal.Equals(MiniGameAnimal.Bear))
			{
				if (this.miniGameAnimal.Equals(MiniGameAnimal.Sheep))
				{
					GameObject.Find("Tongue").renderer.enabled = false;
					GameObject.Find("Nose").GetComponent<PackedSprite>().PlayAnim(0);
				}
			}
			GameObject.Find("eyeAnimationLeft").GetComponent<PackedSprite>().PlayAnim(3);
			GameObject.Find("eyeAnimationRight").GetComponent<PackedSprite>().PlayAnim(3);
		}

		/// <summary>
		/// Reschedules itself by name through Invoke while state stays Default, so renaming the
		/// method breaks the loop. With int arguments, Random.Range(1, 5) returns 1 to 4, giving
		/// whole-second delays. The first call after the state changes does nothing, which ends the
		/// chain.
		/// </summary>
		private void PlayDefaultInterval()
		{
			if (this.state == AnimationScript.State.Default)
			{
				GameObject.Find("eyeAnimationLeft").GetComponent<PackedSprite>().PlayAnim(3);
				GameObject.Find("eyeAnimationRight").GetComponent<PackedSprite>().PlayAnim(3);
				base.Invoke("PlayDefaultInterval", UnityEngine.Random.Range(1, 5));
			}
		}

		public void AnimationWrong()
		{
			this.state = AnimationScript.State.Wrong;
			if (!this.inited)
			{
				return;
			}
			if (this.miniGameAnimal.Equals(MiniGameAnimal.Dog))
			{
				GameObject.Find("Tongue").renderer.enabled = false;
				// The nose's Wrong clip starts only when the nose is idle, so repeated Wrong calls
				// do not restart a running clip.
				if (!GameObject.Find("Nose").GetComponent<PackedSprite>().IsAnimating())
				{
					GameObject.Find("Nose").GetComponent<PackedSprite>().PlayAnim(1);
				}
			}
			else if (this.miniGameAnimal.Equals(MiniGameAnimal.Cat))
			{
				GameObject.Find("Hand").GetComponent<PackedSprite>().PlayAnim(1);
				GameObject.Find("Mouth").GetComponent<PackedSprite>().PlayAnim(1);
			}
			else if (this.miniGameAnimal.Equals(MiniGameAnimal.Pig))
			{
				// The pig keeps nostril clip 0, the same as Default, and only the mouth changes.
				GameObject.Find("Nostril").GetComponent<PackedSprite>().PlayAnim(0);
				GameObject.Find("Mouth").GetComponent<PackedSprite>().PlayAnim(1);
			}
			else if (this.miniGameAnimal.Equals(MiniGameAnimal.Cow))
			{
				this.showArms();
				GameObject.Find("Hand").renderer.enabled = false;
				GameObject.Find("Mouth").GetComponent<PackedSprite>().PlayAnim(1);
				GameObject.Find("Ear").GetComponent<PackedSprite>().PlayAnim(1);
			}
			else if (this.miniGameAnimal.Equals(MiniGameAnimal.Elephant))
			{
				// The elephant's only mood cue is "Blush": hidden in Default and Wrong, shown in
				// Right, and left as it is in Recovery.
				GameObject.Find("Blush").renderer.enabled = false;
			}
			else if (this.miniGameAnimal.Equals(MiniGameAnimal.Monkey))
			{
				this.showArms();
				GameObject.Find("Hand").renderer.enabled = false;
				GameObject.Find("Mouth").GetComponent<PackedSprite>().PlayAnim(1);
			}
			else if (this.miniGameAnimal.Equals(MiniGameAnimal.Bear))
			{
				GameObject.Find("Mouth").GetComponent<PackedSprite>().PlayAnim(1);
			}
			else if (this.miniGameAnimal.Equals(MiniGameAnimal.Sheep))
			{
				GameObject.Find("Tongue").renderer.enabled = false;
				GameObject.Find("Nose").GetComponent<PackedSprite>().PlayAnim(0);
			}
			GameObject.Find("eyeAnimationLeft").GetComponent<PackedSprite>().PlayAnim(0);
			GameObject.Find("eyeAnimationRight").GetComponent<PackedSprite>().PlayAnim(0);
		}

		public void AnimationRight()
		{
			this.state = AnimationScript.State.Right;
			if (!this.inited)
			{
				return;
			}
			if (this.miniGameAnimal.Equals(MiniGameAnimal.Dog))
			{
				GameObject.Find("Tongue").renderer.enabled = true;
				GameObject.Find("Nose").GetComponent<PackedSprite>().PlayAnim(2);
			}
			else if (this.miniGameAnimal.Equals(MiniGameAnimal.Cat))
			{
				GameObject.Find("Hand").GetComponent<PackedSprite>().PlayAnim(0);
				GameObject.Find("Mouth").GetComponent<PackedSprite>().PlayAnim(2);
			}
			else if (this.miniGameAnimal.Equals(MiniGameAnimal.Pig))
			{
				GameObject.Find("Nostril").GetComponent<PackedSprite>().PlayAnim(1);
				GameObject.Find("Mouth").GetComponent<PackedSprite>().PlayAnim(2);
			}
			else if (this.miniGameAnimal.Equals(MiniGameAnimal.Cow))
			{
				// Unlike Default and Wrong, the cow's Right branch does not call showArms or hide
				// the Hand, so their visibility carries over.
				GameObject.Find("Mouth").GetComponent<PackedSprite>().PlayAnim(2);
				GameObject.Find("Ear").GetComponent<PackedSprite>().PlayAnim(2);
			}
			else if (this.miniGameAnimal.Equals(MiniGameAnimal.Elephant))
			{
				GameObject.Find("Blush").renderer.enabled = true;
			}
			else if (this.miniGameAnimal.Equals(MiniGameAnimal.Monkey))
			{
				this.showArms();
				GameObject.Find("Hand").renderer.enabled = false;
				GameObject.Find("Mouth").GetComponent<PackedSprite>().PlayAnim(2);
			}
			else if (this.miniGameAnimal.Equals(MiniGameAnimal.Bear))
			{
				GameObject.Find("Mouth").GetComponent<PackedSprite>().PlayAnim(2);
			}
			else if (this.miniGameAnimal.Equals(MiniGameAnimal.Sheep))
			{
				// The sheep's tongue stays hidden here. Only Recovery shows it, with nose clip 2.
				GameObject.Find("Tongue").renderer.enabled = false;
				GameObject.Find("Nose").GetComponent<PackedSprite>().PlayAnim(1);
			}
			GameObject.Find("eyeAnimationLeft").GetComponent<PackedSprite>().PlayAnim(1);
			GameObject.Find("eyeAnimationRight").GetComponent<PackedSprite>().PlayAnim(1);
		}

		public void AnimationRecovery()
		{
			this.state = AnimationScript.State.Recovered;
			if (!this.inited)
			{
				return;
			}
			if (this.miniGameAnimal.Equals(MiniGameAnimal.Dog))
			{
				// For the dog, Recovery enables the tongue and plays it together with nose clip 3
				// and both ear sprites on clip 1.
				GameObject.Find("Tongue").renderer.enabled = true;
				GameObject.Find("Tongue").GetComponent<PackedSprite>().PlayAnim(0);
				GameObject.Find("Nose").GetComponent<PackedSprite>().PlayAnim(3);
				GameObject.Find("EarLeft").GetComponent<PackedSprite>().PlayAnim(1);
				GameObject.Find("EarRight").GetComponent<PackedSprite>().PlayAnim(1);
			}
			else if (this.miniGameAnimal.Equals(MiniGameAnimal.Cat))
			{
				GameObject.Find("Hand").GetComponent<PackedSprite>().PlayAnim(2);
				GameObject.Find("Mouth").GetComponent<PackedSprite>().PlayAnim(3);
			}
			else if (this.miniGameAnimal.Equals(MiniGameAnimal.Pig))
			{
				GameObject.Find("Nostril").GetComponent<PackedSprite>().PlayAnim(0);
				GameObject.Find("Mouth").GetComponent<PackedSprite>().PlayAnim(3);
			}
			else if (this.miniGameAnimal.Equals(MiniGameAnimal.Cow))
			{
				// For the cow and monkey, the Hand is shown only while the arms are hidden, so the
				// two never appear together through this path.
				if (!this.armsShown)
				{
					GameObject.Find("Hand").renderer.enabled = true;
				}
				GameObject.Find("Mouth").GetComponent<PackedSprite>().PlayAnim(3);
				GameObject.Find("Ear").GetComponent<PackedSprite>().PlayAnim(0);
			}
			else if (this.miniGameAnimal.Equals(MiniGameAnimal.Elephant))
			{
				// The elephant animates the PackedSprite on this object itself. Clip 1 here
				// matches OpenMouthForMedicine and Sigh, which also show "Mouth".
				base.GetComponent<PackedSprite>().PlayAnim(1);
			}
			else if (this.miniGameAnimal.Equals(MiniGameAnimal.Monkey))
			{
				if (!this.armsShown)
				{
					GameObject.Find("Hand").renderer.enabled = true;
				}
				GameObject.Find("Mouth").GetComponent<PackedSprite>().PlayAnim(3);
				// The monkey's normal hair is swapped for "HairRecovery". None of the mood methods
				// shown swaps it back.
				GameObject.Find("Hair").renderer.enabled = false;
				GameObject.Find("HairRecovery").renderer.enabled = true;
			}
			else if (this.miniGameAnimal.Equals(MiniGameAnimal.Bear))
			{
				GameObject.Find("Mouth").GetComponent<PackedSprite>().PlayAnim(3);
			}
			else if (this.miniGameAnimal.Equals(MiniGameAnimal.Sheep))
			{
				GameObject.Find("Tongue").renderer.enabled = true;
				GameObject.Find("Nose").GetComponent<PackedSprite>().PlayAnim(2);
			}
			GameObject.Find("eyeAnimationLeft").GetComponent<PackedSprite>().PlayAnim(2);
			GameObject.Find("eyeAnimationRight").GetComponent<PackedSprite>().PlayAnim(2);
		}

		/// <summary>
		/// Gestures neither change state nor check inited, so they play over whatever clips the
		/// current state started. An animal with no matching case does nothing.
		/// </summary>
		public void Cough()
		{
			switch (this.miniGameAnimal)
			{
				case MiniGameAnimal.Dog:
					GameObject.Find("Nose").GetComponent<PackedSprite>().PlayAnim(4);
					GameObject.Find("eyeAnimationLeft").GetComponent<PackedSprite>().PlayAnim(4);
					GameObject.Find("eyeAnimationRight").GetComponent<PackedSprite>().PlayAnim(4);
					break;
				case MiniGameAnimal.Cat:
				case MiniGameAnimal.Pig:
				case MiniGameAnimal.Cow:
				case MiniGameAnimal.Monkey:
				case MiniGameAnimal.Bear:
					GameObject.Find("Mouth").GetComponent<PackedSprite>().PlayAnim(4);
					GameObject.Find("eyeAnimationLeft").GetComponent<PackedSprite>().PlayAnim(4);
					GameObject.Find("eyeAnimationRight").GetComponent<PackedSprite>().PlayAnim(4);
					break;
				case MiniGameAnimal.Elephant:
					// Clip 0 on the elephant body goes with hiding "Mouth". Clip 1 goes with
					// showing it, as in Sigh and OpenMouthForMedicine.
					base.GetComponent<PackedSprite>().PlayAnim(0);
					GameObject.Find("Mouth").renderer.enabled = false;
					GameObject.Find("eyeAnimationLeft").GetComponent<PackedSprite>().PlayAnim(4);
					GameObject.Find("eyeAnimationRight").GetComponent<PackedSprite>().PlayAnim(4);
					break;
				case MiniGameAnimal.Sheep:
					GameObject.Find("Tongue").GetComponent<PackedSprite>().PlayAnim(3);
					GameObject.Find("eyeAnimationLeft").GetComponent<PackedSprite>().PlayAnim(4);
					GameObject.Find("eyeAnimationRight").GetComponent<PackedSprite>().PlayAnim(4);
					break;
			}
		}

		/// <summary>
		/// Mouth and eye clip 6 is shared by the cat, pig, cow, monkey and bear. The sheep uses eye
		/// clip 7 and tongue clip 2 instead.
		/// </summary>
		public void OpenMouthForMedicine()
		{
			switch (this.miniGameAnimal)
			{
				case MiniGameAnimal.Dog:
					GameObject.Find("eyeAnimationLeft").GetComponent<PackedSprite>().PlayAnim(0);
					GameObject.Find("eyeAnimationRight").GetComponent<PackedSprite>().PlayAnim(0);
					// The dog's eyes start clip 0 and are paused at once, so they hold that clip
					// instead of running it while the nose plays clip 5.
					GameObject.Find("eyeAnimationLeft").GetComponent<PackedSprite>().PauseAnim();
					GameObject.Find("eyeAnimationRight").GetComponent<PackedSprite>().PauseAnim();
					GameObject.Find("Nose").GetComponent<PackedSprite>().PlayAnim(5);
					break;
				case MiniGameAnimal.Cat:
				case MiniGameAnimal.Pig:
				case MiniGameAnimal.Cow:
				case MiniGameAnimal.Monkey:
				case MiniGameAnimal.Bear:
					GameObject.Find("eyeAnimationLeft").GetComponent<PackedSprite>().PlayAnim(6);
					GameObject.Find("eyeAnimationRight").GetComponent<PackedSprite>().PlayAnim(6);
					GameObject.Find("Mouth").GetComponent<PackedSprite>().PlayAnim(6);
					break;
				case MiniGameAnimal.Elephant:
					base.GetComponent<PackedSprite>().PlayAnim(1);
					GameObject.Find("Mouth").renderer.enabled = true;
					GameObject.Find("eyeAnimationLeft").GetComponent<PackedSprite>().PlayAnim(6);
					GameObject.Find("eyeAnimationRight").GetComponent<PackedSprite>().PlayAnim(6);
					break;
				case MiniGameAnimal.Sheep:
					GameObject.Find("Tongue").GetComponent<PackedSprite>().PlayAnim(2);
					GameObject.Find("eyeAnimationLeft").GetComponent<PackedSprite>().PlayAnim(7);
					GameObject.Find("eyeAnimationRight").GetComponent<PackedSprite>().PlayAnim(7);
					break;
			}
		}

		/// <summary>
		/// Eye clip 5 is used for every animal listed. The dog's nose is reset to clip 0, the
		/// shared group plays mouth clip 5, and the sheep's tongue plays clip 1.
		/// </summary>
		public void BlinkEyes()
		{
			switch (this.miniGameAnimal)
			{
				case MiniGameAnimal.Dog:
					GameObject.Find("Nose").GetComponent<PackedSprite>().PlayAnim(0);
					GameObject.Find("eyeAnimationLeft").GetComponent<PackedSprite>().PlayAnim(5);
					GameObject.Find("eyeAnimationRight").GetComponent<PackedSprite>().PlayAnim(5);
					break;
				case MiniGameAnimal.Cat:
				case MiniGameAnimal.Pig:
				case MiniGameAnimal.Cow:
				case MiniGameAnimal.Monkey:
				case MiniGameAnimal.Bear:
					GameObject.Find("Mouth").GetComponent<PackedSprite>().PlayAnim(5);
					GameObject.Find("eyeAnimationLeft").GetComponent<PackedSprite>().PlayAnim(5);
					GameObject.Find("eyeAnimationRight").GetComponent<PackedSprite>().PlayAnim(5);
					break;
				case MiniGameAnimal.Elephant:
					base.GetComponent<PackedSprite>().PlayAnim(0);
					GameObject.Find("Mouth").renderer.enabled = false;
					GameObject.Find("eyeAnimationLeft").GetComponent<PackedSprite>().PlayAnim(5);
					GameObject.Find("eyeAnimationRight").GetComponent<PackedSprite>().PlayAnim(5);
					break;
				case MiniGameAnimal.Sheep:
					GameObject.Find("Tongue").GetComponent<PackedSprite>().PlayAnim(1);
					GameObject.Find("eyeAnimationLeft").GetComponent<PackedSprite>().PlayAnim(5);
					GameObject.Find("eyeAnimationRight").GetComponent<PackedSprite>().PlayAnim(5);
					break;
			}
		}

		/// <summary>
		/// Same clips as Cough for every animal except the elephant, which shows "Mouth" and plays
		/// body clip 1 here.
		/// </summary>
		public void Sigh()
		{
			switch (this.miniGameAnimal)
			{
				case MiniGameAnimal.Dog:
					GameObject.Find("Nose").GetComponent<PackedSprite>().PlayAnim(4);
					GameObject.Find("eyeAnimationLeft").GetComponent<PackedSprite>().PlayAnim(4);
					GameObject.Find("eyeAnimationRight").GetComponent<PackedSprite>().PlayAnim(4);
					break;
				case MiniGameAnimal.Cat:
				case MiniGameAnimal.Pig:
				case MiniGameAnimal.Cow:
				case MiniGameAnimal.Monkey:
				case MiniGameAnimal.Bear:
					GameObject.Find("Mouth").GetComponent<PackedSprite>().PlayAnim(4);
					GameObject.Find("eyeAnimationLeft").GetComponent<PackedSprite>().PlayAnim(4);
					GameObject.Find("eyeAnimationRight").GetComponent<PackedSprite>().PlayAnim(4);
					break;
				case MiniGameAnimal.Elephant:
					base.GetComponent<PackedSprite>().PlayAnim(1);
					GameObject.Find("Mouth").renderer.enabled = true;
					GameObject.Find("eyeAnimationLeft").GetComponent<PackedSprite>().PlayAnim(4);
					GameObject.Find("eyeAnimationRight").GetComponent<PackedSprite>().PlayAnim(4);
					break;
				case MiniGameAnimal.Sheep:
					GameObject.Find("Tongue").GetComponent<PackedSprite>().PlayAnim(3);
					GameObject.Find("eyeAnimationLeft").GetComponent<PackedSprite>().PlayAnim(4);
					GameObject.Find("eyeAnimationRight").GetComponent<PackedSprite>().PlayAnim(4);
					break;
			}
		}

		/// <summary>
		/// CheckUp and LookUp differ only in the shared group's mouth clip: 5 here, 7 in LookUp.
		/// The dog and sheep use eye clip 6, and the others use eye clip 7.
		/// </summary>
		public void CheckUp()
		{
			switch (this.miniGameAnimal)
			{
				case MiniGameAnimal.Dog:
					GameObject.Find("Nose").GetComponent<PackedSprite>().PlayAnim(0);
					GameObject.Find("eyeAnimationLeft").GetComponent<PackedSprite>().PlayAnim(6);
					GameObject.Find("eyeAnimationRight").GetComponent<PackedSprite>().PlayAnim(6);
					break;
				case MiniGameAnimal.Cat:
				case MiniGameAnimal.Pig:
				case MiniGameAnimal.Cow:
				case MiniGameAnimal.Monkey:
				case MiniGameAnimal.Bear:
					GameObject.Find("Mouth").GetComponent<PackedSprite>().PlayAnim(5);
					GameObject.Find("eyeAnimationLeft").GetComponent<PackedSprite>().PlayAnim(7);
					GameObject.Find("eyeAnimationRight").GetComponent<PackedSprite>().PlayAnim(7);
					break;
				case MiniGameAnimal.Elephant:
					base.GetComponent<PackedSprite>().PlayAnim(0);
					GameObject.Find("Mouth").renderer.enabled = false;
					GameObject.Find("eyeAnimationLeft").GetComponent<PackedSprite>().PlayAnim(7);
					GameObject.Find("eyeAnimationRight").GetComponent<PackedSprite>().PlayAnim(7);
					break;
				case MiniGameAnimal.Sheep:
					GameObject.Find("Tongue").GetComponent<PackedSprite>().PlayAnim(0);
					GameObject.Find("eyeAnimationLeft").GetComponent<PackedSprite>().PlayAnim(6);
					GameObject.Find("eyeAnimationRight").GetComponent<PackedSprite>().PlayAnim(6);
					break;
			}
		}

		/// <summary>
		/// The sheep's tongue plays clip 1 here but clip 0 in CheckUp. The other animals differ
		/// only in the shared group's mouth clip, as noted on CheckUp.
		/// </summary>
		public void LookUp()
		{
			switch (this.miniGameAnimal)
			{
				case MiniGameAnimal.Dog:
					GameObject.Find("Nose").GetComponent<PackedSprite>().PlayAnim(0);
					GameObject.Find("eyeAnimationLeft").GetComponent<PackedSprite>().PlayAnim(6);
					GameObject.Find("eyeAnimationRight").GetComponent<PackedSprite>().PlayAnim(6);
					break;
				case MiniGameAnimal.Cat:
				case MiniGameAnimal.Pig:
				case MiniGameAnimal.Cow:
				case MiniGameAnimal.Monkey:
				case MiniGameAnimal.Bear:
					GameObject.Find("Mouth").GetComponent<PackedSprite>().PlayAnim(7);
					GameObject.Find("eyeAnimationLeft").GetComponent<PackedSprite>().PlayAnim(7);
					GameObject.Find("eyeAnimationRight").GetComponent<PackedSprite>().PlayAnim(7);
					break;
				case MiniGameAnimal.Elephant:
					base.GetComponent<PackedSprite>().PlayAnim(0);
					GameObject.Find("Mouth").renderer.enabled = false;
					GameObject.Find("eyeAnimationLeft").GetComponent<PackedSprite>().PlayAnim(7);
					GameObject.Find("eyeAnimationRight").GetComponent<PackedSprite>().PlayAnim(7);
					break;
				case MiniGameAnimal.Sheep:
					GameObject.Find("Tongue").GetComponent<PackedSprite>().PlayAnim(1);
					GameObject.Find("eyeAnimationLeft").GetComponent<PackedSprite>().PlayAnim(6);
					GameObject.Find("eyeAnimationRight").GetComponent<PackedSprite>().PlayAnim(6);
					break;
			}
		}

		/// <summary>
		/// Last requested mood, stored even before Start so that Start can replay it.
		/// PlayDefaultInterval reads it to decide whether to continue.
		/// </summary>
		private AnimationScript.State state;
		/// <summary>
		/// Set in OnEnable. Until then it holds the enum's default value.
		/// </summary>
		private MiniGameAnimal miniGameAnimal;
		/// <summary>
		/// False until Start. Guarded methods store their request and return while it is false.
		/// </summary>
		private bool inited;
		/// <summary>
		/// Read only in Start, where it forces the Default state.
		/// </summary>
		private bool defaultOnStart;
		private bool doShowNormalEyes;
		private bool armsShown;
		private bool patchShown;
		private bool tearsShown;
		/// <summary>
		/// Read only in Start; the eyelid methods leave it unchanged.
		/// </summary>
		private bool eyelidShown;

		/// <summary>
		/// None is the default value of the state field, so a new component's Start plays no mood
		/// animation unless an Animation* method ran first.
		/// </summary>
		public enum State
		{
			None,
			Default,
			Wrong,
			Right,
			Recovered
		}
	}
