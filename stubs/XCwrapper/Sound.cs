// Stand-in for the SDK's native library: the audio side of a call or conference on the simulated
// lines. It sends voice buffers and files and continuous tones in 20 ms frames at real-time pace,
// records what it hears into WAV files, and finds tones in what it hears.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using static XCsdk.net.XCwrapper;

namespace XCsdk.net.Simulation
{
    /// <summary>
    /// What a call or conference sends (voice clips, a tone), records and detects. Audio is 8 kHz
    /// 16-bit linear samples; Send carries this end's frames away, Hear takes what reaches it.
    /// </summary>
    internal sealed class Sound
    {
        internal const int Rate = 8000, Frame = 160, Window = 400;
        /// <summary>Power of a 0 dBm0 sine (A-law full scale is +3.14 dBm0).</summary>
        const double ZeroDbm0 = 22702.0 * 22702.0 / 2;
        static readonly double[][] s_Tones = { null, new[] { 350.0, 440 }, new[] { 440.0, 480 }, new[] { 480.0, 620 }, new[] { 1100.0 }, new[] { 2100.0 }, new[] { 1000.0 } };

        readonly Action<short[]> m_Send;
        readonly Action<Event, uint> m_Post;
        internal double PlayGain = 1, RecordGain = 1;

        /// <summary>One voice buffer or file being sent; Width is the bytes of a sample in its format.</summary>
        sealed class Clip
        {
            internal short[] Samples;
            internal int Width;
        }

        readonly List<Clip> m_Clips = new List<Clip>();
        int m_Clip, m_At;
        bool m_Paused;
        double[] m_Tone;
        long m_ToneAt, m_ToneLeft;

        string m_File;
        AudioFormat m_Format;
        List<byte> m_Recorded;
        bool m_RecordPaused;
        Alarm m_RecordAlarm;

        internal bool ReportTones;
        ContinuousTone m_Reported;
        readonly List<short> m_Window = new List<short>();
        /// <summary>The running detector: 1 single tone, 2 dual tone, 0 none.</summary>
        int m_Detect;
        uint m_MinDuration;
        int m_MinSnr, m_MinLevel, m_MaxDiff;
        ToneDetectorResults m_Candidate;
        bool m_Found;
        internal ToneDetectorResults? Result;

        /// <summary>Received data and audio the application fetches after DataAvailable.</summary>
        internal readonly List<byte> Rx = new List<byte>();

        internal Sound(Action<short[]> Send, Action<Event, uint> Post)
        {
            m_Send = Send;
            m_Post = Post;
        }

        internal void Receive(byte[] Data)
        {
            Rx.AddRange(Data);
            m_Post(Event.DataAvailable, (uint)Data.Length);
        }

        // Sending

        internal bool Sending
        {
            get { return m_Clips.Count > 0; }
        }

        /// <summary>Adds audio to what is being sent, and starts sending where nothing was.</summary>
        internal ReturnCode Append(byte[] Data, AudioFormat Format, uint StartOffset, uint Duration)
        {
            int width = Width(Format);
            int start = (int)Math.Min(StartOffset, (uint)Data.Length);
            int length = (Duration == 0) ? Data.Length - start : (int)Math.Min(Duration, (uint)(Data.Length - start));
            m_Clips.Add(new Clip { Samples = Decode(Data.Skip(start).Take(length).ToArray(), Format), Width = width });
            Sim.Sending(this);
            return ReturnCode.Success;
        }

        internal ReturnCode Pause(bool Pause)
        {
            if (!Sending || m_Paused == Pause)
                return ReturnCode.ErrorInvalidState;
            m_Paused = Pause;
            if (!Pause)
                m_Post(Event.SendVoiceRestarted, 0);
            return ReturnCode.Success;
        }

        internal void GetPosition(ref VoicePosition Position)
        {
            Position.FileNameId = Sending ? (uint)m_Clip + 1 : 0;
            Position.Offset = Sending ? (uint)(m_At * m_Clips[m_Clip].Width) : 0;
        }

