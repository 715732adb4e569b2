/*
 * Bundles one enemy spawn request with its type, spawn and attack points, camp flag, owner,
 * network id and level, all fixed at construction.
 */
using UnityEngine;

/// <summary>
/// The fields are readonly, so the values come through the constructor only.
/// </summary>
public class SpawnEnemyModel
    {
        #region Fields

        private readonly EnemyType _type;
        /// <summary>
        /// Vector3 is a struct, so these hold copies, and later changes to the caller's vectors
        /// leave the model unchanged.
        /// </summary>
        private readonly Vector3 _spawnPosition;
        private readonly Vector3 _attackPoint;
        private readonly bool _attackCamp;
        private readonly Owner _enemyOwner;
        private readonly int _netId;
        private readonly int _level;

        #endregion

        /// <summary>
        /// Arguments are stored as given, with no checks, so a zero or negative level or netId
        /// passes through unchanged.
        /// </summary>
        public SpawnEnemyModel(EnemyType type, Vector3 spawnPosition, Vector3 attackPoint, bool attackCamp, Owner enemyOwner, int netId, int level)
        {
            _type = type;
            _spawnPosition = spawnPosition;
            _attackPoint = attackPoint;
            _attackCamp = attackCamp;
            _enemyOwner = enemyOwner;
            _netId = netId;
            _level = level;
        }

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
