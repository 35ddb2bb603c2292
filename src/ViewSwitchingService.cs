using System.Windows;
using System.Runtime.InteropServices;

namespace UIFrameworkServices
{
  ///
  ///<summary>
  /// Service that gets info about the ViewSwitchingService
  ///</summary>

  public partial class ViewSwitchingService
  {
    ///
    ///<summary>
    /// Whether Settings/Preferences 'Reverse Tab Order' is enabled
    ///</summary>

    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool getIsHistoryOrderEnabled()
    {
      // Registers the journal namespace before the setting is read; the order is kept on every
      // call.
      ViewSwitchingService_JournalNamespaceRegister();
      return ViewSwitchingService_getIsHistoryOrderEnabled();
    }
  }
}
