/*
 * Reports whether each dock pane of the main window is set to display. Every method fetches the
 * main window info, passes it to its own Module1 accessor, reads the single byte at the returned
 * address, and returns true for any nonzero byte. DragDropService declares no members.
 */
namespace UIFrameworkServices
{
  public class DockPaneService
  {
    public unsafe static System.Boolean displayProjectBrowser()
    {
      var windowInfo = Module1.getMainWindowInfo();
      var pDisplay = (byte*)Module1.bsy(windowInfo);
      // A byte of 0 gives false, while 1 and 255 both give true.
      return *pDisplay != 0;
    }

    public unsafe static System.Boolean displaySystemNavigator()
    {
      var windowInfo = Module1.getMainWindowInfo();
      var pDisplay = (byte*)Module1.bsz(windowInfo);
      return *pDisplay != 0;
    }

    public unsafe static System.Boolean displayPropertiesPalette()
    {
      var windowInfo = Module1.getMainWindowInfo();
      var pDisplay = (byte*)Module1.bta(windowInfo);
      return *pDisplay != 0;
    }

    public unsafe static System.Boolean displayFabricationPartBrowser()
    {
      var windowInfo = Module1.getMainWindowInfo();
      var pDisplay = (byte*)Module1.btb(windowInfo);
      return *pDisplay != 0;
    }

    public unsafe static System.Boolean displayPnIdModelerBrowser()
    {
      var windowInfo = Module1.getMainWindowInfo();
      var pDisplay = (byte*)Module1.btc(windowInfo);
      return *pDisplay != 0;
    }
  };


  public class DragDropService {};
}
