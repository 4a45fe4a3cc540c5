/*
 * Wraps an application's session with the native XCwrapper SDK. Initialize starts the SDK and
 * builds one LineDevice per reported device. Register hands a managed delegate to the SDK and
 * stores the returned application handle. EventCallback then routes each SDK event either to an
 * overridable virtual method on this class or to the call, conference or audio object that
 * HandleExchange maps from the event's first parameter. The listen, timer and extension methods
 * use the stored handle without checking it, so they are meant to follow Register. Unregister
 * clears the handle and the delegate again.
 */
using System;
using System.Runtime.InteropServices;

namespace XCsdk.net.Framework
{
    public class InstanceBase
    {
        #region Public Methods
        /// <summary>
        /// Any failing SDK call surfaces as an XCsdkException that carries the name of the call. If
        /// XCwrapper.Initialize itself fails, nothing has been set up, so Terminate is not called.
        /// </summary>
        public void Initialize()
        {
            XCwrapper.ReturnCode rc = XCwrapper.Initialize();
            if (rc != XCwrapper.ReturnCode.Success)
            {
                throw new XCsdkException("Initialize", rc);
            }

            // Set up for all line devices
            try
            {
                uint NumLineDevices;
                rc = XCwrapper.GetNumLineDevices(out NumLineDevices);
                if (rc != XCwrapper.ReturnCode.Success)
                {
                    throw new XCsdkException("GetNumLineDevices", rc);
                }
                // A count of zero gives an empty array rather than null, so Devices still works on
                // a system with no line devices.
                m_Devices = new LineDevice[NumLineDevices];
                for (uint device = 0; device < NumLineDevices; ++device)
                {
                    // Line device numbers are 1-based: with 3 devices, indices 0, 1 and 2 hold
                    // numbers 1, 2 and 3. GetLineDevice relies on this when it subtracts 1.
                    m_Devices[device] = new LineDevice((device + 1), this);
                }
            }
            catch
            {
                // If we hit an error setting up line devices, don't leave any partial info around.
                m_Devices = null;
                // This runs for any exception in the block, including one thrown by a LineDevice
                // constructor. It undoes the successful SDK Initialize and then rethrows the
                // original exception unchanged.
                Terminate();
                throw;
            }
        }
        
        /// <summary>
        /// The return code is ignored. m_Devices and m_hApp are left as they are, so Devices stays
        /// readable after Terminate.
        /// </summary>
        public void Terminate()
        {
            XCwrapper.Terminate();
        }

        /// <summary>
        /// Only one registration per instance is allowed: a second call while m_hApp is set throws
        /// InvalidOperationException. The three limits are passed to the SDK unchanged.
        /// </summary>
        public void Register(uint MaxConn, uint RxBuffers, uint MaxBufferSize)
        {
            if (m_hApp != IntPtr.Zero)
            {
                throw new System.InvalidOperationException();
            }

            // Saves it so the GC part of the delegate isn't collected before the callback executes, and we don't have to pin it.
            m_Callback = new XCwrapper.EventCallback(EventCallback);
            
            // The SDK writes the application handle straight into m_hApp, which becomes the guard
            // value checked by Unregister and the hApp property.
            XCwrapper.ReturnCode rc = XCwrapper.RegisterCallback(out m_hApp, m_Callback, MaxConn, RxBuffers, MaxBufferSize);
            if (rc != XCwrapper.ReturnCode.Success)
            {
                throw new XCsdkException("RegisterCallback", rc);
            }
        }

        /// <summary>
        /// Throws InvalidOperationException if not registered. The handle and delegate are cleared
        /// only after the SDK reports success, so a failed Unregister leaves the instance
        /// registered and the call can be repeated.
        /// </summary>
        public void Unregister()
        {
            if (m_hApp == IntPtr.Zero)
            {
                throw new System.InvalidOperationException();
            }

            XCwrapper.ReturnCode rc = XCwrapper.Unregister(m_hApp);
            if (rc != XCwrapper.ReturnCode.Success)
            {
                throw new XCsdkException("Unregister", rc);
            }
            m_hApp = IntPtr.Zero;
            // The delegate is dropped only once the native side has confirmed unregistration, so
            // it cannot be collected while the SDK may still call it.
            m_Callback = null;
        }

        /// <summary>
        /// Same as the two-argument overload with no called number.
        /// </summary>
        public void ListenAll(XCwrapper.ListenType ServiceType)
        {
            ListenAll(ServiceType, null);
        }

