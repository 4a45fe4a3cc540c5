// Stand-in for the SDK's XCwrapper (the .NET wrapper around the native telephony library):
// the enums, structs, delegate and handle constant the Framework and XTest use. Only the
// members a line of the program names are declared.
using System;

namespace XCsdk.XCprotocol { }
namespace XCsdk.XCprotocol.Call { }
namespace XCsdk.XCprotocol.Fax { }

namespace XCsdk.net
{
    public static partial class XCwrapper
    {
        public static readonly IntPtr INVALID_APP_CALL_HANDLE = IntPtr.Zero;

        public delegate void EventCallback(IntPtr hApp, Event EventCode, IntPtr EventParam1, IntPtr EventParam2);

        public enum ReturnCode : uint
        {
            Success = 0, XC_SUCCESS = Success, ErrorInvalidState, ErrorInsufficientBuffer, ErrorNoDataAvailable, ErrorOutOfMemory
        }

        public enum Event : uint
        {
            NewCall = 1, ApplicationTimer, DeviceStatusChanged, MWICompleted, ReInitializeNotify,
            DataAvailable, RecordVoiceEnded, SendVoiceEnded, SendVoiceRestarted, SendVoiceCanceled, ConferenceInfo,
            CallProgress, CallInfo, EarlyDataChannelConnected, CallConnected, CallDisconnected,
            FaxPageSent, FaxSent, FaxPageReceived, FaxReceived, DataSent, DTMFReceived, SendDTMFToneEnded, SendToneEnded, ToneDetected,
            HoldCompleted, RetrieveCompleted, SetupTransferCompleted, TransferCompleted,
            CallDisconnectNotify, CallHoldNotify, CallRetrievedNotify, CallTransferredNotify, FaxDocumentSent,
            DTMFMaxDigits, DTMFTerminationDigit, DTMFInterDigitTimeout, DTMFInitialDigitTimeout, DTMFMaxTimeout,
            DetailedFaxStatus, GenericToneDetected, CallTimer, LIConnectCompleted, LIDisconnected, RtpStatistics, T38Statistics,
            SIPMessageReceived, SIPInfoMessageSent, SIPInfoMessageFailed, SIPInfoMessageReceived, SIPSignaling
        }

        public enum CallPropertyType : uint
        {
            B1Configuration = 1, B1Protocol, B2Configuration, B2Protocol, B3Configuration, B3Protocol, B_ChannelInfo, BearerCapabilities,
            CalledName, CalledNumber, CalledNumberParams, CalledSubAddress, CallingName, CallingNumber, CallingNumberParams, CallingSubAddress,
            CallType, CauseInfoElement, ChannelInfoElement, CodecList, CodecPayloadType, ConnectedName, ConnectedNumber, ConnectTimeout,
            DataChannel, DisconnectCause, DisconnectReason, DiscReason, DisplayInfo, DtmfMode, EnableFaxStatusReporting, EnableInterrupt,
            FacilityDataArray, FaxAllowDocumentStretching, FaxColorSelected, FaxDisableECM, FaxDisableFileBuffering, FaxDisableMMR,
            FaxDisableMR, FaxEcmRetransmits, FaxEnableClearChannel, FaxEnableColor, FaxEnablePolling, FaxEnableSecurity, FaxHeadline,
            FaxHeadlineMode, FaxHeadlineStartPage, FaxHighResolution, FaxHorizontalResolution, FaxLocalId, FaxLocalNSF, FaxMaxSpeed,
            FaxMediaMode, FaxMultiDocument, FaxPageEndInfo, FaxPageImageLinesSent, FaxPageQuality, FaxPages, FaxPassDataOnNextPageStart,
            FaxPassReceiveData, FaxProcedureInterrupt, FaxRemoteFeatures, FaxRemoteId, FaxRemoteMaxHorzRes, FaxRemoteMaxSpeed,
            FaxRemoteMaxVertRes, FaxRemoteNSF, FaxRemotePassword, FaxRemoteScanLineLength, FaxRemoteSubAddress, FaxRemoteSupportsPassword,
            FaxRemoteSupportsSubaddr, FaxReportPageQuality, FaxResultReport, FaxReverseSession, FaxScaleDownOptions, FaxSignalPassword,
            FaxSignalSubAddress, FaxStartPage, FaxT30Phase, FaxVerticalResolution, GlobalConfiguration, HLC, KeypadFacility, LineDevice, LLC,
            NoAnswerTimeout, NoHoldBeforeTransfer, OriginalCalledNumber, ProgressIndElement, RedirectedNumber, RedirectingNumber,
            RedirectionNumber, RedirectReason, RejectReason, RequestInterrupt, ReverseDataChannelConnect, RtpReportStatisticsInterval,
            RtpStatistics, RtpStatisticsCummulated, RxSpeed, SecondCallingNumber, SecondCallingNumberParams, SendingComplete,
            SignaledLineDiscReason, SignaledService, T38ReportStatisticsInterval, T38Statistics, T38StatisticsCummulated, TotalChargeUnits,
            TxSpeed, UserUserInfo, UseSameChannelForTransfer, VoiceDTMF_DetectDuration, VoiceDTMF_DetectPause, VoiceDTMF_SendDuration,
            VoiceDTMF_SendPause, VoiceEarlyDataChannel, VoiceEarlyDataDiscOnInfo, VoiceEchoCanceler, VoiceRecordSilenceTimeout,
            VoiceRecordStartTones, VoiceRemoveDTMFFromStream
        }

