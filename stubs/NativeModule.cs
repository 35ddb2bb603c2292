// Stand-in for the host program's native side, which can't be had here. The library calls one
// native side under four names (NativeModule, Module1, DesktopApplication, Webs); each function
// does the host's work on the plain host state below, which the example and the tests set when
// they play the host. Obfuscated names keep the meaning their callers show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

public unsafe class NativeModule
{
  #region Host state

  public static MainWindowInfo* MainWindow = alloc<MainWindowInfo>();
  public static Options* CurrentOptions = alloc<Options>();
  /// <summary>The open document, or null when none is open.</summary>
  public static Document* ActiveDocument;
  public static ATableGridSection* SelectedSection;
  public static CWnd* ActiveChildFrame;
  public static bool AllowInHouseFunctions;
  public static bool ForceOldStartPage;
  public static bool VerboseFyi;
  public static bool HistoryOrderEnabled;
  public static bool JournalNamespaceRegistered;
  public static int WindowPlacementSaves;
  public static int ActiveWorkset = -1;
  public static readonly List<string> Journal = new List<string>();
  /// <summary>The document of each exception error the host has shown (IntPtr.Zero for none).</summary>
  public static readonly List<IntPtr> DisplayedErrors = new List<IntPtr>();
  /// <summary>The web service wrappers created and not yet deleted.</summary>
  public static readonly List<IntPtr> WebServiceWrappers = new List<IntPtr>();
  /// <summary>The host's table of named parameter ids.</summary>
  public static readonly Dictionary<string, long> NamedParamIds = new Dictionary<string, long>
  {
    { "GROUPNAME_PARAM", -1001 },
    { "SHOW_ICON_PARAM", -1002 },
  };

  static readonly Dictionary<string, IntPtr> s_strings = new Dictionary<string, IntPtr>();
  static readonly Dictionary<string, IntPtr> s_providers = new Dictionary<string, IntPtr>();
  static readonly Dictionary<IntPtr, Dictionary<long, ProviderParameter>> s_parameters = new Dictionary<IntPtr, Dictionary<long, ProviderParameter>>();

  /// <summary>Allocates a zeroed native T that lives as long as the host.</summary>
  public static T* alloc<T>() where T : unmanaged
  {
    T* p = (T*)Marshal.AllocHGlobal(sizeof(T));
    *p = default(T);
    return p;
  }

  /// <summary>The host's WString for a text; equal texts share one.</summary>
  public static WString* newWString(string text)
  {
    if (!s_strings.TryGetValue(text, out IntPtr p))
    {
      WString* s = alloc<WString>();
      s->Chars = (char*)Marshal.StringToHGlobalUni(text);
      p = (IntPtr)s;
      s_strings.Add(text, p);
    }
    return (WString*)p;
  }

  /// <summary>Registers a provider under a name, once, and returns its parameters by id to fill.</summary>
  public static Dictionary<long, ProviderParameter> registerProvider(string name)
  {
    if (!s_providers.TryGetValue(name, out IntPtr p))
    {
      ParametersProvider* provider = alloc<ParametersProvider>();
      provider->Name = newWString(name);
      p = (IntPtr)provider;
      s_providers.Add(name, p);
      s_parameters.Add(p, new Dictionary<long, ProviderParameter>());
    }
    return s_parameters[p];
  }

  #endregion

  #region Main window and options

  public static MainWindowInfo* getMainWindowInfo() => MainWindow;
  public static byte* bsy(MainWindowInfo* info) => &info->ProjectBrowser;
  public static byte* bsz(MainWindowInfo* info) => &info->SystemNavigator;
  public static byte* bta(MainWindowInfo* info) => &info->PropertiesPalette;
  public static byte* btb(MainWindowInfo* info) => &info->FabricationPartBrowser;
  public static byte* btc(MainWindowInfo* info) => &info->PnIdModelerBrowser;
  public static bool* getModelBrowserOpenStatus(MainWindowInfo* info) => &info->ModelBrowserOpen;

  public static Options* getOptions() => CurrentOptions;
  public static Options* getOptionsForWrite() => CurrentOptions;
  public static bool DesignOptionService_isDesignOptionsEnabled(Options* options) => options->DesignOptionsEnabled;
  public static bool isActivateCtOnSelection(Options* options) => options->ActivateCtOnSelection;
  public static int getBrowserLogSeverity(Options* options) => options->BrowserLogSeverity;
  public static bool cic(Options* options) => options->RoutingPreferenceConstraintFilter;

  public static void cio(Options* options, bool value)
  {
    options->RoutingPreferenceConstraintFilter = value;
    options->Changes++;
  }

  public static bool setMaximized(Options* options, bool value)
  {
    if (options->Maximized == value)
      return false;
    options->Maximized = value;
    options->Changes++;
    return true;
  }

  public static void saveWindowPlacement() => WindowPlacementSaves++;
  public static void onWorkSetSelChange(int partitionId) => ActiveWorkset = partitionId;

  #endregion

  #region Switches and journal

