// Stand-in for StrangeIoC (strange.extensions.mediation): View and Mediator MonoBehaviours and the mediation binder
// that, when a bound view registers with its context, adds its mediators beside it, injects them and registers them.
using System;
using System.Collections.Generic;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using UnityEngine;

namespace strange.extensions.mediation.api
{
	public interface IMediationBinding
	{
		IMediationBinding To<T>();
	}

	public interface IMediationBinder
	{
		IMediationBinding Bind<T>();
	}
}

namespace strange.extensions.mediation.impl
{
	/// <summary>Registers itself with its context on Awake (or, failing that, on Start) and leaves it on destroy.
	/// The context is the one of the nearest ContextView above it, else of the first ContextView in the scene.</summary>
	public class View : MonoBehaviour
	{
		[NonSerialized] internal IContext registeredContext;
		[NonSerialized] internal bool mediated;
		[NonSerialized] internal List<Mediator> mediators = new List<Mediator>();

		protected virtual void Awake()
		{
			if (registeredContext == null) bubbleToContext(false);
		}

		protected virtual void Start()
		{
			if (registeredContext == null) bubbleToContext(true);
		}

		protected virtual void OnDestroy()
		{
			registeredContext?.RemoveView(this);
		}

		void bubbleToContext(bool finalTry)
		{
			IContext context = null;
			for (Transform t = transform; t != null && context == null; t = t.parent)
			{
				ContextView above = t.GetComponent<ContextView>();
				if (above != null) context = above.context;
			}
			if (context == null)
			{
				foreach (ContextView contextView in FindObjectsOfType<ContextView>())
				{
					if (contextView.context == null) continue;
					context = contextView.context;
					break;
				}
			}
			if (context == null)
			{
				if (finalTry)
					throw new InvalidOperationException($"StrangeIoC: the view {name} ({GetType().Name}) couldn't find a context.");
				return;
			}
			registeredContext = context;
			context.AddView(this);
		}
	}

	public class Mediator : MonoBehaviour
	{
		/// <summary>Runs once the mediator is injected, its view included.</summary>
		public virtual void OnRegister()
		{
		}

		/// <summary>Runs when its view is destroyed.</summary>
		public virtual void OnRemove()
		{
		}
	}

	public class MediationBinding : IMediationBinding
	{
		internal readonly List<Type> mediatorTypes = new List<Type>();

		public IMediationBinding To<T>()
		{
			mediatorTypes.Add(typeof(T));
			return this;
		}
	}

	public class MediationBinder : IMediationBinder
	{
		readonly CrossContextInjectionBinder injectionBinder;
		readonly Dictionary<Type, MediationBinding> bindings = new Dictionary<Type, MediationBinding>();

		public MediationBinder(IInjectionBinder injectionBinder)
		{
			this.injectionBinder = (CrossContextInjectionBinder)injectionBinder;
		}

		public IMediationBinding Bind<T>()
		{
			if (!bindings.TryGetValue(typeof(T), out MediationBinding binding))
				bindings[typeof(T)] = binding = new MediationBinding();
			return binding;
		}

		/// <summary>Mediates a view once: first its child views not yet mediated (inactive ones too, which get no
		/// Awake of their own), then injects the view and, for its exact type's binding, adds each mediator to its
		/// GameObject, injects it (the view by its exact type) and runs OnRegister.</summary>
		internal void Trigger(View view, IContext context)
		{
			if (view.mediated) return;
			view.mediated = true;
			view.registeredContext = context;
			foreach (View child in view.GetComponentsInChildren<View>(true))
				if (child != view && !child.mediated) Trigger(child, context);
			injectionBinder.Inject(view);
			if (!bindings.TryGetValue(view.GetType(), out MediationBinding binding)) return;
			var given = new Dictionary<Type, object> { { view.GetType(), view } };
			foreach (Type mediatorType in binding.mediatorTypes)
			{
				var mediator = (Mediator)view.gameObject.AddComponent(mediatorType);
				view.mediators.Add(mediator);
				injectionBinder.Inject(mediator, given);
				mediator.OnRegister();
			}
		}

		/// <summary>Runs OnRemove on the mediators of a destroyed view.</summary>
		internal void Remove(View view)
		{
			if (!view.mediated) return;
			view.mediated = false;
			foreach (Mediator mediator in view.mediators) mediator.OnRemove();
			view.mediators.Clear();
		}
	}
}