        public enum ConferencePropertyType : uint { MemberRights = 1, Supervisor, MaxMembers, Options, DefRights, NumMembers, Members }
        public enum DeviceStatusType : uint { Layer1Status = 1, Layer2Status }
        public enum Layer1Status : uint { Deactivated = 0, Activated }
        public enum Layer2Status : uint { Deactivated = 0, Activated }
        [Flags]
        public enum DeviceStatusEvents : uint { None = 0, Layer1 = 1, Layer2 = 2 }
        public enum Extension : uint { ReinitNotify = 1, FaxFormats, InbandDetection, InbandDriverCng, InbandDisableCng, InbandFallback }
        /// <summary>In bit/s; Max33460 is V.34's 33600.</summary>
        public enum FaxMaxSpeed : uint { Automatic = 0, Max2400 = 2400, Max4800 = 4800, Max7200 = 7200, Max9600 = 9600, Max14400 = 14400, Max28800 = 28800, Max33460 = 33600 }
        [Flags]
        public enum FaxOptions : uint { Default = 0, DisableECM = 1, DisableMMR = 2, DisableMR = 4 }
        [Flags]
        public enum VoiceOption : uint { Default = 0, EarlyDataChannel = 1 }
        public enum ListenType : uint { None = 0, All }
        public enum TransferOption : uint { Default = 0, CallDeflection }
        public enum MessageInvokeMode : uint { Combined = 0 }
        public enum MessageStatus : uint { Unknown = 0 }
        public enum CallType : uint { Voice = 0, Fax }
        public enum FaxFormat : uint { Autodetect = 0, TIFF_G4 }
        public enum AudioFormat : uint { Raw_PCM_8K16BitMono = 0, Raw_PCM_8K8BitMono, Raw_aLaw8K8BitMono, Raw_uLaw8K8BitMono }
        public enum Codec : uint { Unknown = 0, PlatformDefined, G711alaw, G711ulaw, GSM, Linear, G722, G729, iLBC, Speex, MPA }
        /// <summary>Tones of fixed frequencies: dial, ringback and busy (350+440, 440+480, 480+620 Hz), fax CNG (1100 Hz) and CED (2100 Hz), a beep (1000 Hz).</summary>
        public enum ContinuousTone : uint { None = 0, DialTone, RingbackTone, BusyTone, FaxCNG, FaxCED, Beep }
        /// <summary>Gain in 3 dB steps around Normal; InterConnect added to a level sets the gain of the line interconnect instead.</summary>
        public enum Volume : uint { Mute = 0, Minus12dB, Minus9dB, Minus6dB, Minus3dB, Normal, Plus3dB, Plus6dB, Plus9dB, Plus12dB, InterConnect = 0x100 }
        [Flags]
        public enum Direction : uint { Play = 1, Record = 2, Both = 3 }
        public enum ProcessingGroup : uint { Received = 0, Sent }
        /// <summary>One bit a digit, in the order 0-9, *, #, A-D.</summary>
        [Flags]
        public enum TerminationDigit : uint
        {
            None = 0, Digit0 = 1, Digit1 = 2, Digit2 = 4, Digit3 = 8, Digit4 = 0x10, Digit5 = 0x20, Digit6 = 0x40, Digit7 = 0x80,
            Digit8 = 0x100, Digit9 = 0x200, Star = 0x400, Pound = 0x800, DigitA = 0x1000, DigitB = 0x2000, DigitC = 0x4000, DigitD = 0x8000
        }
        [Flags]
        public enum ConferenceRight : uint { None = 0, Listen = 1, Speak = 2, ListenSpeak = 3 }
        [Flags]
        public enum ConferenceOption : uint { Default = 0 }
        public enum RecordEndReason : uint { Stopped = 0, MaxRecordTime, CallDisconnected }
        public enum SendVoiceEndReason : uint { }
        public enum CallState : uint { Null = 0, Offering, Proceeding, Ringing, Connected, Disconnecting, Disconnected, OnHold }
        [Flags]
        public enum FaxStatusType : uint { PhaseReport = 1, PartialPageReport = 2, DCSReport = 4, ResultReport = 8, DISReport = 16, QualityReport = 32 }
        /// <summary>Indexes into ResultCodes' table of disconnect reasons.</summary>
        public enum DisconnectReason : uint { NormalCallClearing = 0, ActiveDisconnect = 1, UnspecifiedError = 12 }
        public enum RejectReason : uint { }
        public enum ActiveDiscReason : uint { }
        public enum FaxPageQuality : uint { Perfect = 0, Good, Acceptable, Reject }
        public enum FaxPageEnd : uint { }
        public enum FaxPhase : uint { B = 1, C, D }
        public enum FaxMediaMode : uint { Softfax = 0, T38 }
        public enum FaxScaleDown : uint { }
        public enum LineCodec : uint { }
        public enum NumberPresentation : uint { Allowed = 0, Restricted = 1 }
        [Flags] public enum DtmfMode : uint { PlatformDefined = 0, Signaling = 1, Rtp = 2, Inband = 4 }
        public enum TransportProtocol : uint { UDP = 0, TCP }
        public enum VoiceDataSource : uint { Memory = 0 }
        public enum VoicePositionFormat : uint { Bytes = 0 }

