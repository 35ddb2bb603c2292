using System.Windows;
namespace UIFrameworkServices
{
  ///
  ///<summary>
  /// Service to get info in the InfoCenter
  ///</summary>
  public class InfoCenterService
  {

  }
}
