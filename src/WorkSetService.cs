/*
 * Passes a work-set selection change to native code by partition id. It also defines a read-only
 * holder for the owner, creator, last-changer and requester strings of a worksharing tooltip.
 */
using System.Windows.Forms;

namespace UIFrameworkServices
{
    public class WorkSetService
    {
        public static void onWorkSetSelChange(int partitionId)
        {
            NativeModule.onWorkSetSelChange(partitionId);
        }
    }

    /// <summary>
    /// Exposes four string fields through get-only properties, with no setters or constructor in
    /// this class.
    /// </summary>
    public class WorksharingTooltipInfo
    {
        private string mOwner;

        private string mCreator;

        private string mLastChangedBy;

        private string mRequesters;

        public string Owner => mOwner;

        public string Creator => mCreator;

        public string LastChangedBy => mLastChangedBy;

        public string Requesters => mRequesters;
    }
}
