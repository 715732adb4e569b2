// Stand-in for StrangeIoC (strange.extensions.command): Command and the signal command binder, which runs a fresh,
// injected command each time its bound signal is dispatched.
using System;
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.signal.impl;

namespace strange.extensions.command.api
{
	public interface ICommandBinding
	{
		ICommandBinding To<T>();
	}

	public interface ICommandBinder
	{
		ICommandBinding Bind<T>();
	}
}

namespace strange.extensions.command.impl
{
	public class Command
	{
		public virtual void Execute()
		{
		}
	}

	public class CommandBinding : ICommandBinding
	{
		internal readonly List<Type> commandTypes = new List<Type>();

		public ICommandBinding To<T>()
		{
			commandTypes.Add(typeof(T));
			return this;
		}
	}

	public class SignalCommandBinder : ICommandBinder
	{
		readonly CrossContextInjectionBinder injectionBinder;
		readonly Dictionary<Type, CommandBinding> bindings = new Dictionary<Type, CommandBinding>();

		public SignalCommandBinder(IInjectionBinder injectionBinder)
		{
			this.injectionBinder = (CrossContextInjectionBinder)injectionBinder;
		}

		/// <summary>Binds a signal type: the signal becomes an injected singleton (unless already bound), and each
		/// of its dispatches runs the commands bound To it, in order.</summary>
		public ICommandBinding Bind<T>()
		{
			Type signalType = typeof(T);
			if (bindings.TryGetValue(signalType, out CommandBinding binding)) return binding;
			bindings[signalType] = binding = new CommandBinding();
			if (injectionBinder.GetBinding(signalType, null) == null) injectionBinder.Bind(signalType).ToSingleton();
			var signal = (BaseSignal)injectionBinder.GetInstance(signalType);
			Type[] argumentTypes = signal.ArgumentTypes;
			signal.BaseListener += args => ReactTo(binding, argumentTypes, args);
			return binding;
		}

		/// <summary>Makes each command, injects it (the signal's arguments by their types first), and executes it.</summary>
		void ReactTo(CommandBinding binding, Type[] argumentTypes, object[] args)
		{
			var given = new Dictionary<Type, object>();
			for (int i = 0; i < argumentTypes.Length; i++)
			{
				if (given.ContainsKey(argumentTypes[i]))
					throw new InvalidOperationException($"StrangeIoC: a signal bound to commands may not carry two arguments of type {argumentTypes[i]}.");
				given[argumentTypes[i]] = args[i];
			}
			foreach (Type commandType in binding.commandTypes.ToArray())
			{
				var command = (Command)Activator.CreateInstance(commandType);
				injectionBinder.Inject(command, given);
				command.Execute();
			}
		}
	}
}
