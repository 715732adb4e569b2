/*
 * Creates a currency pickup from the CurrencyContainer prefab for the injected SpawnCurrencyModel.
 * StrangeIoC fills the [Inject] properties before Execute runs. The new object is parented under
 * CommonOptions.CurrenciesContainer, then placed in world space, and its ICurrencyContainer
 * component receives the model's amount.
 */
using JetBrains.Annotations;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using UnityEngine;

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
        /// Drops a currency container holding the model's amount where the model says, at the
        /// options' currency height, under the currencies container.
        /// </summary>
        public override void Execute()
        {
            // A new object is instantiated on every call rather than taken from a pool.
            GameObject container = Object.Instantiate(PrefabsManager.LoadPrefab(Prefabs.CurrencyContainer), CommonOptions.CurrenciesContainer);
            // Only X and Z come from the model, and the height always comes from EnemyOptions: a
            // spawn position of (3, 7, 5) with CurrencyPositionY 0.5 puts the container at (3,
            // 0.5, 5).
            container.transform.position = new Vector3(Data.SpawnPosition.x, EnemyOptions.CurrencyPositionY, Data.SpawnPosition.z);
            container.GetComponent<ICurrencyContainer>().CurrencyAmount = Data.Amount;
        }
        
        #endregion
    }
