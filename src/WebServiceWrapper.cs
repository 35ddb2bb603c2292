/*
 * Keeps one process-wide wrapper around a native web-service object. createInstance builds it
 * lazily; the constructor allocates the native half and starts a Watcher on it. The initialize
 * methods hand that pointer to NativeModule. Dispose and FinalizeNative both route into
 * ReleaseNative, which stops the watcher before deleting the native object.
 */
using System;
using System.Runtime.ExceptionServices;

namespace UIFrameworkServices
{
    public partial class WebServiceWrapper : IDisposable
    {
        /// <summary>
        /// Holds the single wrapper returned by createInstance; nothing here resets it.
        /// </summary>
        private static WebServiceWrapper m_instance;

        private unsafe WebServiceWrapperImp* m_webServiceImp;

        /// <summary>
        /// Started in the constructor and stopped in ReleaseNative before the object it watches is
        /// deleted.
        /// </summary>
        private Watcher m_watcher;

        /// <summary>
        /// Creates the native half; only createInstance makes a wrapper.
        /// </summary>
        private unsafe WebServiceWrapper()
        {
            m_webServiceImp = NativeModule.WebServiceWrapperImp_create();
            m_watcher = new Watcher(m_webServiceImp);
            m_watcher.startWatching();
        }

        public static WebServiceWrapper createInstance()
        {
            if (m_instance == null)
            {
                m_instance = new WebServiceWrapper();
            }
            return m_instance;
        }

        public unsafe void initializeWebServicesUI()
        {
            NativeModule.initializeWebServicesUI(m_webServiceImp);
            // Keeps this wrapper reachable until the native call returns, so collection cannot
            // free m_webServiceImp mid-call.
            GC.KeepAlive(this);
        }

        public unsafe void initializeLoginButton()
        {
            NativeModule.initializeLoginButton(m_webServiceImp);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Stops the watcher, then frees the native half once; later calls find the pointer null and
        /// do nothing.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            if (m_webServiceImp != null)
            {
                // Stopped first because the watcher was built on this pointer and would otherwise
                // hold a freed object.
                m_watcher.stopWatching();
                NativeModule.WebServiceWrapperImp_delete(m_webServiceImp);
                m_webServiceImp = null;
            }
        }

        private void FinalizeNative()
        {
            ReleaseNative();
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Both branches release the same native object and do no managed-only cleanup.
            if (disposing)
            {
                ReleaseNative();
            }
            else
            {
                ReleaseNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // The native object is already freed, so the finalizer run is skipped.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
