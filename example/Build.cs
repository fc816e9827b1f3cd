using UnityEngine;

/// <summary>Short ways to make the placeholder objects that the scenes and assets are built of.</summary>
public static class Build
{
	public static GameObject Obj(string name, Transform parent, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>An object that takes touches: a sprite and box collider of that size, and the input detector.</summary>
	public static GameObject Touchable(string name, Transform parent, float x, float y, float z, float width, float height, params string[] animations)
	{
		GameObject go = Obj(name, parent, x, y, z);
		go.AddComponent<BoxCollider>().size = new Vector3(width, height, 0.2f);
		go.AddComponent<UnityInputDetectorBehaviour>();
		Sprite(go, width, height, animations);
		return go;
	}

	/// <summary>A placeholder sprite with these animations, each half a second and played once.</summary>
	public static PackedSprite Sprite(GameObject go, float width, float height, params string[] animations)
	{
		go.AddComponent<MeshRenderer>();
		PackedSprite sprite = go.AddComponent<PackedSprite>();
		sprite.width = width;
		sprite.height = height;
		foreach (string a in animations) sprite.AddAnimation(a, 0.5f, false);
		return sprite;
	}

	public static AudioSource Sound(GameObject go, string clip)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.playOnAwake = false;
		source.clip = clip == null ? null : Clip(clip);
		return source;
	}

	/// <summary>A blank clip of one second.</summary>
	public static AudioClip Clip(string name)
	{
		return new AudioClip(name, 1);
	}

	/// <summary>An Animation whose default clip has these events: time, function name, time, ...</summary>
	public static Animation Anim(GameObject go, bool playAutomatically, string clip, float length, params object[] events)
	{
		Animation animation = go.AddComponent<Animation>();
		animation.playAutomatically = playAutomatically;
		animation.clip = AddClip(animation, clip, length, events);
		return animation;
	}

	public static AnimationClip AddClip(Animation animation, string name, float length, params object[] events)
	{
		AnimationClip clip = new AnimationClip(name, length);
		for (int i = 0; i + 1 < events.Length; i += 2)
		{
			clip.AddEvent(new AnimationEvent { time = (float)events[i], functionName = (string)events[i + 1] });
		}
		animation.AddClip(clip, name);
		return clip;
	}

	public static Camera Cam(string name, Transform parent, float x, float y, float z)
	{
		GameObject go = Obj(name, parent, x, y, z);
		go.tag = "MainCamera";
		Camera camera = go.AddComponent<Camera>();
		camera.orthographicSize = 5;
		go.AddComponent<AudioListener>();
		return camera;
	}
}
