// Stand-in for the SDK's XCwrapper: the voice, fax and statistics functions (issue 4).
// Declared only; until the simulated line carries media they answer ErrorInvalidState.
using System;
using System.Collections;

namespace XCsdk.net
{
    public static partial class XCwrapper
    {
        public static ReturnCode SendVoiceFile(IntPtr hdCall, string Filename, bool bContinuous) { return ReturnCode.ErrorInvalidState; }
        public static ReturnCode SendMultipleVoiceFiles(IntPtr hdCall, int Count, string[] Files, bool bContinuous) { return ReturnCode.ErrorInvalidState; }
        public static ReturnCode SendVoiceEx(IntPtr hdCall, ArrayList Descriptors, bool bContinuous, uint MaxSeconds) { return ReturnCode.ErrorInvalidState; }
        public static ReturnCode StopSending(IntPtr hdCall) { return ReturnCode.ErrorInvalidState; }
        public static ReturnCode ReceiveAudio(IntPtr hdCall, byte[] Data, uint Capacity, out uint Received, AudioFormat Format) { Received = 0; return ReturnCode.ErrorInvalidState; }
        public static ReturnCode SetCallType(IntPtr hdCall, CallType Type) { return ReturnCode.ErrorInvalidState; }
        public static ReturnCode SendFax(IntPtr hdCall, string Filename, FaxFormat Format) { return ReturnCode.ErrorInvalidState; }
        public static ReturnCode SendMultipleFaxFiles(IntPtr hdCall, int Count, string[] Files, FaxFormat Format) { return ReturnCode.ErrorInvalidState; }
        public static ReturnCode ReceiveFax(IntPtr hdCall, string Filename, FaxFormat Format) { return ReturnCode.ErrorInvalidState; }
        public static ReturnCode ReceiveData(IntPtr hdCall, byte[] Data, uint Capacity, out uint Received) { Received = 0; return ReturnCode.ErrorInvalidState; }
        public static ReturnCode GetCallProperties(IntPtr hdCall, CallPropertyType Type, ref RtpStatistics Value, uint Size) { return ReturnCode.ErrorInvalidState; }
        public static ReturnCode GetCallProperties(IntPtr hdCall, CallPropertyType Type, ref T38Statistics Value, uint Size) { return ReturnCode.ErrorInvalidState; }
        public static ReturnCode GetCallProperties(IntPtr hdCall, CallPropertyType Type, IntPtr Buffer, uint Size) { return ReturnCode.ErrorInvalidState; }
    }
}
