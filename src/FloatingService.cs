using System.Linq;
using System.Windows;

namespace UIFrameworkServices
{
  ///
  ///<summary>
  /// Contains methods to manage the floating view window from the WPF mode.
  ///</summary>

  public class FloatingService
  {
  }
}
