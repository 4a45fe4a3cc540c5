// Stand-in for the SDK's native library: the media of a call on a simulated line device. A media
// clock has every connected call send a 20 ms frame per slot at real-time pace: the sum of the
// audio sent into it (Sound.cs, interconnect, conference), coded with the call's codec (G.711
// A-law or µ-law; other codecs pass linear samples); on the SIP line a voice call sends silence
// where nothing plays, as RTP does. It runs the fax sessions (Fax.cs) and raises the statistics
// events: the RTP figures are measured from the frames received (sequence number, send time).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using static XCsdk.net.XCwrapper;

namespace XCsdk.net.Simulation
{
    internal static partial class Sim
    {
        /// <summary>
        /// The media clock. Its thread starts with the simulation's first use and every 10 ms
        /// under the lock sends the frames of the 20 ms slots due, then moves the calls on.
        /// </summary>
        static readonly Stopwatch s_Clock = StartClock();
        /// <summary>The last 20 ms slot whose frames were sent.</summary>
        static long s_Slot;

        internal static long Now
        {
            get { return s_Clock.ElapsedMilliseconds; }
        }

        static Stopwatch StartClock()
        {
            Thread thread = new Thread(() =>
            {
                while (true)
                {
                    Thread.Sleep(10);
                    lock (Lock)
                    {
                        long now = Now;
                        while (s_Slot < now / 20)
                            Frames(++s_Slot * 20);
                        foreach (Call call in Calls.Values.ToArray())
                            call.Tick(now);
                    }
                }
            });
            thread.IsBackground = true;
            thread.Name = "XCwrapper stand-in media clock";
            thread.Start();
            return Stopwatch.StartNew();
        }

        /// <summary>
        /// The frames of the 20 ms slot that begins at the time: the conferences and calls play
        /// into them, then all go out at once, so that what a call passes on (interconnect,
        /// conference) goes out in the next slot, summed with the rest.
        /// </summary>
        static void Frames(long Time)
        {
            foreach (Conference conference in Conferences.Values.ToArray())
                conference.Tick();
            Call[] calls = Calls.Values.Where(c => c.Active).ToArray();
            short[][] frames = calls.Select(c => c.NextFrame()).ToArray();
            for (int i = 0; i < calls.Length; i++)
            {
                if (frames[i] != null)
                    calls[i].Send(frames[i], Time);
            }
        }
    }

    internal partial class Call
    {
        /// <summary>
        /// A frame that comes more than this many milliseconds after its slot began has missed
        /// its playout (a jitter buffer of ten frames).
        /// </summary>
        const long Playout = 200;
        /// <summary>The audio received and not yet read with ReceiveAudio.</summary>
        internal readonly List<short> RxAudio = new List<short>();
        /// <summary>The sum of the audio sent into this end's next frame, null where none was.</summary>
        int[] m_Mix;
        /// <summary>The sequence number of the last frame sent.</summary>
        uint m_TxSeq;
        /// <summary>
        /// The stream received: its sender, the sequence number and transit time (in timestamp
        /// units, 1/8000 s) of its last frame, and the RFC 3550 interarrival jitter.
        /// </summary>
        Call m_RxFrom;
        uint m_RxSeq;
        long m_RxTransit;
        double m_Jitter;
        /// <summary>The figures of the frames received and codecs passed since the last RtpStatistics event, and the sum of their jitter.</summary>
        RtpStatistics m_Rtp;
        CodecInfo TxCodec, RxCodec;
        double m_JitterSum;
        /// <summary>The sums of the jitter of the frames in RtpInterval and in RtpCumulated.</summary>
        double m_IntervalJitterSum, m_CumulatedJitterSum;
        long RtpReported = -1, T38Reported = -1;
        internal RtpStatistics RtpInterval, RtpCumulated;
        /// <summary>T.38 packets received since the last T38Statistics event.</summary>
        internal uint T38Packets;
        internal T38Statistics T38Interval, T38Cumulated;

        /// <summary>Audio reaching this call; whatever else uses what a call hears listens here.</summary>
        internal event Action<short[]> Delivered;

        /// <summary>
        /// Starts sending the pieces of audio one after the other (see Sound.Play).
        /// </summary>
        internal ReturnCode SendVoice(List<short[]> Pieces, bool Continuous, uint MaxSeconds)
        {
            if (!Active || Pieces == null || Pieces.Contains(null) || Pieces.Sum(p => p.Length) == 0)
                return ReturnCode.ErrorInvalidState;
            return Sound.Play(Pieces, Continuous, MaxSeconds);
        }

        /// <summary>Stops the voice being sent, with SendVoiceCanceled.</summary>
        internal ReturnCode StopSending()
        {
            return (m_Sound == null) ? ReturnCode.ErrorInvalidState : m_Sound.Stop();
        }

