using System;

/// <summary>
/// Runs event callbacks so that one failing listener cannot stop the others: the exception goes to
/// the given handler instead of up the stack, wrapped with the name of the event it served.
/// </summary>
public static class ActionExtensions
{
    public static void SafeInvoke(this Action action, Events e, Action<Exception> onException)
    {
        try
        {
            action();
        }
        catch (Exception exception)
        {
            onException(new Exception($"{e} listener failed", exception));
        }
    }

    public static void SafeInvoke(this Action<object> action, Events e, object data, Action<Exception> onException)
    {
        try
        {
            action(data);
        }
        catch (Exception exception)
        {
            onException(new Exception($"{e} listener failed", exception));
        }
    }
}