        public struct CallInfo
        {
            public uint Size;
            public DisconnectReason DisconnectReason;
            public uint dwISDNCause;
            public string RemoteFaxId;
            public uint RxSpeed;
            public uint dwFaxPages;
            public bool bECMActive, bMMRActive, bMRActive, bPollingActive;
        }

        public struct LineDeviceInfo
        {
            public uint Size, Channels, CapiControllerId, SerialNumber, HardwareLineIndex;
            public LineCodec LineCodec;
            public bool bModemSupported, bFaxSupported, bVoIPSupport, bLISupported, bExtVoiceSupported, bHoldRetrieveSupported,
                bTransferSupported, bForwardSupported, bCallDeflectionSupported, bManagementSupported;
        }

        public struct LineDeviceParamsFax
        {
            public uint Size;
            public string LocalNumber, LocalSubAddress, FaxHeadLine, LocalFaxId;
            public FaxMaxSpeed DefaultMaxSpeed;
            public FaxOptions FaxOptions;
        }

        public struct LineDeviceParamsVoice
        {
            public uint Size;
            public string LocalNumber, LocalSubAddress;
            public VoiceOption VoiceOptions;
        }

        /// <summary>The time of a message waiting request (as a SYSTEMTIME without the day of week).</summary>
        public struct MWITime
        {
            public ushort Year, Month, Day, Hour, Minute, Second, Milliseconds;
        }

