using System;
using System.Collections.Generic;

/// <summary>
/// Services reached by type from code that is not injected. A service is registered once by its
/// owner; asking for one that is not registered throws.
/// </summary>
public static class Services
{
    private static readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

    public static void Register<T>(T service) where T : class
    {
        services[typeof(T)] = service;
    }

    public static T GetService<T>() where T : class
    {
        if (!services.TryGetValue(typeof(T), out var service))
            throw new InvalidOperationException($"Service {typeof(T).Name} is not registered.");

        return (T)service;
    }
}
