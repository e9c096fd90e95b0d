/*
 * Runs the game's scale and rotation animations through iTween. The pop-up calls bounce an
 * object's scale up to a given size, or down to one thousandth, over 0.5 s (0.25 s for the fast
 * one), after a delay. The turn calls rotate about the z axis.
 */
using UnityEngine;

//Animaciones del juego sobre iTween.
public class GameEffects
{
	private static Vector3 hiddenScale = new Vector3(0.001f, 0.001f, 0.001f);

	public static void PopUpElementWithRebound(GameObject element, Vector3 scale, float delay)
	{
		iTween.ScaleTo(element, iTween.Hash("scale", scale, "time", 0.5f, "delay", delay, "easetype", iTween.EaseType.easeOutBounce));
	}

	public static void PopUpElementWithReboundAndSound(GameObject element, Vector3 scale, float delay)
	{
		PopUpElementWithRebound(element, scale, delay);
		// The sound starts at once and does not wait for delay, so with a delay of 1 s it plays 1
		// s before the object grows.
		AudioSource sound = element.GetComponent<AudioSource>();
		if(sound != null)
			sound.Play();
	}

	public static void PopDownElementWithRebound(GameObject element, float delay)
	{
		iTween.ScaleTo(element, iTween.Hash("scale", hiddenScale, "time", 0.5f, "delay", delay, "easetype", iTween.EaseType.easeOutBounce));
	}

	public static void FastPopDownElementWithRebound(GameObject element, float delay)
	{
		iTween.ScaleTo(element, iTween.Hash("scale", hiddenScale, "time", 0.25f, "delay", delay, "easetype", iTween.EaseType.easeOutBounce));
	}

	//Gira sin parar, una vuelta cada "time" segundos
	public static void Turn360Element(GameObject element, float time, bool clockwise)
	{
		// iTween's RotateBy counts amount in whole turns, so -1 on z is one clockwise turn per
		// "time"; with time 2 it turns once every 2 s.
		iTween.RotateBy(element, iTween.Hash("amount", new Vector3(0f, 0f, clockwise ? -1f : 1f), "time", time, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
	}

	//Da "turns" vueltas en "time" segundos y se para
	public static void Turn360ElementAndStop(GameObject element, float turns, float time)
	{
		// The amount is negative, so the object always turns clockwise; turns 2.5 over time 5
		// gives half a turn per second.
		iTween.RotateBy(element, iTween.Hash("amount", new Vector3(0f, 0f, -turns), "time", time, "easetype", iTween.EaseType.linear));
	}
}
