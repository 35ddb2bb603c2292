using System.Windows;
namespace UIFrameworkServices
{
  ///
  ///<summary>
  /// Service to keep the recently used types
  ///</summary>
  public class RecentTypesService
  {
  }
}
