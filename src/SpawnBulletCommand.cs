/*
 * Fires one pooled bullet described by the injected SpawnBulletModel and plays a pooled muzzle fx
 * at the same spot. StrangeIoC fills the [Inject] properties before it calls Execute, so every
 * dependency is read through those properties. The bullet and the fx are both placed at the fire
 * position before they start, and the fx is handed its own pool so it can return there when it
 * finishes.
 */
using JetBrains.Annotations;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using UnityEngine.Pool;

[UsedImplicitly]
    public class SpawnBulletCommand : Command
    {
        #region Fields

        private SpawnBulletModel _spawnBulletModel;
        private CommonOptions _commonOptions;
        private BulletsPool _bulletsPool;
        private FxPool _fxPool;
        private PrefabsManager _prefabsManager;

        #endregion
        
        #region Properties
        [Inject]
        public SpawnBulletModel Data
        {
            get => _spawnBulletModel;
            set => _spawnBulletModel = value;
        }
        [Inject]
        public CommonOptions CommonOptions
        {
            get => _commonOptions;
            set => _commonOptions = value;
        }
        [Inject]
        public BulletsPool BulletsPool
        {
            get => _bulletsPool;
            set => _bulletsPool = value;
        }
        [Inject]
        public FxPool FxPool
        {
            get => _fxPool;
            set => _fxPool = value;
        }
        [Inject]
        public PrefabsManager PrefabsManager
        {
            get => _prefabsManager; 
            set => _prefabsManager = value;
        }
        #endregion


        #region Commands

        /// <summary>
        /// Takes a bullet of the model's type from the pool and shoots it from the fire position at
        /// the target, or along the fire position's forward when there is none, with the model's
        /// damage, and plays the muzzle fx there.
        /// </summary>
        public override void Execute()
        {
            // The pool is picked by the model's BulletPrefab value, so each bullet type draws from
            // its own pool.
            IBullet bullet = BulletsPool.Pools[Data.BulletPrefab].Get();
            // Position, source type and damage are set before either shoot call, so the shot
            // starts from the fire position with the right values.
            bullet.Transform.position = Data.FirePosition.position;
            bullet.SourceType = Data.SourceType;
            bullet.SetCustomDamage(Data.CustomDamage);
            // A non-null target makes the bullet aim at that enemy; otherwise it flies along the
            // fire position's forward axis as read at this moment.
            if (Data.TargetEnemy != null) bullet.ShootToTarget(Data.TargetEnemy);
            else bullet.ShootToDirection(Data.FirePosition.forward);

            IObjectPool<IFx> fxPool = FxPool.ShootFxPools[Data.FxPrefab];
            IFx fx = fxPool.Get();
            fx.Transform.position = Data.FirePosition.position;
            fx.Play();
            // The same pool the fx was taken from is passed back, so the finished fx returns to
            // the shoot fx pool of its own type.
            fx.ReleaseToPoolOnFinish(fxPool);
        }
        
        #endregion
    }
