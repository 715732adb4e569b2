/*
 * Static method takes an impression callback and returns without storing or invoking it.
 */
using System;
using UnityEngine;

public class GAHyperBidIntegration : MonoBehaviour
{
	public static void ListenForImpressions(Action<string> callback)
	{
	}
}
