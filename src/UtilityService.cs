/*
 * Static helpers that pass window and option requests straight to NativeModule. Reads fetch the
 * options through getOptions, while setMaximized fetches them through getOptionsForWrite.
 */
using System.Windows.Forms;

namespace UIFrameworkServices
{
    public class UtilityService
    {
        public static unsafe bool activateCtOnSelection()
        {
            return NativeModule.isActivateCtOnSelection(NativeModule.getOptions());
        }

        public static void saveWindowPlacement()
        {
            NativeModule.saveWindowPlacement();
        }

        public static unsafe bool setMaximized(bool maximized)
        {
            // Returns whatever the native call reports, not the maximized argument.
            return NativeModule.setMaximized(NativeModule.getOptionsForWrite(), maximized);
        }

        /// <summary>
        /// Writes isOpen through the pointer that getModelBrowserOpenStatus returns for the main
        /// window info.
        /// </summary>
        public static unsafe void updateModelBrowserOpenStatus(bool isOpen)
        {
            *NativeModule.getModelBrowserOpenStatus(NativeModule.getMainWindowInfo()) = isOpen;
        }

        public static unsafe int getBrowserLogSeverity()
        {
            return NativeModule.getBrowserLogSeverity(NativeModule.getOptions());
        }
    }
}
