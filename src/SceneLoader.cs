using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public class SceneLoader : MonoBehaviour
{
	[Header("References")]
	[SerializeField] private ProgressBar loadingBar;
		
	private float loadingTime;

	private const float MaxLoadingTime = 10;
	
	private const float ConfigLoadingTime = 3;
	
	private bool _isCompleted;

	public void Awake()
	{
		ContextHolder.ContextReady += OnInitialized;
	}

	/// <summary>Событие деактивации MonoBehaviour</summary>
	private void OnDisable() { ContextHolder.ContextReady -= OnInitialized; }

	/// <summary>Событие на инициализацию</summary>
	private void OnInitialized()
	{
#if UNITY_EDITOR
		loadingTime = 0.5f;
#else
		loadingTime = Singleton<FPSController>.Instance.LowEndDevice ? 1 : 2;
#endif

#if DEBUG_ENABLED
		Debug.Log($"LoadingTime: {loadingTime}");
#endif	
	}

	/// <summary>
	/// Update is called every time we render a frame
	/// </summary>
	private void Update()
	{
		if (_isCompleted || loadingBar == null)
			return;
		
		loadingTime -= Time.deltaTime;
		
		loadingBar.progressUpdate(Time.deltaTime);
		
		if (loadingBar.completedProgress && loadingTime <= 0)
			ChangeScene();
	}

	/// <summary>
	/// Осуществляем смену сцены
	/// </summary>
	private void ChangeScene()
	{
		_isCompleted = true;
		ApplicationContextView.FinishIntro();
		Object.Destroy(gameObject);
	}
}
