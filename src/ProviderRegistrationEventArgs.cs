namespace UIFrameworkServices
{
  /// <summary>
  /// Represents the arguments to the provider registration notification.
  /// </summary>
  public partial class ProviderRegistrationEventArgs
  {
    private string m_providerId;
    private bool m_bRegistered;

    /// <summary>
    /// Pass in a ParametersProviderRegistrationEvent from a C++ callback.
    /// </summary>
    /// <param name="event">The registration event that is being notified.</param>
    public unsafe ProviderRegistrationEventArgs(ParametersProviderRegistrationEvent * @event)
    {
      // Copies the name into a managed string so the arguments stay valid after the native event
      // is gone.
      m_providerId = new string(WString_c_str(ParametersProviderRegistrationEvent_name(@event)));
      m_bRegistered = ParametersProviderRegistrationEvent_isRegistered(@event);
    }

    /// <summary>
    /// Gets the id of the provider.
    /// </summary>
    public string ProviderId
    {
      get { return m_providerId; }
    }

    /// <summary>
    /// Gets whether or not the provider was registered.
    /// </summary>
    public bool ProviderIsRegistered
    {
      get { return m_bRegistered; }
    }
  }
}
