/*
 * Registers the game's dependency graph on one StrangeIoC injection binder and then starts play.
 * Initialize runs the binding steps in a fixed order: models and managers, the services looked up
 * on focus, the signals that have no command, and then the signal-to-command and view-to-mediator
 * maps, which it takes from that same binder. Apart from the scene lookup for EnemiesStateView,
 * nothing is constructed while binding; each instance is built when it is first injected. The
 * class keeps no state of its own besides the binder reference.
 */
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using UnityEngine;

namespace MatchingFlow
{
    /// <summary>
    /// Binds the game on the context's injection binder: each signal to the command of the same name,
    /// each view to the mediator of the same name, the managers, pools and models as single instances
    /// (made on their first injection), and the services the context root looks up. Then dispatches
    /// StartSignal, whose command starts the managers. The command and mediation binders are the ones
    /// the context made and bound before Launch.
    /// </summary>
    public class DefaultBootstrapManager : IBootstrapManager
    {
        /// <summary>
        /// Every step writes to this one binder. The command and mediation binders are also read
        /// out of it, not passed in, so the context must have bound them before Initialize runs.
        /// </summary>
        private readonly ICrossContextInjectionBinder injectionBinder;

        public DefaultBootstrapManager(ICrossContextInjectionBinder injectionBinder)
        {
            this.injectionBinder = injectionBinder;
        }

        public void Initialize()
        {
            // The order among these five calls matters less than that all of them finish before
            // the dispatch below. That way StartCommand is already mapped to its signal, and every
            // type that it or the managers it injects asks for already has a binding.
            BindModels();
            BindServices();
            BindSignals();
            BindCommands(injectionBinder.GetInstance<ICommandBinder>());
            BindMediators(injectionBinder.GetInstance<IMediationBinder>());

            // Dispatched last so that the command bound to StartSignal in BindCommands runs at
            // dispatch time against a fully bound graph. That command is where the managers bound
            // in BindModels are started.
            injectionBinder.GetInstance<StartSignal>().Dispatch();
        }

        /// <summary>
        /// Managers, pools and models: one instance each for the whole game.
        /// </summary>
        private void BindModels()
        {
            // ToSingleton with no value keeps construction lazy. DataManager, for example, is
            // created on its first injection and only then registers itself in MetaSystems.
            // MetaSystems.DataManager therefore stays unset until something has injected
            // DataManager.
            injectionBinder.Bind<DataManager>().ToSingleton();
            injectionBinder.Bind<StatesManager>().ToSingleton();
            injectionBinder.Bind<CurrencyManager>().ToSingleton();
            injectionBinder.Bind<CoinsPool>().ToSingleton();
            injectionBinder.Bind<EnemiesPool>().ToSingleton();
            injectionBinder.Bind<BulletsPool>().ToSingleton();
            injectionBinder.Bind<FxPool>().ToSingleton();
            injectionBinder.Bind<AdsManager>().ToSingleton();
            injectionBinder.Bind<IAPManager>().ToSingleton();
            injectionBinder.Bind<EventsManager>().ToSingleton();
            injectionBinder.Bind<PrefabsManager>().ToSingleton();
            injectionBinder.Bind<StatsHelper>().ToSingleton();
            injectionBinder.Bind<HapticManager>().ToSingleton();
            injectionBinder.Bind<DateManager>().ToSingleton();
            // Runs its coroutines on the context view, which it is given by name.
            injectionBinder.Bind<CoroutineExecutor>().ToSingleton();
            // The binding is keyed by IGameModel. Consumers share this one GameModel only when
            // they ask for the interface; a field typed as the concrete GameModel does not resolve
            // through this line.
            injectionBinder.Bind<IGameModel>().To<GameModel>().ToSingleton();
            injectionBinder.Bind<StrangeIoCBridge>().ToSingleton();
            injectionBinder.Bind<DebuggerWrapper>().ToSingleton();
            injectionBinder.Bind<OptimizationManager>().ToSingleton();
            // A scene view that other classes than its mediator inject by type.
            injectionBinder.Bind<EnemiesStateView>().ToValue(Object.FindObjectOfType<EnemiesStateView>());
        }

        /// <summary>
        /// The services MainContextRoot looks up.
        /// </summary>
        private void BindServices()
        {
            injectionBinder.Bind<IRouter>().To<Router>().ToSingleton();
            injectionBinder.Bind<ICoreGameConfigProvider>().To<CoreGameConfigProvider>().ToSingleton();
            // Bound by its own class rather than through an interface, unlike the two services
            // above, so lookups must ask for StageSignals itself.
            injectionBinder.Bind<StageSignals>().ToSingleton();
        }

