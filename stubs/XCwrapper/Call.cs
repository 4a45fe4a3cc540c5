// Stand-in for the SDK's native library: one call on a simulated line device, with its far end,
// its state, its properties and the SIP messages it sent and received.
using System;
using System.Collections.Generic;
using System.Linq;
using static XCsdk.net.XCwrapper;

namespace XCsdk.net.Simulation
{
    internal partial class Call
    {
        internal readonly IntPtr Handle = Sim.NewHandle();
        internal IntPtr AppHandle = INVALID_APP_CALL_HANDLE;
        internal readonly App App;
        internal Line Line;
        /// <summary>The other end of the loopback connection, null while there is none.</summary>
        internal Call Far;
        /// <summary>True for a call this application created, false for an offered one.</summary>
        internal readonly bool Outgoing;
        internal bool Closed, ReportDtmf, EarlyDataUp;
        internal CallState State;
        internal VoiceOption VoiceOptions;
        internal CodecInfo Codec;
        /// <summary>What GetCallInfo answers.</summary>
        internal CallInfo Info;
        /// <summary>The properties set on the call, and those the simulation worked out for it.</summary>
        internal readonly Dictionary<CallPropertyType, object> Props = new Dictionary<CallPropertyType, object>();
        internal SipDialog Dialog;
        internal readonly List<SipEntry> Sip = new List<SipEntry>();

        internal Call(App App, Line Line, bool Outgoing)
        {
            this.App = App;
            this.Line = Line;
            this.Outgoing = Outgoing;
            Sim.Calls[Handle] = this;
        }

        internal void Post(Event Code, uint Param = 0)
        {
            Sim.Post(App, Code, IntPtr.Zero, (IntPtr)Param, this);
        }

        void Progress(CallState NewState)
        {
            State = NewState;
            Post(Event.CallProgress, (uint)NewState);
            StateChanged();
        }

        internal bool Active
        {
            get { return State == CallState.Connected || State == CallState.OnHold; }
        }

        bool Offered
        {
            get { return !Outgoing && (State == CallState.Offering || State == CallState.Proceeding || State == CallState.Ringing); }
        }

        internal T Get<T>(CallPropertyType Type, T Default)
        {
            object value;
            return (Props.TryGetValue(Type, out value) && value is T) ? (T)value : Default;
        }

        internal CallType Type
        {
            get { return (CallType)Get(CallPropertyType.CallType, 0u); }
        }

        /// <summary>
        /// A string property; an outgoing call without its own calling number has the device's
        /// local number.
        /// </summary>
        internal string Text(CallPropertyType Type)
        {
            string value = Get<string>(Type, null);
            if (value == null && Type == CallPropertyType.CallingNumber && Outgoing)
                value = Line.LocalNumber(this.Type);
            return value ?? "";
        }

        /// <summary>The number and name this end is known by.</summary>
        internal string OwnNumber
        {
            get { return Text(Outgoing ? CallPropertyType.CallingNumber : CallPropertyType.CalledNumber); }
        }

        internal string OwnName
        {
            get { return Text(Outgoing ? CallPropertyType.CallingName : CallPropertyType.ConnectedName); }
        }

        internal ReturnCode Dial(string Destination)
        {
            if (!Outgoing || State != CallState.Null || string.IsNullOrEmpty(Destination))
                return ReturnCode.ErrorInvalidState;
            Props[CallPropertyType.CalledNumber] = Destination;
            Props[CallPropertyType.CallingNumber] = Text(CallPropertyType.CallingNumber);
            State = CallState.Proceeding;
            if (OfferTo(Destination, null))
                Progress(CallState.Proceeding);
            return ReturnCode.Success;
        }

        /// <summary>
        /// Offers this end to the application listening for the number on its line device, as a
        /// new call. Nobody listening ends this call with cause 18, no free channel with 17.
        /// </summary>
        internal bool OfferTo(string Number, string RedirectingNumber)
        {
            App listener = Line.Listeners.Where(l => string.IsNullOrEmpty(l.Value) || l.Value == Number).Select(l => l.Key).FirstOrDefault();
            uint cause = (listener == null) ? 18u : (Line.ChannelsInUse >= Line.Info.Channels) ? 17u : 0u;
            Call offered = null;
            if (cause == 0)
            {
                offered = new Call(listener, Line, false);
                offered.State = CallState.Offering;
                offered.Far = this;
                foreach (CallPropertyType t in new[] { CallPropertyType.CallingNumberParams, CallPropertyType.SecondCallingNumber,
                    CallPropertyType.SecondCallingNumberParams, CallPropertyType.CalledName, CallPropertyType.CallType })
                {
                    if (Props.ContainsKey(t))
                        offered.Props[t] = Props[t];
                }
                offered.Props[CallPropertyType.CalledNumber] = Number;
                offered.Props[CallPropertyType.CallingNumber] = OwnNumber;
                offered.Props[CallPropertyType.CallingName] = OwnName;
                if (RedirectingNumber != null)
                    offered.Props[CallPropertyType.RedirectingNumber] = RedirectingNumber;
                Far = offered;
            }
            Dialog = new SipDialog(this, Number);
            if (offered != null)
                offered.Dialog = Dialog;
            SipDialog.Send(this, offered, "INVITE sip:" + Number + "@" + SipDialog.Host + " SIP/2.0", "INVITE", true, 0);
            if (offered == null)
            {
                SipDialog.Send(null, this, (cause == 18) ? "SIP/2.0 480 Temporarily Unavailable" : "SIP/2.0 486 Busy Here", "INVITE", false, cause);
                SipDialog.Send(this, null, "ACK sip:" + Number + "@" + SipDialog.Host + " SIP/2.0", "ACK", false, 0);
                End(cause, DisconnectReason.NormalCallClearing);
                return false;
            }
            Sim.Post(listener, Event.NewCall, offered.Handle, IntPtr.Zero, null);
            return true;
        }

