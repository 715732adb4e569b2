using strange.extensions.injector.api;

#region Implements attributes
/// <summary>
/// Implements provides an attribute for describing interfaces implemented on a class.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
public class Implements : System.Attribute
{
	/// <summary>
	/// AllowMultiple lets one class repeat this attribute, one entry per interface.
	/// </summary>
	private object name;
	private System.Type defaultInterface;
	private InjectionBindingScope scope;

	public object Name
	{
		get
		{
			return name;
		}
		set
		{
			name = value;
		}
	}

	public System.Type DefaultInterface
	{
		get
		{
			return defaultInterface;
		}
		set
		{
			defaultInterface = value;
		}
	}

	public InjectionBindingScope Scope
	{
		get
		{
			return scope;
		}
		set
		{
			scope = value;
		}
	}
}
#endregion

#region ImplementedBy attributes
/// <summary>
/// Provides an attribute for providing a default implementation.
/// 
/// This attribute is placed on an interface so that it has a reference to a concrete class.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Interface, AllowMultiple = false, Inherited = true)]
public class ImplementedBy : System.Attribute
{
	/// <summary>
	/// AllowMultiple is false, so an interface names at most one default type.
	/// </summary>
	private System.Type defaultType;
	private InjectionBindingScope scope;

	public System.Type DefaultType
	{
		get
		{
			return defaultType;
		}
		set
		{
			defaultType = value;
		}
	}

	public InjectionBindingScope Scope
	{
		get
		{
			return scope;
		}
		set
		{
			scope = value;
		}
	}
}
#endregion

#region MediatedBy attributes
/// <summary>
/// Provides an attribute naming the Mediator class for a View.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
public class MediatedBy : System.Attribute
{
	/// <summary>
	/// AllowMultiple lets one view list several mediators, one type per entry.
	/// </summary>
	private System.Type mediatorType;

	public System.Type MediatorType
	{
		get
		{
			return mediatorType;
		}
		set
		{
			mediatorType = value;
		}
	}
}
#endregion

/// <summary>
/// Unlike MediatedBy, only one per class, so a mediator names one view.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
public class Mediates : System.Attribute
{
	private System.Type viewType;

	public System.Type ViewType
	{
		get
		{
			return viewType;
		}
		set
		{
			viewType = value;
		}
	}
}

//Inject
#region Injection attributes
/// <summary>
/// Inject attribute can be attached to Properties to receive injected values.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Property | System.AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
public class Inject : System.Attribute
{
	/// <summary>
	/// Stays null when the attribute is written bare, as [Inject].
	/// </summary>
	private object nameValue;

	public Inject(object name = null) { nameValue = name; }

	/// <summary>
	/// Public and settable so it can be given as a named argument: [Inject(name = X)].
	/// </summary>
	public object name
	{
		get
		{
			return nameValue;
		}
		set
		{
			nameValue = value;
		}
	}
}
#endregion

//Name
#region Name attributes

/// <summary>
/// Dictates what name, if any, to apply to an injected value.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Parameter, AllowMultiple = false, Inherited = false)]
public class Name : System.Attribute
{
	/// <summary>
	/// Targets parameters, while Inject targets properties; both hold the name as object.
	/// </summary>
	private object nameValue;

	public object name
	{
		get
		{
			return nameValue;
		}
		set
		{
			nameValue = value;
		}
	}
}
#endregion

//PostConstruct
#region Injection attributes
/// <summary>
/// PostConstruct attribute can be attached to methods; priority orders them.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
public class PostConstruct : System.Attribute
{
	/// <summary>
	/// Defaults to 0 when unset, so unprioritised methods share one value.
	/// </summary>
	int priorityValue;

	public int priority
	{
		get
		{
			return priorityValue;
		}
		set
		{
			priorityValue = value;
		}
	}
}
#endregion

#region Event attributes
[System.AttributeUsage(System.AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
public class ListensTo : System.Attribute
{
	/// <summary>
	/// No constructor takes the type, so it is null unless set by name.
	/// </summary>
	System.Type listenedType;

	public System.Type type
	{
		get
		{
			return listenedType;
		}
		set
		{
			listenedType = value;
		}
	}
}
#endregion

/// <summary>
/// Empty subclasses give the game its own base types to extend.
/// </summary>
public class BaseMediator : strange.extensions.mediation.impl.Mediator
{
}

public class BaseView : strange.extensions.mediation.impl.View
{
}
