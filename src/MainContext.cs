/*
 * Sets up the game's StrangeIoC context. On launch it hands the cross-context binder to the
 * options root. It then creates the style controller and the skin services, binding each one as a
 * ready-made value. Last, it runs the bootstrap manager and flags the context ready. The skin
 * objects are built in dependency order: the stages provider takes the common options' color
 * stages, and the initializer and initializing service receive the provider and wrapper made just
 * before them. The context also pauses by way of the global time scale and logs analytics on quit.
 */
using LevityDefender.Utils;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using UnityEngine;
using RenteVio.Internal.MetaSystems;
using LevityDefender;
using MatchingFlow;

public class MainContext : MVCSContext
{
	private OptionsRoot optionsRoot;

	public MainContext(MonoBehaviour view, bool autoStartup, OptionsRoot optionsRoot) : base(view, autoStartup)
	{
		this.optionsRoot = optionsRoot;
	}

	override public void Launch()
	{
		base.Launch();

		// The as-cast yields null if the binder is not cross-context, and every call below relies
		// on it being non-null.
		ICrossContextInjectionBinder injectionBinder = this.injectionBinder as ICrossContextInjectionBinder;
		// Options are bound before any service is created, so anything bound or bootstrapped
		// afterwards can inject them.
		optionsRoot.BindOptions(injectionBinder);

		IStyleController styleController = new StyleController();
		injectionBinder.Bind<IStyleController>().ToValue(styleController);
		styleController.InitStyleSheets();

		ISkinsInitializingWrapper skinsInitializingWrapper = new SkinsInitializingWrapper();
		injectionBinder.Bind<ISkinsInitializingWrapper>().ToValue(skinsInitializingWrapper);
		ISkinsManipulationService skinsManipulationService = new SkinsManipulationService();
		injectionBinder.Bind<ISkinsManipulationService>().ToValue(skinsManipulationService);
		ISkinsStagesProvider skinsStagesProvider = new SkinsStagesProvider(optionsRoot.CommonOptions.SkinsColorStages);
		injectionBinder.Bind<ISkinsStagesProvider>().ToValue(skinsStagesProvider);
		ISkinsInitializer skinsInitializer = new SkinsInitializer(skinsStagesProvider, skinsInitializingWrapper);
		injectionBinder.Bind<ISkinsInitializer>().ToValue(skinsInitializer);
		ISkinsInitializingService skinsInitializingService = new SkinsInitializingService(skinsInitializer, skinsInitializingWrapper);
		injectionBinder.Bind<ISkinsInitializingService>().ToValue(skinsInitializingService);

		// Bootstrap runs only after all of the values above are bound, and the ready flag is set
		// after it returns.
		IBootstrapManager bootstrapManager = new DefaultBootstrapManager(injectionBinder);
		bootstrapManager.Initialize();
		ContextHolder.SetContextReady();
	}
	
	protected override void mapBindings()
	{
		base.mapBindings();
	}

	public void SetPause(bool isPause)
	{
		// A time scale of zero stops Unity's scaled time and physics, and one restores normal
		// speed.
		Time.timeScale = isPause ? 0 : 1;
	}

	public void LogAppQuit()
	{
		AnalyticsManager.LogGameSessionAndAdRevenue(true);
	}
}
