// Stand-in for StrangeIoC (strange.extensions.context): the MVCS context that makes the binders and starts the app,
// and the ContextView that holds it.
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace strange.extensions.context.api
{
	/// <summary>Names of the values the context binds for injection, e.g. [Inject(ContextKeys.CONTEXT_VIEW)] GameObject.</summary>
	public enum ContextKeys
	{
		CONTEXT,
		CONTEXT_VIEW
	}

	public interface IContext
	{
		IContext Start();
		void Launch();
		void AddView(object view);
		void RemoveView(object view);
	}
}

namespace strange.extensions.context.impl
{
	/// <summary>The MonoBehaviour at the root of a context; views find their context through it.</summary>
	public class ContextView : MonoBehaviour
	{
		public IContext context { get; set; }
	}

	public class MVCSContext : IContext
	{
		// The first context made; its cross-context binder is shared by the contexts made after it.
		static MVCSContext firstContext;

		readonly List<View> earlyViews = new List<View>();
		protected GameObject contextView;
		protected bool autoStartup;

		public ICrossContextInjectionBinder injectionBinder { get; set; }
		public ICommandBinder commandBinder { get; set; }
		public IMediationBinder mediationBinder { get; set; }

		/// <summary>As StrangeIoC's (view, autoMapping = true): Start() is left to the caller and launches at its end.</summary>
		public MVCSContext(MonoBehaviour view, bool autoStartup)
		{
			contextView = view.gameObject;
			this.autoStartup = autoStartup;
			if (firstContext == null || firstContext.contextView == null) firstContext = this;
			addCoreComponents();
		}

		protected virtual void addCoreComponents()
		{
			injectionBinder = new CrossContextInjectionBinder();
			injectionBinder.CrossContextBinder = firstContext == this
				? new CrossContextInjectionBinder()
				: firstContext.injectionBinder.CrossContextBinder;
		}

		/// <summary>Makes the binders, maps the bindings, launches when autoStartup, then mediates the views that
		/// are waiting (postBindings runs after Launch here, since this game makes its bindings in Launch).</summary>
		public virtual IContext Start()
		{
			instantiateCoreComponents();
			mapBindings();
			if (autoStartup) Launch();
			postBindings();
			return this;
		}

		protected virtual void instantiateCoreComponents()
		{
			injectionBinder.Bind<GameObject>().ToValue(contextView).ToName(ContextKeys.CONTEXT_VIEW);
			injectionBinder.Bind<IContext>().ToValue(this).ToName(ContextKeys.CONTEXT);
			injectionBinder.Bind<IInjectionBinder>().ToValue(injectionBinder);
			injectionBinder.Bind<ICrossContextInjectionBinder>().ToValue(injectionBinder);
			commandBinder = new SignalCommandBinder(injectionBinder);
			injectionBinder.Bind<ICommandBinder>().ToValue(commandBinder);
			mediationBinder = new MediationBinder(injectionBinder);
			injectionBinder.Bind<IMediationBinder>().ToValue(mediationBinder);
		}

		/// <summary>Where a subclass binds its signals, commands, mediators and values.</summary>
		protected virtual void mapBindings()
		{
		}

		/// <summary>Mediates the views that registered before the binders existed, then every view under the
		/// context view not yet mediated (inactive ones included).</summary>
		protected virtual void postBindings()
		{
			var waiting = new List<View>(earlyViews);
			earlyViews.Clear();
			waiting.AddRange(contextView.GetComponentsInChildren<View>(true));
			foreach (View view in waiting)
				if (view != null) ((MediationBinder)mediationBinder).Trigger(view, this);
		}

		/// <summary>Starts the app; StrangeIoC's own launch only fires its start event, which nothing here uses.</summary>
		public virtual void Launch()
		{
		}

		public virtual void AddView(object view)
		{
			if (mediationBinder == null) earlyViews.Add((View)view);
			else ((MediationBinder)mediationBinder).Trigger((View)view, this);
		}

		public virtual void RemoveView(object view)
		{
			earlyViews.Remove((View)view);
			(mediationBinder as MediationBinder)?.Remove((View)view);
		}
	}
}
