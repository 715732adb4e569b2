/*
 * Takes a two-string impression callback and returns without storing or invoking it.
 */
using System;

public class GAAequusIntegration
{
	public static void ListenForImpressions(Action<string, string> callback)
	{
	}
}
