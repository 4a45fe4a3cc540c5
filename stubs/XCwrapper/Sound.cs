// Stand-in for the SDK's native library: the audio side of a call or conference on the simulated
// lines. It sends voice buffers and files and continuous tones in 20 ms frames at real-time pace,
// records what it hears into WAV files, and finds tones in what it hears.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using static XCsdk.net.XCwrapper;

namespace XCsdk.net.Simulation
{
    /// <summary>
    /// What a call or conference sends (voice clips, a tone), records and detects. Audio is 8 kHz
    /// 16-bit linear samples: the send action carries this end's frames away, Hear takes what
    /// reaches it.
    /// </summary>
    internal sealed class Sound
    {
        internal const int Rate = 8000, Frame = 160, Window = 400;
        /// <summary>Power of a 0 dBm0 sine (A-law full scale is +3.14 dBm0).</summary>
        const double ZeroDbm0 = 22702.0 * 22702.0 / 2;
        /// <summary>The frequencies of each ContinuousTone.</summary>
        static readonly double[][] s_Tones = { null, new[] { 350.0, 440 }, new[] { 440.0, 480 }, new[] { 480.0, 620 }, new[] { 1100.0 }, new[] { 2100.0 }, new[] { 1000.0 } };

        readonly Action<short[]> m_Send;
        readonly Action<Event, uint> m_Post;
        internal double PlayGain = 1, RecordGain = 1;
        /// <summary>The clips being sent, each with the bytes of a sample in its format.</summary>
        readonly List<KeyValuePair<short[], int>> m_Clips = new List<KeyValuePair<short[], int>>();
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
        /// <summary>The running detector's number of tones (0: none) and limits, and the tone it is timing.</summary>
        int m_Detect, m_MinSnr, m_MinLevel, m_MaxDiff;
        uint m_MinDuration;
        ToneDetectorResults m_Candidate;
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

        bool Sending
        {
            get { return m_Clips.Count > 0; }
        }

        /// <summary>Adds audio to what is being sent (StartOffset and Duration in bytes), and starts sending where nothing was.</summary>
        internal ReturnCode Append(byte[] Data, AudioFormat Format, uint StartOffset, uint Duration)
        {
            int start = (int)Math.Min(StartOffset, (uint)Data.Length);
            int length = (int)Math.Min((Duration == 0) ? uint.MaxValue : Duration, (uint)(Data.Length - start));
            m_Clips.Add(new KeyValuePair<short[], int>(Decode(Data.Skip(start).Take(length).ToArray(), Format), Width(Format)));
            Sim.Sending(this);
            return ReturnCode.Success;
        }

        /// <summary>Pauses or continues the voice; continuing raises SendVoiceRestarted.</summary>
        internal ReturnCode Pause(bool Pause)
        {
            if (!Sending || m_Paused == Pause)
                return ReturnCode.ErrorInvalidState;
            m_Paused = Pause;
            if (!Pause)
                m_Post(Event.SendVoiceRestarted, 0);
            return ReturnCode.Success;
        }

        internal ReturnCode GetPosition(ref VoicePosition Position)
        {
            Position.FileNameId = Sending ? (uint)m_Clip + 1 : 0;
            Position.Offset = Sending ? (uint)(m_At * m_Clips[m_Clip].Value) : 0;
            return ReturnCode.Success;
        }

        /// <summary>Moves to a place ahead of (Forward) or behind the one being sent.</summary>
        internal ReturnCode Seek(VoicePosition Position, bool Forward)
        {
            int clip = (int)Position.FileNameId - 1;
            int at = (clip < 0 || clip >= m_Clips.Count) ? -1 : (int)Position.Offset / m_Clips[clip].Value;
            int order = (clip != m_Clip) ? clip.CompareTo(m_Clip) : at.CompareTo(m_At);
            if (at < 0 || at >= m_Clips[clip].Key.Length || (order != 0 && (order > 0) != Forward))
                return ReturnCode.ErrorInvalidState;
            m_Clip = clip;
            m_At = at;
            return ReturnCode.Success;
        }