        /// <summary>
        /// Signals with no command: one instance each, shared by whoever dispatches and listens.
        /// </summary>
        private void BindSignals()
        {
            // ToSingleton is what lets a listener hear a dispatch. Without it, each injection
            // would get its own signal object, and a listener added to one instance would never
            // see Dispatch called on another. Whoever dispatches OnPlayerAttackedSignal with a
            // hit's damage and whoever listens for it share this one object.
            injectionBinder.Bind<AttackFinishedSignal>().ToSingleton();
            injectionBinder.Bind<CampStatsUpdatedSignal>().ToSingleton();
            injectionBinder.Bind<EnemyDeadSignal>().ToSingleton();
            injectionBinder.Bind<ForceWinLevelSignal>().ToSingleton();
            injectionBinder.Bind<HideUpgradeCampPopupSignal>().ToSingleton();
            injectionBinder.Bind<HideUpgradeTowerPopupSignal>().ToSingleton();
            injectionBinder.Bind<KillAllEnemiesSignal>().ToSingleton();
            injectionBinder.Bind<OnCurrencyAmountUpdatedSignal>().ToSingleton();
            injectionBinder.Bind<OnEnemyUnfollowPlayerSignal>().ToSingleton();
            injectionBinder.Bind<OnPlayerAttackedSignal>().ToSingleton();
            injectionBinder.Bind<OnPlayerCampAttackedSignal>().ToSingleton();
            injectionBinder.Bind<OnTouchBeganSignal>().ToSingleton();
            injectionBinder.Bind<OnTouchMovedSignal>().ToSingleton();
            injectionBinder.Bind<OnTouchEndSignal>().ToSingleton();
            injectionBinder.Bind<PlayerStatsUpdatedSignal>().ToSingleton();
            injectionBinder.Bind<PlayerXpUpdatedSignal>().ToSingleton();
            injectionBinder.Bind<RespawnPlayerSignal>().ToSingleton();
            injectionBinder.Bind<ShowPausePopupSignal>().ToSingleton();
            injectionBinder.Bind<ShowStarterPackPopupSignal>().ToSingleton();
            injectionBinder.Bind<ShowStateLosePopupSignal>().ToSingleton();
            injectionBinder.Bind<ShowStateWinPopupSignal>().ToSingleton();
            injectionBinder.Bind<ShowSubscriptionPopupSignal>().ToSingleton();
            injectionBinder.Bind<ShowUpgradeCampPopupSignal>().ToSingleton();
            injectionBinder.Bind<ShowUpgradePlayerPopupSignal>().ToSingleton();
            injectionBinder.Bind<ShowUpgradeTowerPopupSignal>().ToSingleton();
            injectionBinder.Bind<SpawnCampTowerPointsSignal>().ToSingleton();
            injectionBinder.Bind<StartAttackSignal>().ToSingleton();
            injectionBinder.Bind<StartStateLoseEffectSignal>().ToSingleton();
            injectionBinder.Bind<StartStateWinEffectSignal>().ToSingleton();
            injectionBinder.Bind<WaveEnemySpawnedSignal>().ToSingleton();
            injectionBinder.Bind<WaveFinishedSignal>().ToSingleton();
            injectionBinder.Bind<WaveStartedSignal>().ToSingleton();
        }

        /// <summary>
        /// Each signal runs the command of the same name; the win signal is the state win, whose
        /// command is named for the level.
        /// </summary>
        private void BindCommands(ICommandBinder commandBinder)
        {
            // None of the signals mapped here is repeated in BindSignals, StartSignal included,
            // which Initialize resolves from the injection binder after this method returns. A
            // signal needs exactly one of the two treatments: a command here or a bare singleton
            // there.
            commandBinder.Bind<StartSignal>().To<StartCommand>();
            commandBinder.Bind<AddPlayerXpSignal>().To<AddPlayerXpCommand>();
            commandBinder.Bind<ApplyStarterPackSignal>().To<ApplyStarterPackCommand>();
            commandBinder.Bind<ApplySubscriptionSignal>().To<ApplySubscriptionCommand>();
            commandBinder.Bind<CreateBordersSignal>().To<CreateBordersCommand>();
            commandBinder.Bind<DefenceEnemyAttackedSignal>().To<DefenceEnemyAttackedCommand>();
            commandBinder.Bind<ProcessLevelStartSignal>().To<ProcessLevelStartCommand>();
            // Only the win signal's command name differs from its signal's name. Renaming either
            // side means editing this pair by hand, because the name match elsewhere is a
            // convention, not something the binder checks.
            commandBinder.Bind<ProcessStateWinSignal>().To<ProcessLevelWinCommand>();
            commandBinder.Bind<ProcessStateLoseSignal>().To<ProcessStateLoseCommand>();
            commandBinder.Bind<ResetPlayerProgressSignal>().To<ResetPlayerProgressCommand>();
            commandBinder.Bind<ReviveBaseSignal>().To<ReviveBaseCommand>();
            commandBinder.Bind<SetPauseGameSignal>().To<SetPauseGameCommand>();
            commandBinder.Bind<ShowMenuScreenSignal>().To<ShowMenuScreenCommand>();
            commandBinder.Bind<SpawnBulletSignal>().To<SpawnBulletCommand>();
            commandBinder.Bind<SpawnCurrencySignal>().To<SpawnCurrencyCommand>();
            commandBinder.Bind<SpawnDamageFxSignal>().To<SpawnDamageFxCommand>();
            commandBinder.Bind<SpawnEnemySignal>().To<SpawnEnemyCommand>();
            commandBinder.Bind<SpawnExplosionFxSignal>().To<SpawnExplosionFxCommand>();
            commandBinder.Bind<TryShowRateUsSignal>().To<TryShowRateUsCommand>();
        }

