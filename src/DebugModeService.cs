using System.Runtime.InteropServices;
namespace UIFrameworkServices
{
  ///
  ///<summary>
  /// Contains methods to verify if the debug mode has been enabled.
  ///</summary>

  public partial class DebugModeService
  {
    ///
    ///<summary>
    /// Determine if in-house functions are allowed. This function is to be used internally only.
    ///</summary>

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool allowInHouseFunctions()
    {
      // Forwards the native switch result without change.
      return DebugModeService_allowInHouseFunctions();
    }

    ///
    ///<summary>
    /// Determine we need to use 2012 style Startup Tab.
    ///</summary>
    ///<returns>
    /// Returns true if 2012 style Startup Tab needs to be used. Otherwise, return false.
    ///</returns>

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool forceOldStartupPage()
    {
      // Forwards the native result; true selects the older startup page.
      return ForceOldStartUpPage();
    }
  }
}
