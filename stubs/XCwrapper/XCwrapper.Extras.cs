// Stand-in for the SDK's XCwrapper: the Framework functions XTest's dialogs don't call, answered
// by the simulated calls, conferences and line devices (CallExtras.cs, Sound.cs, Conference.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using XCsdk.net.Simulation;

namespace XCsdk.net
{
    public static partial class XCwrapper
    {
        /// <summary>
        /// Runs the action on the audio of a call or conference; Sending asks for a connected
        /// call.
        /// </summary>
        static ReturnCode OnSound(IntPtr hdCall, bool Sending, Func<Sound, ReturnCode> Action)
        {
            lock (Sim.Lock)
            {
                Call call = Sim.GetCall(hdCall);
                Conference conference = Sim.GetConference(hdCall);
                if (call != null)
                    return (Sending && call.State != CallState.Connected) ? ReturnCode.ErrorInvalidState : Action(call.Sound);
                return (conference == null) ? ReturnCode.ErrorInvalidState : Action(conference.Sound);
            }
        }

        static ReturnCode OnConference(IntPtr hdConf, Func<Conference, ReturnCode> Action)
        {
            lock (Sim.Lock)
            {
                Conference conference = Sim.GetConference(hdConf);
                return (conference == null) ? ReturnCode.ErrorInvalidState : Action(conference);
            }
        }

        // Placing and taking calls other ways

        /// <summary>
        /// Creates a call on the line device (0: line device 1), sets it up and dials; a call
        /// that can't be dialled is freed again.
        /// </summary>
        static ReturnCode Place(IntPtr hApp, IntPtr haCall, out IntPtr hdCall, string Destination, uint LineDevice, CallType Type, Action<Call> Setup)
        {
            IntPtr handle = IntPtr.Zero;
            ReturnCode rc = OnLine(hApp, (LineDevice == 0) ? 1 : LineDevice, (app, line) =>
            {
                Call call = new Call(app, line, true) { AppHandle = haCall };
                call.Props[CallPropertyType.CallType] = (uint)Type;
                Setup(call);
                ReturnCode dialled = call.Dial(Destination);
                if (dialled != ReturnCode.Success)
                    call.Close();
                else
                    handle = call.Handle;
                return dialled;
            });
            hdCall = handle;
            return rc;
        }

        static void SetLocal(Call Call, string LocalNumber, string LocalSubAddress)
        {
            if (!string.IsNullOrEmpty(LocalNumber))
                Call.Props[CallPropertyType.CallingNumber] = LocalNumber;
            if (!string.IsNullOrEmpty(LocalSubAddress))
                Call.Props[CallPropertyType.CallingSubAddress] = LocalSubAddress;
        }

        static void SetFax(Call Call, string LocalFaxId, string HeadLine, FaxMaxSpeed MaxSpeed, FaxOptions Options)
        {
            Call.Props[CallPropertyType.CallType] = (uint)CallType.Fax;
            Call.Props[CallPropertyType.FaxLocalId] = LocalFaxId ?? "";
            Call.Props[CallPropertyType.FaxHeadline] = HeadLine ?? "";
            Call.Props[CallPropertyType.FaxMaxSpeed] = (uint)MaxSpeed;
            Call.Props[CallPropertyType.FaxDisableECM] = ((Options & FaxOptions.DisableECM) != 0) ? 1u : 0u;
            Call.Props[CallPropertyType.FaxDisableMMR] = ((Options & FaxOptions.DisableMMR) != 0) ? 1u : 0u;
            Call.Props[CallPropertyType.FaxDisableMR] = ((Options & FaxOptions.DisableMR) != 0) ? 1u : 0u;
        }

        public static ReturnCode Connect(IntPtr hApp, IntPtr haCall, out IntPtr hdCall, string Destination, CallType Type, uint LineDevice) { return Place(hApp, haCall, out hdCall, Destination, LineDevice, Type, c => { }); }

        public static ReturnCode ConnectVoice(IntPtr hApp, IntPtr haCall, out IntPtr hdCall, string Destination, uint LineDevice, string LocalNumber, string LocalSubAddress, uint VoiceOptions)
        {
            return Place(hApp, haCall, out hdCall, Destination, LineDevice, CallType.Voice, c =>
            {
                SetLocal(c, LocalNumber, LocalSubAddress);
                c.VoiceOptions = (VoiceOption)VoiceOptions;
            });
        }

