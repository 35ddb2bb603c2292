using System.Windows;

namespace UIFrameworkServices
{
  ///
  ///<summary>
  /// Service that manages the quick access toolbar
  ///</summary>
  
  public class QuickAccessToolBarService
  {
  }
}