        /// <summary>Sends the tone for MaxSeconds (0: until it is stopped).</summary>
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

        /// <summary>Sends the next frame of voice and tone; false once nothing is left to send.</summary>
        internal bool Tick()
        {
            short[] frame = new short[Frame];
            bool voice = Sending && !m_Paused;
            for (int n = 0; voice && n < Frame; ++n)
            {
                for (; m_Clip < m_Clips.Count && m_At >= m_Clips[m_Clip].Key.Length; m_At = 0)
                    ++m_Clip;
                if (m_Clip == m_Clips.Count)
                    break;
                frame[n] = m_Clips[m_Clip].Key[m_At++];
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

        /// <summary>Records into the file for MaxSeconds (0: until stopped); an appended file must hold audio in the format asked.</summary>
        internal ReturnCode Record(string Filename, AudioFormat Format, uint MaxSeconds, bool Append)
        {
            AudioFormat format = Format;
            byte[] kept = (Append && File.Exists(Filename)) ? ReadWave(Filename, out format) : new byte[0];
            if (m_Recorded != null || kept == null || format != Format || !Write(Filename, new byte[0]))
                return ReturnCode.ErrorInvalidState;
            m_File = Filename;
            m_Format = Format;
            m_Recorded = new List<byte>(kept);
            m_RecordPaused = false;
            m_RecordAlarm = (MaxSeconds == 0) ? null : new Alarm(MaxSeconds * 1000, () => StopRecording(RecordEndReason.MaxRecordTime));
            return ReturnCode.Success;
        }

        internal ReturnCode PauseRecording(bool Pause)
        {
            if (m_Recorded == null || m_RecordPaused == Pause)
                return ReturnCode.ErrorInvalidState;
            m_RecordPaused = Pause;
            return ReturnCode.Success;
        }

        /// <summary>The bytes of audio in the file being recorded.</summary>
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
            int width = Width(m_Format), tag = (m_Format == AudioFormat.Raw_aLaw8K8BitMono) ? 6 : (m_Format == AudioFormat.Raw_uLaw8K8BitMono) ? 7 : 1;
            byte[] header = new uint[] { 0x46464952u, 36u + (uint)m_Recorded.Count, 0x45564157u, 0x20746d66u, 16u, (uint)(tag | 1 << 16), Rate, (uint)(Rate * width),
                (uint)(width | 8 * width << 16), 0x61746164u, (uint)m_Recorded.Count }.SelectMany(u => BitConverter.GetBytes(u)).ToArray();
            Write(m_File, header.Concat(m_Recorded).ToArray());
            m_Recorded = null;
            m_Post(Event.RecordVoiceEnded, (uint)Reason);
            return ReturnCode.Success;
        }

        static bool Write(string Filename, byte[] Data)
        {
            try
            {
                File.WriteAllBytes(Filename, Data);
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
            {
                return false;
            }
        }

        /// <summary>The data of an 8 kHz mono WAV file and its format; null where it is none of the formats.</summary>
        internal static byte[] ReadWave(string Filename, out AudioFormat Format)
        {
            Format = AudioFormat.Raw_PCM_8K16BitMono;
            byte[] file = File.ReadAllBytes(Filename);
            int tag = 0, bits = 0;
            for (int at = 12; file.Length >= 12 && BitConverter.ToUInt32(file, 8) == 0x45564157 && at + 8 <= file.Length; at += 8 + Math.Max(0, BitConverter.ToInt32(file, at + 4)))
            {
                if (BitConverter.ToUInt32(file, at) == 0x20746d66)
                {
                    tag = BitConverter.ToUInt16(file, at + 8);
                    bits = BitConverter.ToUInt16(file, at + 22);
                }
                else if (BitConverter.ToUInt32(file, at) == 0x61746164 && (tag == 6 || tag == 7 || (tag == 1 && (bits == 8 || bits == 16))))
                {
                    Format = (tag == 6) ? AudioFormat.Raw_aLaw8K8BitMono : (tag == 7) ? AudioFormat.Raw_uLaw8K8BitMono : (bits == 8) ? AudioFormat.Raw_PCM_8K8BitMono : Format;
                    return file.Skip(at + 8).Take(BitConverter.ToInt32(file, at + 4)).ToArray();
                }
            }
            return null;
        }

        // Hearing

        /// <summary>Takes a frame that reached this end: it is recorded and searched for tones, 50 ms at a time.</summary>
        internal void Hear(short[] Samples)
        {
            if (m_Recorded != null && !m_RecordPaused)
                m_Recorded.AddRange(Encode(Scale(Samples, RecordGain), m_Format));
            if (ReportTones || m_Detect != 0)
                m_Window.AddRange(Samples);
            if (m_Window.Count < Window)
                return;
            short[] window = m_Window.ToArray();
            m_Window.Clear();
            double total = window.Sum(s => (double)s * s) / window.Length;
            if (ReportTones)
            {
                // A tone whose frequencies carry nearly all of the audio, above -40 dBm0.
                ContinuousTone tone = ContinuousTone.None;
                for (int t = 1; t < s_Tones.Length; ++t)
                {
                    double[] power = s_Tones[t].Select(f => Power(window, f)).ToArray();
                    tone = (total > ZeroDbm0 / 10000 && power.Sum() > 0.8 * total && power.All(p => p > 0.25 * total / power.Length)) ? (ContinuousTone)t : tone;
                }
                if (tone != m_Reported && tone != ContinuousTone.None)
                    m_Post(Event.ToneDetected, (uint)tone);
                m_Reported = tone;
            }
            if (m_Detect != 0)
                Detect(window, total);
        }

        /// <summary>Starts a detector of one or two tones (MinDuration in 10 ms, MinSnr in dB, MinLevel in dBm0, MaxDiff in Hz).</summary>
        internal ReturnCode StartDetector(int Tones, uint MinDuration, int MinSnr, int MinLevel, int MaxDiff)
        {
            m_Detect = Tones;
            m_MinDuration = MinDuration;
            m_MinSnr = MinSnr;
            m_MinLevel = MinLevel;
            m_MaxDiff = Math.Max(MaxDiff, 10);
            m_Candidate = new ToneDetectorResults();
            return ReturnCode.Success;
        }

        internal ReturnCode StopDetector()
        {
            ReturnCode rc = (m_Detect == 0) ? ReturnCode.ErrorInvalidState : ReturnCode.Success;
            m_Detect = 0;
            return rc;
        }

        /// <summary>
        /// Finds the strongest one or two frequencies of the window (10 Hz steps from 200 to
        /// 3400 Hz, then 1 Hz steps about each). A tone that meets the level and signal-to-noise
        /// limits for MinDuration is reported once with GenericToneDetected.
        /// </summary>
        void Detect(short[] Window, double Total)
        {
            double[] power = Enumerable.Range(0, 321).Select(i => Power(Window, 200 + 10 * i)).ToArray();
            int first = Array.IndexOf(power, power.Max());
            int second = (m_Detect == 1) ? -1 : Enumerable.Range(0, power.Length).Where(i => Math.Abs(i - first) > 6).OrderByDescending(i => power[i]).First();
            int[] hz = ((second < 0) ? new[] { first } : new[] { first, second })
                .Select(i => Enumerable.Range(200 + 10 * i - 9, 19).OrderByDescending(f => Power(Window, f)).First()).OrderBy(f => f).ToArray();
            double tone = hz.Sum(f => Power(Window, f));
            int level = (int)Math.Round(10 * Math.Log10(tone / ZeroDbm0 + 1e-12));
            double snr = 10 * Math.Log10(tone / Math.Max(Total - tone, Total / 1e6));
            uint f1 = (uint)hz[0], f2 = (second < 0) ? 0 : (uint)hz[1];
            if (level < m_MinLevel || snr < m_MinSnr || (second >= 0 && power[second] < 0.1 * power[first]))
            {
                m_Candidate = new ToneDetectorResults();
                return;
            }
            if (Math.Abs(f1 - (double)m_Candidate.Frequency1) > m_MaxDiff || Math.Abs(f2 - (double)m_Candidate.Frequency2) > m_MaxDiff)
                m_Candidate = new ToneDetectorResults { Frequency1 = f1, Frequency2 = f2 };
            bool reported = m_Candidate.Duration > 0 && m_Candidate.Duration >= m_MinDuration;
            m_Candidate.Duration += (uint)(Window.Length * 100 / Rate);
            m_Candidate.Level = level;
            if (!reported && m_Candidate.Duration >= m_MinDuration)
            {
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
            int step = (int)Level & 0xFF;
            return (step == 0) ? 0 : Math.Pow(10, 3 * (step - (int)Volume.Normal) / 20.0);
        }

        static int Width(AudioFormat Format)
        {
            return (Format == AudioFormat.Raw_PCM_8K16BitMono) ? 2 : 1;
        }

        internal static byte[] Encode(short[] Samples, AudioFormat Format)
        {
            return (Format == AudioFormat.Raw_PCM_8K16BitMono) ? Samples.SelectMany(s => BitConverter.GetBytes(s)).ToArray()
                : Samples.Select(s => (Format == AudioFormat.Raw_PCM_8K8BitMono) ? (byte)((s >> 8) + 128) : G711(s, Format == AudioFormat.Raw_aLaw8K8BitMono)).ToArray();
        }

        static short[] Decode(byte[] Data, AudioFormat Format)
        {
            if (Format == AudioFormat.Raw_PCM_8K16BitMono)
                return Enumerable.Range(0, Data.Length / 2).Select(i => BitConverter.ToInt16(Data, 2 * i)).ToArray();
            return Data.Select(b => (Format == AudioFormat.Raw_PCM_8K8BitMono) ? (short)((b - 128) << 8) : G711(b, Format == AudioFormat.Raw_aLaw8K8BitMono)).ToArray();
        }

        /// <summary>
        /// G.711 A-law or µ-law of a sample: the sign, a segment of 3 bits and 4 bits within it,
        /// with every other bit (A-law) or all bits (µ-law) inverted.
        /// </summary>
        static byte G711(short Sample, bool ALaw)
        {
            int value = ALaw ? Sample >> 3 : Math.Min(Math.Abs(Sample >> 2), 8159) + 33, sign = ((Sample >= 0) == ALaw) ? 0x80 : 0;
            value = ALaw ? ((Sample < 0) ? -value - 1 : value) : value;
            int segment = 0;
            while (segment < 8 && value >= (ALaw ? 0x20 : 0x40) << segment)
                ++segment;
            int code = (segment >= 8) ? 0x7F : (segment << 4) | ((ALaw && segment < 2 ? value >> 1 : value >> (segment + (ALaw ? 0 : 1))) & 0x0F);
            return (byte)((code | sign) ^ (ALaw ? 0x55 : 0xFF));
        }

        static short G711(byte Code, bool ALaw)
        {
            int code = Code ^ (ALaw ? 0x55 : 0xFF), segment = (code & 0x70) >> 4, value;
            if (ALaw)
                value = (((code & 0x0F) << 4) + ((segment == 0) ? 8 : 0x108)) << Math.Max(segment - 1, 0);
            else
                value = ((((code & 0x0F) << 3) + 0x84) << segment) - 0x84;
            return (short)((((code & 0x80) != 0) == ALaw) ? value : -value);
        }
    }
}