        /// <summary>
        /// Raises EarlyDataChannelConnected once where the call's voice options ask for an early
        /// data channel (its VoiceEarlyDataChannel property, else its answer or device options).
        /// </summary>
        void EarlyData()
        {
            bool wanted = ((VoiceOptions | Line.Voice.VoiceOptions) & VoiceOption.EarlyDataChannel) != 0;
            if (Get(CallPropertyType.VoiceEarlyDataChannel, wanted ? 1u : 0u) != 0 && !EarlyDataUp)
            {
                EarlyDataUp = true;
                Post(Event.EarlyDataChannelConnected);
            }
        }

        internal ReturnCode Alert(IntPtr haCall)
        {
            if (!Offered)
                return ReturnCode.ErrorInvalidState;
            AppHandle = haCall;
            State = CallState.Ringing;
            SipDialog.Send(this, Far, "SIP/2.0 180 Ringing", "INVITE", false, 0);
            if (Far != null && !Far.Active)
            {
                Far.Progress(CallState.Ringing);
                Far.EarlyData();
            }
            return ReturnCode.Success;
        }

        /// <summary>
        /// Connects both ends. The codec is the one set on the calling end, else the one set
        /// here, else G.711 A-law. A far end that is already connected (a transferred call) is
        /// told of its new partner by CallInfo.
        /// </summary>
        internal ReturnCode Answer(IntPtr haCall, CallType Type, VoiceOption Options)
        {
            if (!Offered || Far == null)
                return ReturnCode.ErrorInvalidState;
            Call far = Far;
            AppHandle = haCall;
            Props[CallPropertyType.CallType] = (uint)Type;
            VoiceOptions = Options;
            CodecInfo codec = (far.Codec.Codec > XCwrapper.Codec.PlatformDefined) ? far.Codec : Codec;
            if (codec.Codec <= XCwrapper.Codec.PlatformDefined)
                codec = new CodecInfo { Codec = XCwrapper.Codec.G711alaw, SampleRate = 8000, PacketizationInterval = 20 };
            Codec = far.Codec = codec;
            far.Props[CallPropertyType.ConnectedNumber] = Get(CallPropertyType.ConnectedNumber, OwnNumber);
            far.Props[CallPropertyType.ConnectedName] = OwnName;
            SipDialog.Send(this, far, "SIP/2.0 200 OK", "INVITE", true, 0);
            SipDialog.Send(far, this, "ACK sip:" + OwnNumber + "@" + SipDialog.Host + " SIP/2.0", "ACK", false, 0);
            EarlyData();
            Progress(CallState.Connected);
            Post(Event.CallConnected);
            if (far.Active)
            {
                far.Post(Event.CallInfo);
            }
            else
            {
                far.EarlyData();
                far.Progress(CallState.Connected);
                far.Post(Event.CallConnected);
            }
            return ReturnCode.Success;
        }

        /// <summary>
        /// This end hangs up (or rejects) with the cause; the far end is cleared with the same
        /// cause. The disconnect reason tells each end which side hung up.
        /// </summary>
        internal ReturnCode Hangup(uint Cause)
        {
            if (State == CallState.Null || State == CallState.Disconnected)
                return ReturnCode.ErrorInvalidState;
            Call far = Far;
            if (far != null)
            {
                if (Active)
                {
                    SipDialog.Send(this, far, "BYE sip:" + far.OwnNumber + "@" + SipDialog.Host + " SIP/2.0", "BYE", false, 0);
                    SipDialog.Send(far, this, "SIP/2.0 200 OK", "BYE", false, 0);
                }
                else if (Offered)
                {
                    SipDialog.Send(this, far, (Cause == 21) ? "SIP/2.0 603 Decline" : "SIP/2.0 480 Temporarily Unavailable", "INVITE", false, Cause);
                    SipDialog.Send(far, this, "ACK sip:" + OwnNumber + "@" + SipDialog.Host + " SIP/2.0", "ACK", false, 0);
                }
                else
                {
                    SipDialog.Send(this, far, "CANCEL sip:" + far.OwnNumber + "@" + SipDialog.Host + " SIP/2.0", "CANCEL", false, 0);
                    SipDialog.Send(far, this, "SIP/2.0 200 OK", "CANCEL", false, 0);
                }
            }
            Progress(CallState.Disconnecting);
            End(Cause, DisconnectReason.ActiveDisconnect);
            if (far != null)
                far.End(Cause, DisconnectReason.NormalCallClearing);
            return ReturnCode.Success;
        }

