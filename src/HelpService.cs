namespace UIFrameworkServices
{
  ///
  ///<summary>
  /// Contains methods to communicate with the Help UI.
  ///</summary>
  
  public class HelpService
  {
  }
}
