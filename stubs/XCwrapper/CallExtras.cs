// Stand-in for the SDK's native library: what calls on the simulated lines do besides being
// placed, taken, held and transferred (their audio features, collected DTMF digits, line
// interconnect, call timer, consultation calls, data and SIP INFO messages), and the line
// devices' layer status.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using static XCsdk.net.XCwrapper;

namespace XCsdk.net.Simulation
{
    internal partial class Call
    {
        Sound m_Sound;
        Digits m_Digits;
        Alarm m_Timer;
        /// <summary>The call this one is interconnected with, null while there is none.</summary>
        internal Call Li;
        internal bool LiRx, RxEnabled, ReportSipInfo;
        internal double LiGain = 1;
        internal Conference Conference;

        internal Sound Sound
        {
            get
            {
                Hearing();
                return m_Sound;
            }
        }

        internal Digits Digits
        {
            get { return m_Digits ?? (m_Digits = new Digits(this)); }
        }

        /// <summary>Gives the call its Sound, which from then on hears what reaches the call.</summary>
        internal void Hearing()
        {
            if (m_Sound != null)
                return;
            m_Sound = new Sound(Transmit, (Code, Param) => Post(Code, Param));
            Delivered += Heard;
        }

        /// <summary>
        /// What reaches the call is recorded and searched for tones, and passes on to the
        /// interconnected call and to the other members of the call's conference, each of which
        /// sends it in its next frame, summed with the rest it sends.
        /// </summary>
        void Heard(short[] Samples)
        {
            m_Sound.Hear(Samples);
            if (Li != null)
            {
                Li.Transmit(Sound.Scale(Samples, LiGain));
                if (LiRx)
                    Receive(Sound.Encode(Samples, AudioFormat.Raw_PCM_8K16BitMono));
            }
            if (Conference != null)
                Conference.Heard(this, Samples);
        }

        /// <summary>An ended call stops its audio, timers and interconnect, and leaves its conference.</summary>
        partial void StateChanged()
        {
            Line.CheckStatus();
            if (State != CallState.Disconnected)
                return;
            if (m_Sound != null)
                m_Sound.End();
            if (m_Digits != null)
                m_Digits.Stop();
            StopTimer();
            Unlink(false);
            if (Conference != null)
                Conference.Remove(this);
        }

        partial void Dtmf(char Digit, bool Received)
        {
            if ((Digits.Group == ProcessingGroup.Received) == Received)
                Digits.Add(Digit);
        }

        /// <summary>An offered call signals that it proceeds (SIP 100 Trying).</summary>
        internal ReturnCode Proceed(IntPtr haCall)
        {
            if (Outgoing || State != CallState.Offering)
                return ReturnCode.ErrorInvalidState;
            AppHandle = haCall;
            State = CallState.Proceeding;
            SipDialog.Send(this, Far, "SIP/2.0 100 Trying", "INVITE", false, 0);
            return ReturnCode.Success;
        }

        internal ReturnCode StartTimer(uint WaitTime)
        {
            StopTimer();
            m_Timer = new Alarm(WaitTime, () =>
            {
                m_Timer = null;
                Post(Event.CallTimer);
            });
            return ReturnCode.Success;
        }

        /// <summary>ErrorInvalidState where no timer runs (it has fired, or never started).</summary>
        internal ReturnCode StopTimer()
        {
            Alarm timer = m_Timer;
            m_Timer = null;
            return (timer != null && timer.Stop()) ? ReturnCode.Success : ReturnCode.ErrorInvalidState;
        }

        /// <summary>
        /// Holds this call (unless its NoHoldBeforeTransfer property is set) and creates the
        /// consultation call on the same line, dialled where a destination is given.
        /// </summary>
        internal ReturnCode SetupTransfer(IntPtr haConsult, string Destination, out Call Consultation)
        {
            Consultation = null;
            if (State != CallState.Connected || Far == null)
                return ReturnCode.ErrorInvalidState;
            if (Get(CallPropertyType.NoHoldBeforeTransfer, 0u) == 0)
                Hold();
            Consultation = new Call(App, Line, true) { AppHandle = haConsult };
            if (!string.IsNullOrEmpty(Destination))
                Consultation.Dial(Destination);
            Post(Event.SetupTransferCompleted, (uint)ReturnCode.Success);
            return ReturnCode.Success;
        }

        /// <summary>Joins two connected calls of one application, neither in a conference, so that their far ends hear each other.</summary>
        internal ReturnCode Link(Call Other)
        {
            if (Other == null || Other == this || Other.App != App || State != CallState.Connected || Other.State != CallState.Connected
                || Li != null || Other.Li != null || Conference != null || Other.Conference != null)
                return ReturnCode.ErrorInvalidState;
            Hearing();
            Other.Hearing();
            Li = Other;
            Other.Li = this;
            PostLi(Event.LIConnectCompleted);
            return ReturnCode.Success;
        }

