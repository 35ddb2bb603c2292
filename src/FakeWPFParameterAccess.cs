using System;

using System.Windows;
using System.Windows.Controls;

namespace UIFrameworkServices
{
  /// <summary>
  /// Wrapper for projects where accessing the parameters is either impossible or unwanted.
  /// </summary>
  public class FakeWPFParameterAccess : WPFParameterAccess
  {
  /// <summary>
  /// Every value is a fixed placeholder, so bindings show empty text, -1 ids and an enabled state
  /// without reaching a provider.
  /// </summary>
  public override System.String Text
  {
    get { return ""; }
  }

  public override System.ValueType IntegerValue
  {
    get { return -1; }
  }

  public System.ValueType DoubleValue
  {
    get { return 0.0; }
  }

  public override bool Enabled
  {
    get { return true; }
  }

  public override System.ValueType ElementIdValue
  {
    // Boxed as long, matching the type the real accessors keep for element ids.
    get { return -1L; }
  }
  }
}