        public static ReturnCode ConnectFax(IntPtr hApp, IntPtr haCall, out IntPtr hdCall, string Destination, uint LineDevice, string LocalNumber, string LocalSubAddress, string LocalFaxId, string HeadLine, FaxMaxSpeed MaxSpeed, FaxOptions Options)
        {
            return Place(hApp, haCall, out hdCall, Destination, LineDevice, CallType.Fax, c =>
            {
                SetLocal(c, LocalNumber, LocalSubAddress);
                SetFax(c, LocalFaxId, HeadLine, MaxSpeed, Options);
            });
        }

        public static ReturnCode Proceeding(IntPtr hdCall, IntPtr haCall) { return OnCall(hdCall, c => c.Proceed(haCall)); }

        /// <summary>Sets up a call that is offered or up.</summary>
        static ReturnCode OnLiveCall(IntPtr hdCall, Action<Call> Action)
        {
            return OnCall(hdCall, c =>
            {
                if (c.State == CallState.Null || c.State == CallState.Disconnected)
                    return ReturnCode.ErrorInvalidState;
                Action(c);
                return ReturnCode.Success;
            });
        }

        public static ReturnCode SetCallTypeVoice(IntPtr hdCall, uint VoiceOptions)
        {
            return OnLiveCall(hdCall, c =>
            {
                c.Props[CallPropertyType.CallType] = (uint)CallType.Voice;
                c.VoiceOptions = (VoiceOption)VoiceOptions;
            });
        }

        public static ReturnCode SetCallTypeFax(IntPtr hdCall, string LocalFaxId, string HeadLine, FaxMaxSpeed MaxSpeed, FaxOptions Options) { return OnLiveCall(hdCall, c => SetFax(c, LocalFaxId, HeadLine, MaxSpeed, Options)); }

        /// <summary>Drops what was set on a call not yet dialled, leaving the call type.</summary>
        public static ReturnCode DefaultCallProperties(IntPtr hdCall, CallType Type)
        {
            return OnCall(hdCall, c =>
            {
                if (c.State != CallState.Null)
                    return ReturnCode.ErrorInvalidState;
                c.Props.Clear();
                c.Props[CallPropertyType.CallType] = (uint)Type;
                c.Codec = new CodecInfo();
                c.VoiceOptions = VoiceOption.Default;
                return ReturnCode.Success;
            });
        }

        // Voice files and recording

        public static ReturnCode AppendVoice(IntPtr hdCall, ref VoiceDescriptorMemory Descriptor)
        {
            short[] clip = Call.ReadVoice((object)Descriptor);
            return OnSound(hdCall, true, s => s.Append(clip));
        }

        /// <summary>Sends a WAV file (8 kHz mono; A-law, µ-law, 8 or 16 bit PCM).</summary>
        public static ReturnCode AppendVoice(IntPtr hdCall, ref VoiceDescriptorFile Descriptor)
        {
            short[] clip = Call.ReadVoice(Descriptor.FileName);
            return OnSound(hdCall, true, s => s.Append(clip));
        }

        public static ReturnCode PauseSend(IntPtr hdCall) { return OnSound(hdCall, false, s => s.Pause(true)); }
        public static ReturnCode ContinueSend(IntPtr hdCall) { return OnSound(hdCall, false, s => s.Pause(false)); }

        public static ReturnCode ForwardSend(IntPtr hdCall, ref VoicePosition Position)
        {
            VoicePosition position = Position;
            return OnSound(hdCall, false, s => s.Seek(position, true));
        }

        public static ReturnCode RewindSend(IntPtr hdCall, ref VoicePosition Position)
        {
            VoicePosition position = Position;
            return OnSound(hdCall, false, s => s.Seek(position, false));
        }

        public static ReturnCode GetSendPosition(IntPtr hdCall, ref VoicePosition Position)
        {
            VoicePosition position = Position;
            ReturnCode rc = OnSound(hdCall, false, s => { s.GetPosition(ref position); return ReturnCode.Success; });
            Position = position;
            return rc;
        }

