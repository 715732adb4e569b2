using JetBrains.Annotations;
using strange.extensions.command.impl;
using strange.extensions.injector.api;

/// <summary>
/// Created through StrangeIoC reflection, so the attribute keeps it from being flagged as unused.
/// </summary>
[UsedImplicitly]
    public class SpawnDamageFxCommand : Command
    {
        #region Fields

        private PrefabsManager _prefabsManager;
        private SpawnDamageFxModel _spawnDamageFxModel;
        private FxPool _fxPool;
           
        #endregion

        #region Properties
        /// <summary>
        /// The pool, model and prefab manager come by property injection before Execute runs.
        /// </summary>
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
        /// Execute has an empty body, so firing this command spawns no damage fx.
        /// </summary>
        public override void Execute()
        {
        }
        
        #endregion
    }