        /// <summary>Moves to a place ahead of (Forward) or behind the one being sent.</summary>
        internal ReturnCode Seek(VoicePosition Position, bool Forward)
        {
            int clip = (int)Position.FileNameId - 1;
            if (!Sending || clip < 0 || clip >= m_Clips.Count || Position.Offset / m_Clips[clip].Width >= m_Clips[clip].Samples.Length)
                return ReturnCode.ErrorInvalidState;
            int at = (int)Position.Offset / m_Clips[clip].Width;
            int order = (clip != m_Clip) ? clip.CompareTo(m_Clip) : at.CompareTo(m_At);
            if (order != 0 && (order > 0) != Forward)
                return ReturnCode.ErrorInvalidState;
            m_Clip = clip;
            m_At = at;
            return ReturnCode.Success;
        }

        internal ReturnCode StartTone(ContinuousTone Tone, uint MaxSeconds)
        {
            if ((uint)Tone == 0 || (uint)Tone >= s_Tones.Length)
                return ReturnCode.ErrorInvalidState;
            m_Tone = s_Tones[(int)Tone];
            m_ToneAt = 0;
            m_ToneLeft = (MaxSeconds == 0) ? -1L : MaxSeconds * Rate;
            Sim.Sending(this);
            return ReturnCode.Success;
        }

        internal ReturnCode StopTone()
        {
            if (m_Tone == null)
                return ReturnCode.ErrorInvalidState;
            m_Tone = null;
            m_Post(Event.SendToneEnded, 0);
            return ReturnCode.Success;
        }

        /// <summary>
        /// Sends the next frame of voice and tone; false once nothing is left to send.
        /// </summary>
        internal bool Tick()
        {
            short[] frame = new short[Frame];
            bool voice = Sending && !m_Paused;
            for (int n = 0; voice && n < Frame; ++n)
            {
                for (; m_Clip < m_Clips.Count && m_At >= m_Clips[m_Clip].Samples.Length; m_At = 0)
                    ++m_Clip;
                if (m_Clip == m_Clips.Count)
                    break;
                frame[n] = m_Clips[m_Clip].Samples[m_At++];
            }
            for (int n = 0; m_Tone != null && n < Frame; ++n, ++m_ToneAt)
                frame[n] = Clip16(frame[n] + m_Tone.Sum(f => 6000 * Math.Sin(2 * Math.PI * f * m_ToneAt / Rate)));
            if (voice || m_Tone != null)
                m_Send(Scale(frame, PlayGain));
            if (m_Clip == m_Clips.Count && Sending)
            {
                m_Clips.Clear();
                m_Clip = m_At = 0;
                m_Post(Event.SendVoiceEnded, 0);
            }
            if (m_ToneLeft > 0 && (m_ToneLeft -= Frame) <= 0)
                StopTone();
            return Sending || m_Tone != null;
        }

        /// <summary>Ends sending, recording and detecting when the call ends.</summary>
        internal void End()
        {
            m_Clips.Clear();
            m_Tone = null;
            m_Detect = 0;
            ReportTones = false;
            StopRecording(RecordEndReason.CallDisconnected);
        }

        // Recording

        internal ReturnCode Record(string Filename, AudioFormat Format, uint MaxSeconds, bool Append)
        {
            if (m_Recorded != null || !Writable(Filename))
                return ReturnCode.ErrorInvalidState;
            List<byte> data = new List<byte>();
            if (Append && File.Exists(Filename))
            {
                AudioFormat format;
                byte[] kept = ReadWave(Filename, out format);
                if (kept == null || format != Format)
                    return ReturnCode.ErrorInvalidState;
                data.AddRange(kept);
            }
            m_File = Filename;
            m_Format = Format;
            m_Recorded = data;
            m_RecordPaused = false;
            if (MaxSeconds != 0)
                m_RecordAlarm = new Alarm(MaxSeconds * 1000, () => StopRecording(RecordEndReason.MaxRecordTime));
            return ReturnCode.Success;
        }

        internal ReturnCode PauseRecording(bool Pause)
        {
            if (m_Recorded == null || m_RecordPaused == Pause)
                return ReturnCode.ErrorInvalidState;
            m_RecordPaused = Pause;
            return ReturnCode.Success;
        }

