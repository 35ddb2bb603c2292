using System.Windows;
namespace UIFrameworkServices
{
  ///
  ///<summary>
  /// Contains functions for dealing with WF Ribbon Controls.
  ///</summary>

  public class RibbonControlService
  {
  }
}
