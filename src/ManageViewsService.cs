using System;
namespace UIFrameworkServices
{
  /// <summary>
  /// Contains methods to display the Manage Views Dialog.
  /// </summary>
  public partial class ManageViewsService
  {
    public static unsafe void MDIActivate(IntPtr pChild)
    {
      // Convert native int to CWnd.
      DesktopApplication.desktopActivateChildFrm((CWnd*)(pChild.ToPointer()));
    }

    /// <summary>
    /// Walks upward through parents for child windows and through owners for the others,
    /// stopping when no window comes back.
    /// </summary>
    private static unsafe HWND__ * GetTopLevelParent(HWND__ * hWnd)
    {
      const int GWL_STYLE = -16;
      const uint GW_OWNER = 4u;
      const uint WS_CHILD = 1 << 30;
      HWND__ * top = hWnd;
      while (true)
      {
        HWND__ * newtop = null;
        // The style is ANDed with WS_CHILD to decide between the parent link and the owner chain.
        if ((GetWindowLongW(top, GWL_STYLE) & WS_CHILD) != 0)
        {
          newtop = GetParent(top);
        }
        else
        {
          newtop = GetWindow(top, GW_OWNER);
        }
        if (null == newtop)
        {
          break;
        }
        top = newtop;
      }
      return top;
    }
  }
}
