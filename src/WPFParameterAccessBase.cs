using System;
using System.ComponentModel;

namespace UIFrameworkServices
{
  /// <summary>
  /// Reads one parameter of a parameters provider live and tells its bindings when the provider
  /// reports that parameter changed.
  /// </summary>
  public class WPFParameterAccessBase : INotifyPropertyChanged, IDisposable
  {
    protected string m_providerKey;
    protected long m_paramId;

    /// <summary>
    /// Vanilla constructor; it reaches no provider and hears no change.
    /// </summary>
    protected WPFParameterAccessBase()
    {
    }

    /// <summary>
    /// Normal Constructor.
    /// </summary>
    /// <param name="key">Provider ID.</param>
    /// <param name="paramIdStr">Id of the parameter being edited, as a number or the host's name for it.</param>
    public WPFParameterAccessBase(string key, string paramIdStr)
    {
      m_providerKey = key;
      m_paramId = parseParamId(paramIdStr);
      forgeConnections();
    }

    public event PropertyChangedEventHandler PropertyChanged;

    protected void NotifyPropertyChanged(string propertyName)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Subscribes to the shared dispatcher's value changes, then lets subclasses add their own.
    /// </summary>
    public void forgeConnections()
    {
      ParametersProviderParameterChangedNETEvent.Dispatcher.ParameterChanged += providerParameterChanged;
      forgeConnectionsImpl();
    }

    public virtual void forgeConnectionsImpl()
    {
    }

    /// <summary>
    /// Sever the ammo connections.
    /// </summary>
    public virtual void severConnections()
    {
      ParametersProviderParameterChangedNETEvent.Dispatcher.ParameterChanged -= providerParameterChanged;
    }

    /// <summary>
    /// Reacts only to this accessor's own provider and parameter.
    /// </summary>
    public void providerParameterChanged(ProviderParameterChangedEventArgs args)
    {
      if (args.ProviderId == m_providerKey && args.ParamId == m_paramId)
      {
        initialize();
        sendPropertyChangedNotifications();
      }
    }

    /// <summary>
    /// Rebuilds cached state from the provider; the base reads everything live and keeps none.
    /// </summary>
    protected virtual void initialize()
    {
    }

    public virtual void sendPropertyChangedNotifications()
    {
      NotifyPropertyChanged("Text");
      NotifyPropertyChanged("IntegerValue");
      NotifyPropertyChanged("ElementIdValue");
      NotifyPropertyChanged("Enabled");
    }

    protected unsafe ParametersProvider * getProvider()
    {
      return ParametersProvider_find(m_providerKey);
    }

    /// <summary>
    /// The provider's parameter as it is now, or null when the provider or parameter is missing.
    /// </summary>
    protected unsafe ProviderParameter getParameter()
    {
      ParametersProvider * pProvider = getProvider();
      return null == pProvider ? null : ParametersProvider_getParameter(pProvider, m_paramId);
    }

    public virtual System.String Text
    {
      get { return getParameter()?.Text; }
    }

    /// <summary>
    /// The parameter's value as a boxed int, or null when the parameter is missing.
    /// </summary>
    public virtual System.ValueType IntegerValue
    {
      get
      {
        ProviderParameter param = getParameter();
        return param == null ? null : (System.ValueType)(int)param.Value;
      }
      set
      {
        ProviderParameter param = getParameter();
        if (param != null)
          param.Value = (int)value;
      }
    }

    /// <summary>
    /// The parameter's value as a boxed long, or null when the parameter is missing.
    /// </summary>
    public virtual System.ValueType ElementIdValue
    {
      get
      {
        ProviderParameter param = getParameter();
        return param == null ? null : (System.ValueType)param.Value;
      }
      set
      {
        ProviderParameter param = getParameter();
        if (param != null)
          param.Value = (long)value;
      }
    }

    public virtual bool Enabled
    {
      get
      {
        ProviderParameter param = getParameter();
        return param != null && param.Enabled;
      }
    }

    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        severConnections();
      }
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}
