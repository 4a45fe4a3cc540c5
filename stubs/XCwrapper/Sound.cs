// Stand-in for the SDK's native library: the audio side of a call or conference on the simulated
// lines. It sends voice buffers and files and continuous tones, 20 ms a slot of the media clock
// (Media.cs), records what it hears into WAV files, and finds tones in what it hears.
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
        /// <summary>The voice clips being sent, the place in them, and the frames of voice sent and allowed (0: any).</summary>
        List<short[]> m_Clips = new List<short[]>();
        int m_Clip, m_At, m_VoiceFrames, m_MaxFrames;
        bool m_Paused, m_Continuous;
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

        internal Sound(Action<short[]> Send, Action<Event, uint> Post)
        {
            m_Send = Send;
            m_Post = Post;
        }

        // Sending

        bool Sending
        {
            get { return m_Clips.Count > 0; }
        }

        /// <summary>
        /// Sends the clips one after the other in place of any being sent: ended with
        /// SendVoiceEnded, after MaxSeconds (0: no limit) too; continuous clips start again with
        /// SendVoiceRestarted.
        /// </summary>
        internal ReturnCode Play(List<short[]> Clips, bool Continuous, uint MaxSeconds)
        {
            m_Clips = Clips;
            m_Clip = m_At = m_VoiceFrames = 0;
            m_MaxFrames = (int)MaxSeconds * Rate / Frame;
            m_Continuous = Continuous;
            m_Paused = false;
            return ReturnCode.Success;
        }

        /// <summary>Adds a clip to those being sent, or sends it where none are.</summary>
        internal ReturnCode Append(short[] Clip)
        {
            if (Clip == null || Clip.Length == 0)
                return ReturnCode.ErrorInvalidState;
            if (!Sending)
                return Play(new List<short[]> { Clip }, false, 0);
            m_Clips.Add(Clip);
            return ReturnCode.Success;
        }

        /// <summary>Stops the clips, with SendVoiceCanceled.</summary>
        internal ReturnCode Stop()
        {
            if (!Sending)
                return ReturnCode.ErrorInvalidState;
            m_Clips = new List<short[]>();
            m_Post(Event.SendVoiceCanceled, 0);
            return ReturnCode.Success;
        }

        /// <summary>Pauses or continues the clips; continuing raises SendVoiceRestarted.</summary>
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
            Position.Offset = Sending ? (uint)m_At * 2 : 0;
            return ReturnCode.Success;
        }

        /// <summary>Moves to a place ahead of (Forward) or behind the one being sent.</summary>
        internal ReturnCode Seek(VoicePosition Position, bool Forward)
        {
            int clip = (int)Position.FileNameId - 1, at = (int)Position.Offset / 2;
            int order = (clip != m_Clip) ? clip.CompareTo(m_Clip) : at.CompareTo(m_At);
            if (clip < 0 || clip >= m_Clips.Count || at >= m_Clips[clip].Length || (order != 0 && (order > 0) != Forward))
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

        /// <summary>Sends the frame of a 20 ms slot, while anything is being sent.</summary>
        internal void Tick()
        {
            if (Sending || m_Tone != null)
                SendFrame();
        }

        /// <summary>
        /// Sends the next 20 ms of voice and tone; the last frame of voice without a tone holds
        /// only the samples left.
        /// </summary>
        void SendFrame()
        {
            List<short> frame = new List<short>(Frame);
            bool voice = Sending && !m_Paused;
            while (voice && frame.Count < Frame && m_Clip < m_Clips.Count)
            {
                int count = Math.Min(Frame - frame.Count, m_Clips[m_Clip].Length - m_At);
                frame.AddRange(m_Clips[m_Clip].Skip(m_At).Take(count));
                m_At += count;
                if (m_At == m_Clips[m_Clip].Length)
                {
                    m_At = 0;
                    m_Clip++;
                    if (m_Clip == m_Clips.Count && m_Continuous)
                    {
                        m_Clip = 0;
                        m_Post(Event.SendVoiceRestarted, 0);
                    }
                }
            }
            for (int n = 0; m_Tone != null && n < Frame; ++n, ++m_ToneAt)
            {
                double tone = m_Tone.Sum(f => 6000 * Math.Sin(2 * Math.PI * f * m_ToneAt / Rate));
                if (n < frame.Count)
                    frame[n] = Clip16(frame[n] + tone);
                else
                    frame.Add(Clip16(tone));
            }
            if (frame.Count > 0)
                m_Send(Scale(frame.ToArray(), PlayGain));
            if (voice && (m_Clip == m_Clips.Count || ++m_VoiceFrames == m_MaxFrames))
            {
                m_Clips = new List<short[]>();
                m_Post(Event.SendVoiceEnded, 0);
            }
            if (m_ToneLeft > 0 && (m_ToneLeft -= Frame) <= 0)
                StopTone();
        }

        /// <summary>Ends sending, recording and detecting when the call ends.</summary>
        internal void End()
        {
            m_Clips = new List<short[]>();
            m_Tone = null;
            m_Detect = 0;
            ReportTones = false;
            StopRecording(RecordEndReason.CallDisconnected);
        }

        // Recording

        /// <summary>
        /// Records into the file for MaxSeconds (0: until stopped); appending keeps the audio of
        /// a WAV file there, in the format asked.
        /// </summary>
        internal ReturnCode Record(string Filename, AudioFormat Format, uint MaxSeconds, bool Append)
        {
            short[] kept = (Append && File.Exists(Filename)) ? Call.ReadVoice(Filename) : new short[0];
            if (m_Recorded != null || kept == null || !Write(Filename, new byte[0]))
                return ReturnCode.ErrorInvalidState;
            m_File = Filename;
            m_Format = Format;
            m_Recorded = new List<byte>(Encode(kept, Format));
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
            int width = (m_Format == AudioFormat.Raw_PCM_8K16BitMono) ? 2 : 1;
            int tag = (m_Format == AudioFormat.Raw_aLaw8K8BitMono) ? 6 : (m_Format == AudioFormat.Raw_uLaw8K8BitMono) ? 7 : 1;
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

        internal static short Clip16(double Value)
        {
            return (short)Math.Max(short.MinValue, Math.Min(short.MaxValue, Math.Round(Value)));
        }

        /// <summary>Adds the samples to the sum of the audio that meets in one frame (null: none yet).</summary>
        internal static void Mix(ref int[] Sum, short[] Samples)
        {
            if (Sum == null || Sum.Length < Samples.Length)
                Array.Resize(ref Sum, Samples.Length);
            for (int i = 0; i < Samples.Length; i++)
                Sum[i] += Samples[i];
        }

        /// <summary>The gain of a Volume level: 3 dB a step from Normal, none for Mute.</summary>
        internal static double Gain(Volume Level)
        {
            int step = (int)Level & 0xFF;
            return (step == 0) ? 0 : Math.Pow(10, 3 * (step - (int)Volume.Normal) / 20.0);
        }

        internal static byte[] Encode(short[] Samples, AudioFormat Format)
        {
            int width = (Format == AudioFormat.Raw_PCM_8K16BitMono) ? 2 : 1;
            byte[] data = new byte[Samples.Length * width];
            for (int i = 0; i < Samples.Length; i++)
                G711.Encode(Samples[i], Format, data, i * width);
            return data;
        }
    }
}
