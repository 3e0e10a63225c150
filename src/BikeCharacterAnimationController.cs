/*
 * Drives a bike rider's Animation component. Awake registers the assigned clips, finds their
 * states, and sets up two additive lean poses and an additive flapping loop over a base clip.
 * Callers set lean and velocity targets through Lean and Velocity. Each LateUpdate eases the
 * current values toward those targets, then writes the lean as the lean poses' clip time and the
 * velocity as the flapping playback speed. Menu idle and gifting clips play on request, and
 * DoReset zeroes both targets and current values.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
[RequireComponent(typeof(BikeCharacter))]
[AddComponentMenu("BXP/Logic/Character/BikeCharacterAnimationController")]
public class BikeCharacterAnimationController : BikeCharacterController
{
	public float leanDamping;
	
	public float flappingDamping;
	
	public AnimationClip baseClip;
	
	public AnimationClip leanForward;
	
	public AnimationClip leanBackward;
	
	public AnimationClip flapping;
	
	public AnimationClip menuIdle;
	
	public AnimationClip menuIdleFemale;
	
	public AnimationClip gifting;
	
	private float currentLean;
	
	private float currentFlapping;
	
	private float targetLean;
	
	private float targetFlapping;
	
	private AnimationState baseState;
	
	private AnimationState leanForwardState;
	
	private AnimationState leanBackwardState;
	
	private AnimationState flappingState;
	
	private AnimationState menuIdleState;
	
	private AnimationState menuIdleFemaleState;
	
	private AnimationState giftingState;

	protected override void Awake()
	{
		base.Awake();
		TryAddClip(baseClip);
		TryAddClip(leanForward);
		TryAddClip(leanBackward);
		TryAddClip(flapping);
		TryAddClip(menuIdle);
		TryAddClip(menuIdleFemale);
		TryAddClip(gifting);
		// Clips are matched to states by name; the assigned clips were added above, so only an
		// unassigned clip leaves its state null and its setup skipped.
		foreach (AnimationState animationState in animation)
		{
			if (baseClip && animationState.name.Equals(baseClip.name))
			{
				baseState = animationState;
				continue;
			}
			if (leanForward && animationState.name.Equals(leanForward.name))
			{
				leanForwardState = animationState;
				continue;
			}
			if (leanBackward && animationState.name.Equals(leanBackward.name))
			{
				leanBackwardState = animationState;
				continue;
			}
			if (flapping && animationState.name.Equals(flapping.name))
			{
				flappingState = animationState;
				continue;
			}
			if (menuIdle && animationState.name.Equals(menuIdle.name))
			{
				menuIdleState = animationState;
				continue;
			}
			if (menuIdleFemale && animationState.name.Equals(menuIdleFemale.name))
			{
				menuIdleFemaleState = animationState;
				continue;
			}
			if (gifting && animationState.name.Equals(gifting.name))
			{
				giftingState = animationState;
			}
		}
		if (leanForwardState)
		{
			// Speed 0 freezes each lean pose, so only normalizedTime, written by ApplyLean, picks
			// how far into the pose the rider is; full weight on layer 10 adds it on top of the
			// base clip.
			leanForwardState.blendMode = AnimationBlendMode.Additive;
			leanForwardState.enabled = true;
			leanForwardState.wrapMode = WrapMode.ClampForever;
			leanForwardState.normalizedTime = 0f;
			leanForwardState.weight = 1f;
			leanForwardState.speed = 0f;
			leanForwardState.layer = 10;
		}
		if (leanBackwardState)
		{
			leanBackwardState.blendMode = AnimationBlendMode.Additive;
			leanBackwardState.enabled = true;
			leanBackwardState.wrapMode = WrapMode.ClampForever;
			leanBackwardState.normalizedTime = 0f;
			leanBackwardState.weight = 1f;
			leanBackwardState.speed = 0f;
			leanBackwardState.layer = 10;
		}
		if (flappingState)
		{
			// The flapping loop starts with speed 0 and stays still until LateUpdate copies the
			// eased velocity into its speed, so faster riding flaps faster.
			flappingState.blendMode = AnimationBlendMode.Additive;
			flappingState.enabled = true;
			flappingState.wrapMode = WrapMode.Loop;
			flappingState.speed = 0f;
			flappingState.weight = 1f;
			flappingState.layer = 11;
		}
		if (menuIdleState)
		{
			menuIdleState.wrapMode = WrapMode.Loop;
		}
		if (menuIdleFemaleState)
		{
			menuIdleFemaleState.wrapMode = WrapMode.Loop;
		}
		if (giftingState)
		{
			giftingState.wrapMode = WrapMode.Once;
		}
		if (baseState)
		{
			baseState.enabled = true;
			animation.Play(baseState.name);
		}
	}

	private void LateUpdate()
	{
		// The lerp factor is damping times frame time, clamped to 1. For example, damping 5 at
		// 0.02 s gives 0.1, so each frame closes 10% of the gap to the target.
		currentFlapping = Mathf.Lerp(currentFlapping, targetFlapping, flappingDamping * Time.deltaTime);
		currentLean = Mathf.Lerp(currentLean, targetLean, leanDamping * Time.deltaTime);
		ApplyLean(currentLean);
		if (flappingState)
			flappingState.speed = currentFlapping;
	}

	public void MenuIdle()
	{
		// The idle clip is chosen by Character.IsFemale; if the matching state was never found,
		// nothing plays.
		if (!Character.IsFemale)
		{
			if (menuIdleState)
			{
				animation.Play(menuIdle.name);
			}
		}
		else if (menuIdleFemaleState)
		{
			animation.Play(menuIdleFemale.name);
		}
	}
	
	public void Gifting()
	{
		if (giftingState)
		{
			animation.Play(giftingState.name);
		}
	}

	public void Lean(float lean)
	{
		targetLean = lean;
	}

	public void Velocity(float velocity)
	{
		targetFlapping = velocity;
	}

	public override void DoReset()
	{
		base.DoReset();
		// Clearing both target and current stops the easing from carrying the old pose or flap
		// speed past the reset.
		targetLean = currentLean = 0f;
		targetFlapping = currentFlapping = 0f;
	}

	public override void Pause()
	{
		// Disabling the component halts every state, including the additive layers, until Continue
		// re-enables it.
		animation.enabled = false;
		base.Pause();
	}

	public override void Continue()
	{
		base.Continue();
		animation.enabled = true;
	}

	private void ApplyLean(float lean)
	{
		// Lean is applied only when both poses exist. A positive lean advances the forward pose's
		// time, while the backward pose gets the opposite sign.
		if (leanForwardState && leanBackwardState)
		{
			leanBackwardState.normalizedTime = -lean;
			leanForwardState.normalizedTime = lean;
		}
	}

	private void TryAddClip(AnimationClip clip)
	{
		if (clip)
		{
			// The GetClip check skips a clip already present under that name. An unassigned clip
			// is only logged, and its state stays null.
			if (!animation.GetClip(clip.name))
			{
				animation.AddClip(clip, clip.name);
			}
		}
		else
		{
			Debug.LogError("Missing animation clip!");
		}
	}
}
