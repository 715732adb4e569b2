using UnityEngine;

/// <summary>
/// Every setter is private and there is no constructor, so outside code can only read these values.
/// Both Transforms stay null and HitRadius stays zero unless set inside this class.
/// </summary>
public class SpawnDamageFxModel
    {
        #region Fields

        private PooledFxType _fxType;
        private Transform _damagePosition;
        private Transform _damagedObject;
        private float _hitRadius;

        #endregion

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
