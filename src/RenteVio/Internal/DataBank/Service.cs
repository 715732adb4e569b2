using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace RenteVio.Internal.DataBank
{
    /// <summary>
    /// Important static data that is itself a scriptable asset.
    /// </summary>
    public abstract class Service<T> :
        ServiceBase
        where T : class, IService
    {
        /// <summary>
        /// Guards OnStart so it runs on the first scene load only, while this asset is enabled.
        /// </summary>
        private bool anySceneLoaded;

        #region MonoBehaviour

        /// <summary>
        /// Register scene load event.
        /// </summary>
        protected virtual void OnEnable() => SceneManager.sceneLoaded += OnAnySceneLoaded;

        /// <summary>
        /// Unregister scene load event.
        /// </summary>
        protected virtual void OnDisable() => SceneManager.sceneLoaded -= OnAnySceneLoaded;

        private void OnAnySceneLoaded(Scene scene, LoadSceneMode mode)
        {
            if(!anySceneLoaded)
            {
                // Set before OnStart so a scene loaded from inside OnStart does not start it
                // twice.
                anySceneLoaded = true;
                // A kept proxy object gives this asset the per-frame calls that an asset does not get.
                MonoProxy proxy = new GameObject(name + " (MonoProxy)").AddComponent<MonoProxy>();
                Object.DontDestroyOnLoad(proxy.gameObject);
                proxy.OnUpdate += OnUpdate;
                proxy.OnFixedUpdate += OnFixedUpdate;
                OnStart();
            }
        }

        /// <summary>
        /// Called once any scene has been loaded and this service is active.
        /// </summary>
        protected abstract void OnStart();

        /// <summary>
        /// Called once per frame when service is active.
        /// </summary>
        protected abstract void OnUpdate();

        /// <summary>
        /// Called on FixedUpdate when services is active.
        /// </summary>
        protected abstract void OnFixedUpdate();

        #endregion
    }

    /// <summary>
    /// Important static data that is itself a scriptable asset.
    /// </summary>
    public abstract class ServiceBase : ReferenceBase,
        IService
    { }
}
