namespace UIFrameworkServices
{
  ///
  ///<summary>
  /// Service that shows/hides the Warnings/Errors dialog
  ///</summary>

  public class DebugWarnService
  {
  }
}
