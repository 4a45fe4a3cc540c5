using System;
using static XCsdk.net.XCwrapper;

namespace XTest
{
    /// <summary>
    /// Defines the various events related to an exchange server.
    /// </summary>
    interface ICommInstanceEvents
    {
        /// <summary>
        /// hSdkCall is a raw native handle; info is passed by reference.
        /// </summary>
        void OnIncomingCall(IntPtr hSdkCall, ref CallInfo info);

        /// <summary>
        /// Handle identifies the message-waiting request; Reason gives its outcome.
        /// </summary>
        void OnMwiCompleted(uint Handle, uint Reason);

        void OnReInitializeNotify();
    }
}