  public static bool DebugModeService_allowInHouseFunctions() => AllowInHouseFunctions;
  public static bool ForceOldStartUpPage() => ForceOldStartPage;
  public static bool Journal_isVerboseFyi() => VerboseFyi;
  public static bool ViewSwitchingService_getIsHistoryOrderEnabled() => HistoryOrderEnabled;
  public static void ViewSwitchingService_JournalNamespaceRegister() => JournalNamespaceRegistered = true;
  public static void Journal_outputAppButton(bool menuOpening) => Journal.Add("AppButton " + (menuOpening ? "open" : "close"));
  public static void Journal_openFloatingWindow(long hWnd) => Journal.Add("FloatingWindow open " + hWnd);
  public static void Journal_closeFloatingWindow(long hWnd) => Journal.Add("FloatingWindow close " + hWnd);

  #endregion

  #region Documents, windows and exceptions

  public static Document* desktopGetADocument() => ActiveDocument;
  public static bool bwg(Document* doc) => doc->FailureMode;
  public static void displayExceptionError(Document* doc) => DisplayedErrors.Add((IntPtr)doc);
  public static WString* ApplicationException_getMessage(ApplicationException* e) => e->Message;
  public static void desktopActivateChildFrm(CWnd* wnd) => ActiveChildFrame = wnd;
  public static ATableGridSection* getSelected(int index) => SelectedSection;
  public static void ATableGridSection_clearSelection(CWnd* wnd) => ((ATableGridSection*)wnd)->HasSelection = false;

  /// <summary>
  /// Only index -16 (GWL_STYLE) is answered here and every other index gives 0, whereas Win32
  /// GetWindowLongW returns the window's other data, such as its extended style or id, for the
  /// other indexes.
  /// </summary>
  public static int GetWindowLongW(HWND__* hWnd, int index) => index == -16 ? hWnd->Style : 0;
  /// <summary>
  /// Gives the Parent field alone; Win32 GetParent returns the owner instead for a top-level popup
  /// window, which this stub never does.
  /// </summary>
  public static HWND__* GetParent(HWND__* hWnd) => hWnd->Parent;
  /// <summary>
  /// Only command 4 (GW_OWNER) is answered here and every other command gives null, whereas Win32
  /// GetWindow also returns child, sibling and other related windows.
  /// </summary>
  public static HWND__* GetWindow(HWND__* hWnd, uint cmd) => cmd == 4u ? hWnd->Owner : null;

  #endregion

  #region Strings, ids and parameters providers

  public static char* WString_c_str(WString* s) => s->Chars;
  public static char* brh(WString* s) => WString_c_str(s);
  public static long bvq(ElementId* id) => id->Value;
  public static WString* byo(ParametersProviderParameterChangedEvent* e) => e->ProviderName;
  public static ElementId* byp(ParametersProviderParameterChangedEvent* e) => &e->ParamId;
  public static ParametersProviderParameterChangedEvent.ParametersProviderParameterChangeType bzu(ParametersProviderParameterChangedEvent* e) => e->ChangeType;
  public static WString* ParametersProviderRegistrationEvent_name(ParametersProviderRegistrationEvent* e) => e->Name;
  public static bool ParametersProviderRegistrationEvent_isRegistered(ParametersProviderRegistrationEvent* e) => e->Registered;
  public static WString* ParametersProvider_GetName(ParametersProvider* provider) => provider->Name;

  public static ParametersProvider* ParametersProvider_find(string key)
  {
    return key != null && s_providers.TryGetValue(key, out IntPtr p) ? (ParametersProvider*)p : null;
  }

  public static ProviderParameter ParametersProvider_getParameter(ParametersProvider* provider, long paramId)
  {
    s_parameters[(IntPtr)provider].TryGetValue(paramId, out ProviderParameter parameter);
    return parameter;
  }

  /// <summary>A decimal id, or a named one from the host's table; -1, the invalid id, otherwise.</summary>
  public static long parseParamId(string paramIdStr)
  {
    if (long.TryParse(paramIdStr, out long id) || NamedParamIds.TryGetValue(paramIdStr, out id))
      return id;
    return -1;
  }

  #endregion

  #region Web services

  public static WebServiceWrapperImp* WebServiceWrapperImp_create()
  {
    WebServiceWrapperImp* imp = alloc<WebServiceWrapperImp>();
    WebServiceWrappers.Add((IntPtr)imp);
    return imp;
  }

  public static void WebServiceWrapperImp_delete(WebServiceWrapperImp* imp)
  {
    WebServiceWrappers.Remove((IntPtr)imp);
    Marshal.FreeHGlobal((IntPtr)imp);
  }

  public static void initializeWebServicesUI(WebServiceWrapperImp* imp) => imp->WebServicesUIInitialized = true;
  public static void initializeLoginButton(WebServiceWrapperImp* imp) => imp->LoginButtonInitialized = true;
  public static void WebServiceWrapperImp_notificationFileChanged(WebServiceWrapperImp* imp) => imp->Notifications++;

  /// <summary>The wrapper's local notification file, in a folder of its own under the temp folder.</summary>
  public static string webCastws_Module2__webServiceWrapper_getLocalPath(WebServiceWrapperImp* imp)
  {
    return Path.Combine(Path.GetTempPath(), "NativeHost", "webservices-" + ((long)imp).ToString("x"), "notification.txt");
  }

  #endregion
}

public class Module1 : NativeModule { }
public class DesktopApplication : NativeModule { }
public class Webs : NativeModule { }
