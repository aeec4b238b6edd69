/*
 * Holds twenty curves that can be edited in the Unity inspector and returns one of them by its
 * number. Each field starts with the same two keyframes. The first is at time 0 with value 0 and
 * an out-tangent of 1. The second is at time 1 with value 1 and an in-tangent of 1. Together they
 * make a straight ramp from 0 to 1 until edited. GetAnimationCurve maps the numbers 1 to 20 onto
 * these fields, so callers choose a curve by an integer rather than by field name.
 */
using UnityEngine;

public class AnimationCurvesProvider : MonoBehaviour {
 
	/// <summary>
	/// Keyframe arguments are time, value, inTangent and outTangent, so the slope is 1 leaving the
	/// first key and entering the second, giving a linear 0 to 1 ramp.
	/// </summary>
	public AnimationCurve AnimationCurve1 = new AnimationCurve(
		  new Keyframe(0, 0, 0, 1),
		  new Keyframe(1, 1, 1, 0));

	public AnimationCurve AnimationCurve2 = new AnimationCurve(
		  new Keyframe(0, 0, 0, 1),
		  new Keyframe(1, 1, 1, 0));


	public AnimationCurve AnimationCurve3 = new AnimationCurve(
	  new Keyframe(0, 0, 0, 1),
	  new Keyframe(1, 1, 1, 0));
	
	public AnimationCurve AnimationCurve4 = new AnimationCurve(
	  new Keyframe(0, 0, 0, 1),
	  new Keyframe(1, 1, 1, 0));
	
	public AnimationCurve AnimationCurve5 = new AnimationCurve(
	  new Keyframe(0, 0, 0, 1),
	  new Keyframe(1, 1, 1, 0));
	
	public AnimationCurve AnimationCurve6 = new AnimationCurve(
	  new Keyframe(0, 0, 0, 1),
	  new Keyframe(1, 1, 1, 0));


	public AnimationCurve AnimationCurve7 = new AnimationCurve(
	  new Keyframe(0, 0, 0, 1),
	  new Keyframe(1, 1, 1, 0));
	
	public AnimationCurve AnimationCurve8 = new AnimationCurve(
	  new Keyframe(0, 0, 0, 1),
	  new Keyframe(1, 1, 1, 0));
	
	public AnimationCurve AnimationCurve9 = new AnimationCurve(
	  new Keyframe(0, 0, 0, 1),
	  new Keyframe(1, 1, 1, 0));
	
	public AnimationCurve AnimationCurve10 = new AnimationCurve(
	  new Keyframe(0, 0, 0, 1),
	  new Keyframe(1, 1, 1, 0));



	public AnimationCurve AnimationCurve11 = new AnimationCurve(
	  new Keyframe(0, 0, 0, 1),
	  new Keyframe(1, 1, 1, 0));
	
	public AnimationCurve AnimationCurve12 = new AnimationCurve(
	  new Keyframe(0, 0, 0, 1),
	  new Keyframe(1, 1, 1, 0));
	
	public AnimationCurve AnimationCurve13 = new AnimationCurve(
	  new Keyframe(0, 0, 0, 1),
	  new Keyframe(1, 1, 1, 0));
	
	public AnimationCurve AnimationCurve14 = new AnimationCurve(
	  new Keyframe(0, 0, 0, 1),
	  new Keyframe(1, 1, 1, 0));
	
	public AnimationCurve AnimationCurve15 = new AnimationCurve(
	  new Keyframe(0, 0, 0, 1),
	  new Keyframe(1, 1, 1, 0));
	
	public AnimationCurve AnimationCurve16 = new AnimationCurve(
	  new Keyframe(0, 0, 0, 1),
	  new Keyframe(1, 1, 1, 0));
	
	public AnimationCurve AnimationCurve17 = new AnimationCurve(
	  new Keyframe(0, 0, 0, 1),
	  new Keyframe(1, 1, 1, 0));
	
	public AnimationCurve AnimationCurve18 = new AnimationCurve(
	  new Keyframe(0, 0, 0, 1),
	  new Keyframe(1, 1, 1, 0));
	
	public AnimationCurve AnimationCurve19 = new AnimationCurve(
	  new Keyframe(0, 0, 0, 1),
	  new Keyframe(1, 1, 1, 0));
	
	public AnimationCurve AnimationCurve20 = new AnimationCurve(
	  new Keyframe(0, 0, 0, 1),
	  new Keyframe(1, 1, 1, 0));

	
	/// <summary>
	/// Numbers are 1-based, so 1 returns AnimationCurve1 and 20 returns AnimationCurve20; 0,
	/// negatives and anything above 20 fall through the switch.
	/// </summary>
	public AnimationCurve GetAnimationCurve (int animationCurveNumber)
	{
		// Stays null when no case matches, so callers must handle a null result for out-of-range
		// numbers.
		AnimationCurve	animationCurve = null;
		
		switch(animationCurveNumber)
		{
			case 1:  animationCurve = AnimationCurve1;  break;
			case 2:  animationCurve = AnimationCurve2;  break;
			case 3:  animationCurve = AnimationCurve3;  break;
			case 4:  animationCurve = AnimationCurve4;  break;
			case 5:  animationCurve = AnimationCurve5;  break;
			case 6:  animationCurve = AnimationCurve6;  break;
			case 7:  animationCurve = AnimationCurve7;  break;
			case 8:  animationCurve = AnimationCurve8;  break;
			case 9:  animationCurve = AnimationCurve9;  break;
			case 10: animationCurve = AnimationCurve10; break;
			case 11: animationCurve = AnimationCurve11; break;
			case 12: animationCurve = AnimationCurve12; break;
			case 13: animationCurve = AnimationCurve13; break;
			case 14: animationCurve = AnimationCurve14; break;
			case 15: animationCurve = AnimationCurve15; break;
			case 16: animationCurve = AnimationCurve16; break;
			case 17: animationCurve = AnimationCurve17; break;
			case 18: animationCurve = AnimationCurve18; break;
			case 19: animationCurve = AnimationCurve19; break;
			case 20: animationCurve = AnimationCurve20; break;
		}
		
		// AnimationCurve is a class, so this is the field's own instance and any keyframe changes
		// made by the caller alter this component's curve.
		return animationCurve;
	}

}
