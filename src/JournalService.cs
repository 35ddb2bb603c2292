using System;
using System.Windows.Interop;
using System.Linq;
using System.Runtime.InteropServices;

namespace UIFrameworkServices
{
  ///
  ///<summary>
  /// Contains methods to access settings stored in Journal commands from the WPF mode.
  ///</summary>

  public partial class JournalService
  {
    ///
    ///<summary>
    /// Output info about the app menu opening or closing.
    ///</summary>

    public static void outputAppButton([MarshalAs(UnmanagedType.U1)] bool menuOpening)
    {
      Journal_outputAppButton(menuOpening);
    }

    ///
    ///<summary>
    /// Whether verbose journal output is enabled to FYI.txt
    ///</summary>

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool isVerboseFyi()
    {
      return Journal_isVerboseFyi();
    }

    ///
    ///<summary>
    /// Write a journal to show that a WPF floating window is being opened
    ///</summary>

    public static void openFloatingWindow(IntPtr hWnd)
    {
      // Passes the handle as a 64-bit value so it keeps its full width in both 32-bit and 64-bit
      // processes.
      Journal_openFloatingWindow(hWnd.ToInt64());
    }

    ///
    ///<summary>
    /// Write a journal to show that a WPF floating window is being closed
    ///</summary>

    public static void closeFloatingWindow(IntPtr hWnd)
    {
      Journal_closeFloatingWindow(hWnd.ToInt64());
    }
  }
}