        /// <summary>Sends audio from this end: it goes into the call's next frame, summed with whatever else goes there.</summary>
        internal void Transmit(short[] Samples)
        {
            Sound.Mix(ref m_Mix, Samples);
        }

        /// <summary>
        /// The call's frame of the slot: the call's sound plays its part, and the audio sent
        /// into the frame is summed, clipped and coded with the call's codec. On the SIP line a
        /// frame holds 20 ms, and a voice call sends silence where nothing was sent. Null where
        /// no frame goes out: nothing was sent, or this end or the far end is not connected.
        /// </summary>
        internal short[] NextFrame()
        {
            if (m_Sound != null)
                m_Sound.Tick();
            int[] mix = m_Mix;
            m_Mix = null;
            if (State != CallState.Connected || Far == null || Far.State != CallState.Connected || (mix == null && !(Line.Sip && Type == CallType.Voice)))
                return null;
            short[] frame = new short[Math.Max((mix == null) ? 0 : mix.Length, Line.Sip ? Sound.Frame : 0)];
            for (int i = 0; i < frame.Length; i++)
                frame[i] = G711.Pass(Sound.Clip16((mix != null && i < mix.Length) ? mix[i] : 0), Codec.Codec);
            return frame;
        }

        /// <summary>Sends the frame of the slot that began at the time to the far end, with the next sequence number.</summary>
        internal void Send(short[] Frame, long Time)
        {
            TxCodec = Codec;
            Far.Deliver(Frame, this, ++m_TxSeq, Time, Codec.Codec);
        }

        /// <summary>
        /// A frame reaching this call. On the SIP line it is measured first (see Measure), and
        /// one the receiver discards goes no further. The audio is kept for ReceiveAudio with
        /// DataAvailable, and handed on to Delivered.
        /// </summary>
        void Deliver(short[] Samples, Call From, uint Seq, long Time, Codec Coded)
        {
            if (Line.Sip && !Measure(From, Seq, Time, Coded))
                return;
            RxCodec = Codec;
            RxAudio.AddRange(Samples);
            if (RxAudio.Count > 80000)
                RxAudio.RemoveRange(0, RxAudio.Count - 80000);
            Post(Event.DataAvailable, (uint)RxAudio.Count);
            if (Delivered != null)
                Delivered(Samples);
        }

        /// <summary>
        /// Counts the frame for the RTP statistics, and answers false where it is discarded. Its
        /// transit time is its arrival now less the start of the slot it was sent in; RFC 3550
        /// takes the interarrival jitter from the differences of the transit times of frames in
        /// sequence: J += (|D| - J) / 16. A gap in the sequence numbers counts the frames that
        /// never came as lost. Discarded are a frame whose number came before (overlapping),
        /// one coded with another codec than the call's (error), and one that comes before its
        /// slot (early) or too late for its playout (late). A new sender starts a new stream.
        /// </summary>
        bool Measure(Call From, uint Seq, long Time, Codec Coded)
        {
            long transit = (Sim.Now - Time) * Sound.Rate / 1000;
            m_Rtp.PacketsTotal++;
            if (From != m_RxFrom)
            {
                m_RxFrom = From;
                m_RxSeq = Seq - 1;
                m_RxTransit = transit;
                m_Jitter = 0;
            }
            bool repeated = Seq <= m_RxSeq;
            if (!repeated)
            {
                m_Rtp.PacketLossConditions += Seq - m_RxSeq - 1;
                m_RxSeq = Seq;
                m_Jitter += (Math.Abs(transit - m_RxTransit) - m_Jitter) / 16;
                m_RxTransit = transit;
            }
            m_JitterSum += m_Jitter;
            m_Rtp.JitterMax = Math.Max(m_Rtp.JitterMax, (uint)Math.Round(m_Jitter));
            if (repeated)
                m_Rtp.PacketsOverlapping++;
            else if (Coded != Codec.Codec)
                m_Rtp.PacketsError++;
            else if (transit < 0)
                m_Rtp.PacketsEarly++;
            else if (transit > Playout * Sound.Rate / 1000)
                m_Rtp.PacketsLate++;
            else
                return true;
            return false;
        }

