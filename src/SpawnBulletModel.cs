using System;
using UnityEngine;

/// <summary>
/// Carries one bullet request into SpawnBulletCommand. Target, damage, fire position, prefab, life
/// time and hit callback are writable from outside; fx and source type have private setters, so
/// only this class can set them.
/// </summary>
public class SpawnBulletModel
    {
        #region Fields

        private IEnemy _targetEnemy;
        private float _customDamage;
        private Transform _firePosition;
        private BulletType _bulletPrefab;
        private ShootFxType _fxPrefab;
        private DamageSourceType _sourceType;
        private float _bulletLifeTime;
        private Action<IEnemy> _onCollisionCallback;

        #endregion

        #region Properties

        public IEnemy TargetEnemy
        {
            get => _targetEnemy;
            set => _targetEnemy = value;
        }

        public float CustomDamage
        {
            get => _customDamage;
            set => _customDamage = value;
        }

        public Transform FirePosition
        {
            get => _firePosition;
            set => _firePosition = value;
        }

        /// <summary>
        /// Stays at the enum default unless the shooter sets it.
        /// </summary>
        public BulletType BulletPrefab
        {
            get => _bulletPrefab;
            set => _bulletPrefab = value;
        }

        public ShootFxType FxPrefab
        {
            get => _fxPrefab;
            private set => _fxPrefab = value;
        }

        public DamageSourceType SourceType
        {
            get => _sourceType;
            private set => _sourceType = value;
        }

        /// <summary>
        /// Seconds the bullet may fly before it is released without a hit.
        /// </summary>
        public float BulletLifeTime
        {
            get => _bulletLifeTime;
            set => _bulletLifeTime = value;
        }

        /// <summary>
        /// Called with the enemy the bullet hits; null when the shooter needs no report.
        /// </summary>
        public Action<IEnemy> OnCollisionCallback
        {
            get => _onCollisionCallback;
            set => _onCollisionCallback = value;
        }

        #endregion
    }
