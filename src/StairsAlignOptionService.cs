using System.Windows;
namespace UIFrameworkServices
{
  ///
  ///<summary>
  /// Service that gets/sets the align option for stairs
  ///</summary>
  public class StairsAlignOptionService
  {
  }
}
