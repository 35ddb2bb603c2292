using System;
using System.Windows;
using System.Windows.Interop;
using System.IO;
using System.Windows.Threading;

namespace UIFrameworkServices
{    
    public class Watcher : DispatcherObject
    {
        //
        // This is the delegate which will be pointed to an internal impelementation
        //  that supplies us with the appropriate arguments
        public delegate void EventFileChangedInternalDelegate(object source, FileSystemEventArgs e);

        // members that need to be accessible from anywhere in this instance
        unsafe private WebServiceWrapperImp* mpWrapper = null; 
        private Boolean mbWatching = false;
        private Boolean mbNotificationInQueue = false;
        private int mnRetries = 0;
        private FileSystemWatcher mFileSystemWatcher = null;
        private DateTime mFileModifiedTime;
        private EventFileChangedInternalDelegate mDelegateInst = null;

        //
        // Watches the notification file of the given native wrapper
        unsafe public Watcher(WebServiceWrapperImp* pWrapper)
        {
            mpWrapper = pWrapper;
            mDelegateInst = new EventFileChangedInternalDelegate(NotificationFileChanged);
        }

        // 
        // This member starts watching the notification file of this instance
        unsafe public void startWatching()
        {
            // Guards against a second watcher being created while one is active.
            if (mbWatching == false)
            {
                try
                {
                    // determine the local folder part (actually use the drive too) that we are trying to watch
                    string sLocalFilename = Webs.webCastws_Module2__webServiceWrapper_getLocalPath(mpWrapper);
                    string sLocalFolder = System.IO.Path.GetDirectoryName(sLocalFilename);

                    // make sure it's a non-empty string and that the folder exists
                    if(!(String.IsNullOrEmpty(sLocalFolder)))
                    {
                        // File.Exists is false for a folder, so this branch runs every time;
                        // CreateDirectory does nothing if the folder already exists.
                        if (!System.IO.File.Exists(sLocalFolder))
                        {
                            System.IO.Directory.CreateDirectory(sLocalFolder);
                        }

                        mFileSystemWatcher = new FileSystemWatcher();
                        mFileSystemWatcher.Path = sLocalFolder;

                        //
                        // Watch for only the local file we're working with 
                        mFileSystemWatcher.Filter = System.IO.Path.GetFileName(sLocalFilename);
                        // Changed can fire several times for a single write, which the queued flag
                        // collapses.
                        mFileSystemWatcher.Changed += new FileSystemEventHandler(EventFileChanged);

                        //
                        // Make it active 
                        mFileSystemWatcher.EnableRaisingEvents = true;

                        // Set only after setup succeeds, so a failed attempt can be retried by
                        // calling startWatching again.
                        mbWatching = true;
                    }

                }
                catch (Exception)
                {
                    // If any of this fails we can safely continue on.
                }
            }
        }

        //
        // Note that we are no longer interested in monitoring the notification file.
        public void stopWatching()
        {
            if (mFileSystemWatcher != null)
            {
                // Disabling events before dropping the reference stops further callbacks; the
                // watcher is not disposed here.
                mFileSystemWatcher.EnableRaisingEvents = false;
                mFileSystemWatcher = null;
            }
            mbWatching = false;
        }

        //
        // This is where we end up when the folder monitor gets notified about
        //  our notification file changing.
        private void EventFileChanged(System.Object source, FileSystemEventArgs e)
        {

            // A valid notification has arrived, so clear the retry counter.
            mnRetries = 0;

            PostNotification(source, e);
        }

        //
        // Internal helper method to appropriately post the notification that the
        //	notification file has changed.
        private void PostNotification(System.Object source, FileSystemEventArgs e)
        {
            // Only one notification is queued at a time; further changes are dropped while this
            // flag is set. NotificationFileChanged clears it once the posted one has run.
            if (mbNotificationInQueue == false)
            {
                mbNotificationInQueue = true;

                // Point at the client code for handling this update
                object[] vxParamList = { source, e };
                // FileSystemWatcher raises Changed on a worker thread, so the handler is
                // marshalled to this object's dispatcher thread.
                Dispatcher.BeginInvoke(mDelegateInst, DispatcherPriority.Normal, vxParamList); 
            }
        }

        //
        // Runs on the dispatcher thread for a posted notification: lets later changes post
        //  again, and tells the wrapper only when the file's last write time has moved.
        unsafe private void NotificationFileChanged(System.Object source, FileSystemEventArgs e)
        {
            mbNotificationInQueue = false;

            DateTime modifiedTime = File.GetLastWriteTime(e.FullPath);
            if (modifiedTime != mFileModifiedTime)
            {
                mFileModifiedTime = modifiedTime;
                Webs.WebServiceWrapperImp_notificationFileChanged(mpWrapper);
            }
        }


    }

}
