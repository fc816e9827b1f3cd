// A small working replacement for SpriteManager 2's PackedSprite, written from its callers: a sprite
// on a 4-vertex quad mesh with named, timed animations. Nothing is drawn; animations started are logged.
using System.Collections.Generic;
using UnityEngine;

public class PackedSprite : SpriteBase
{
	class Anim
	{
		public string name;
		public float length;
		public bool loop;
	}

	readonly List<Anim> anims = new List<Anim>();
	Anim current;
	float played;
	bool animating;
	int frame;

	/// <summary>The quad's size in world units, set by whoever builds the sprite.</summary>
	public float width = 1, height = 1;

	/// <summary>Set by whoever builds the sprite: its animations in index order.</summary>
	public void AddAnimation(string name, float length, bool loop)
	{
		anims.Add(new Anim { name = name, length = length, loop = loop });
	}

	/// <summary>Builds the quad (white vertex colours), vertices 0 and 3 on top, 1 and 2 at the bottom.</summary>
	void Awake()
	{
		MeshFilter filter = GetComponent<MeshFilter>() ?? gameObject.AddComponent<MeshFilter>();
		if (GetComponent<MeshRenderer>() == null) gameObject.AddComponent<MeshRenderer>();
		float w = width / 2, h = height / 2;
		Mesh mesh = new Mesh();
		mesh.vertices = new[] { new Vector3(-w, h, 0), new Vector3(-w, -h, 0), new Vector3(w, -h, 0), new Vector3(w, h, 0) };
		mesh.colors = new[] { Color.white, Color.white, Color.white, Color.white };
		mesh.triangles = new[] { 0, 3, 1, 3, 2, 1 };
		mesh.uv = new[] { new Vector2(0, 1), new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1) };
		mesh.RecalculateBounds();
		filter.mesh = mesh;
	}

	public void PlayAnim(int index)
	{
		if (index < anims.Count) Play(anims[index]);
		else Debug.LogError(name + " has no animation " + index);
	}

	public void PlayAnim(string animName)
	{
		Anim a = anims.Find(x => x.name == animName);
		if (a != null) Play(a);
		else Debug.LogError(name + " has no animation " + animName);
	}

	/// <summary>Plays the animation only when it is not already playing.</summary>
	public void DoAnim(int index)
	{
		if (!animating || current != anims[index]) PlayAnim(index);
	}

	void Play(Anim a)
	{
		current = a;
		played = 0;
		frame = 0;
		animating = true;
		Debug.Log("[sprite] " + name + ": " + a.name);
	}

	public void SetCurFrame(int index)
	{
		frame = index;
	}

	public void RevertToStatic()
	{
		animating = false;
		current = null;
	}

	public void PauseAnim()
	{
		animating = false;
	}

	public bool IsAnimating()
	{
		return animating;
	}

	/// <summary>The end of a non-looping animation calls the anim-complete delegate.</summary>
	void Update()
	{
		if (!animating) return;
		played += Time.deltaTime;
		if (played < current.length) return;
		if (current.loop)
		{
			played -= current.length;
			return;
		}
		animating = false;
		if (animCompleteDelegate != null) animCompleteDelegate(this);
	}
}
