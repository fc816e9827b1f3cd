// A small working replacement for SpriteManager 2's SpriteBase, written from its callers: the
// delegate a sprite calls when a non-looping animation ends.
using UnityEngine;

public class SpriteBase : MonoBehaviour
{
	public delegate void AnimCompleteDelegate(SpriteBase sprite);

	protected AnimCompleteDelegate animCompleteDelegate;

	public void SetAnimCompleteDelegate(AnimCompleteDelegate del)
	{
		animCompleteDelegate = del;
	}
}