        // Set up a listen that will be treated as unsolicited
        public void ListenAll(XCwrapper.ListenType ServiceType, string CalledNumber)
        {
            // Reads m_hApp directly rather than through the hApp property, so an unregistered
            // instance passes IntPtr.Zero to the SDK instead of failing here.
            XCwrapper.ReturnCode rc = XCwrapper.Listen(m_hApp, ServiceType, 0, CalledNumber);
            if (rc != XCwrapper.ReturnCode.Success)
            {
                throw new XCsdkException("Listen", rc);
            }
        }

        /// <summary>
        /// WaitTime is passed through unchanged. Expiry comes back as an ApplicationTimer event,
        /// which EventCallback routes to OnApplicationTimer.
        /// </summary>
        public void StartApplicationTimer(uint WaitTime)
        {
            XCwrapper.ReturnCode rc = XCwrapper.StartApplicationTimer(m_hApp, WaitTime);
            if (rc != XCwrapper.ReturnCode.Success)
            {
                throw new XCsdkException("StartApplicationTimer", rc);
            }
        }

        /// <summary>
        /// Returns true when the timer was stopped and false on ErrorInvalidState. This way a stop
        /// that races with the timer firing is not treated as an error, while any other return code
        /// throws.
        /// </summary>
        public bool StopApplicationTimer()
        {
            XCwrapper.ReturnCode rc = XCwrapper.StopApplicationTimer(m_hApp);
            if (XCwrapper.ReturnCode.Success == rc)
            {
                return true;
            }
            if (XCwrapper.ReturnCode.ErrorInvalidState == rc)
            {
                // The timer already went off or was otherwise cancelled
                return false;
            }
            else
            {
                throw new XCsdkException("StopApplicationTimer", rc);
            }
        }

        public void EnableReInitializeNotify()
        {
            // The exception is labelled EnableReInitializeNotify rather than with the native
            // call's name. Once the extension is on, ReInitializeNotify events are dispatched to
            // OnReInitializeNotify by EventCallback.
            XCwrapper.ReturnCode rc = XCwrapper.EnableExtension(m_hApp, 0U /*mbz*/, XCwrapper.Extension.ReinitNotify);
            if (rc != XCwrapper.ReturnCode.Success)
            {
                throw new XCsdkException("EnableReInitializeNotify", rc);
            }
        }

        #endregion

        #region Virtual methods

        // Incoming call (other than in response to dialing out)
        public virtual void OnIncomingCall(IntPtr hSdkCall, ref XCwrapper.CallInfo info)
        {
            // Nothing to do by default
        }

        // Timer elapsed
        public virtual void OnApplicationTimer()
        {
            // Nothing to do by default
        }

        // Device status change
        public virtual void OnDeviceStatusChanged(uint LineDevice, XCwrapper.DeviceStatusEvents StatusType)
        {
            // Nothing to do by default
        }

        // MWI complete
        public virtual void OnMwiCompleted(uint Handle, uint Reason)
        {
            // Nothing to do by default
        }

        /// <summary>
        /// EventCallback calls this for a ReInitializeNotify event and then returns without any
        /// per-object dispatch.
        /// </summary>
        public virtual void OnReInitializeNotify()
        {
            // Nothing to do by default
        }

        #endregion

        #region Properties

        /// <summary>
        /// Throws until Initialize has completed, and again after an Initialize that failed part
        /// way, because that path resets m_Devices to null.
        /// </summary>
        public LineDevice[] Devices
        {
            get
            {
                if (m_Devices == null)
                {
                    throw new System.InvalidOperationException();
                }
                return m_Devices;
            }
        }

        /// <summary>
        /// Device is 1-based: with 4 devices, values 1 through 4 map to indices 0 through 3. Both 0
        /// and 5 throw InvalidOperationException, which is also what is thrown before Initialize.
        /// </summary>
        public LineDevice GetLineDevice(uint Device)
        {
            if (m_Devices == null)
            {
                throw new System.InvalidOperationException();
            }
            if (Device == 0 || Device > m_Devices.Length)
            {
                throw new System.InvalidOperationException();
            }
            return m_Devices[Device - 1];
        }

