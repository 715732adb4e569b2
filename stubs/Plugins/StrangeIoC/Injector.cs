// Stand-in for StrangeIoC (strange.extensions.injector): the injection binder and its bindings, reading the
// repo's own [Inject] and [PostConstruct] attributes (Implements.cs) for property injection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using strange.extensions.injector.api;

namespace strange.extensions.injector.api
{
	public enum InjectionBindingScope
	{
		SINGLE_CONTEXT,
		CROSS_CONTEXT
	}

	public interface IInjectionBinding
	{
		IInjectionBinding To<T>();
		/// <summary>A Type names the concrete class; any other object is the instance handed out.</summary>
		IInjectionBinding To(object o);
		IInjectionBinding ToValue(object o);
		IInjectionBinding ToSingleton();
		IInjectionBinding ToName(object name);
		IInjectionBinding CrossContext();
	}

	public interface IInjector
	{
		/// <summary>Fills the target's [Inject] properties, then runs its [PostConstruct] methods.</summary>
		object Inject(object target);
	}

	public interface IInjectionBinder
	{
		IInjector injector { get; }
		IInjectionBinding Bind<T>();
		IInjectionBinding Bind(Type key);
		T GetInstance<T>();
		T GetInstance<T>(object name);
		object GetInstance(Type key);
		object GetInstance(Type key, object name);
	}

	public interface ICrossContextInjectionBinder : IInjectionBinder
	{
		/// <summary>Shared by every context; holds the bindings marked CrossContext().</summary>
		IInjectionBinder CrossContextBinder { get; set; }
	}
}

namespace strange.extensions.injector.impl
{
	public class InjectionBinding : IInjectionBinding
	{
		enum Kind { Instance, Singleton, Value }

		readonly CrossContextInjectionBinder binder;
		Kind kind;
		Type concrete;
		object value;
		bool injected;

		internal Type key;
		internal object name;

		internal InjectionBinding(CrossContextInjectionBinder binder, Type key)
		{
			this.binder = binder;
			this.key = key;
		}

		public IInjectionBinding To<T>() => To(typeof(T));

		public IInjectionBinding To(object o)
		{
			if (o is Type type) concrete = type;
			else ToValue(o);
			return this;
		}

		public IInjectionBinding ToValue(object o)
		{
			kind = Kind.Value;
			value = o;
			injected = false;
			return this;
		}

		public IInjectionBinding ToSingleton()
		{
			if (kind != Kind.Value) kind = Kind.Singleton;
			return this;
		}

		public IInjectionBinding ToName(object name)
		{
			this.name = name;
			return this;
		}

		public IInjectionBinding CrossContext()
		{
			binder.ShareAcrossContexts(this);
			return this;
		}

		/// <summary>A value is injected on its first retrieval; a singleton is made and injected once; otherwise a
		/// fresh instance each time.</summary>
		internal object GetInstance()
		{
			if (kind == Kind.Value)
			{
				if (!injected && value != null)
				{
					injected = true;
					binder.Inject(value);
				}
				return value;
			}
			if (kind == Kind.Singleton && value != null) return value;
			Type type = concrete ?? key;
			if (type.IsAbstract || type.IsInterface)
				throw new InvalidOperationException($"StrangeIoC: the binding of {key} has no concrete type to make.");
			object made = Activator.CreateInstance(type);
			// A singleton is stored before its injection, so a dependency that injects it back finds it.
			if (kind == Kind.Singleton) value = made;
			binder.Inject(made);
			return made;
		}
	}

	public class CrossContextInjectionBinder : ICrossContextInjectionBinder, IInjector
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static readonly Dictionary<Type, (PropertyInfo[] setters, MethodInfo[] postConstructs)> reflected =
			new Dictionary<Type, (PropertyInfo[], MethodInfo[])>();

		// In binding order; a later binding of the same key and name shadows an earlier one.
		readonly List<InjectionBinding> bindings = new List<InjectionBinding>();

		public IInjector injector => this;

		public IInjectionBinder CrossContextBinder { get; set; }

		public IInjectionBinding Bind<T>() => Bind(typeof(T));

		public IInjectionBinding Bind(Type key)
		{
			var binding = new InjectionBinding(this, key);
			bindings.Add(binding);
			return binding;
		}

		public T GetInstance<T>() => (T)GetInstance(typeof(T), null);

		public T GetInstance<T>(object name) => (T)GetInstance(typeof(T), name);

		public object GetInstance(Type key) => GetInstance(key, null);

		public object GetInstance(Type key, object name)
		{
			InjectionBinding binding = GetBinding(key, name);
			if (binding == null)
				throw new InvalidOperationException($"StrangeIoC: InjectionBinder has no binding for key {key}, name {name ?? "(none)"}.");
			return binding.GetInstance();
		}

		internal InjectionBinding GetBinding(Type key, object name)
		{
			for (int i = bindings.Count - 1; i >= 0; i--)
				if (bindings[i].key == key && Equals(bindings[i].name, name)) return bindings[i];
			var shared = CrossContextBinder as CrossContextInjectionBinder;
			return shared != null && shared != this ? shared.GetBinding(key, name) : null;
		}

		internal void ShareAcrossContexts(InjectionBinding binding)
		{
			var shared = CrossContextBinder as CrossContextInjectionBinder;
			if (shared != null && shared != this && !shared.bindings.Contains(binding)) shared.bindings.Add(binding);
		}

		public object Inject(object target) => Inject(target, null);

		/// <summary>Fills the [Inject] properties (an unnamed one first from the given values by its exact type, as
		/// the mediated view and a signal's arguments are given), then runs the [PostConstruct] methods by priority.</summary>
		internal object Inject(object target, Dictionary<Type, object> given)
		{
			var (setters, postConstructs) = Reflect(target.GetType());
			foreach (PropertyInfo property in setters)
			{
				object name = property.GetCustomAttribute<global::Inject>(true).name;
				object value;
				if (name != null || given == null || !given.TryGetValue(property.PropertyType, out value))
					value = GetInstance(property.PropertyType, name);
				property.SetValue(target, value);
			}
			foreach (MethodInfo method in postConstructs) method.Invoke(target, null);
			return target;
		}

		static (PropertyInfo[], MethodInfo[]) Reflect(Type type)
		{
			if (reflected.TryGetValue(type, out var found)) return found;
			var setters = new List<PropertyInfo>();
			var methods = new List<MethodInfo>();
			var seen = new HashSet<string>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (PropertyInfo property in t.GetProperties(Members))
				{
					if (!property.IsDefined(typeof(global::Inject), true) || !seen.Add("p:" + property.Name)) continue;
					MethodInfo accessor = property.GetGetMethod(true) ?? property.GetSetMethod(true);
					if (!accessor.IsPublic)
						throw new InvalidOperationException($"StrangeIoC: the class {type.Name} has a non-public Injection setter {property.Name}. Make the injection setter public to allow injection.");
					if (property.GetSetMethod(true) == null)
						throw new InvalidOperationException($"StrangeIoC: the [Inject] property {type.Name}.{property.Name} has no setter.");
					setters.Add(property);
				}
				foreach (MethodInfo method in t.GetMethods(Members))
					if (method.IsDefined(typeof(global::PostConstruct), true) && seen.Add("m:" + method.Name)) methods.Add(method);
			}
			var result = (setters.ToArray(),
				methods.OrderBy(m => m.GetCustomAttribute<global::PostConstruct>(true).priority).ToArray());
			reflected[type] = result;
			return result;
		}
	}
}
