/*
 * Takes a string impression callback and returns without storing or invoking it.
 */
using System;

public class GAMopubIntegration
{
	public static void ListenForImpressions(Action<string> callback)
	{
	}
}
