/*
 * Declares an empty public class with no members.
 */
namespace UIFrameworkServices
{
  public class TypeMatcher {};
}
