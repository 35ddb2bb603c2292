/*
 * Declares an empty public class with no fields, methods or constructors.
 */
namespace UIFrameworkServices
{
    public class AFolderNavOpenDialog
    {
    }
}
