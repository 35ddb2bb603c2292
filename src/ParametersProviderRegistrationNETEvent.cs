using System;
using System.Collections.Generic;

namespace UIFrameworkServices
{
  /// <summary>
  /// Managed wrapper around DotNetProviderRegistrationEvent which allows you to dynamically
  /// add event handlers to the ParameterProvider search notification that a ParameterProvider
  /// is registered or unregistered.
  /// </summary>
  public class ParametersProviderRegistrationNETEvent
  {
    /// <summary>
    /// The function prototype implemented by the callback.
    /// </summary>
    /// <param name="args">Information about the parameters provider being registered or unregistered. Use ProviderId to read the ID of the ProviderParameterInterface and ProviderIsRegistered to read if it was registered (true) or unregistered (false).</param>
    public delegate void RegistrationChangedEventHandler(ProviderRegistrationEventArgs args);

    /// <summary>
    /// One shared dispatcher for the whole process; handlers added to it stay registered until
    /// removed.
    /// </summary>
    private static ParametersProviderRegistrationNETEvent m_dispatcher = new ParametersProviderRegistrationNETEvent();

    public ParametersProviderRegistrationNETEvent()
    {
    }

    /// <summary>
    /// Gets the singleton-like dispatcher instance to which event handlers are added.
    /// </summary>
    public static ParametersProviderRegistrationNETEvent Dispatcher
    {
      get { return m_dispatcher; }
    }

    /// <summary>
    /// Informs listeners that a parameter provider has been registered or unregistered.
    /// </summary>
    /// <param name="event">The event to use to fill in event data.</param>
    public virtual unsafe void NotifyRegistrationChanged(ParametersProviderRegistrationEvent * @event)
    {
      // Does nothing when there are no handlers, so no arguments are built for an event no one
      // hears.
      if (m_registrationChanged != null)
      {
        // Takes a local copy so a handler removed during the call does not change the invocation
        // list used here.
        ParametersProviderRegistrationNETEvent.RegistrationChangedEventHandler handler = m_registrationChanged;
        ProviderRegistrationEventArgs args = new ProviderRegistrationEventArgs(@event);
        // All handlers run in order and get the same argument object; an exception from one stops
        // the rest.
        handler(args);
      }
    }

    private RegistrationChangedEventHandler m_registrationChanged = null;

    /// <summary>
    /// Main interface you use to add event handlers is with the RegistrationChanged event.
    /// </summary>
    public virtual event RegistrationChangedEventHandler RegistrationChanged
    {
      add
      {
        // The combine and assign are not locked, so adds and removes from several threads can lose
        // handlers.
        m_registrationChanged = (RegistrationChangedEventHandler)System.Delegate.Combine(m_registrationChanged, value);
      }
      remove
      {
        m_registrationChanged = (RegistrationChangedEventHandler)System.Delegate.Remove(m_registrationChanged, value);
      }
    }

    /// <summary>
    /// Informs listeners that a parameter provider has been registered or unregistered.
    /// </summary>
    /// <param name="event">The event to use to fill in event data.</param>
    public static unsafe void notifyRegistrationChanged(ParametersProviderRegistrationEvent * @event)
    {
      // Static entry point for native callers; it forwards to the shared Dispatcher instance.
      ParametersProviderRegistrationNETEvent.Dispatcher.NotifyRegistrationChanged(@event);
    }
  }
}