        internal ReturnCode GetRecordPosition(ref VoicePosition Position)
        {
            Position.FileNameId = (m_Recorded == null) ? 0u : 1u;
            Position.Offset = (m_Recorded == null) ? 0u : (uint)m_Recorded.Count;
            return ReturnCode.Success;
        }

        /// <summary>Writes the WAV file and raises RecordVoiceEnded.</summary>
        internal ReturnCode StopRecording(RecordEndReason Reason)
        {
            if (m_Recorded == null)
                return ReturnCode.ErrorInvalidState;
            if (m_RecordAlarm != null)
                m_RecordAlarm.Stop();
            int width = Width(m_Format);
            ushort tag = (ushort)((m_Format == AudioFormat.Raw_aLaw8K8BitMono) ? 6 : (m_Format == AudioFormat.Raw_uLaw8K8BitMono) ? 7 : 1);
            MemoryStream wave = new MemoryStream();
            using (BinaryWriter writer = new BinaryWriter(wave))
            {
                writer.Write(0x46464952u);
                writer.Write((uint)(36 + m_Recorded.Count));
                writer.Write(0x45564157u);
                writer.Write(0x20746d66u);
                writer.Write(16u);
                writer.Write(tag);
                writer.Write((ushort)1);
                writer.Write((uint)Rate);
                writer.Write((uint)(Rate * width));
                writer.Write((ushort)width);
                writer.Write((ushort)(8 * width));
                writer.Write(0x61746164u);
                writer.Write((uint)m_Recorded.Count);
                writer.Write(m_Recorded.ToArray());
            }
            if (Writable(m_File))
                File.WriteAllBytes(m_File, wave.ToArray());
            m_Recorded = null;
            m_RecordAlarm = null;
            m_Post(Event.RecordVoiceEnded, (uint)Reason);
            return ReturnCode.Success;
        }