        public static ReturnCode GetRecordPosition(IntPtr hdCall, ref VoicePosition Position)
        {
            VoicePosition position = Position;
            ReturnCode rc = OnSound(hdCall, false, s => s.GetRecordPosition(ref position));
            Position = position;
            return rc;
        }

        /// <summary>MaxRecordTime is in seconds, 0 for no limit.</summary>
        public static ReturnCode RecordVoiceFile(IntPtr hdCall, string Filename, AudioFormat Format, uint MaxRecordTime) { return OnSound(hdCall, false, s => s.Record(Filename, Format, MaxRecordTime, false)); }

        /// <summary>The file, where it exists, must hold audio in the format asked.</summary>
        public static ReturnCode RecordAppendVoiceFile(IntPtr hdCall, string Filename, AudioFormat Format, uint MaxRecordTime) { return OnSound(hdCall, false, s => s.Record(Filename, Format, MaxRecordTime, true)); }
        public static ReturnCode StopRecording(IntPtr hdCall) { return OnSound(hdCall, false, s => s.StopRecording(RecordEndReason.Stopped)); }
        public static ReturnCode PauseRecording(IntPtr hdCall) { return OnSound(hdCall, false, s => s.PauseRecording(true)); }
        public static ReturnCode ContinueRecording(IntPtr hdCall) { return OnSound(hdCall, false, s => s.PauseRecording(false)); }

        /// <summary>
        /// Play is what the call or conference sends, Record what it records; with InterConnect
        /// the level applies to what a call passes to the call it is interconnected with.
        /// </summary>
        public static ReturnCode SetVolume(IntPtr hdCall, Volume Level, Direction Dir)
        {
            double gain = Sound.Gain(Level);
            if (((uint)Level & (uint)Volume.InterConnect) != 0)
                return OnCall(hdCall, c => { c.LiGain = gain; return ReturnCode.Success; });
            return OnSound(hdCall, false, s =>
            {
                s.PlayGain = ((Dir & Direction.Play) != 0) ? gain : s.PlayGain;
                s.RecordGain = ((Dir & Direction.Record) != 0) ? gain : s.RecordGain;
                return ReturnCode.Success;
            });
        }

        // DTMF buffer and rules

        public static ReturnCode SetDTMFProcessingRules(IntPtr hdCall, ProcessingGroup Group, TerminationDigit TerminationDigitMask, uint MaxDigits, uint InterDigitTimeout, uint InitialDigitTimeout, uint MaxTimeout)
        {
            return OnCall(hdCall, c =>
            {
                c.Digits.Rules(Group, TerminationDigitMask, MaxDigits, InterDigitTimeout, InitialDigitTimeout, MaxTimeout);
                return ReturnCode.Success;
            });
        }

        public static ReturnCode GetDTMFBuffer(IntPtr hdCall, StringBuilder Buffer, uint Capacity)
        {
            return OnCall(hdCall, c =>
            {
                if (c.Digits.Buffer.Length >= Capacity)
                    return ReturnCode.ErrorInsufficientBuffer;
                Buffer.Length = 0;
                Buffer.Append(c.Digits.Buffer);
                return ReturnCode.Success;
            });
        }

        public static ReturnCode ClearDTMFBuffer(IntPtr hdCall) { return OnCall(hdCall, c => { c.Digits.Clear(); return ReturnCode.Success; }); }

        // Tones

        public static ReturnCode ReportTones(IntPtr hdCall, bool bEnable) { return OnCall(hdCall, c => { c.Sound.ReportTones = bEnable; return ReturnCode.Success; }); }