        /// <summary>
        /// The call is over: cause and reason are kept for GetCallInfo, and the far link is cut.
        /// </summary>
        internal void End(uint Cause, DisconnectReason Reason)
        {
            if (State == CallState.Disconnected)
                return;
            if (Far != null && Far.Far == this)
                Far.Far = null;
            Far = null;
            Info.DisconnectReason = Reason;
            Info.dwISDNCause = 0x3400 | Cause;
            Progress(CallState.Disconnected);
            Post(Event.CallDisconnected);
        }

        internal ReturnCode Hold()
        {
            if (State != CallState.Connected || Far == null)
                return ReturnCode.ErrorInvalidState;
            Progress(CallState.OnHold);
            Post(Event.HoldCompleted, (uint)ReturnCode.Success);
            Far.Post(Event.CallHoldNotify);
            return ReturnCode.Success;
        }

        internal ReturnCode Retrieve()
        {
            if (State != CallState.OnHold || Far == null)
                return ReturnCode.ErrorInvalidState;
            Progress(CallState.Connected);
            Post(Event.RetrieveCompleted, (uint)ReturnCode.Success);
            Far.Post(Event.CallRetrievedNotify);
            return ReturnCode.Success;
        }

        /// <summary>
        /// An offered call is deflected, a connected one transferred: the far end is offered to
        /// the destination, and this call ends.
        /// </summary>
        internal ReturnCode BlindTransfer(string Destination)
        {
            Call far = Far;
            if (far == null || string.IsNullOrEmpty(Destination) || !(Offered || Active))
                return ReturnCode.ErrorInvalidState;
            if (Offered)
            {
                SipDialog.Send(this, far, "SIP/2.0 302 Moved Temporarily", "INVITE", false, 0);
                SipDialog.Send(far, this, "ACK sip:" + OwnNumber + "@" + SipDialog.Host + " SIP/2.0", "ACK", false, 0);
            }
            else
            {
                Post(Event.TransferCompleted, (uint)ReturnCode.Success);
                far.Post(Event.CallTransferredNotify);
            }
            string redirecting = OwnNumber;
            End(16, DisconnectReason.ActiveDisconnect);
            far.OfferTo(Destination, redirecting);
            return ReturnCode.Success;
        }

        /// <summary>
        /// Joins the far ends of this call and the consultation call; both calls here end.
        /// </summary>
        internal ReturnCode CompleteTransfer(Call Consultation)
        {
            if (Consultation == null || Consultation == this || !Active || !Consultation.Active || Far == null || Consultation.Far == null)
                return ReturnCode.ErrorInvalidState;
            Call a = Far, b = Consultation.Far;
            Far = Consultation.Far = null;
            a.Far = b;
            b.Far = a;
            Post(Event.TransferCompleted, (uint)ReturnCode.Success);
            a.Post(Event.CallDisconnectNotify);
            b.Post(Event.CallDisconnectNotify);
            a.Post(Event.CallTransferredNotify);
            b.Post(Event.CallTransferredNotify);
            End(16, DisconnectReason.ActiveDisconnect);
            Consultation.End(16, DisconnectReason.ActiveDisconnect);
            return ReturnCode.Success;
        }

        internal ReturnCode SendDtmf(string Tones)
        {
            if (State != CallState.Connected || Far == null || string.IsNullOrEmpty(Tones))
                return ReturnCode.ErrorInvalidState;
            foreach (char digit in Tones)
            {
                if (Far.ReportDtmf)
                    Far.Post(Event.DTMFReceived, digit);
                Dtmf(digit, false);
                Far.Dtmf(digit, true);
            }
            Post(Event.SendDTMFToneEnded);
            return ReturnCode.Success;
        }

        /// <summary>
        /// Frees the call; one still up is hung up first.
        /// </summary>
        internal void Close()
        {
            if (State != CallState.Null && State != CallState.Disconnected)
                Hangup(16);
            Closed = true;
            Sim.Calls.Remove(Handle);
        }

        // Hooks for the features of CallExtras.cs.

        /// <summary>Runs after each change of state that the call reports.</summary>
        partial void StateChanged();

        /// <summary>Runs for each DTMF digit this call sends or receives.</summary>
        partial void Dtmf(char Digit, bool Received);
    }
}
