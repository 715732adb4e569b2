using UnityEngine;

/// <summary>
/// Carries one bullet request into SpawnBulletCommand. Target, damage and fire position are
/// writable from outside; prefab, fx and source type have private setters, so only this class can
/// set them.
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
        /// Set only inside this class, so it stays at the enum default unless changed here.
        /// </summary>
        public BulletType BulletPrefab
        {
            get => _bulletPrefab;
            private set => _bulletPrefab = value;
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

        #endregion
    }
