using System;

/// <summary>
/// The swipe controls' last direction, which a new level sets back to stopped.
/// </summary>
public class SwipeControls
{
	public static String sStopped = "Stopped";
	public static String sLastDirection = sStopped;
}