        internal ReturnCode Unlink(bool DisconnectCalls)
        {
            Call other = Li;
            if (other == null)
                return ReturnCode.ErrorInvalidState;
            PostLi(Event.LIDisconnected);
            Li = other.Li = null;
            if (DisconnectCalls)
            {
                Hangup(16);
                other.Hangup(16);
            }
            return ReturnCode.Success;
        }

        /// <summary>Tells both interconnected calls, each with the other's application handle.</summary>
        void PostLi(Event Code)
        {
            Call other = Li;
            Sim.Post(App, Code, IntPtr.Zero, other.AppHandle, this);
            Sim.Post(other.App, Code, IntPtr.Zero, AppHandle, other);
        }

        /// <summary>The far end gets the data where it receives data; the sender gets DataSent with the handle.</summary>
        internal ReturnCode SendData(byte[] Data, uint DataHandle)
        {
            if (State != CallState.Connected || Far == null || Far.State != CallState.Connected)
                return ReturnCode.ErrorInvalidState;
            if (Far.RxEnabled)
                Far.Receive(Data);
            Post(Event.DataSent, DataHandle);
            return ReturnCode.Success;
        }

        /// <summary>Received data for ReceiveData, with DataAvailable.</summary>
        void Receive(byte[] Data)
        {
            RxData.AddRange(Data);
            Post(Event.DataAvailable, (uint)RxData.Count);
        }

        /// <summary>
        /// Sends the text in a SIP INFO message: SIPInfoMessageSent once the far end has
        /// answered it, SIPInfoMessageFailed where the line is not SIP.
        /// </summary>
        internal ReturnCode SendInfo(string Text)
        {
            if (State != CallState.Connected || Far == null)
                return ReturnCode.ErrorInvalidState;
            if (!Line.Sip || Dialog == null)
            {
                Post(Event.SIPInfoMessageFailed);
                return ReturnCode.Success;
            }
            int received = SipDialog.Info(this, Far, Text ?? "");
            if (Far.ReportSipInfo)
                Far.Post(Event.SIPInfoMessageReceived, (uint)received);
            Post(Event.SIPInfoMessageSent);
            return ReturnCode.Success;
        }
    }

    /// <summary>
    /// The DTMF digits a call collects (those it receives, or those it sends), and the rules
    /// that end a collection: a termination digit, a number of digits, or a timeout.
    /// </summary>
    internal sealed class Digits
    {
        const string Order = "0123456789*#ABCD";
        readonly Call m_Call;
        internal readonly StringBuilder Buffer = new StringBuilder();
        internal ProcessingGroup Group;
        TerminationDigit m_Mask;
        uint m_Max, m_Inter, m_Initial, m_Total;
        Alarm m_InterAlarm, m_InitialAlarm, m_TotalAlarm;
        bool m_Done;

        internal Digits(Call Call)
        {
            m_Call = Call;
        }

        internal void Rules(ProcessingGroup Group, TerminationDigit Mask, uint MaxDigits, uint InterDigitTimeout, uint InitialDigitTimeout, uint MaxTimeout)
        {
            this.Group = Group;
            m_Mask = Mask;
            m_Max = MaxDigits;
            m_Inter = InterDigitTimeout;
            m_Initial = InitialDigitTimeout;
            m_Total = MaxTimeout;
            Start();
        }

        /// <summary>Empties the buffer and starts a new collection.</summary>
        internal void Clear()
        {
            Buffer.Length = 0;
            Start();
        }

        void Start()
        {
            Stop();
            m_Done = false;
            m_InitialAlarm = After(m_Initial, Event.DTMFInitialDigitTimeout);
            m_TotalAlarm = After(m_Total, Event.DTMFMaxTimeout);
        }

        Alarm After(uint Milliseconds, Event Code)
        {
            return (Milliseconds == 0) ? null : new Alarm(Milliseconds, () => End(Code, (uint)Buffer.Length));
        }

        internal void Add(char Digit)
        {
            Buffer.Append(Digit);
            if (m_Done)
                return;
            Stop(m_InitialAlarm);
            Stop(m_InterAlarm);
            int bit = Order.IndexOf(char.ToUpperInvariant(Digit));
            if (bit >= 0 && ((uint)m_Mask & (1u << bit)) != 0)
                End(Event.DTMFTerminationDigit, Digit);
            else if (m_Max != 0 && Buffer.Length >= m_Max)
                End(Event.DTMFMaxDigits, (uint)Buffer.Length);
            else
                m_InterAlarm = After(m_Inter, Event.DTMFInterDigitTimeout);
        }

