namespace UIFrameworkServices
{
  ///
  ///<summary>
  /// Contains methods to open and close the application menu. 
  ///</summary>

  public class AppMenuService
  {
  }
}
