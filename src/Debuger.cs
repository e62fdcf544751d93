/*
 * Static front for Unity's Debug logging that drops every message unless EnableLog is true. Each
 * single-argument overload forwards with a null context, so there is one flag check per log level.
 */
using System;
using UnityEngine;


public class Debuger
{

  /// <summary>
  /// Starts false, and GameManager.Awake sets it false again, so logs stay silent unless it is
  /// switched on elsewhere.
  /// </summary>
  public static bool EnableLog = false;

  public static void Log(object message)
  {
    Log(message, null);
  }

  public static void Log(object message, UnityEngine.Object context)
  {
    if (EnableLog)
    {
      UnityEngine.Debug.Log(message, context);
    }
  }

  public static void LogError(object message)
  {
    LogError(message, null);
  }

  public static void LogError(object message, UnityEngine.Object context)
  {
    if (EnableLog)
    {
      UnityEngine.Debug.LogError(message, context);
    }
  }

  public static void LogWarning(object message)
  {
    LogWarning(message, null);
  }

  public static void LogWarning(object message, UnityEngine.Object context)
  {
    if (EnableLog)
    {
      UnityEngine.Debug.LogWarning(message, context);
    }
  }
}