        /// <summary>MaxSeconds 0 sends the tone until it is stopped.</summary>
        public static ReturnCode SendContinuousTone(IntPtr hdCall, ContinuousTone Tone, uint MaxSeconds) { return OnSound(hdCall, true, s => s.StartTone(Tone, MaxSeconds)); }
        public static ReturnCode StopContinuousTone(IntPtr hdCall) { return OnSound(hdCall, false, s => s.StopTone()); }
        public static ReturnCode DetectSingleTone(IntPtr hdCall, uint ReportFlags, uint MinDuration, int MinSNR, int MinLevel, uint MaxAM, uint MaxFM) { return OnSound(hdCall, false, s => s.StartDetector(1, MinDuration, MinSNR, MinLevel, 10)); }
        public static ReturnCode DetectDualTone(IntPtr hdCall, uint ReportFlags, uint MinDuration, int MinSNR, int MinLevel, int MaxDiffHighToLow, int MaxDiffLowToHigh) { return OnSound(hdCall, false, s => s.StartDetector(2, MinDuration, MinSNR, MinLevel, Math.Max(MaxDiffHighToLow, MaxDiffLowToHigh))); }

        public static ReturnCode GetToneDetectorResult(IntPtr hdCall, ref ToneDetectorResults Results)
        {
            ToneDetectorResults? result = null;
            ReturnCode rc = OnSound(hdCall, false, s => { result = s.Result; return (result == null) ? ReturnCode.ErrorNoDataAvailable : ReturnCode.Success; });
            Results = result ?? Results;
            return rc;
        }

        public static ReturnCode DetectorStop(IntPtr hdCall) { return OnSound(hdCall, false, s => s.StopDetector()); }

        // Data

        public static ReturnCode SendData(IntPtr hdCall, byte[] Data, uint Length, uint Handle)
        {
            if (Data == null || Length == 0 || Length > Data.Length)
                return ReturnCode.ErrorInvalidState;
            byte[] data = Data.Take((int)Length).ToArray();
            return OnCall(hdCall, c => c.SendData(data, Handle));
        }

        /// <summary>Data the far end sends while this is off is not received.</summary>
        public static ReturnCode EnableRxData(IntPtr hdCall, bool bEnable) { return OnCall(hdCall, c => { c.RxEnabled = bEnable; return ReturnCode.Success; }); }

        // Fax documents appended during a send

        public static ReturnCode AppendFax(IntPtr hdCall, string Filename, FaxFormat Format, bool bNewDocument) { return AppendFaxFiles(hdCall, 1, new[] { Filename }, Format, bNewDocument); }

        /// <summary>
        /// Adds TIFF files to the last document still to send after the one SendFax gave, or as
        /// a new document (as one where none is left to send).
        /// </summary>
        public static ReturnCode AppendFaxFiles(IntPtr hdCall, int Count, string[] Files, FaxFormat Format, bool bNewDocument)
        {
            string[] files = (Files == null || Count <= 0) ? new string[0] : Files.Take(Count).ToArray();
            bool valid = files.Length > 0 && Tiff.Read(files) != null;
            return OnCall(hdCall, c =>
            {
                if (!valid || c.FaxDocument == null || c.State != CallState.Connected)
                    return ReturnCode.ErrorInvalidState;
                if (bNewDocument || c.FaxDocuments.Count == 0)
                    c.FaxDocuments.Add(new List<string>());
                c.FaxDocuments[c.FaxDocuments.Count - 1].AddRange(files);
                return ReturnCode.Success;
            });
        }

        // Consultation transfer

        public static ReturnCode SetupCallTransfer(IntPtr hdCall, IntPtr haConsult, out IntPtr hdConsult, string Destination)
        {
            Call consultation = null;
            ReturnCode rc = OnCall(hdCall, c => c.SetupTransfer(haConsult, Destination, out consultation));
            hdConsult = (consultation == null) ? IntPtr.Zero : consultation.Handle;
            return rc;
        }

        // Timers and line status

        public static ReturnCode StartCallTimer(IntPtr hdCall, uint WaitTime) { return OnCall(hdCall, c => c.StartTimer(WaitTime)); }
        public static ReturnCode StopCallTimer(IntPtr hdCall) { return OnCall(hdCall, c => c.StopTimer()); }

        /// <summary>DeviceStatusChanged for the events asked (None: none) when the line's layers go up or down.</summary>
        public static ReturnCode SetLineDeviceStatusEvents(IntPtr hApp, uint LineDevice, DeviceStatusEvents Events)
        {
            return OnLine(hApp, LineDevice, (app, line) =>
            {
                if (Events == DeviceStatusEvents.None)
                    line.StatusEvents.Remove(app);
                else
                    line.StatusEvents[app] = Events;
                return ReturnCode.Success;
            });
        }

