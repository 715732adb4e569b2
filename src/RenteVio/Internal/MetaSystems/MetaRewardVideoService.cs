/*
 * Serializable service that holds an inspector-chosen rewarded video implementation by reference
 * and exposes it read-only.
 */
using System;
using RenteVio.Internal.MelvoVan;
using RenteVio.Internal.Utilities;
using UnityEngine;

namespace RenteVio.Internal.MetaSystems
{
    [Serializable]
    public class MetaRewardVideoService : IService
    {
        [NornemexSerialized]
        [SerializeReference]
        private IRewardedVideoService _rewardedVideoService = null;

        public IRewardedVideoService RewardedVideo => _rewardedVideoService;
    }
}
