/*
 * Declares a public class with no members, so it carries no behavior.
 */
using System.Windows.Forms;

namespace UIFrameworkServices
{
    public class SwitchWindowService
    {
    }
}