        public struct MWIActivateParams
        {
            public uint Size;
            public string ReceivingUserNumber, ControllingUserNumber, ControllingUserProvidedNumber;
            public uint NumMessages, Service, Reference, Handle;
            public MessageInvokeMode InvokeMode;
            public MessageStatus Status;
            public MWITime Time;
        }

        public struct MWIDeactivateParams
        {
            public uint Size;
            public string ReceivingUserNumber, ControllingUserNumber;
            public MessageInvokeMode InvokeMode;
            public uint Service, Handle;
        }

        public struct ConferenceInfo
        {
            public uint Size, NumMembers, MaxMembers;
            public IntPtr hdMaster;
        }

        public struct ConferenceMemberRights
        {
            public IntPtr hdCall;
            public ConferenceRight Rights;
        }

        public struct ConferenceSupervisor
        {
            public IntPtr hdSupervisor, hdTalkTo;
            public bool bEnable;
        }

        public struct ConferenceMemberInfo
        {
            public IntPtr haCall, hdCall;
            public ConferenceRight Rights;
            public bool bTalking;
        }

        /// <summary>One length byte followed by up to 255 data bytes.</summary>
        public struct BinaryData
        {
            public byte nDataLength;
            public byte[] Data;
        }

        /// <summary>A codec with its sample rate and packetization interval.</summary>
        public struct CodecInfo
        {
            public Codec Codec;
            public uint SampleRate, PacketizationInterval;
        }

        public struct CodecList
        {
            public uint Count;
            public CodecInfo Codecs;
        }

        public struct NumberInformation
        {
            public NumberPresentation Presentation;
        }

        /// <summary>The detected frequencies in Hz (Frequency2 0 for a single tone), level in dBm0, duration in 10 ms.</summary>
        public struct ToneDetectorResults
        {
            public uint Frequency1, Frequency2, Duration;
            public int Level;
        }

        /// <summary>A place in the voice being sent or recorded: the 1-based number of its file or buffer, and the byte offset in it.</summary>
        public struct VoicePosition
        {
            public uint Size, FileNameId, Offset;
        }

        public struct VoiceDescriptorMemory
        {
            public uint Size;
            public VoiceDataSource DataSource;
            public AudioFormat DataFormat;
            public VoicePositionFormat PositionFormat;
            public uint StartOffset, Duration, DataLength;
            public IntPtr pBuffer;
        }

        /// <summary>A WAV file, or raw audio in DataFormat.</summary>
        public struct VoiceDescriptorFile
        {
            public uint Size;
            public AudioFormat DataFormat;
            public VoicePositionFormat PositionFormat;
            public uint StartOffset, Duration;
            public string FileName;
        }

        /// <summary>
        /// The RTP frames received: counts, of them those discarded (early, error, late,
        /// overlapping) and the frames lost, and the RFC 3550 interarrival jitter in timestamp
        /// units (1/8000 s), its average over the frames and its largest value.
        /// </summary>
        public struct RtpStatistics
        {
            public uint PacketsTotal, PacketsEarly, PacketsError, PacketsLate, PacketsOverlapping, PacketLossConditions, JitterAvarage, JitterMax;
            public CodecInfo TxActiveCodec, RxActiveCodec;
        }

        public struct T38Statistics
        {
            public uint PacketsReceived, PacketsMalformed, PacketsRecovered, PacketsLost;
        }

        public struct FaxPageQualityDetails
        {
            public uint TotalScanLines, TotalBytes, ErrorScanLines, ErrorBytes, ConsecutiveErrors, ConsecutiveErrorBytes;
        }

        public struct SIPSignalingDetails
        {
            public uint Size;
            public TransportProtocol Transport;
        }
    }
}
