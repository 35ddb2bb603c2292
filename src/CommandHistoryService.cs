using System.Windows;
namespace UIFrameworkServices
{
  ///
  ///<summary>
  /// Contains methods to display an old startup page.
  ///</summary>
  public class CommandHistoryService
  {
  }
}
