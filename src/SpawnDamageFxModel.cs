/*
 * Holds one damage-fx request for SpawnDamageFxCommand, which uses FxType to pick a pool in
 * FxPool.DefaultFxPools and places the pooled fx at DamagePosition's position.
 */
using UnityEngine;

/// <summary>
/// Every setter is private, so outside code fills these values only through the constructor.
/// </summary>
public class SpawnDamageFxModel
    {
        #region Fields

        private PooledFxType _fxType;
        private Transform _damagePosition;
        private Transform _damagedObject;
        private float _hitRadius;

        #endregion

        /// <summary>
        /// DamagePosition is a Transform, not a Vector3, so the command reads its position when
        /// Execute runs, not when this model is built.
        /// </summary>
        public SpawnDamageFxModel(PooledFxType fxType, Transform damagePosition, Transform damagedObject, float hitRadius)
        {
            _fxType = fxType;
            _damagePosition = damagePosition;
            _damagedObject = damagedObject;
            _hitRadius = hitRadius;
        }

        #region Properties

        public PooledFxType FxType
        {
            get => _fxType;
            private set => _fxType = value;
        }

        public Transform DamagePosition
        {
            get => _damagePosition;
            private set => _damagePosition = value;
        }

        public Transform DamagedObject
        {
            get => _damagedObject;
            private set => _damagedObject = value;
        }

        public float HitRadius
        {
            get => _hitRadius;
            private set => _hitRadius = value;
        }

        #endregion
    }
