/*
 * Routes each posted NotifyEvent, by its Type string, to the delegates registered under that type,
 * through one lazily made instance that all callers share. Registering chains a delegate on and
 * removing unchains it; posting to a type with nothing registered does nothing.
 */
using System.Collections.Generic;

public delegate void OnNotificationDelegate(NotifyEvent notifyEvent);

/// <summary>
/// Shared event hub: each posted event goes to the observers registered for its Type.
/// </summary>
public class NotificationCenter
{
  private static NotificationCenter instance = null;

  private Dictionary<string, OnNotificationDelegate> observers = new Dictionary<string, OnNotificationDelegate>();

  public static NotificationCenter GetInstance()
  {
    if (instance == null)
    {
      instance = new NotificationCenter();
    }
    return instance;
  }

  public void RegisterObserver(string type, OnNotificationDelegate observer)
  {
    OnNotificationDelegate handlers;
    observers.TryGetValue(type, out handlers);
    // TryGetValue leaves handlers null for a new type, and null plus a delegate gives just that
    // delegate.
    observers[type] = handlers + observer;
  }

  public void RemoveObserver(string type, OnNotificationDelegate observer)
  {
    if (observers.ContainsKey(type))
    {
      observers[type] -= observer;
    }
  }

  public void PostNotification(NotifyEvent notifyEvent)
  {
    OnNotificationDelegate handlers;
    if (observers.TryGetValue(notifyEvent.Type, out handlers) && handlers != null)
    {
      handlers(notifyEvent);
    }
  }
}
