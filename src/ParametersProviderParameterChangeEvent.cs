/*
 * Turns native parameter-provider change events into managed .NET events. A single static
 * dispatcher instance is built when the class initializes. notifyParameterEvent forwards each
 * native event pointer to that instance, and NotifyParameterEvent sorts the event by its change
 * type and raises one of two managed events, with arguments copied out of the native event.
 * Handlers must subscribe on Dispatcher to be reached through the static entry point.
 */
using System;

namespace UIFrameworkServices
{
  public class ProviderParameterChangedEventArgs
  {
    private string m_providerId;
    private long m_paramId;

    public unsafe ProviderParameterChangedEventArgs(ParametersProviderParameterChangedEvent* pEvent)
    {
      // The args hold a new managed string and a long instead of the pointer, so handlers never
      // touch pEvent themselves.
      m_providerId = new string(Module1.brh(Module1.byo(pEvent)));
      m_paramId = Module1.bvq(Module1.byp(pEvent));
    }

    public string ProviderId { get => m_providerId; }
    public long ParamId { get => m_paramId; }
  };

  public class ParametersProviderParameterChangedNETEvent
  {
    // Define a delegate that takes the changed parameter's arguments
    public delegate void ParameterChangedEventHandler(ProviderParameterChangedEventArgs args);

    // The event that is raised when a parameter changes
    public virtual event ParameterChangedEventHandler ParameterChanged
    {
      // Subscribing and unsubscribing rebuild the multicast delegate in m_parameterChanged.
      // Removing a handler that was never added leaves it unchanged, and removing the last one
      // sets the field to null.
      add =>
        m_parameterChanged = (ParameterChangedEventHandler)Delegate.Combine(m_parameterChanged, value);
      remove =>
        m_parameterChanged = (ParameterChangedEventHandler)Delegate.Remove(m_parameterChanged, value);
    }

    // The event that is raised when parameters items are changed
    public virtual event ParameterChangedEventHandler ParameterItemsChanged
    {
      add =>
        m_parameterItemsChanged = (ParameterChangedEventHandler)Delegate.Combine(m_parameterItemsChanged, value);
      remove =>
        m_parameterItemsChanged = (ParameterChangedEventHandler)Delegate.Remove(m_parameterItemsChanged, value);
    }

    public ParametersProviderParameterChangedNETEvent()
    {
    }

    // Keep the instance of ParameterChanged dispatcher within the component
    public static ParametersProviderParameterChangedNETEvent Dispatcher => m_dispatcher;

    public virtual unsafe void NotifyParameterEvent(ParametersProviderParameterChangedEvent* pEvent)
    {
      // Only PARAM_ORDER_CHANGED goes to ParameterItemsChanged; every other change type goes to
      // ParameterChanged.
      if (ParametersProviderParameterChangedEvent.ParametersProviderParameterChangeType.PARAM_ORDER_CHANGED ==
        Module1.bzu(pEvent))
      {
        if (m_parameterItemsChanged != null)
        {
          // The args are built only when a handler is attached, and the delegate is copied to a
          // local before it is invoked.
          ParameterChangedEventHandler eventHandler = m_parameterItemsChanged;
          ProviderParameterChangedEventArgs args = new ProviderParameterChangedEventArgs(pEvent);
          eventHandler(args);
        }
      }
      else
      {
        if (m_parameterChanged != null)
        {
          ParameterChangedEventHandler eventHandler = m_parameterChanged;
          ProviderParameterChangedEventArgs args = new ProviderParameterChangedEventArgs(pEvent);
          eventHandler(args);
        }
      }
    }

    //
    // Dispatch the raised event into pre-subscribed handler(s).
    //
    public static unsafe void notifyParameterEvent(ParametersProviderParameterChangedEvent* pEvent)
    {
      m_dispatcher.NotifyParameterEvent(pEvent);
    }

    #region Implementation backend
    private ParameterChangedEventHandler m_parameterChanged;
    private ParameterChangedEventHandler m_parameterItemsChanged;

    static ParametersProviderParameterChangedNETEvent m_dispatcher = new ParametersProviderParameterChangedNETEvent();
    #endregion
  };
}