        void End(Event Code, uint Param)
        {
            Stop();
            m_Done = true;
            m_Call.Post(Code, Param);
        }

        internal void Stop()
        {
            Stop(m_InitialAlarm);
            Stop(m_InterAlarm);
            Stop(m_TotalAlarm);
        }

        static void Stop(Alarm Alarm)
        {
            if (Alarm != null)
                Alarm.Stop();
        }
    }

    /// <summary>A one-shot timer whose action runs under the simulation's lock, unless it is stopped first.</summary>
    internal sealed class Alarm
    {
        readonly Timer m_Timer;
        bool m_Off;

        /// <summary>Made under the simulation's lock, so the action cannot run before the constructor ends.</summary>
        internal Alarm(uint Milliseconds, Action Fire)
        {
            m_Timer = new Timer(State =>
            {
                lock (Sim.Lock)
                {
                    if (Stop())
                        Fire();
                }
            }, null, (long)Milliseconds, Timeout.Infinite);
        }

        /// <summary>False where the alarm has already fired or stopped.</summary>
        internal bool Stop()
        {
            if (m_Off)
                return false;
            m_Off = true;
            m_Timer.Dispose();
            return true;
        }
    }

    internal partial class Line
    {
        /// <summary>The applications that asked for status events, with the events they asked for.</summary>
        internal readonly Dictionary<App, DeviceStatusEvents> StatusEvents = new Dictionary<App, DeviceStatusEvents>();
        internal readonly HashSet<string> SipHeaders = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        bool m_Busy;

        /// <summary>
        /// Layers 1 and 2 of the SIP line are always up; those of the ISDN line come up with its
        /// first call and go down after its last, as on a point-to-multipoint line.
        /// </summary>
        internal bool LayersUp
        {
            get { return Sip || m_Busy; }
        }

        internal void CheckStatus()
        {
            bool busy = ChannelsInUse > 0;
            if (busy == m_Busy)
                return;
            m_Busy = busy;
            if (Sip)
                return;
            foreach (KeyValuePair<App, DeviceStatusEvents> asked in StatusEvents)
                Sim.Post(asked.Key, Event.DeviceStatusChanged, (IntPtr)Id, (IntPtr)(uint)asked.Value, null);
        }
    }

    internal static partial class Sim
    {
        internal static readonly Dictionary<IntPtr, Conference> Conferences = new Dictionary<IntPtr, Conference>();

        internal static Conference GetConference(IntPtr hdConf)
        {
            Conference conference;
            return Conferences.TryGetValue(hdConf, out conference) ? conference : null;
        }
    }

    internal partial class SipDialog
    {
        /// <summary>A received message that carries a header registered on the line is reported with SIPMessageReceived.</summary>
        static partial void Kept(Call Call, bool Received)
        {
            string text = Call.Sip[Call.Sip.Count - 1].Text;
            if (Received && Call.Line.SipHeaders.Any(name => Header(text, name) != null))
                Call.Post(Event.SIPMessageReceived, (uint)Call.Sip.Count);
        }

        /// <summary>The value of the message's header, null where it has none.</summary>
        internal static string Header(string Message, string Name)
        {
            foreach (string line in Message.Split(new[] { "\r\n" }, StringSplitOptions.None).Skip(1).TakeWhile(l => l.Length > 0))
            {
                int colon = line.IndexOf(':');
                if (colon > 0 && string.Equals(line.Substring(0, colon).Trim(), Name, StringComparison.OrdinalIgnoreCase))
                    return line.Substring(colon + 1).Trim();
            }
            return null;
        }

        internal static string Body(string Message)
        {
            int at = Message.IndexOf("\r\n\r\n");
            return (at < 0) ? "" : Message.Substring(at + 4);
        }

        /// <summary>
        /// Sends an INFO message with the text as its body from one end of the call to the other,
        /// which answers 200 OK; the number of the INFO in the receiver's messages.
        /// </summary>
        internal static int Info(Call From, Call To, string Text)
        {
            Send(From, To, "INFO sip:" + To.OwnNumber + "@" + Host + " SIP/2.0", "INFO", false, 0);
            foreach (Call end in new[] { From, To })
            {
                SipEntry info = end.Sip[end.Sip.Count - 1];
                info.Text = info.Text.Replace("Content-Length: 0\r\n\r\n", "Content-Type: text/plain\r\nContent-Length: " + Encoding.UTF8.GetByteCount(Text) + "\r\n\r\n" + Text);
            }
            int received = To.Sip.Count;
            Send(To, From, "SIP/2.0 200 OK", "INFO", false, 0);
            return received;
        }
    }
}
