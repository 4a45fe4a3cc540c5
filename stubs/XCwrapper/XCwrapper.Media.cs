// Stand-in for the SDK's XCwrapper: the voice, fax and statistics functions, answered by the
// simulated line devices' media in Media.cs and Fax.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using XCsdk.net.Simulation;

namespace XCsdk.net
{
    public static partial class XCwrapper
    {
        // Voice

        public static ReturnCode SendVoiceFile(IntPtr hdCall, string Filename, bool bContinuous)
        {
            return SendMultipleVoiceFiles(hdCall, 1, new[] { Filename }, bContinuous);
        }

        /// <summary>Plays WAV files (8 kHz mono; A-law, µ-law, 8 or 16 bit PCM) one after the other.</summary>
        public static ReturnCode SendMultipleVoiceFiles(IntPtr hdCall, int Count, string[] Files, bool bContinuous)
        {
            return SendVoice(hdCall, Files.Take(Count).Select(Call.ReadVoice), bContinuous, 0);
        }

        /// <summary>Plays the boxed memory descriptors one after the other.</summary>
        public static ReturnCode SendVoiceEx(IntPtr hdCall, ArrayList Descriptors, bool bContinuous, uint MaxSeconds)
        {
            return SendVoice(hdCall, Descriptors.Cast<object>().Select(Call.ReadVoice), bContinuous, MaxSeconds);
        }

        /// <summary>ErrorInvalidState where a piece of audio could not be read.</summary>
        static ReturnCode SendVoice(IntPtr hdCall, IEnumerable<short[]> Pieces, bool bContinuous, uint MaxSeconds)
        {
            List<short[]> pieces = Pieces.ToList();
            return OnCall(hdCall, c => c.SendVoice(pieces, bContinuous, MaxSeconds));
        }

        public static ReturnCode StopSending(IntPtr hdCall)
        {
            return OnCall(hdCall, c => c.StopSending());
        }

        /// <summary>The audio a call or conference received.</summary>
        public static ReturnCode ReceiveAudio(IntPtr hdCall, byte[] Data, uint Capacity, out uint Received, AudioFormat Format)
        {
            lock (Sim.Lock)
            {
                Call call = Sim.GetCall(hdCall);
                Conference conference = Sim.GetConference(hdCall);
                List<short> audio = (call != null) ? call.RxAudio : (conference != null) ? conference.RxAudio : null;
                Received = (audio == null) ? 0 : G711.Take(audio, Data, Capacity, Format);
                return (audio == null) ? ReturnCode.ErrorInvalidState : ReturnCode.Success;
            }
        }

        // Fax

        public static ReturnCode SetCallType(IntPtr hdCall, CallType Type)
        {
            return OnCall(hdCall, c => c.SetType(Type));
        }

        public static ReturnCode SendFax(IntPtr hdCall, string Filename, FaxFormat Format)
        {
            return SendMultipleFaxFiles(hdCall, 1, new[] { Filename }, Format);
        }

        /// <summary>Sends the TIFF files as one document.</summary>
        public static ReturnCode SendMultipleFaxFiles(IntPtr hdCall, int Count, string[] Files, FaxFormat Format)
        {
            Tiff document = Tiff.Read(Files.Take(Count).ToArray());
            return OnCall(hdCall, c => c.SendFax(document));
        }

        /// <summary>The file gets the document as the sender's TIFF file, in either format.</summary>
        public static ReturnCode ReceiveFax(IntPtr hdCall, string Filename, FaxFormat Format)
        {
            return OnCall(hdCall, c => c.ReceiveFax(Filename));
        }

        public static ReturnCode ReceiveData(IntPtr hdCall, byte[] Data, uint Capacity, out uint Received)
        {
            uint received = 0;
            ReturnCode rc = OnCall(hdCall, c => { received = c.ReceiveData(Data, Capacity); return ReturnCode.Success; });
            Received = received;
            return rc;
        }

        // Statistics and page quality

        public static ReturnCode GetCallProperties(IntPtr hdCall, CallPropertyType Type, ref RtpStatistics Value, uint Size)
        {
            RtpStatistics value = Value;
            ReturnCode rc = OnCall(hdCall, c =>
            {
                value = (Type == CallPropertyType.RtpStatistics) ? c.RtpInterval : c.RtpCumulated;
                return (Type == CallPropertyType.RtpStatistics || Type == CallPropertyType.RtpStatisticsCummulated) ? ReturnCode.Success : ReturnCode.ErrorInvalidState;
            });
            Value = value;
            return rc;
        }

        public static ReturnCode GetCallProperties(IntPtr hdCall, CallPropertyType Type, ref T38Statistics Value, uint Size)
        {
            T38Statistics value = Value;
            ReturnCode rc = OnCall(hdCall, c =>
            {
                value = (Type == CallPropertyType.T38Statistics) ? c.T38Interval : c.T38Cumulated;
                return (Type == CallPropertyType.T38Statistics || Type == CallPropertyType.T38StatisticsCummulated) ? ReturnCode.Success : ReturnCode.ErrorInvalidState;
            });
            Value = value;
            return rc;
        }

        /// <summary>FaxReportPageQuality: the last page's FaxPageQualityDetails.</summary>
        public static ReturnCode GetCallProperties(IntPtr hdCall, CallPropertyType Type, IntPtr Buffer, uint Size)
        {
            FaxPageQualityDetails details = new FaxPageQualityDetails();
            ReturnCode rc = OnCall(hdCall, c =>
            {
                details = c.Get(Type, details);
                return (Type == CallPropertyType.FaxReportPageQuality && Size >= Marshal.SizeOf(typeof(FaxPageQualityDetails))) ? ReturnCode.Success : ReturnCode.ErrorInvalidState;
            });
            if (rc == ReturnCode.Success)
                Marshal.StructureToPtr(details, Buffer, false);
            return rc;
        }
    }
}