        /// <summary>
        /// Moves the call's media on to the time: the fax session, and the statistics events.
        /// </summary>
        internal void Tick(long Now)
        {
            if (!Active)
                return;
            if (Fax != null && Fax.Sender == this)
                Fax.Tick(Now);
            if (!Active)
                return;
            if (RtpReported < 0)
                RtpReported = T38Reported = Now;
            uint interval = Get(CallPropertyType.RtpReportStatisticsInterval, 0u);
            if (Line.Sip && interval > 0 && Now - RtpReported >= interval)
            {
                RtpReported = Now;
                ReportRtp();
            }
            interval = Get(CallPropertyType.T38ReportStatisticsInterval, 0u);
            if (Line.Sip && interval > 0 && Now - T38Reported >= interval && Get(CallPropertyType.FaxMediaMode, 0u) == (uint)FaxMediaMode.T38)
            {
                T38Reported = Now;
                T38Cumulated.PacketsReceived += T38Interval.PacketsReceived;
                T38Interval = new T38Statistics { PacketsReceived = T38Packets };
                T38Packets = 0;
                Post(Event.T38Statistics);
            }
        }

        /// <summary>
        /// The interval's figures become the new interval statistics, the earlier ones go into
        /// the cumulated statistics: the counts added, the average jitter over all their frames,
        /// the largest jitter. The codecs are those of the frames passed in the interval.
        /// </summary>
        void ReportRtp()
        {
            RtpStatistics c = RtpCumulated, i = RtpInterval;
            m_CumulatedJitterSum += m_IntervalJitterSum;
            RtpCumulated = new RtpStatistics
            {
                PacketsTotal = c.PacketsTotal + i.PacketsTotal, PacketsEarly = c.PacketsEarly + i.PacketsEarly, PacketsError = c.PacketsError + i.PacketsError,
                PacketsLate = c.PacketsLate + i.PacketsLate, PacketsOverlapping = c.PacketsOverlapping + i.PacketsOverlapping,
                PacketLossConditions = c.PacketLossConditions + i.PacketLossConditions, JitterMax = Math.Max(c.JitterMax, i.JitterMax),
                TxActiveCodec = i.TxActiveCodec, RxActiveCodec = i.RxActiveCodec
            };
            RtpCumulated.JitterAvarage = (uint)Math.Round(m_CumulatedJitterSum / Math.Max(1u, RtpCumulated.PacketsTotal));
            RtpInterval = m_Rtp;
            RtpInterval.JitterAvarage = (uint)Math.Round(m_JitterSum / Math.Max(1u, m_Rtp.PacketsTotal));
            RtpInterval.TxActiveCodec = TxCodec;
            RtpInterval.RxActiveCodec = RxCodec;
            m_IntervalJitterSum = m_JitterSum;
            m_Rtp = new RtpStatistics();
            m_JitterSum = 0;
            TxCodec = RxCodec = new CodecInfo();
            Post(Event.RtpStatistics);
        }

        /// <summary>
        /// The audio of a memory descriptor (Duration bytes from StartOffset, 0: to its end), or
        /// null for another one.
        /// </summary>
        internal static short[] ReadVoice(object Descriptor)
        {
            if (!(Descriptor is VoiceDescriptorMemory))
                return null;
            VoiceDescriptorMemory memory = (VoiceDescriptorMemory)Descriptor;
            if (memory.pBuffer == IntPtr.Zero || memory.StartOffset > memory.DataLength)
                return null;
            byte[] data = new byte[Math.Min(memory.DataLength - memory.StartOffset, (memory.Duration == 0) ? uint.MaxValue : memory.Duration)];
            System.Runtime.InteropServices.Marshal.Copy(memory.pBuffer + (int)memory.StartOffset, data, 0, data.Length);
            return G711.Decode(data, 0, data.Length, memory.DataFormat);
        }

        /// <summary>
        /// The audio of a WAV file: 8 kHz mono, A-law, µ-law, or 8 or 16 bit PCM; null for
        /// another file.
        /// </summary>
        internal static short[] ReadVoice(string Filename)
        {
            byte[] data;
            try
            {
                data = File.ReadAllBytes(Filename);
            }
            catch (Exception)
            {
                return null;
            }
            if (data.Length < 12 || Encoding.ASCII.GetString(data, 0, 4) != "RIFF" || Encoding.ASCII.GetString(data, 8, 4) != "WAVE")
                return null;
            AudioFormat? format = null;
            for (int at = 12; at + 8 <= data.Length; at += 8 + BitConverter.ToInt32(data, at + 4) + (BitConverter.ToInt32(data, at + 4) & 1))
            {
                string id = Encoding.ASCII.GetString(data, at, 4);
                int size = Math.Min(BitConverter.ToInt32(data, at + 4), data.Length - at - 8);
                if (id == "fmt " && size >= 16 && BitConverter.ToUInt16(data, at + 10) == 1 && BitConverter.ToInt32(data, at + 12) == 8000)
                {
                    int tag = BitConverter.ToUInt16(data, at + 8), bits = BitConverter.ToUInt16(data, at + 22);
                    format = (tag == 6) ? AudioFormat.Raw_aLaw8K8BitMono : (tag == 7) ? AudioFormat.Raw_uLaw8K8BitMono
                        : (tag == 1 && bits == 8) ? AudioFormat.Raw_PCM_8K8BitMono : (tag == 1 && bits == 16) ? AudioFormat.Raw_PCM_8K16BitMono : (AudioFormat?)null;
                }
                else if (id == "data" && format != null)
                {
                    return G711.Decode(data, at + 8, size, format.Value);
                }
            }
            return null;
        }
    }

