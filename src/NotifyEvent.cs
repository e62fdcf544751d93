/*
 * Message object for the notification center that holds a type string, a sender and a parameter
 * dictionary. Both constructors leave Params non-null, so callers can add entries straight away,
 * as DataManager does with CarId.
 */
using System;
using System.Collections.Generic;

public class NotifyEvent 
{
  protected Dictionary<string, object> arguments;
  protected string type;
  protected object sender;

  public NotifyEvent(string type, object sender) {
    Type = type;
    Sender = sender;
    // No field initializer exists, so in this constructor the dictionary is always freshly
    // created.
    if (arguments == null)
    {
      arguments = new Dictionary<string, object>();
    }
  }

  public NotifyEvent(string type, Dictionary<string, object> args, object sender) {
    Type = type;
    arguments = args;
    Sender = sender;
    if (arguments == null)
    {
      arguments = new Dictionary<string, object>();
    }
  }


  public string Type
  {
    get { return type;}
    set {
      type = value;
    }
  }

  public Dictionary<string, object> Params
  {
    get { return arguments;}
    set {
      arguments = value;
    }
  }

  public object Sender
  {
    get { return sender;}
    set {
      sender = value;
    }
  }
  
  /// <summary>
  /// For example, type UnLockCar with a null sender gives "UnLockCar [ null ] ".
  /// </summary>
  public override string ToString()
  {
    return this.type + " [ " + (this.sender == null ? "null" : this.sender.ToString()) + " ] ";
  }

  /// <summary>
  /// The clone shares the same dictionary instance, so a parameter changed on one shows on the
  /// other.
  /// </summary>
  public NotifyEvent Clone()
  {
    return new NotifyEvent(this.type, this.arguments, this.sender);
  }

  
}
