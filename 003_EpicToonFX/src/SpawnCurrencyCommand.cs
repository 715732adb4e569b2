using JetBrains.Annotations;
using strange.extensions.command.impl;
using strange.extensions.injector.api;

/// <summary>
/// Created through StrangeIoC reflection, so the attribute keeps it from being flagged as unused.
/// </summary>
[UsedImplicitly]
    public class SpawnCurrencyCommand : Command
    {
        #region Fields

        private PrefabsManager _prefabsManager;
        private SpawnCurrencyModel _spawnCurrencyModel;
        private EnemyOptions _enemyOptions;
        private CommonOptions _commonOptions;

        #endregion
        
        #region Properties
        /// <summary>
        /// All four dependencies are set by property injection before Execute runs.
        /// </summary>
        [Inject]
        public PrefabsManager PrefabsManager
        {
            get => _prefabsManager;
            set => _prefabsManager = value;
        }
        [Inject]
        public SpawnCurrencyModel Data
        {
            get => _spawnCurrencyModel;
            set => _spawnCurrencyModel = value;
        }
        [Inject]
        public EnemyOptions EnemyOptions
        {
            get => _enemyOptions;
            set => _enemyOptions = value;
        }
        [Inject]
        public CommonOptions CommonOptions
        {
            get => _commonOptions;
            set => _commonOptions = value;
        }
        #endregion

        #region Commands

        /// <summary>
        /// Execute has an empty body, so firing this command spawns no currency.
        /// </summary>
        public override void Execute()
        {

        }
        
        #endregion
    }