        /// <summary>
        /// Throws when no registration is active, that is, before Register or after a successful
        /// Unregister.
        /// </summary>
        public IntPtr hApp
        {
            get
            {
                if (m_hApp == IntPtr.Zero)
                {
                    throw new System.InvalidOperationException();
                }
                return m_hApp;
            }
        }
        #endregion
                
        #region Implementation

        /// <summary>
        /// Maps the SDK's invalid call handle to null, which lets the LI events pass a missing peer
        /// call on. Any other value is cast from the HandleExchange lookup, so an object of another
        /// type raises InvalidCastException, and EventCallback swallows it.
        /// </summary>
        private CallBase GetCallInstance(IntPtr Param)
        {
            if (Param == XCwrapper.INVALID_APP_CALL_HANDLE)
            {
                return null;
            }

            return (CallBase)HandleExchange.FromAppHandle(Param);
        }

        /// <summary>
        /// There is no invalid-handle check here; the value must map to a ConferenceBase.
        /// </summary>
        private ConferenceBase GetConfInstance(IntPtr Param)
        {
            return (ConferenceBase)HandleExchange.FromAppHandle(Param);
        }

        /// <summary>
        /// There is no invalid-handle check here; the value must map to a CommonAudio object.
        /// </summary>
        private CommonAudio GetAudioInstance(IntPtr Param)
        {
            return (CommonAudio)HandleExchange.FromAppHandle(Param);
        }

