/*
 * Takes a string impression callback and returns without storing or invoking it.
 */
using System;

public class GATopOnIntegration
{
	public static void ListenForImpressions(Action<string> callback)
	{
	}
}