    /// <summary>
    /// G.711 A-law and µ-law coding, and the conversion of 8 kHz audio between its formats and
    /// 16-bit linear samples.
    /// </summary>
    internal static class G711
    {
        /// <summary>
        /// Hands out received audio in the format asked for, as much as fits.
        /// </summary>
        internal static uint Take(List<short> Audio, byte[] Data, uint Capacity, AudioFormat Format)
        {
            int size = (Format == AudioFormat.Raw_PCM_8K16BitMono) ? 2 : 1;
            int count = Math.Min((int)Math.Min(Capacity, (uint)Data.Length) / size, Audio.Count);
            for (int i = 0; i < count; i++)
                Encode(Audio[i], Format, Data, i * size);
            Audio.RemoveRange(0, count);
            return (uint)(count * size);
        }

        internal static short[] Decode(byte[] Data, int Offset, int Length, AudioFormat Format)
        {
            int size = (Format == AudioFormat.Raw_PCM_8K16BitMono) ? 2 : 1;
            short[] samples = new short[Length / size];
            for (int i = 0; i < samples.Length; i++)
            {
                int at = Offset + i * size;
                samples[i] = (Format == AudioFormat.Raw_PCM_8K16BitMono) ? BitConverter.ToInt16(Data, at)
                    : (Format == AudioFormat.Raw_PCM_8K8BitMono) ? (short)((Data[at] - 128) << 8)
                    : (Format == AudioFormat.Raw_aLaw8K8BitMono) ? ALawToLinear(Data[at]) : ULawToLinear(Data[at]);
            }
            return samples;
        }

        internal static void Encode(short Sample, AudioFormat Format, byte[] Data, int Offset)
        {
            if (Format == AudioFormat.Raw_PCM_8K16BitMono)
            {
                Data[Offset] = (byte)Sample;
                Data[Offset + 1] = (byte)(Sample >> 8);
            }
            else
            {
                Data[Offset] = (Format == AudioFormat.Raw_PCM_8K8BitMono) ? (byte)((Sample >> 8) + 128)
                    : (Format == AudioFormat.Raw_aLaw8K8BitMono) ? LinearToALaw(Sample) : LinearToULaw(Sample);
            }
        }

        /// <summary>A sample as it comes out of the line with the codec.</summary>
        internal static short Pass(short Sample, Codec LineCodec)
        {
            return (LineCodec == Codec.G711alaw) ? ALawToLinear(LinearToALaw(Sample))
                : (LineCodec == Codec.G711ulaw) ? ULawToLinear(LinearToULaw(Sample)) : Sample;
        }

        /// <summary>The segment (0-7) of a magnitude whose segments start at First, 2 First, 4 First ...</summary>
        static int Segment(int Magnitude, int First)
        {
            int segment = 0;
            while (segment < 7 && Magnitude >= (First << segment))
                segment++;
            return segment;
        }

        static byte LinearToALaw(short Sample)
        {
            int magnitude = (Sample >= 0) ? Sample >> 3 : (-Sample - 1) >> 3;
            int segment = Segment(magnitude, 32);
            int mantissa = (segment < 2) ? (magnitude >> 1) & 0x0F : (magnitude >> segment) & 0x0F;
            return (byte)(((segment << 4) | mantissa) ^ ((Sample >= 0) ? 0xD5 : 0x55));
        }

        static short ALawToLinear(byte Code)
        {
            int value = Code ^ 0x55;
            int segment = (value & 0x70) >> 4;
            int magnitude = ((value & 0x0F) << 4) + 8;
            if (segment > 0)
                magnitude = (magnitude + 0x100) << (segment - 1);
            return (short)(((value & 0x80) != 0) ? magnitude : -magnitude);
        }

        static byte LinearToULaw(short Sample)
        {
            int magnitude = Math.Min((Sample < 0) ? -(Sample >> 2) : Sample >> 2, 8158) + 0x21;
            int segment = Segment(magnitude, 64);
            return (byte)(((segment << 4) | ((magnitude >> (segment + 1)) & 0x0F)) ^ ((Sample < 0) ? 0x7F : 0xFF));
        }

        static short ULawToLinear(byte Code)
        {
            int value = ~Code;
            int magnitude = (((value & 0x0F) << 3) + 0x84) << ((value & 0x70) >> 4);
            return (short)(((value & 0x80) != 0) ? 0x84 - magnitude : magnitude - 0x84);
        }
    }
}
