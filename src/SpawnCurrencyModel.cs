using UnityEngine;

/// <summary>
/// Both setters are private, so the values come through the constructor only.
/// </summary>
public class SpawnCurrencyModel
    {
        #region Fields

        private int _amount;
        private Vector3 _spawnPosition;

        #endregion

        public SpawnCurrencyModel(int amount, Vector3 spawnPosition)
        {
            _amount = amount;
            _spawnPosition = spawnPosition;
        }

        #region Properties

        public int Amount
        {
            get => _amount;
            private set => _amount = value;
        }

        public Vector3 SpawnPosition
        {
            get => _spawnPosition;
            private set => _spawnPosition = value;
        }

        #endregion
    }
