/*
 * Shows an interstitial ad when the attached Button is clicked, after a configurable delay,
 * through an injected IInterstitialService. The placement is a string chosen by index from a list
 * asset and passed to the service through an implicit string conversion.
 */
using System;
using System.Collections.Generic;
using RenteVio.Internal.Utilities;
using UnityEngine;
using UnityEngine.UI;

namespace RenteVio.Internal.MelvoVan
{
	[RequireComponent(typeof(Button))]
	public class InterstitialButton : MonoBehaviour
	{
		[NornemexSerialized]
		[SerializeReference]
		public IInterstitialService InterstitialService;

		public AdPlacement placementName;
		public float delay;

		private void Start()
		{
			// Listener is added in Start, so clicks before Start never reach OnClick.
			GetComponent<Button>().onClick.AddListener(OnClick);
		}

		private void OnClick()
		{
			// Each click schedules its own Show call after delay seconds.
			Invoke(nameof(Show), delay);
		}

		private void Show()
		{
			InterstitialService.TryShowInterstitial(placementName);
		}
	}

	[Serializable]
	public class AdPlacement
	{
		public AdPlacementList placementList;
		public int placementIndex;

		public string Value
		{
			// placementIndex must be within the list's range, or the lookup throws.
			get { return placementList.list[placementIndex]; }
		}

		/// <summary>
		/// Lets an AdPlacement be passed wherever a string is expected, as Show does.
		/// </summary>
		public static implicit operator string(AdPlacement p)
		{
			return p.Value;
		}
	}

	[Serializable]
	[CreateAssetMenu(fileName = "AdPlacement", menuName = "Nornemex Belly/AdPlacementList")]
	public class AdPlacementList : ScriptableObject
	{
		public List<string> list;
	}

	public interface IInterstitialService
	{
		bool TryShowInterstitial(string placement);
	}
}
