/*
 * Registers with Host a builder for each Resources path the game's scripts load. For every
 * MiniGameAnimal it registers seated and ward patients, a mini-game head, a full-body sprite, two
 * textures and one voice clip per sound name; then it adds the shared music, pointMark, book,
 * recoveryAnimation and bacteria prefabs. Each builder is a lambda that makes a fresh placeholder
 * GameObject with Build's helpers and attaches the game's scripts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static Build;

/// <summary>
/// The asset table for Resources.Load: prefabs of placeholder art, blank sounds and textures.
/// </summary>
public static class Assets
{
	/// <summary>
	/// Same names and order as AnimalSounds.AnimalSound, so every "sounds/animals/Animal_sound"
	/// that playSound builds is registered.
	/// </summary>
	static readonly string[] sounds = { "sigh", "relieved", "cough", "satisfied", "moaning" };
	/// <summary>The face clips by index, as AnimationScript plays them on the eyes and the mouth.</summary>
	static readonly string[] eyeClips = { "wrong", "right", "recovered", "calm", "cough", "blink", "open", "lookUp" };
	/// <summary>
	/// The same eight names as eyeClips, but the first four sit in another order, so indexes 0 to 3
	/// name different clips on eyes and mouth.
	/// </summary>
	static readonly string[] mouthClips = { "calm", "wrong", "right", "recovered", "cough", "blink", "open", "lookUp" };

	public static void Register()
	{
		foreach (MiniGameAnimal animal in Enum.GetValues(typeof(MiniGameAnimal)))
		{
			// Declared inside the loop, so each lambda captures its own animal's name rather than
			// the last one.
			string name = animal.ToString();
			Host.RegisterAsset("main/animals/Main" + name + "Prefab", () => Patient("Main" + name + "Prefab", false));
			Host.RegisterAsset("MainBuildingWardAnimal/Ward" + name, () => Patient("Ward" + name, true));
			Host.RegisterAsset("heads/Head-" + name + " Prefab", () => Head("Head-" + name + " Prefab"));
			// No animations and no collider, so the full-body sprite takes no touches.
			Host.RegisterAsset("MiniGameFullBody/" + name, () => Sprite(new GameObject(name), 3, 5).gameObject);
			Host.RegisterAsset("textures/Head-" + name + " Prefab", () => new Texture2D(256, 256));
			Host.RegisterAsset("textures/" + name, () => new Texture2D(256, 512));
			foreach (string sound in sounds)
			{
				// sound is also per iteration, giving eight animals times five sounds, 40 clip
				// paths.
				Host.RegisterAsset("sounds/animals/" + name + "_" + sound, () => Clip(name + "_" + sound));
			}
		}
		Host.RegisterAsset("music", Music);
		Host.RegisterAsset("pointMark", () => Sprite(new GameObject("pointMark"), 0.5f, 0.5f, "red").gameObject);
		Host.RegisterAsset("book", Book);
		Host.RegisterAsset("recoveryAnimation", Recovery);
		Host.RegisterAsset("bacteria", Bacteria);
	}

	/// <summary>A patient: seated (and in the elevator), or in a ward bed with a bottomMarker.</summary>
	static GameObject Patient(string name, bool inWard)
	{
		// No parent, at the origin, with a 1.5 by 1.5 collider and sprite and the single
		// "satisfied" animation.
		GameObject patient = Touchable(name, null, 0, 0, 0, 1.5f, 1.5f, "satisfied");
		patient.AddComponent<patientScript>();
		// At y -0.75, half the 1.5 height, the marker sits on the patient's bottom edge.
		if (inWard) Obj("bottomMarker", patient.transform, 0, -0.75f, 0);
		return patient;
	}

	/// <summary>
	/// A head for mini-game 12 with every part that AnimationScript, the steps and SM2SpriteGradient
	/// touch, and the markers where the tools go.
	/// </summary>
	static GameObject Head(string name)
	{
		GameObject head = Obj(name, null, 0, 0, 0);
		// The head itself is a 4 by 4 sprite; its bottomMarker at y -2 is again half the height.
		Sprite(head, 4, 4, "mouthHidden", "mouthShown");
		Part(head, "EyeLeft", "red", "normal");
		Part(head, "EyeRight", "red", "normal");
		Part(head, "eyeAnimationLeft", eyeClips);
		Part(head, "eyeAnimationRight", eyeClips);
		Part(head, "Mouth", mouthClips);
		Part(head, "Nose", "calm", "wrong", "right", "recovered", "cough", "open");
		Part(head, "Nostril", "calm", "right");
		Part(head, "Tongue", "recovered", "blink", "open", "cough");
		Part(head, "Ear", "calm", "wrong", "right");
		Part(head, "EarLeft", "calm", "recovered");
		Part(head, "EarRight", "calm", "recovered");
		Part(head, "Hand", "calm", "wrong", "recovered");
		foreach (string part in new[] { "EyelidLeft", "EyelidRight", "arms", "WristInterface", "tears", "Blush", "Hair", "HairRecovery" })
		{
			Part(head, part);
		}
		// The thermometer and medicine share one spot below the centre, and the towel goes above
		// it.
		Obj("thermoMarker", head.transform, 0, -0.8f, -0.5f);
		Obj("towelMarker", head.transform, 0, 1.2f, -0.5f);
		Obj("medicineMarker", head.transform, 0, -0.8f, -0.5f);
		Obj("bottomMarker", head.transform, 0, -2, 0);
		// AddComponent runs Awake at once, so adding this last lets any lookup there find every
		// part.
		head.AddComponent<AnimationScript>();
		return head;
	}

	static void Part(GameObject head, string name, params string[] clips)
	{
		// Each part sits at the head's centre, 0.2 in front of it, as a 0.5 square.
		Sprite(Obj(name, head.transform, 0, 0, -0.2f), 0.5f, 0.5f, clips);
	}

	static GameObject Music()
	{
		GameObject music = new GameObject("music");
		MusicScript script = music.AddComponent<MusicScript>();
		script.mainClip = Clip("mainMusic");
		script.miniGameClips = new List<AudioClip> { Clip("miniGameMusic1"), Clip("miniGameMusic2") };
		return music;
	}

	/// <summary>The sticker book: a touch anywhere on the screen closes it.</summary>
	static GameObject Book()
	{
		GameObject book = Touchable("book", null, 0, 0, 0, 4, 3);
		// Only the collider grows to 14 by 10; the sprite stays 4 by 3.
		book.GetComponent<BoxCollider>().size = new Vector3(14, 10, 0.2f);
		book.AddComponent<BookScript>();
		return book;
	}

	static GameObject Recovery()
	{
		GameObject recovery = Sprite(new GameObject("recoveryAnimation"), 6, 6).gameObject;
		Anim(recovery, false, "recovery", 2);
		recovery.AddComponent<RecoveryAnimationScript>();
		return recovery;
	}

	static GameObject Bacteria()
	{
		GameObject bacteria = new GameObject("bacteria");
		PackedSprite sprite = Sprite(bacteria, 0.6f, 0.6f);
		// Only wiggle loops; caught and blast play once.
		sprite.AddAnimation("wiggle", 1, true);
		sprite.AddAnimation("caught", 0.5f, false);
		sprite.AddAnimation("blast", 0.5f, false);
		// The source starts with no clip; BacteriaScript holds the three clips.
		Sound(bacteria, null);
		BacteriaScript script = bacteria.AddComponent<BacteriaScript>();
		script.dieClip = Clip("bacteriaDie");
		script.scareClip = Clip("bacteriaScare");
		script.presentClip = Clip("bacteriaPresent");
		return bacteria;
	}
}