        public static ReturnCode GetLineDeviceStatus(uint LineDevice, DeviceStatusType Type, out uint Status, uint Size)
        {
            lock (Sim.Lock)
            {
                Line line = Sim.GetLine(LineDevice);
                Status = (line != null && line.LayersUp) ? 1u : 0u;
                return (line == null) ? ReturnCode.ErrorInvalidState : ReturnCode.Success;
            }
        }

        // Conference

        /// <summary>A conference of the application, with the first call as its first member and master where one is given.</summary>
        public static ReturnCode CreateConference(IntPtr hApp, IntPtr hdFirstCall, IntPtr haConf, out IntPtr hdConf)
        {
            lock (Sim.Lock)
            {
                App app = Sim.GetApp(hApp);
                Call first = Sim.GetCall(hdFirstCall);
                hdConf = IntPtr.Zero;
                if (app == null || (hdFirstCall != IntPtr.Zero && first == null))
                    return ReturnCode.ErrorInvalidState;
                Conference conference = new Conference(app, haConf);
                ReturnCode rc = (first == null) ? ReturnCode.Success : conference.Join(first);
                if (rc != ReturnCode.Success)
                    conference.Destroy(false);
                else
                    hdConf = conference.Handle;
                return rc;
            }
        }

        public static ReturnCode DestroyConference(IntPtr hdConf, bool bDisconnectCalls) { return OnConference(hdConf, c => { c.Destroy(bDisconnectCalls); return ReturnCode.Success; }); }

        /// <summary>Fills in the conference's figures and raises ConferenceInfo.</summary>
        public static ReturnCode GetConferenceInfo(IntPtr hdConf, ref ConferenceInfo Info)
        {
            ConferenceInfo info = Info;
            ReturnCode rc = OnConference(hdConf, c =>
            {
                info.NumMembers = (uint)c.Members.Count;
                info.MaxMembers = c.MaxMembers;
                info.hdMaster = (c.Master == null) ? IntPtr.Zero : c.Master.Handle;
                c.Post(Event.ConferenceInfo, 0);
                return ReturnCode.Success;
            });
            Info = info;
            return rc;
        }

        public static ReturnCode AddToConference(IntPtr hdConf, IntPtr hdCall) { return OnConference(hdConf, c => c.Add(Sim.GetCall(hdCall))); }
        public static ReturnCode RemoveFromConference(IntPtr hdConf, IntPtr hdCall) { return OnConference(hdConf, c => c.Remove(Sim.GetCall(hdCall))); }

        public static ReturnCode ConferenceGetProperties(IntPtr hdConf, ConferencePropertyType Type, ref ConferenceMemberRights Value, uint Size, out uint Returned)
        {
            ConferenceMemberRights value = Value;
            ReturnCode rc = OnConference(hdConf, c =>
            {
                Call call = c.Member(value.hdCall);
                if (Type != ConferencePropertyType.MemberRights || call == null)
                    return ReturnCode.ErrorInvalidState;
                value.Rights = c.Members[call];
                return ReturnCode.Success;
            });
            Value = value;
            Returned = (rc == ReturnCode.Success) ? (uint)Marshal.SizeOf(typeof(ConferenceMemberRights)) : 0;
            return rc;
        }

        public static ReturnCode ConferenceGetProperties(IntPtr hdConf, ConferencePropertyType Type, out uint Value, uint Size, out uint Returned)
        {
            uint value = 0;
            ReturnCode rc = OnConference(hdConf, c =>
            {
                switch (Type)
                {
                    case ConferencePropertyType.MaxMembers: value = c.MaxMembers; break;
                    case ConferencePropertyType.Options: value = (uint)c.Options; break;
                    case ConferencePropertyType.DefRights: value = (uint)c.DefRights; break;
                    case ConferencePropertyType.NumMembers: value = (uint)c.Members.Count; break;
                    default: return ReturnCode.ErrorInvalidState;
                }
                return ReturnCode.Success;
            });
            Value = value;
            Returned = (rc == ReturnCode.Success) ? 4u : 0u;
            return rc;
        }

