// Stand-in for the host program's native types: plain unmanaged structs holding just the state
// that the stand-in's functions in NativeModule.cs read and write. Not the host's real layouts.
// They live in the global namespace, so the native ApplicationException is found before System's.

public unsafe struct WString
{
  public char* Chars;
}

public struct ElementId
{
  public long Value;
}

public unsafe struct ApplicationException
{
  public WString* Message;
}

public struct Document
{
  public bool FailureMode;
}

public struct CWnd
{
  public int Id;
}

public struct ATableGridSection
{
  public CWnd Wnd;
  public bool HasSelection;
}

public unsafe struct HWND__
{
  public int Style;
  public HWND__* Parent;
  public HWND__* Owner;
}

/// <summary>One flag byte per dock pane, then the model browser's open status.</summary>
public struct MainWindowInfo
{
  public byte ProjectBrowser;
  public byte SystemNavigator;
  public byte PropertiesPalette;
  public byte FabricationPartBrowser;
  public byte PnIdModelerBrowser;
  public bool ModelBrowserOpen;
}

public struct Options
{
  public bool DesignOptionsEnabled;
  public bool ActivateCtOnSelection;
  public int BrowserLogSeverity;
  public bool RoutingPreferenceConstraintFilter;
  public bool Maximized;
  /// <summary>How many writes changed the options since they were last saved.</summary>
  public int Changes;
}

public unsafe struct ParametersProvider
{
  public WString* Name;
}

public unsafe struct ParametersProviderParameterChangedEvent
{
  public enum ParametersProviderParameterChangeType
  {
    PARAM_VALUE_CHANGED,
    PARAM_ORDER_CHANGED
  }

  public WString* ProviderName;
  public ElementId ParamId;
  public ParametersProviderParameterChangeType ChangeType;
}

public unsafe struct ParametersProviderRegistrationEvent
{
  public WString* Name;
  public bool Registered;
}

public struct WebServiceWrapperImp
{
  public bool WebServicesUIInitialized;
  public bool LoginButtonInitialized;
  /// <summary>How many times the host was told that the notification file changed.</summary>
  public int Notifications;
}

/// <summary>A provider's parameter as the host hands it to managed code.</summary>
public class ProviderParameter
{
  public string Text { get; set; }
  public long Value { get; set; }
  public bool Enabled { get; set; }
  public System.Collections.Generic.List<ProviderItem> Items { get; } = new System.Collections.Generic.List<ProviderItem>();
}

/// <summary>One choice of a collection parameter; NestedProviderKey is null when it has none.</summary>
public class ProviderItem
{
  public long Value { get; set; }
  public string Text { get; set; }
  public string NestedProviderKey { get; set; }
}
