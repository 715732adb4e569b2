using System;
using UnityEngine;

namespace RenteVio.Internal.DataBank
{
    /// <summary>
    /// Provides <see cref="MonoBehaviour.Update"/>, <see cref="MonoBehaviour.FixedUpdate"/>.
    /// </summary>
    internal class MonoProxy : MonoBehaviour
    {
        /// <summary>
        /// Invoked once per frame.
        /// </summary>
        public event Action OnUpdate;
        /// <summary>
        /// Invoked on FixedUpdate.
        /// </summary>
        public event Action OnFixedUpdate;

        /// <inheritdoc />
        private void Update()
        {
            // Null when nobody subscribed, hence the conditional call.
            OnUpdate?.Invoke();
        }

        /// <inheritdoc />
        private void FixedUpdate()
        {
            OnFixedUpdate?.Invoke();
        }
    }
}
