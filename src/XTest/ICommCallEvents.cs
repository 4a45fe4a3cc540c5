/*
 * Declares the callbacks a call-handling class implements to learn of state changes, media, DTMF,
 * fax progress, statistics and SIP messages.
 */
using System;
using XCsdk.XCprotocol.Call;
using XCsdk.XCprotocol.Fax;
using XCsdk.XCprotocol;
using static XCsdk.net.XCwrapper;

namespace XTest
{
    /// <summary>
    /// Defines the various events related to an exchange call.
    /// </summary>
    interface ICommCallEvents
    {
        /// <summary>
        /// NewState carries the CallState the call has moved to.
        /// </summary>
        void OnCallProgress(CallState NewState);

        void OnCallInfo();

        void OnEarlyDataChannelConnected();

        void OnCallConnected();

        void OnCallDisconnected();

        void OnCallHoldNotify();

        void OnCallRetrievedNotify();

        void OnSendVoiceEnded(SendVoiceEndReason Reason);

        void OnSendVoiceCanceled();

        /// <summary>
        /// The digit arrives as a uint rather than a char.
        /// </summary>
        void OnDTMFReceived(uint DTMFDigit);

        void OnDataAvailable(uint DataAvailable);

        void OnFaxPageSent();

        void OnFaxSent();

        void OnFaxPageReceived();

        void OnFaxReceived();

        void OnFaxDocumentSent();

        void OnDetailedFaxStatus(FaxStatusType Type);

        void OnRtpStatistics();

        void OnT38Statistics();

        /// <summary>
        /// The SIP message comes as a raw native handle, not a managed object.
        /// </summary>
        void OnSIPSignaling(IntPtr MessageHandle);
    }
}
