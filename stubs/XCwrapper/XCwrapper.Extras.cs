// Stand-in for the SDK's XCwrapper: the Framework functions XTest's dialogs don't call (issue 10).
// Declared only; they answer ErrorInvalidState.
using System;
using System.Text;

namespace XCsdk.net
{
    public static partial class XCwrapper
    {
        const ReturnCode NotSimulated = ReturnCode.ErrorInvalidState;

        // Placing and taking calls other ways
        public static ReturnCode Connect(IntPtr hApp, IntPtr haCall, out IntPtr hdCall, string Destination, CallType Type, uint LineDevice) { hdCall = IntPtr.Zero; return NotSimulated; }
        public static ReturnCode ConnectVoice(IntPtr hApp, IntPtr haCall, out IntPtr hdCall, string Destination, uint LineDevice, string LocalNumber, string LocalSubAddress, uint VoiceOptions) { hdCall = IntPtr.Zero; return NotSimulated; }
        public static ReturnCode ConnectFax(IntPtr hApp, IntPtr haCall, out IntPtr hdCall, string Destination, uint LineDevice, string LocalNumber, string LocalSubAddress, string LocalFaxId, string HeadLine, FaxMaxSpeed MaxSpeed, FaxOptions Options) { hdCall = IntPtr.Zero; return NotSimulated; }
        public static ReturnCode Proceeding(IntPtr hdCall, IntPtr haCall) { return NotSimulated; }
        public static ReturnCode SetCallTypeVoice(IntPtr hdCall, uint VoiceOptions) { return NotSimulated; }
        public static ReturnCode SetCallTypeFax(IntPtr hdCall, string LocalFaxId, string HeadLine, FaxMaxSpeed MaxSpeed, FaxOptions Options) { return NotSimulated; }
        public static ReturnCode DefaultCallProperties(IntPtr hdCall, CallType Type) { return NotSimulated; }

        // Voice files and recording
        public static ReturnCode AppendVoice(IntPtr hdCall, ref VoiceDescriptorMemory Descriptor) { return NotSimulated; }
        public static ReturnCode AppendVoice(IntPtr hdCall, ref VoiceDescriptorFile Descriptor) { return NotSimulated; }
        public static ReturnCode PauseSend(IntPtr hdCall) { return NotSimulated; }
        public static ReturnCode ContinueSend(IntPtr hdCall) { return NotSimulated; }
        public static ReturnCode ForwardSend(IntPtr hdCall, ref VoicePosition Position) { return NotSimulated; }
        public static ReturnCode RewindSend(IntPtr hdCall, ref VoicePosition Position) { return NotSimulated; }
        public static ReturnCode GetSendPosition(IntPtr hdCall, ref VoicePosition Position) { return NotSimulated; }
        public static ReturnCode GetRecordPosition(IntPtr hdCall, ref VoicePosition Position) { return NotSimulated; }
        public static ReturnCode RecordVoiceFile(IntPtr hdCall, string Filename, AudioFormat Format, uint MaxRecordTime) { return NotSimulated; }
        public static ReturnCode RecordAppendVoiceFile(IntPtr hdCall, string Filename, AudioFormat Format, uint MaxRecordTime) { return NotSimulated; }
        public static ReturnCode StopRecording(IntPtr hdCall) { return NotSimulated; }
        public static ReturnCode PauseRecording(IntPtr hdCall) { return NotSimulated; }
        public static ReturnCode ContinueRecording(IntPtr hdCall) { return NotSimulated; }
        public static ReturnCode SetVolume(IntPtr hdCall, Volume Level, Direction Dir) { return NotSimulated; }

        // DTMF buffer and rules
        public static ReturnCode SetDTMFProcessingRules(IntPtr hdCall, ProcessingGroup Group, TerminationDigit TerminationDigitMask, uint MaxDigits, uint InterDigitTimeout, uint InitialDigitTimeout, uint MaxTimeout) { return NotSimulated; }
        public static ReturnCode GetDTMFBuffer(IntPtr hdCall, StringBuilder Buffer, uint Capacity) { return NotSimulated; }
        public static ReturnCode ClearDTMFBuffer(IntPtr hdCall) { return NotSimulated; }

        // Tones
        public static ReturnCode ReportTones(IntPtr hdCall, bool bEnable) { return NotSimulated; }
        public static ReturnCode SendContinuousTone(IntPtr hdCall, ContinuousTone Tone, uint MaxSeconds) { return NotSimulated; }
        public static ReturnCode StopContinuousTone(IntPtr hdCall) { return NotSimulated; }
        public static ReturnCode DetectSingleTone(IntPtr hdCall, uint ReportFlags, uint MinDuration, int MinSNR, int MinLevel, uint MaxAM, uint MaxFM) { return NotSimulated; }
        public static ReturnCode DetectDualTone(IntPtr hdCall, uint ReportFlags, uint MinDuration, int MinSNR, int MinLevel, int MaxDiffHighToLow, int MaxDiffLowToHigh) { return NotSimulated; }
        public static ReturnCode GetToneDetectorResult(IntPtr hdCall, ref ToneDetectorResults Results) { return NotSimulated; }
        public static ReturnCode DetectorStop(IntPtr hdCall) { return NotSimulated; }