        /// <summary>
        /// A view gets the mediators bound to its exact type; BaseTowerMediator is abstract, so the
        /// towers get theirs through TowerView and FlameTowerView.
        /// </summary>
        private void BindMediators(IMediationBinder mediationBinder)
        {
            mediationBinder.Bind<AttackPointView>().To<AttackPointMediator>();
            // Because matching is by exact type, BaseEnemyMediator attaches only to components
            // whose type is BaseEnemyView itself. EnemyView, PlaneEnemyView and SpiderEnemyView
            // each need their own line below, or they would get no mediator at all.
            mediationBinder.Bind<BaseEnemyView>().To<BaseEnemyMediator>();
            mediationBinder.Bind<BaseTowerPointView>().To<BaseTowerPointMediator>();
            mediationBinder.Bind<BulletView>().To<BulletMediator>();
            mediationBinder.Bind<CampUpgradePopupView>().To<CampUpgradePopupMediator>();
            mediationBinder.Bind<CurrencyAmountTextView>().To<CurrencyAmountTextMediator>();
            mediationBinder.Bind<CurrencyContainerView>().To<CurrencyContainerMediator>();
            mediationBinder.Bind<EnemiesStateView>().To<EnemiesStateMediator>();
            mediationBinder.Bind<EnemyIndicatorView>().To<EnemyIndicatorMediator>();
            mediationBinder.Bind<EnemyView>().To<EnemyMediator>();
            // The two tower views are the only way a tower mediator gets attached here. A new
            // tower view type needs its own Bind line, or its view registers with no mediator.
            mediationBinder.Bind<FlameTowerView>().To<FlameTowerMediator>();
            mediationBinder.Bind<MenuScreenView>().To<MenuScreenMediator>();
            mediationBinder.Bind<PauseButtonView>().To<PauseButtonMediator>();
            mediationBinder.Bind<PausePopupView>().To<PausePopupMediator>();
            mediationBinder.Bind<PlaneEnemyView>().To<PlaneEnemyMediator>();
            mediationBinder.Bind<PlayButtonView>().To<PlayButtonMediator>();
            mediationBinder.Bind<PlayerCampView>().To<PlayerCampMediator>();
            mediationBinder.Bind<PlayerCharacterView>().To<PlayerCharacterMediator>();
            mediationBinder.Bind<PlayerStateView>().To<PlayerStateMediator>();
            mediationBinder.Bind<PlayerUpgradePopupView>().To<PlayerUpgradePopupMediator>();
            mediationBinder.Bind<RewardedCoinsButtonView>().To<RewardedCoinsButtonMediator>();
            mediationBinder.Bind<SpiderEnemyView>().To<SpiderEnemyMediator>();
            mediationBinder.Bind<StarterPackPopupView>().To<StarterPackPopupMediator>();
            mediationBinder.Bind<StateLoseEffectView>().To<StateLoseEffectMediator>();
            mediationBinder.Bind<StateLosePopupView>().To<StateLosePopupMediator>();
            mediationBinder.Bind<StateWinEffectView>().To<StateWinEffectMediator>();
            mediationBinder.Bind<StateWinPopupView>().To<StateWinPopupMediator>();
            mediationBinder.Bind<SubscriptionPopupView>().To<SubscriptionPopupMediator>();
            // TowerPointView and BaseTowerPointView are bound separately for the same exact-type
            // reason, so each kind of point gets the mediator written for it.
            mediationBinder.Bind<TowerPointView>().To<TowerPointMediator>();
            mediationBinder.Bind<TowerUpgradePopupView>().To<TowerUpgradePopupMediator>();
            mediationBinder.Bind<TowerView>().To<TowerMediator>();
            mediationBinder.Bind<TutorialArrowView>().To<TutorialArrowMediator>();
            mediationBinder.Bind<UICanvasView>().To<UICanvasMediator>();
            mediationBinder.Bind<UpgradePlayerButtonView>().To<UpgradePlayerButtonMediator>();
            mediationBinder.Bind<WavesProgressBarView>().To<WavesProgressBarMediator>();
            // A view registered with the context but missing from this list runs without a
            // mediator. Its signals and injected services are then never wired, even though the
            // view's own component code still runs.
            mediationBinder.Bind<XpTextView>().To<XpTextMediator>();
        }
    }
}
