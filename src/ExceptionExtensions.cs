using System;
using UnityEngine;

public static class ExceptionExtensions
{
    /// <summary>
    /// Reports a caught exception as a non-fatal error of the given class: it is written to the
    /// error log with the class name, and play goes on.
    /// </summary>
    public static void LogOnCrashlytics(this Exception exception, Type sourceType)
    {
        Debug.LogError($"{sourceType.Name}: {exception}");
    }
}
