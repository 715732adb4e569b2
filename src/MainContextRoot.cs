/*
 * A Unity entry component that caps the frame rate at 60, then creates and starts the main context
 * in Awake with the serialized options root. It forwards app lifecycle events to analytics. A
 * pause logs through the context's quit logging, a resume logs a session, and a quit logs both and
 * then saves the meta data.
 */
using LevityDefender.Utils;
using strange.extensions.command.impl;
using strange.extensions.context.impl;
using UnityEngine;
using strange.extensions.context.api;
using MatchingFlow;

public class MainContextRoot : ContextView
{
    [SerializeField, Header("Options")] private OptionsRoot optionsRoot;

    private void Awake()
    {
        Application.targetFrameRate = 60;
        context = new MainContext(this, true, optionsRoot);
        context.Start();
    }
    
    private void OnApplicationPause(bool pause)
    {
        // A pause returns after the quit-style log, so the plain session log below runs only on
        // resume.
        if (pause)
        {
            (context as MainContext).LogAppQuit();

            return;
        }

        AnalyticsManager.LogGameSessionAndAdRevenue();
    }

    private void OnApplicationFocus(bool focus)
    {
        IRouter router = (context as MainContext).injectionBinder.GetInstance<IRouter>();
		ICoreGameConfigProvider gameConfigProvider = (context as MainContext).injectionBinder.GetInstance<ICoreGameConfigProvider>();

		StageSignals stageSignals = (context as MainContext).injectionBinder.GetInstance<StageSignals>();
    }

    private void OnApplicationQuit()
    {
        (context as MainContext).LogAppQuit();

        AnalyticsManager.LogGameSessionAndAdRevenue();
        
        MetaSystems.DataManager.SaveData();
    }
}
