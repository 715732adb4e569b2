using UnityEngine;

/// <summary>
/// Both setters are private and there is no constructor, so Amount stays zero and SpawnPosition
/// stays Vector3.zero unless set inside this class.
/// </summary>
public class SpawnCurrencyModel
    {
        #region Fields

        private int _amount;
        private Vector3 _spawnPosition;

        #endregion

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
