using UnityEngine;

/// <summary>
/// The fields are readonly and no constructor assigns them, so every instance keeps the default
/// enum value, zero vectors and AttackCamp false.
/// </summary>
public class SpawnEnemyModel
    {
        #region Fields

        private readonly EnemyType _type;
        private readonly Vector3 _spawnPosition;
        private readonly Vector3 _attackPoint;
        private readonly bool _attackCamp;
        private readonly Owner _enemyOwner;
        private readonly int _netId;
        private readonly int _level;

        #endregion

        #region Properties

        public EnemyType Type => _type;
        public Vector3 SpawnPosition => _spawnPosition;
        public Vector3 AttackPoint => _attackPoint;
        public bool AttackCamp => _attackCamp;
        public Owner EnemyOwner => _enemyOwner;
        public int NetId => _netId;
        public int Level => _level;

        #endregion
    }
