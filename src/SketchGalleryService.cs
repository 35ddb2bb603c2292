namespace UIFrameworkServices
{
  ///
  ///<summary>
  /// Service that returns if commands like style picker and sketch pick are registered
  ///</summary>
  
  public class SketchGalleryService
  {
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static bool hasRegisteredCommand(int command)
    {
      // Only the listed command ids report as registered; every other id returns false.
      switch (command)
      {
        default:
          return false;
        case 32994:
        case 621:
        case 32770:
        case 32771:
        case 33325:
        case 34975:
        case 43213:
          return true;

      }
    }
  }
}
