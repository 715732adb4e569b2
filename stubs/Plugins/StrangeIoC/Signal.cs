// Stand-in for StrangeIoC (strange.extensions.signal): Signal and Signal<T..T4> with listeners, once-listeners and
// Dispatch; a signal bound in the command binder also fires its commands after its listeners.
using System;
using System.Linq;

namespace strange.extensions.signal.impl
{
	public class BaseSignal
	{
		/// <summary>The command binder's hook: given the dispatched arguments. RemoveAllListeners leaves it.</summary>
		internal event Action<object[]> BaseListener;

		/// <summary>The argument types, in order, that Dispatch passes.</summary>
		internal virtual Type[] ArgumentTypes => Type.EmptyTypes;

		protected void DispatchToBase(object[] args) => BaseListener?.Invoke(args);

		protected static T AddUnique<T>(T listeners, T callback) where T : Delegate =>
			listeners != null && listeners.GetInvocationList().Contains(callback) ? listeners : (T)Delegate.Combine(listeners, callback);
	}

	public class Signal : BaseSignal
	{
		public event Action Listener;
		public event Action OnceListener;

		public void AddListener(Action callback) => Listener = AddUnique(Listener, callback);

		public void AddOnce(Action callback) => OnceListener = AddUnique(OnceListener, callback);

		public void RemoveListener(Action callback)
		{
			Listener -= callback;
		}

		public void RemoveAllListeners()
		{
			Listener = null;
			OnceListener = null;
		}

		public void Dispatch()
		{
			Listener?.Invoke();
			// Cleared before the call, so a once-listener added during dispatch waits for the next
			// dispatch; StrangeIoC clears after the call and drops it.
			Action once = OnceListener;
			OnceListener = null;
			once?.Invoke();
			DispatchToBase(Array.Empty<object>());
		}
	}

	public class Signal<T> : BaseSignal
	{
		public event Action<T> Listener;
		public event Action<T> OnceListener;

		internal override Type[] ArgumentTypes => new[] { typeof(T) };

		public void AddListener(Action<T> callback) => Listener = AddUnique(Listener, callback);

		public void AddOnce(Action<T> callback) => OnceListener = AddUnique(OnceListener, callback);

		public void RemoveListener(Action<T> callback)
		{
			Listener -= callback;
		}

		public void RemoveAllListeners()
		{
			Listener = null;
			OnceListener = null;
		}

		public void Dispatch(T type1)
		{
			Listener?.Invoke(type1);
			Action<T> once = OnceListener;
			OnceListener = null;
			once?.Invoke(type1);
			DispatchToBase(new object[] { type1 });
		}
	}

	public class Signal<T, U> : BaseSignal
	{
		public event Action<T, U> Listener;
		public event Action<T, U> OnceListener;

		internal override Type[] ArgumentTypes => new[] { typeof(T), typeof(U) };

		public void AddListener(Action<T, U> callback) => Listener = AddUnique(Listener, callback);

		public void AddOnce(Action<T, U> callback) => OnceListener = AddUnique(OnceListener, callback);

		public void RemoveListener(Action<T, U> callback)
		{
			Listener -= callback;
		}

		public void RemoveAllListeners()
		{
			Listener = null;
			OnceListener = null;
		}

		public void Dispatch(T type1, U type2)
		{
			Listener?.Invoke(type1, type2);
			Action<T, U> once = OnceListener;
			OnceListener = null;
			once?.Invoke(type1, type2);
			DispatchToBase(new object[] { type1, type2 });
		}
	}

	public class Signal<T, U, V> : BaseSignal
	{
		public event Action<T, U, V> Listener;
		public event Action<T, U, V> OnceListener;

		internal override Type[] ArgumentTypes => new[] { typeof(T), typeof(U), typeof(V) };

		public void AddListener(Action<T, U, V> callback) => Listener = AddUnique(Listener, callback);

		public void AddOnce(Action<T, U, V> callback) => OnceListener = AddUnique(OnceListener, callback);

		public void RemoveListener(Action<T, U, V> callback)
		{
			Listener -= callback;
		}

		public void RemoveAllListeners()
		{
			Listener = null;
			OnceListener = null;
		}

		public void Dispatch(T type1, U type2, V type3)
		{
			Listener?.Invoke(type1, type2, type3);
			Action<T, U, V> once = OnceListener;
			OnceListener = null;
			once?.Invoke(type1, type2, type3);
			DispatchToBase(new object[] { type1, type2, type3 });
		}
	}

	public class Signal<T, U, V, W> : BaseSignal
	{
		public event Action<T, U, V, W> Listener;
		public event Action<T, U, V, W> OnceListener;

		internal override Type[] ArgumentTypes => new[] { typeof(T), typeof(U), typeof(V), typeof(W) };

		public void AddListener(Action<T, U, V, W> callback) => Listener = AddUnique(Listener, callback);

		public void AddOnce(Action<T, U, V, W> callback) => OnceListener = AddUnique(OnceListener, callback);

		public void RemoveListener(Action<T, U, V, W> callback)
		{
			Listener -= callback;
		}

		public void RemoveAllListeners()
		{
			Listener = null;
			OnceListener = null;
		}

		public void Dispatch(T type1, U type2, V type3, W type4)
		{
			Listener?.Invoke(type1, type2, type3, type4);
			Action<T, U, V, W> once = OnceListener;
			OnceListener = null;
			once?.Invoke(type1, type2, type3, type4);
			DispatchToBase(new object[] { type1, type2, type3, type4 });
		}
	}
}