        /// <summary>The members that fit in Size bytes of the buffer; ErrorOutOfMemory where not all fit.</summary>
        public static ReturnCode ConferenceGetProperties(IntPtr hdConf, ConferencePropertyType Type, ConferenceMemberInfo[] Buffer, uint Size, out uint Returned)
        {
            uint size = (uint)Marshal.SizeOf(typeof(ConferenceMemberInfo)), count = 0;
            ReturnCode rc = OnConference(hdConf, c =>
            {
                if (Type != ConferencePropertyType.Members || Buffer == null)
                    return ReturnCode.ErrorInvalidState;
                foreach (KeyValuePair<Call, ConferenceRight> member in c.Members.Take((int)Math.Min(Size / size, (uint)Buffer.Length)))
                {
                    Buffer[count++] = new ConferenceMemberInfo { haCall = member.Key.AppHandle, hdCall = member.Key.Handle, Rights = member.Value, bTalking = (member.Value & ConferenceRight.Speak) != 0 };
                }
                return (count < c.Members.Count) ? ReturnCode.ErrorOutOfMemory : ReturnCode.Success;
            });
            Returned = count * size;
            return rc;
        }

        public static ReturnCode ConferenceSetProperties(IntPtr hdConf, ConferencePropertyType Type, ref ConferenceMemberRights Value)
        {
            ConferenceMemberRights value = Value;
            return OnConference(hdConf, c =>
            {
                Call call = c.Member(value.hdCall);
                if (Type != ConferencePropertyType.MemberRights || call == null)
                    return ReturnCode.ErrorInvalidState;
                c.Members[call] = value.Rights;
                c.Post(Event.ConferenceInfo, 0);
                return ReturnCode.Success;
            });
        }

        /// <summary>While enabled, what the supervisor says reaches only the member it talks to (none where not given).</summary>
        public static ReturnCode ConferenceSetProperties(IntPtr hdConf, ConferencePropertyType Type, ref ConferenceSupervisor Value)
        {
            ConferenceSupervisor value = Value;
            return OnConference(hdConf, c =>
            {
                if (Type != ConferencePropertyType.Supervisor || c.Member(value.hdSupervisor) == null || (value.hdTalkTo != IntPtr.Zero && c.Member(value.hdTalkTo) == null))
                    return ReturnCode.ErrorInvalidState;
                c.Supervisor = value;
                return ReturnCode.Success;
            });
        }

        public static ReturnCode ConferenceSetProperties(IntPtr hdConf, ConferencePropertyType Type, ref uint Value)
        {
            uint value = Value;
            return OnConference(hdConf, c =>
            {
                if (Type == ConferencePropertyType.MaxMembers && value >= c.Members.Count && value > 0)
                    c.MaxMembers = value;
                else if (Type == ConferencePropertyType.Options)
                    c.Options = (ConferenceOption)value;
                else if (Type == ConferencePropertyType.DefRights)
                    c.DefRights = (ConferenceRight)value;
                else
                    return ReturnCode.ErrorInvalidState;
                return ReturnCode.Success;
            });
        }

        /// <summary>While enabled, what the members say reaches the application, read with ReceiveAudio.</summary>
        public static ReturnCode ConferenceEnableRxData(IntPtr hdConf, bool bEnable) { return OnConference(hdConf, c => { c.RxData = bEnable; return ReturnCode.Success; }); }

        public static bool IsConferenceMaster(IntPtr hdConf, IntPtr hdCall)
        {
            lock (Sim.Lock)
            {
                Conference conference = Sim.GetConference(hdConf);
                return conference != null && conference.Master != null && conference.Master.Handle == hdCall;
            }
        }

        public static ReturnCode SetConferenceMaster(IntPtr hdConf, IntPtr hdCall)
        {
            return OnConference(hdConf, c =>
            {
                c.Master = c.Member(hdCall) ?? c.Master;
                return (c.Member(hdCall) == null) ? ReturnCode.ErrorInvalidState : ReturnCode.Success;
            });
        }

        // Line interconnect

        public static ReturnCode LIConnect(IntPtr hdCall, IntPtr hdOther) { return OnCall(hdCall, c => c.Link(Sim.GetCall(hdOther))); }
        public static ReturnCode LIDisconnect(IntPtr hdCall, bool bDisconnectCalls) { return OnCall(hdCall, c => c.Unlink(bDisconnectCalls)); }

