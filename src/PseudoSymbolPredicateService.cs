using System.Windows;

namespace UIFrameworkServices
{
  ///
  ///<summary>
  /// Service that gets the predicate for pseudo symbols
  ///</summary>

  public class PseudoSymbolPredicateService
  {
  }
}
