// Stand-in for the SDK's XCwrapper: the instance, line device and call functions (issue 3).
using System;
using System.Text;

namespace XCsdk.net
{
    public static partial class XCwrapper
    {
        const ReturnCode NotReady = ReturnCode.ErrorInvalidState;

        // Instance
        public static ReturnCode Initialize() { return NotReady; }
        public static ReturnCode GetNumLineDevices(out uint NumLineDevices) { NumLineDevices = 0; return NotReady; }
        public static ReturnCode Terminate() { return NotReady; }
        public static ReturnCode RegisterCallback(out IntPtr hApp, EventCallback Callback, uint MaxConnections, uint RxBuffers, uint MaxBufferSize) { hApp = IntPtr.Zero; return NotReady; }
        public static ReturnCode Unregister(IntPtr hApp) { return NotReady; }
        public static ReturnCode Listen(IntPtr hApp, ListenType Type, uint LineDevice, string CalledNumber) { return NotReady; }
        public static ReturnCode StartApplicationTimer(IntPtr hApp, uint WaitTime) { return NotReady; }
        public static ReturnCode StopApplicationTimer(IntPtr hApp) { return NotReady; }
        public static ReturnCode EnableExtension(IntPtr hApp, uint LineDevice, Extension Ext) { return NotReady; }
        public static ReturnCode DisableExtension(IntPtr hApp, uint LineDevice, Extension Ext) { return NotReady; }

        // Line devices
        public static ReturnCode GetLineDeviceInfo(uint LineDevice, ref LineDeviceInfo Info) { return NotReady; }
        public static ReturnCode GetDeviceName(uint LineDevice, StringBuilder Name, uint Capacity) { return NotReady; }
        public static bool CheckDeviceCapabilities(uint LineDevice, uint Capability) { return false; }
        public static ReturnCode SetLineDeviceParamsFax(IntPtr hApp, uint LineDevice, ref LineDeviceParamsFax Params) { return NotReady; }
        public static ReturnCode SetLineDeviceParamsVoice(IntPtr hApp, uint LineDevice, ref LineDeviceParamsVoice Params) { return NotReady; }
        public static ReturnCode MWIActivate(IntPtr hApp, uint LineDevice, ref MWIActivateParams Params) { return NotReady; }
        public static ReturnCode MWIDeactivate(IntPtr hApp, uint LineDevice, ref MWIDeactivateParams Params) { return NotReady; }
        public static ReturnCode ReportSIPSignaling(uint LineDevice, bool bEnable) { return NotReady; }

        // Calls
        public static ReturnCode CreateCall(IntPtr hApp, IntPtr haCall, out IntPtr hdCall) { hdCall = IntPtr.Zero; return NotReady; }
        public static ReturnCode Dial(IntPtr hdCall, string Destination) { return NotReady; }
        public static ReturnCode AttachToCall(IntPtr hdCall, IntPtr haCall) { return NotReady; }
        public static ReturnCode GetCallInfo(IntPtr hdCall, ref CallInfo Info) { return NotReady; }
        public static ReturnCode CloseCall(IntPtr hdCall) { return NotReady; }
        public static ReturnCode Alert(IntPtr hdCall, IntPtr haCall) { return NotReady; }
        public static ReturnCode Answer(IntPtr hdCall, IntPtr haCall, CallType Type) { return NotReady; }
        public static ReturnCode AnswerVoice(IntPtr hdCall, IntPtr haCall, uint VoiceOptions) { return NotReady; }
        public static ReturnCode AnswerFax(IntPtr hdCall, IntPtr haCall, string LocalFaxId, string HeadLine, FaxMaxSpeed MaxSpeed, FaxOptions Options) { return NotReady; }
        public static ReturnCode Reject(IntPtr hdCall, bool bOtherMayTakeIt) { return NotReady; }
        public static ReturnCode Disconnect(IntPtr hdCall) { return NotReady; }
        public static ReturnCode Hold(IntPtr hdCall) { return NotReady; }
        public static ReturnCode Retrieve(IntPtr hdCall) { return NotReady; }
        public static ReturnCode BlindCallTransfer(IntPtr hdCall, string Destination, TransferOption Option) { return NotReady; }
        public static ReturnCode CompleteCallTransfer(IntPtr hdCall, IntPtr hdConsult, TransferOption Option) { return NotReady; }
        public static ReturnCode ReportDTMF(IntPtr hdCall, bool bEnable) { return NotReady; }
        public static ReturnCode SendDTMF(IntPtr hdCall, string Tones) { return NotReady; }
        public static ReturnCode GetSIPSignaling(IntPtr hdCall, IntPtr hMessage, out bool bReceived, ref SIPSignalingDetails Details, StringBuilder Buffer, uint Capacity, out uint SizeNeeded) { bReceived = false; SizeNeeded = 0; return NotReady; }

        // Call properties
        public static ReturnCode GetCallProperties(IntPtr hdCall, CallPropertyType Type, out uint Value) { Value = 0; return NotReady; }
        public static ReturnCode GetCallProperties(IntPtr hdCall, CallPropertyType Type, ref BinaryData Value, uint Size) { return NotReady; }
        public static ReturnCode GetCallProperties(IntPtr hdCall, CallPropertyType Type, StringBuilder Value, uint Capacity) { return NotReady; }
        public static ReturnCode GetCallProperties(IntPtr hdCall, CallPropertyType Type, ref NumberInformation Value, uint Size) { return NotReady; }
        public static ReturnCode SetCallProperties(IntPtr hdCall, CallPropertyType Type, ref CodecList Value) { return NotReady; }
        public static ReturnCode SetCallProperties(IntPtr hdCall, CallPropertyType Type, uint Value) { return NotReady; }
        public static ReturnCode SetCallProperties(IntPtr hdCall, CallPropertyType Type, ref BinaryData Value) { return NotReady; }
        public static ReturnCode SetCallProperties(IntPtr hdCall, CallPropertyType Type, string Value) { return NotReady; }
        public static ReturnCode SetCallProperties(IntPtr hdCall, CallPropertyType Type, ref NumberInformation Value, uint Size) { return NotReady; }
    }
}