        /// <summary>While enabled, what the call passes into the interconnect reaches the application as 16-bit audio, read with ReceiveData.</summary>
        public static ReturnCode LIEnableRxData(IntPtr hdCall, bool bEnable) { return OnCall(hdCall, c => { c.LiRx = bEnable; return ReturnCode.Success; }); }

        // SIP extras

        /// <summary>Headers registered on a SIP line can be read with GetSIPHeader, and a message received with one raises SIPMessageReceived.</summary>
        public static ReturnCode RegisterSIPHeader(uint LineDevice, string Name)
        {
            lock (Sim.Lock)
            {
                Line line = Sim.GetLine(LineDevice);
                if (line == null || !line.Sip || string.IsNullOrEmpty(Name))
                    return ReturnCode.ErrorInvalidState;
                line.SipHeaders.Add(Name);
                return ReturnCode.Success;
            }
        }

        /// <summary>
        /// A registered header of the call's message with the handle (IntPtr.Zero: its latest);
        /// ErrorNoDataAvailable where the message has none.
        /// </summary>
        public static ReturnCode GetSIPHeader(IntPtr hdCall, IntPtr hMessage, StringBuilder Name, StringBuilder Buffer, uint Capacity, out uint SizeNeeded)
        {
            string value = null;
            ReturnCode rc = OnCall(hdCall, c =>
            {
                int index = (hMessage == IntPtr.Zero) ? c.Sip.Count - 1 : (int)hMessage - 1;
                if (Name == null || !c.Line.SipHeaders.Contains(Name.ToString()) || index < 0 || index >= c.Sip.Count)
                    return ReturnCode.ErrorInvalidState;
                value = SipDialog.Header(c.Sip[index].Text, Name.ToString());
                return (value == null) ? ReturnCode.ErrorNoDataAvailable : ReturnCode.Success;
            });
            return CopyText(rc, value, Buffer, Capacity, out SizeNeeded);
        }

        /// <summary>Copies a text answer into the buffer; ErrorInsufficientBuffer with the size needed where it doesn't fit.</summary>
        static ReturnCode CopyText(ReturnCode rc, string Value, StringBuilder Buffer, uint Capacity, out uint SizeNeeded)
        {
            SizeNeeded = (Value == null) ? 0 : (uint)Value.Length + 1;
            if (rc != ReturnCode.Success)
                return rc;
            if (Capacity < SizeNeeded)
                return ReturnCode.ErrorInsufficientBuffer;
            Buffer.Length = 0;
            Buffer.Append(Value);
            return ReturnCode.Success;
        }

        /// <summary>The message handle is not used: no header values are copied to the call.</summary>
        public static ReturnCode SendSIPInfoMessage(IntPtr hdCall, string Message, IntPtr hMessage) { return OnCall(hdCall, c => c.SendInfo(Message)); }
        public static ReturnCode ReportSIPInfoMessages(IntPtr hdCall, bool bEnable) { return OnCall(hdCall, c => { c.ReportSipInfo = bEnable; return ReturnCode.Success; }); }

        /// <summary>The body of the INFO message with the handle (IntPtr.Zero: the latest received).</summary>
        public static ReturnCode GetSIPInfoMessage(IntPtr hdCall, IntPtr hMessage, StringBuilder Buffer, uint Capacity, out uint SizeNeeded)
        {
            string body = null;
            ReturnCode rc = OnCall(hdCall, c =>
            {
                SipEntry info = (hMessage == IntPtr.Zero) ? c.Sip.LastOrDefault(m => m.Received && m.Text.StartsWith("INFO "))
                    : ((int)hMessage >= 1 && (int)hMessage <= c.Sip.Count) ? c.Sip[(int)hMessage - 1] : null;
                if (info == null || !info.Text.StartsWith("INFO "))
                    return ReturnCode.ErrorNoDataAvailable;
                body = SipDialog.Body(info.Text);
                return ReturnCode.Success;
            });
            return CopyText(rc, body, Buffer, Capacity, out SizeNeeded);
        }
    }
}
