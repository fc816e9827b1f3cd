using UnityEngine;

/// <summary>
/// Positions an Animation's default clip by share of its length, e.g. 0.5 is the middle.
/// </summary>
public class AnimationHelper {

	/// <summary>
	/// Sets the time without playing.
	/// </summary>
	public static void SetToPercentage(Animation anim, float percentage) {
		AnimationState state = anim[anim.clip.name];
		state.time = percentage * state.length;
	}

	/// <summary>
	/// Sets the time, then plays on from there.
	/// </summary>
	public static void SetToPercentageAndPlay(Animation anim, float percentage) {
		SetToPercentage(anim, percentage);
		anim.Play(anim.clip.name);
	}
}
