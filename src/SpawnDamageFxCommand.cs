/*
 * Plays one pooled damage fx described by the injected SpawnDamageFxModel. The fx type picks the
 * pool from FxPool.DefaultFxPools, the fx is moved to the damage transform's current position,
 * started, and then told to release itself back to that same pool when it finishes.
 */
using JetBrains.Annotations;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using UnityEngine.Pool;

[UsedImplicitly]
    public class SpawnDamageFxCommand : Command
    {
        #region Fields

        private PrefabsManager _prefabsManager;
        private SpawnDamageFxModel _spawnDamageFxModel;
        private FxPool _fxPool;
           
        #endregion

        #region Properties
        [Inject]
        public PrefabsManager PrefabsManager
        {
            get => _prefabsManager;
            set => _prefabsManager = value;
        }
        [Inject]
        public SpawnDamageFxModel Data
        {
            get => _spawnDamageFxModel;
            set => _spawnDamageFxModel = value;
        }
        [Inject] 
        public FxPool FxPool
        {
            get => _fxPool; 
            set => _fxPool = value;
        }
        

        #endregion

        #region Commands

        /// <summary>
        /// Plays the model's fx from its pool at the damage position; it goes back to the pool when
        /// it finishes.
        /// </summary>
        public override void Execute()
        {
            // DefaultFxPools supplies the fx here, not the ShootFxPools used for muzzle flashes.
            IObjectPool<IFx> pool = FxPool.DefaultFxPools[Data.FxType];
            IFx fx = pool.Get();
            // The position is copied once rather than parenting the fx to the damage transform.
            fx.Transform.position = Data.DamagePosition.position;
            fx.Play();
            fx.ReleaseToPoolOnFinish(pool);
        }
        
        #endregion
    }