        // Data
        public static ReturnCode SendData(IntPtr hdCall, byte[] Data, uint Length, uint Handle) { return NotSimulated; }
        public static ReturnCode EnableRxData(IntPtr hdCall, bool bEnable) { return NotSimulated; }

        // Fax documents appended during a send
        public static ReturnCode AppendFax(IntPtr hdCall, string Filename, FaxFormat Format, bool bNewDocument) { return NotSimulated; }
        public static ReturnCode AppendFaxFiles(IntPtr hdCall, int Count, string[] Files, FaxFormat Format, bool bNewDocument) { return NotSimulated; }

        // Consultation transfer
        public static ReturnCode SetupCallTransfer(IntPtr hdCall, IntPtr haConsult, out IntPtr hdConsult, string Destination) { hdConsult = IntPtr.Zero; return NotSimulated; }

        // Timers and line status
        public static ReturnCode StartCallTimer(IntPtr hdCall, uint WaitTime) { return NotSimulated; }
        public static ReturnCode StopCallTimer(IntPtr hdCall) { return NotSimulated; }
        public static ReturnCode SetLineDeviceStatusEvents(IntPtr hApp, uint LineDevice, DeviceStatusEvents Events) { return NotSimulated; }
        public static ReturnCode GetLineDeviceStatus(uint LineDevice, DeviceStatusType Type, out uint Status, uint Size) { Status = 0; return NotSimulated; }

        // Conference
        public static ReturnCode CreateConference(IntPtr hApp, IntPtr hdFirstCall, IntPtr haConf, out IntPtr hdConf) { hdConf = IntPtr.Zero; return NotSimulated; }
        public static ReturnCode DestroyConference(IntPtr hdConf, bool bDisconnectCalls) { return NotSimulated; }
        public static ReturnCode GetConferenceInfo(IntPtr hdConf, ref ConferenceInfo Info) { return NotSimulated; }
        public static ReturnCode AddToConference(IntPtr hdConf, IntPtr hdCall) { return NotSimulated; }
        public static ReturnCode RemoveFromConference(IntPtr hdConf, IntPtr hdCall) { return NotSimulated; }
        public static ReturnCode ConferenceGetProperties(IntPtr hdConf, ConferencePropertyType Type, ref ConferenceMemberRights Value, uint Size, out uint Returned) { Returned = 0; return NotSimulated; }
        public static ReturnCode ConferenceGetProperties(IntPtr hdConf, ConferencePropertyType Type, out uint Value, uint Size, out uint Returned) { Value = Returned = 0; return NotSimulated; }
        public static ReturnCode ConferenceGetProperties(IntPtr hdConf, ConferencePropertyType Type, ConferenceMemberInfo[] Buffer, uint Size, out uint Returned) { Returned = 0; return NotSimulated; }
        public static ReturnCode ConferenceSetProperties(IntPtr hdConf, ConferencePropertyType Type, ref ConferenceMemberRights Value) { return NotSimulated; }
        public static ReturnCode ConferenceSetProperties(IntPtr hdConf, ConferencePropertyType Type, ref ConferenceSupervisor Value) { return NotSimulated; }
        public static ReturnCode ConferenceSetProperties(IntPtr hdConf, ConferencePropertyType Type, ref uint Value) { return NotSimulated; }
        public static ReturnCode ConferenceEnableRxData(IntPtr hdConf, bool bEnable) { return NotSimulated; }
        public static bool IsConferenceMaster(IntPtr hdConf, IntPtr hdCall) { return false; }
        public static ReturnCode SetConferenceMaster(IntPtr hdConf, IntPtr hdCall) { return NotSimulated; }

        // Line interconnect
        public static ReturnCode LIConnect(IntPtr hdCall, IntPtr hdOther) { return NotSimulated; }
        public static ReturnCode LIDisconnect(IntPtr hdCall, bool bDisconnectCalls) { return NotSimulated; }
        public static ReturnCode LIEnableRxData(IntPtr hdCall, bool bEnable) { return NotSimulated; }

        // SIP extras
        public static ReturnCode RegisterSIPHeader(uint LineDevice, string Name) { return NotSimulated; }
        public static ReturnCode GetSIPHeader(IntPtr hdCall, IntPtr hMessage, StringBuilder Name, StringBuilder Buffer, uint Capacity, out uint SizeNeeded) { SizeNeeded = 0; return NotSimulated; }
        public static ReturnCode SendSIPInfoMessage(IntPtr hdCall, string Message, IntPtr hMessage) { return NotSimulated; }
        public static ReturnCode ReportSIPInfoMessages(IntPtr hdCall, bool bEnable) { return NotSimulated; }
        public static ReturnCode GetSIPInfoMessage(IntPtr hdCall, IntPtr hMessage, StringBuilder Buffer, uint Capacity, out uint SizeNeeded) { SizeNeeded = 0; return NotSimulated; }
    }
}