        static bool Writable(string Filename)
        {
            try
            {
                using (File.Open(Filename, FileMode.OpenOrCreate))
                    return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
            {
                return false;
            }
        }

        // Hearing

        /// <summary>Takes a frame that reached this end: it is recorded and searched for tones.</summary>
        internal void Hear(short[] Samples)
        {
            if (m_Recorded != null && !m_RecordPaused)
                m_Recorded.AddRange(Encode(Scale(Samples, RecordGain), m_Format));
            if (!ReportTones && m_Detect == 0)
                return;
            m_Window.AddRange(Samples);
            if (m_Window.Count < Window)
                return;
            short[] window = m_Window.ToArray();
            m_Window.Clear();
            double total = window.Sum(s => (double)s * s) / window.Length;
            if (ReportTones)
            {
                ContinuousTone tone = ContinuousTone.None;
                for (int t = 1; t < s_Tones.Length; ++t)
                {
                    double[] power = s_Tones[t].Select(f => Power(window, f)).ToArray();
                    if (total > ZeroDbm0 / 10000 && power.Sum() > 0.8 * total && power.All(p => p > 0.25 * total / power.Length))
                        tone = (ContinuousTone)t;
                }
                if (tone != m_Reported && tone != ContinuousTone.None)
                    m_Post(Event.ToneDetected, (uint)tone);
                m_Reported = tone;
            }
            if (m_Detect != 0)
                Detect(window, total);
        }

        internal ReturnCode StartDetector(int Tones, uint MinDuration, int MinSnr, int MinLevel, int MaxDiff)
        {
            m_Detect = Tones;
            m_MinDuration = MinDuration;
            m_MinSnr = MinSnr;
            m_MinLevel = MinLevel;
            m_MaxDiff = Math.Max(MaxDiff, 10);
            m_Candidate = new ToneDetectorResults();
            m_Found = false;
            return ReturnCode.Success;
        }

        internal ReturnCode StopDetector()
        {
            if (m_Detect == 0)
                return ReturnCode.ErrorInvalidState;
            m_Detect = 0;
            return ReturnCode.Success;
        }

        /// <summary>
        /// Finds the strongest one or two frequencies of the window (10 Hz steps from 200 to
        /// 3400 Hz, then 1 Hz steps about each); a tone that meets the level and signal-to-noise limits for MinDuration is
        /// reported once with GenericToneDetected.
        /// </summary>
        void Detect(short[] Window, double Total)
        {
            double[] power = new double[321];
            for (int i = 0; i < power.Length; ++i)
                power[i] = Power(Window, 200 + 10 * i);
            int first = Array.IndexOf(power, power.Max()), second = -1;
            for (int i = 0; m_Detect == 2 && i < power.Length; ++i)
            {
                if (Math.Abs(i - first) > 6 && (second < 0 || power[i] > power[second]))
                    second = i;
            }
            int[] hz = ((second < 0) ? new[] { first } : new[] { first, second })
                .Select(i => Enumerable.Range(200 + 10 * i - 9, 19).OrderByDescending(f => Power(Window, f)).First()).OrderBy(f => f).ToArray();
            double tone = hz.Sum(f => Power(Window, f));
            int level = (int)Math.Round(10 * Math.Log10(tone / ZeroDbm0 + 1e-12));
            double snr = 10 * Math.Log10(tone / Math.Max(Total - tone, Total / 1e6));
            bool found = level >= m_MinLevel && snr >= m_MinSnr && (second < 0 || power[second] > 0.1 * power[first]);
            uint f1 = (uint)hz[0], f2 = (second < 0) ? 0 : (uint)hz[1];
            if (!found)
            {
                m_Candidate = new ToneDetectorResults();
                m_Found = false;
                return;
            }
            if (Math.Abs((int)f1 - (int)m_Candidate.Frequency1) > m_MaxDiff || Math.Abs((int)f2 - (int)m_Candidate.Frequency2) > m_MaxDiff)
                m_Candidate = new ToneDetectorResults { Frequency1 = f1, Frequency2 = f2 };
            m_Candidate.Duration += (uint)(Window.Length * 100 / Rate);
            m_Candidate.Level = level;
            if (!m_Found && m_Candidate.Duration >= m_MinDuration)
            {
                m_Found = true;
                Result = m_Candidate;
                m_Post(Event.GenericToneDetected, 0);
            }
        }

        /// <summary>The power of the sine at the frequency in the samples (Goertzel).</summary>
        static double Power(short[] Samples, double Frequency)
        {
            double k = 2 * Math.Cos(2 * Math.PI * Frequency / Rate), s1 = 0, s2 = 0;
            foreach (short x in Samples)
            {
                double s0 = x + k * s1 - s2;
                s2 = s1;
                s1 = s0;
            }
            return 2 * (s1 * s1 + s2 * s2 - k * s1 * s2) / ((double)Samples.Length * Samples.Length);
        }

        // Formats

        internal static short[] Scale(short[] Samples, double Gain)
        {
            return (Gain == 1) ? Samples : Samples.Select(s => Clip16(s * Gain)).ToArray();
        }

        static short Clip16(double Value)
        {
            return (short)Math.Max(short.MinValue, Math.Min(short.MaxValue, Math.Round(Value)));
        }

        /// <summary>The gain of a Volume level: 3 dB a step from Normal, none for Mute.</summary>
        internal static double Gain(Volume Level)
        {
            uint step = (uint)Level & 0xFF;
            return (step == 0) ? 0 : Math.Pow(10, 3 * ((int)step - (int)Volume.Normal) / 20.0);
        }

        static int Width(AudioFormat Format)
        {
            return (Format == AudioFormat.Raw_PCM_8K16BitMono) ? 2 : 1;
        }

        internal static byte[] Encode(short[] Samples, AudioFormat Format)
        {
            switch (Format)
            {
                case AudioFormat.Raw_PCM_8K16BitMono:
                    return Samples.SelectMany(s => BitConverter.GetBytes(s)).ToArray();
                case AudioFormat.Raw_PCM_8K8BitMono:
                    return Samples.Select(s => (byte)((s >> 8) + 128)).ToArray();
                case AudioFormat.Raw_aLaw8K8BitMono:
                    return Samples.Select(s => ALaw(s)).ToArray();
                default:
                    return Samples.Select(s => ULaw(s)).ToArray();
            }
        }

        internal static short[] Decode(byte[] Data, AudioFormat Format)
        {
            switch (Format)
            {
                case AudioFormat.Raw_PCM_8K16BitMono:
                    return Enumerable.Range(0, Data.Length / 2).Select(i => BitConverter.ToInt16(Data, 2 * i)).ToArray();
                case AudioFormat.Raw_PCM_8K8BitMono:
                    return Data.Select(b => (short)((b - 128) << 8)).ToArray();
                case AudioFormat.Raw_aLaw8K8BitMono:
                    return Data.Select(b => FromALaw(b)).ToArray();
                default:
                    return Data.Select(b => FromULaw(b)).ToArray();
            }
        }

        static short FromALaw(byte Code)
        {
            int code = Code ^ 0x55, segment = (code & 0x70) >> 4;
            int value = ((code & 0x0F) << 4) + ((segment == 0) ? 8 : 0x108);
            value = (segment > 1) ? value << (segment - 1) : value;
            return (short)(((code & 0x80) != 0) ? value : -value);
        }

        static short FromULaw(byte Code)
        {
            int code = ~Code, value = (((code & 0x0F) << 3) + 0x84) << ((code & 0x70) >> 4);
            return (short)(((code & 0x80) != 0) ? 0x84 - value : value - 0x84);
        }

        /// <summary>G.711 A-law of a sample.</summary>
        static byte ALaw(short Sample)
        {
            int value = Sample >> 3, mask = 0xD5;
            if (value < 0)
            {
                mask = 0x55;
                value = -value - 1;
            }
            int segment = 0;
            while (segment < 8 && value >= (0x20 << segment))
                ++segment;
            if (segment >= 8)
                return (byte)(0x7F ^ mask);
            int code = (segment << 4) | ((segment < 2 ? value >> 1 : value >> segment) & 0x0F);
            return (byte)(code ^ mask);
        }

        /// <summary>G.711 µ-law of a sample.</summary>
        static byte ULaw(short Sample)
        {
            int value = Sample >> 2, mask = 0xFF;
            if (value < 0)
            {
                mask = 0x7F;
                value = -value;
            }
            value = Math.Min(value, 8159) + 0x21;
            int segment = 0;
            while (segment < 8 && value >= (0x40 << segment))
                ++segment;
            if (segment >= 8)
                return (byte)(0x7F ^ mask);
            return (byte)(((segment << 4) | ((value >> (segment + 1)) & 0x0F)) ^ mask);
        }

        /// <summary>The data of a WAV file and its format; null where it is no 8 kHz mono WAV file of those formats.</summary>
        internal static byte[] ReadWave(string Filename, out AudioFormat Format)
        {
            Format = AudioFormat.Raw_PCM_8K16BitMono;
            byte[] file = File.ReadAllBytes(Filename);
            if (file.Length < 12 || BitConverter.ToUInt32(file, 0) != 0x46464952 || BitConverter.ToUInt32(file, 8) != 0x45564157)
                return null;
            int tag = 0, bits = 0;
            for (int at = 12; at + 8 <= file.Length; at += 8 + (int)BitConverter.ToUInt32(file, at + 4))
            {
                uint id = BitConverter.ToUInt32(file, at), length = BitConverter.ToUInt32(file, at + 4);
                if (id == 0x20746d66)
                {
                    tag = BitConverter.ToUInt16(file, at + 8);
                    bits = BitConverter.ToUInt16(file, at + 22);
                }
                else if (id == 0x61746164)
                {
                    Format = (tag == 6) ? AudioFormat.Raw_aLaw8K8BitMono : (tag == 7) ? AudioFormat.Raw_uLaw8K8BitMono
                        : (bits == 8) ? AudioFormat.Raw_PCM_8K8BitMono : AudioFormat.Raw_PCM_8K16BitMono;
                    return (tag == 6 || tag == 7 || (tag == 1 && (bits == 8 || bits == 16))) ? file.Skip(at + 8).Take((int)length).ToArray() : null;
                }
            }
            return null;
        }
    }
}