        /// <summary>
        /// Dispatch happens in three stages. Events that are not tied to any object return early,
        /// except MWICompleted. Events whose first parameter is the invalid call handle are then
        /// handled or dropped. Everything else goes through the switch by event code, and codes
        /// without a case are ignored. Because the catch is empty, exceptions thrown by overridden
        /// handlers are lost silently.
        /// </summary>
        private void EventCallback(IntPtr hApp, XCwrapper.Event EventCode, IntPtr EventParam1, IntPtr EventParam2)
        {
            // Don't allow exceptions to go to the unmanaged code.
            try
            {                
                // Specific events with specific parameter meanings
                // System events
                if (EventCode == XCwrapper.Event.NewCall)
                {
                    // Case 1: inbound call
                    XCwrapper.CallInfo info = new XCwrapper.CallInfo();
                    info.Size = (uint)Marshal.SizeOf(typeof(XCwrapper.CallInfo));
                    // Here EventParam1 is the SDK's own call handle, not an application handle, so
                    // it is used for GetCallInfo and handed to OnIncomingCall as is instead of
                    // going through HandleExchange.
                    XCwrapper.GetCallInfo(EventParam1, ref info);
                    OnIncomingCall(EventParam1, ref info);
                    return;
                }
                else if (EventCode == XCwrapper.Event.ApplicationTimer)
                {
                    OnApplicationTimer();
                    return;
                }
                else if (EventCode == XCwrapper.Event.DeviceStatusChanged)
                {
                    // The first parameter is the line device number and the second is the status
                    // type. Each is converted from the raw pointer-sized value.
                    OnDeviceStatusChanged((uint)EventParam1, (XCwrapper.DeviceStatusEvents)(int)EventParam2);
                    return;
                }
                else if (EventCode == XCwrapper.Event.MWICompleted)
                {
                    // Falling through reaches no further handler: the one-shot check below acts
                    // only on CallDisconnected, and the switch has no MWICompleted case.
                    OnMwiCompleted((uint)EventParam1, (uint)EventParam2);
                    // Next can fall through
                }
                else if (EventCode == XCwrapper.Event.ReInitializeNotify)
                {
                    OnReInitializeNotify();
                    return;
                }

                // One-shot listen with no object
                if (EventParam1 == XCwrapper.INVALID_APP_CALL_HANDLE)
                {
                    // With no application object, EventParam2 is taken as the SDK call handle and
                    // is closed when the call disconnects. Every other event for such a call is
                    // dropped.
                    if (EventCode == XCwrapper.Event.CallDisconnected)
                    {
                        // CDR for a call that nobody knows or cares about
                        XCwrapper.CloseCall(EventParam2);
                    }

                    // Nothing else to do in this case
                    return;
                }
                
                // Now the events that depend on the object type (first parameter)
                switch (EventCode)
                {
                    case XCwrapper.Event.DataAvailable:
                        // For the audio events, EventParam1 is the application handle of a
                        // CommonAudio object, and EventParam2, where used, is converted to a count
                        // or an end reason.
                        GetAudioInstance(EventParam1).OnDataAvailable((uint)EventParam2);
                        break;
                    case XCwrapper.Event.RecordVoiceEnded:
                        GetAudioInstance(EventParam1).OnRecordVoiceEnded((XCwrapper.RecordEndReason)(uint)EventParam2);
                        break;
                    case XCwrapper.Event.SendVoiceEnded:
                        GetAudioInstance(EventParam1).OnSendVoiceEnded((XCwrapper.SendVoiceEndReason)(uint)EventParam2);
                        break;
                    case XCwrapper.Event.SendVoiceRestarted:
                        GetAudioInstance(EventParam1).OnSendVoiceRestarted();
                        break;
                    case XCwrapper.Event.SendVoiceCanceled:
                        GetAudioInstance(EventParam1).OnSendVoiceCanceled();
                        break;
                    case XCwrapper.Event.ConferenceInfo:
                        GetConfInstance(EventParam1).OnConferenceInfo();
                        break;
                    case XCwrapper.Event.CallProgress:
                        // GetCallInstance cannot return null for EventParam1 here, because the
                        // invalid handle was filtered out above. An unmapped or wrongly typed
                        // handle still throws, and the catch below absorbs it.
                        GetCallInstance(EventParam1).OnCallProgress((XCwrapper.CallState)(uint)EventParam2);
                        break;
                    case XCwrapper.Event.CallInfo:
                        GetCallInstance(EventParam1).OnCallInfo();
                        break;
                    case XCwrapper.Event.EarlyDataChannelConnected:
                        GetCallInstance(EventParam1).OnEarlyDataChannelConnected();
                        break;
                    case XCwrapper.Event.CallConnected:
                        GetCallInstance(EventParam1).OnCallConnected();
                        break;
                    case XCwrapper.Event.CallDisconnected:
                        GetCallInstance(EventParam1).OnCallDisconnected();
                        break;
                    case XCwrapper.Event.FaxPageSent:
                        GetCallInstance(EventParam1).OnFaxPageSent();
                        break;
                    case XCwrapper.Event.FaxSent:
                        GetCallInstance(EventParam1).OnFaxSent();
                        break;
                    case XCwrapper.Event.FaxPageReceived:
                        GetCallInstance(EventParam1).OnFaxPageReceived();
                        break;
                    case XCwrapper.Event.FaxReceived:
                        GetCallInstance(EventParam1).OnFaxReceived();
                        break;
                    case XCwrapper.Event.DataSent:
                        GetCallInstance(EventParam1).OnDataSent((uint)EventParam2);
                        break;
                    case XCwrapper.Event.DTMFReceived:
                        GetCallInstance(EventParam1).OnDTMFReceived((uint)EventParam2);
                        break;
                    case XCwrapper.Event.SendDTMFToneEnded:
                        GetCallInstance(EventParam1).OnSendDTMFToneEnded();
                        break;
                    case XCwrapper.Event.SendToneEnded:
                        GetCallInstance(EventParam1).OnSendToneEnded();
                        break;
                    case XCwrapper.Event.ToneDetected:
                        GetCallInstance(EventParam1).OnToneDetected((XCwrapper.ContinuousTone)(uint)EventParam2);
                        break;
                    case XCwrapper.Event.HoldCompleted:
                        // The second parameter of the hold, retrieve and transfer completions
                        // carries the operation's ReturnCode rather than a pointer.
                        GetCallInstance(EventParam1).OnHoldCompleted((XCwrapper.ReturnCode)(uint)EventParam2);
                        break;
                    case XCwrapper.Event.RetrieveCompleted:
                        GetCallInstance(EventParam1).OnRetrieveCompleted((XCwrapper.ReturnCode)(uint)EventParam2);
                        break;
                    case XCwrapper.Event.SetupTransferCompleted:
                        GetCallInstance(EventParam1).OnSetupTransferCompleted((XCwrapper.ReturnCode)(uint)EventParam2);
                        break;
                    case XCwrapper.Event.TransferCompleted:
                        GetCallInstance(EventParam1).OnTransferCompleted((XCwrapper.ReturnCode)(uint)EventParam2);
                        break;
                    case XCwrapper.Event.CallDisconnectNotify:
                        GetCallInstance(EventParam1).OnCallDisconnectNotify();
                        break;
                    case XCwrapper.Event.CallHoldNotify:
                        GetCallInstance(EventParam1).OnCallHoldNotify();
                        break;
                    case XCwrapper.Event.CallRetrievedNotify:
                        GetCallInstance(EventParam1).OnCallRetrievedNotify();
                        break;
                    case XCwrapper.Event.CallTransferredNotify:
                        GetCallInstance(EventParam1).OnCallTransferredNotify();
                        break;
                    case XCwrapper.Event.FaxDocumentSent:
                        GetCallInstance(EventParam1).OnFaxDocumentSent();
                        break;
                    case XCwrapper.Event.DTMFMaxDigits:
                        GetCallInstance(EventParam1).OnDTMFMaxDigits((uint)EventParam2);
                        break;
                    case XCwrapper.Event.DTMFTerminationDigit:
                        GetCallInstance(EventParam1).OnDTMFTerminationDigit((uint)EventParam2);
                        break;
                    case XCwrapper.Event.DTMFInterDigitTimeout:
                        GetCallInstance(EventParam1).OnDTMFInterDigitTimeout((uint)EventParam2);
                        break;
                    case XCwrapper.Event.DTMFInitialDigitTimeout:
                        GetCallInstance(EventParam1).OnDTMFInitialDigitTimeout((uint)EventParam2);
                        break;
                    case XCwrapper.Event.DTMFMaxTimeout:
                        GetCallInstance(EventParam1).OnDTMFMaxTimeout((uint)EventParam2);
                        break;
                    case XCwrapper.Event.DetailedFaxStatus:
                        GetCallInstance(EventParam1).OnDetailedFaxStatus((XCwrapper.FaxStatusType)(int)EventParam2);
                        break;
                    case XCwrapper.Event.GenericToneDetected:
                        GetCallInstance(EventParam1).OnGenericToneDetected();
                        break;
                    case XCwrapper.Event.CallTimer:
                        GetCallInstance(EventParam1).OnCallTimer();
                        break;
                    case XCwrapper.Event.LIConnectCompleted:
                        // For LI events, EventParam2 is a second call's application handle, which
                        // may be invalid, in which case the handler receives null as the peer.
                        GetCallInstance(EventParam1).OnLIConnectCompleted(GetCallInstance(EventParam2));
                        break;
                    case XCwrapper.Event.LIDisconnected:
                        GetCallInstance(EventParam1).OnLIDisconnected(GetCallInstance(EventParam2));
                        break;
                    case XCwrapper.Event.RtpStatistics:
                        GetCallInstance(EventParam1).OnRtpStatistics();
                        break;
                    case XCwrapper.Event.T38Statistics:
                        GetCallInstance(EventParam1).OnT38Statistics();
                        break;
                    case XCwrapper.Event.SIPMessageReceived:
                        // The raw EventParam2 pointer is handed on for the call object to
                        // interpret; it is not marshalled here.
                        GetCallInstance(EventParam1).OnSIPMessageReceived(EventParam2);
                        break;
                    case XCwrapper.Event.SIPInfoMessageSent:
                        // Sent and failed SIP INFO events share one handler and are told apart by
                        // this flag.
                        GetCallInstance(EventParam1).OnSIPInfoMessageSent(true);
                        break;
                    case XCwrapper.Event.SIPInfoMessageFailed:
                        GetCallInstance(EventParam1).OnSIPInfoMessageSent(false);
                        break;
                    case XCwrapper.Event.SIPInfoMessageReceived:
                        GetCallInstance(EventParam1).OnSIPInfoMessageReceived(EventParam2);
                        break;
                    case XCwrapper.Event.SIPSignaling:
                        GetCallInstance(EventParam1).OnSIPSignaling(EventParam2);
                        break;
                }
            }
            catch (System.Exception)
            {
            }
        }
        #endregion

        #region Fields

        /// <summary>
        /// IntPtr.Zero means not registered. Register, Unregister and the hApp property all use
        /// this as their state check.
        /// </summary>
        private IntPtr m_hApp = IntPtr.Zero;
        /// <summary>
        /// Null until Initialize succeeds, and reset to null if that setup fails; entries are
        /// indexed by line device number minus 1.
        /// </summary>
        private LineDevice[] m_Devices = null;
        /// <summary>
        /// Set by Register and cleared by a successful Unregister.
        /// </summary>
        private XCwrapper.EventCallback m_Callback = null; // Save to keep it from being GC'ed
        #endregion
    }
}
