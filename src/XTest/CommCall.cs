/*
 * Adapts SDK call callbacks to a listener: it derives from CallBase, and each override passes its
 * arguments unchanged to the ICommCallEvents object given at construction. The only state is that
 * listener reference, which either constructor sets once and nothing replaces. When the listener
 * is null every callback does nothing, except OnCallDisconnected, which still runs the base
 * handling. The two constructors differ only in what they hand to the base class: an InstanceBase
 * or an existing native call handle.
 */
using System;

namespace XTest
{
    internal class CommCall : XCsdk.net.Framework.CallBase
    {
        /// <summary>
        /// Receiver of every forwarded callback. It may be null, so each override checks it before
        /// use.
        /// </summary>
        private XTest.ICommCallEvents m_Events;

        /// <summary>
        /// Creates a call bound to an SDK instance. Events may be null.
        /// </summary>
        public CommCall(ICommCallEvents Events, XCsdk.net.Framework.InstanceBase Instance)
            : base(Instance)
        {
            this.m_Events = Events;
        }
        /// <summary>
        /// Wraps an existing call given by its native handle instead of an instance. The listener
        /// is stored the same way.
        /// </summary>
        public CommCall(ICommCallEvents Events, IntPtr hCall)
            : base(hCall)
        {
            this.m_Events = Events;
        }

        /// <summary>
        /// Every override below follows this pattern: forward to the listener only when one is set,
        /// passing values such as the new call state through untouched.
        /// </summary>
        public override void OnCallProgress(XCsdk.net.XCwrapper.CallState NewState)
        {
            if (m_Events != null)
            {
                this.m_Events.OnCallProgress(NewState);
            }
        }
        public override void OnCallInfo()
        {
            if (m_Events != null)
            {
                this.m_Events.OnCallInfo();
            }
        }
        public override void OnEarlyDataChannelConnected()
        {
            if (m_Events != null)
            {
                this.m_Events.OnEarlyDataChannelConnected();
            }
        }
        public override void OnCallConnected()
        {
            if (m_Events != null)
            {
                this.m_Events.OnCallConnected();
            }
        }
        /// <summary>
        /// Unlike the other overrides, this one also calls the base implementation, after the
        /// listener. The base call runs whether or not a listener is set.
        /// </summary>
        public override void OnCallDisconnected()
        {
            if (m_Events != null)
            {
                this.m_Events.OnCallDisconnected();
            }
            base.OnCallDisconnected();
        }
        public override void OnCallHoldNotify()
        {
            if (m_Events != null)
            {
                this.m_Events.OnCallHoldNotify();
            }
        }
        public override void OnCallRetrievedNotify()
        {
            if (m_Events != null)
            {
                this.m_Events.OnCallRetrievedNotify();
            }
        }
        public override void OnSendVoiceEnded(XCsdk.net.XCwrapper.SendVoiceEndReason Reason)
        {
            if (m_Events != null)
            {
                this.m_Events.OnSendVoiceEnded(Reason);
            }
        }
        public override void OnSendVoiceCanceled()
        {
            if (m_Events != null)
            {
                this.m_Events.OnSendVoiceCanceled();
            }
        }
        public override void OnDTMFReceived(uint DTMFDigit)
        {
            if (m_Events != null)
            {
                this.m_Events.OnDTMFReceived(DTMFDigit);
            }
        }
        public override void OnDataAvailable(uint DataAvailable)
        {
            if (m_Events != null)
            {
                this.m_Events.OnDataAvailable(DataAvailable);
            }
        }
        public override void OnFaxPageSent()
        {
            if (m_Events != null)
            {
                this.m_Events.OnFaxPageSent();
            }
        }
        public override void OnFaxSent()
        {
            if (m_Events != null)
            {
                this.m_Events.OnFaxSent();
            }
        }
        public override void OnFaxPageReceived()
        {
            if (m_Events != null)
            {
                this.m_Events.OnFaxPageReceived();
            }
        }
        public override void OnFaxReceived()
        {
            if (m_Events != null)
            {
                this.m_Events.OnFaxReceived();
            }
        }
        public override void OnFaxDocumentSent()
        {
            if (m_Events != null)
            {
                this.m_Events.OnFaxDocumentSent();
            }
        }
        public override void OnDetailedFaxStatus(XCsdk.net.XCwrapper.FaxStatusType Type)
        {
            if (m_Events != null)
            {
                this.m_Events.OnDetailedFaxStatus(Type);
            }
        }
        public override void OnRtpStatistics()
        {
            if (m_Events != null)
            {
                this.m_Events.OnRtpStatistics();
            }
        }
        public override void OnT38Statistics()
        {
            if (m_Events != null)
            {
                this.m_Events.OnT38Statistics();
            }
        }
        /// <summary>
        /// Only the raw IntPtr handle is forwarded. Nothing here reads or releases the message it
        /// refers to.
        /// </summary>
        public override void OnSIPSignaling(IntPtr MessageHandle)
        {
            if (m_Events != null)
            {
                this.m_Events.OnSIPSignaling(MessageHandle);
            }
        }
    }
}
