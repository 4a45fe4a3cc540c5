/*
 * Holds one 8-bit or 16-bit wave clip in memory. The clip is either loaded from a RIFF/WAVE stream
 * for playback or built by recording raw sample bytes. The playback constructor walks the chunks
 * and copies the data chunk's samples into m_Data. The recording constructor writes a 44-byte
 * header into a MemoryStream, Record appends samples, and StopRecording rewrites the data chunk
 * header and copies the samples into m_Data. GetBuffer pins m_Data and returns its address until
 * FreeBuffer releases it, and VolumePeak reads forward through the same samples from a position
 * that GetBuffer resets to zero.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace XTest
{
    internal class WaveAudio
    {
        internal enum AudioFormat
        {
			Alaw = 0,
            Ulaw = 1,
            PCM8 = 2,
            PCM16 = 3,
        }

        /// <summary>
        /// BinaryReader and BinaryWriter use little-endian order, so these values match the four
        /// ASCII bytes of each chunk identifier as stored in the file.
        /// </summary>
        private const uint   m_RiffChunkMarker  = 0x46464952;   // 'RIFF'
        private const uint   m_RiffFormatWave   = 0x45564157;   // 'WAVE'
        private const uint   m_FormatChunkMarker= 0x20746d66;   // 'fmt '
        private const uint   m_DataChunkMarker  = 0x61746164;   // 'data'
        private const uint   m_WaveAudioFormatALaw     = 6;
        private const uint   m_WaveAudioFormatULaw     = 7;
        private const uint   m_WaveAudioFormatPCM      = 1;

        /// <summary>
        /// m_Valid is set only when construction completes; m_ReadOnly marks a clip loaded for
        /// playback, and m_Recording marks a clip still accepting Record calls.
        /// </summary>
        private bool        m_Valid;
        private bool        m_ReadOnly;
        private bool        m_Recording;

        private byte[]      m_Data;

        // WaveFormat fields
        private uint        m_NumSamples;
        private uint        m_Format;
        private UInt16      m_Channels;
        private uint        m_SamplesPerSec;
        private uint        m_AverageBytesPerSec;
        private UInt16      m_BlockAlign;
        private UInt16      m_BitsPerSample;
        private uint        m_DataChunkSize;
        /// <summary>
        /// In both constructors this is the stream offset of the data chunk's marker, so
        /// StopRecording can rewrite the marker and size there.
        /// </summary>
        private uint        m_DataChunkOffset;
        /// <summary>
        /// Byte position of the next sample VolumePeak reads; it advances two bytes per sample and
        /// returns to zero on each GetBuffer call.
        /// </summary>
        private uint        m_VolumeIndex;

        private IntPtr          m_GlobalBufferPointer = IntPtr.Zero;
        private GCHandle        m_GlobalBufferHandle;

        // State for recording ops
        private MemoryStream    m_WriteStream;
        private BinaryWriter    m_Writer;

        // Playback constructor
        public WaveAudio(UnmanagedMemoryStream AudioStream)
        {
            bool    bFoundData = false;
            bool    bFoundRiff = false;
            bool    bFoundFormat = false;

            try {
                // Each pass reads an 8-byte chunk header. Running past the end throws
                // EndOfStreamException, which ends the loop normally, while any other exception
                // returns and leaves the object invalid.
                BinaryReader    AudioReader = new BinaryReader(AudioStream);
                bool    bAtEnd = false;

                while (bAtEnd == false) {
                    try {
                        // Chunk markers are 4 bytes each, followed by a 4 byte length
                        uint    ChunkMarker = AudioReader.ReadUInt32();
                        uint    ChunkLength = AudioReader.ReadUInt32();

                        // The RIFF length is not used to skip; after the WAVE form type is
                        // checked, the loop continues straight into the nested chunks.
                        if (ChunkMarker == m_RiffChunkMarker) {
                            bFoundRiff = true;

                            // The +8 length does not include the marker or the length, so advance past the wave format
                            if (AudioReader.ReadUInt32() != m_RiffFormatWave)
                                // The wav file format is invalid
                                return;
                        }
                        else if (ChunkMarker == m_FormatChunkMarker) {
                            // A fmt chunk shorter than 16 bytes returns before m_ReadOnly is set,
                            // leaving the object invalid; bytes beyond the first 16 are skipped.
                            bFoundFormat = true;

                            // There could be longer formats, but we don't support them
                            if (ChunkLength < 16)
                                return;

                            m_Format = AudioReader.ReadUInt16();
                            m_Channels = AudioReader.ReadUInt16();
                            m_SamplesPerSec = AudioReader.ReadUInt32();
                            m_AverageBytesPerSec = AudioReader.ReadUInt32();
                            m_BlockAlign = AudioReader.ReadUInt16();
                            m_BitsPerSample = AudioReader.ReadUInt16();

                            // If we read more, discard it
                            if (ChunkLength > 16)
                                AudioStream.Seek(ChunkLength - 16, SeekOrigin.Current);
                        }
                        else if (ChunkMarker == m_DataChunkMarker) {
                            bFoundData = true;

                            // We're done, we've found the samples, ignore anything afterwards
                            m_DataChunkSize = ChunkLength;
                            // The stream is now just past the 8-byte chunk header, so subtracting
                            // 8 gives the offset of the data marker itself.
                            m_DataChunkOffset = (uint)AudioStream.Seek(0, SeekOrigin.Current) - 4 - 4;
                            // Samples are counted only if a fmt chunk came first, and bit depths
                            // below 8 would make the divisor zero. A 1600-byte chunk at 16 bits
                            // gives 1600 / 2 = 800 samples. If data precedes fmt, the count stays
                            // zero and the clip is invalid.
                            if ((m_BitsPerSample != 0) && ((m_BitsPerSample / 8) != 0)) {
                                m_NumSamples = (uint)(ChunkLength / (m_BitsPerSample / 8));
                                m_Data = new byte[ChunkLength];
                                // After this copy the loop still reads any following chunks until
                                // the stream ends.
                                AudioStream.Read(m_Data, 0, (int)ChunkLength);
                            }
                            else
                                m_NumSamples = 0;
                        }
                        else
                            // This chunk wasn't of interest, it could be a list or something, just skip it
                            // with the pad byte that follows a chunk of odd length
                            AudioStream.Seek(ChunkLength + (ChunkLength & 1), SeekOrigin.Current);
                    }
                    catch (EndOfStreamException) {
                        bAtEnd = true;
                    }
                }
            }
            catch {
                return;
            }

            m_ReadOnly = true;
            // All three chunks and a nonzero sample count are required.
            m_Valid = bFoundData && bFoundRiff && bFoundFormat && (m_NumSamples != 0);
        }

        // Recording constructor
        public WaveAudio(AudioFormat Format)
        {
            // Recording is always mono at 8000 samples per second with a block align of 1; only
            // PCM16 raises the bit depth from 8 to 16.
            m_NumSamples = 0;
            m_BitsPerSample = 8;
            m_Channels = 1;
            m_SamplesPerSec = 8000;
            m_BlockAlign = 1;
            switch(Format) {
                case AudioFormat.Alaw:
                    m_Format = m_WaveAudioFormatALaw;
                    break;
                case AudioFormat.Ulaw:
                    m_Format = m_WaveAudioFormatULaw;
                    break;
                case AudioFormat.PCM8:
                    m_Format = m_WaveAudioFormatPCM;
                    break;
                case AudioFormat.PCM16:
                    m_Format = m_WaveAudioFormatPCM;
                    m_BitsPerSample = 16;
                    break;
            }

            // This needs to be set because it has a dependency on the wave format
            m_AverageBytesPerSec = m_SamplesPerSec * (m_BitsPerSample / 8u);

            // The average rate comes to 8000 bytes per second for the 8-bit formats and 16000 for
            // PCM16. The header is 12 bytes of RIFF, 24 of fmt and 8 of data header, 44 in all,
            // and the writer stays open for Record.
            try {
                // Build wav file
                m_WriteStream = new MemoryStream();
                m_Writer = new BinaryWriter(m_WriteStream);

                // RIFF header - write these later
                m_Writer.Write(m_RiffChunkMarker);
                m_Writer.Write((uint)0);
                m_Writer.Write(m_RiffFormatWave);

                // Format chunk
                m_Writer.Write(m_FormatChunkMarker);
                m_Writer.Write((uint)16);
                m_Writer.Write((ushort)m_Format);
                m_Writer.Write(m_Channels);
                m_Writer.Write(m_SamplesPerSec);
                m_Writer.Write(m_AverageBytesPerSec);
                m_Writer.Write(m_BlockAlign);
                m_Writer.Write(m_BitsPerSample);

                // Data chunk - write this later
                m_DataChunkSize = 0;
                // Captured before the marker is written, so it is 36, the data marker's offset,
                // matching what the playback constructor records.
                m_DataChunkOffset = (uint)m_WriteStream.Seek(0, SeekOrigin.Current);
                m_Writer.Write(m_DataChunkMarker);
                m_Writer.Write(m_DataChunkSize);

                m_Valid = true;
                m_Recording = true;
            }
            catch {
                return;
            }
        }

        /// <summary>
        /// Appends raw sample bytes in the encoding the constructor chose and adds their count to
        /// the data size. It returns that count, or 0 if the clip is not recording or the write
        /// fails.
        /// </summary>
        public uint Record(byte[] Data)
        {
            if (m_Valid == false || m_Recording == false)
                return 0;

            try {
                m_Writer.Write(Data);
                m_DataChunkSize += (uint)Data.Length;
            }
            catch {
                return 0;
            }

            return (uint)Data.Length;
        }

        public bool StopRecording()
        {
            // This may return false becuase the file was invalid or what not,
            // but either way we should treat it as stopped
            if (m_Valid == false || m_Recording == false)
                return false;

            try {
                // Update the data chunk
                m_WriteStream.Seek(m_DataChunkOffset, SeekOrigin.Begin);
                m_Writer.Write(m_DataChunkMarker);
                m_Writer.Write(m_DataChunkSize);

                // Seek to the beginning of the data
                m_NumSamples = (uint)(m_DataChunkSize / (m_BitsPerSample / 8));
                m_Data = new byte[m_DataChunkSize];
                m_WriteStream.Read(m_Data, 0, (int)m_DataChunkSize);

                // Once recording ends, GetBuffer accepts the clip because m_Recording is false.
                m_WriteStream = null;
                m_Writer = null;

                m_Recording = false;
            }
            catch {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Scans up to Samples 16-bit values from m_VolumeIndex and returns the largest. Peak
        /// starts at 0, so negative samples never raise it: for -500, 300, 200 the result is 300. A
        /// negative Samples count never reaches zero, so the scan then runs to the end of the data.
        /// Clips that are not PCM16 return 0 without moving the index.
        /// </summary>
        public Int16 VolumePeak(int Samples)
        {
            Int16   Peak = 0;

            // This only works on 16 bit audio
            if (IsPCM16) {
                while ((m_VolumeIndex < m_Data.Length) && (Samples != 0)) {
                    Int16   Value = BitConverter.ToInt16(m_Data, (int)m_VolumeIndex);

                    if (Value > Peak)
                        Peak = Value;

                    m_VolumeIndex += 2;
                    Samples--;
                }

                return Peak;
            }

            return 0;
        }

        public bool Valid { get { return(m_Valid); } }
        public bool IsAlaw { get { return(m_Format == m_WaveAudioFormatALaw); } }
        public bool IsUlaw { get { return(m_Format == m_WaveAudioFormatULaw); } }
        public bool IsPCM8 { get { return((m_Format == m_WaveAudioFormatPCM) && (m_BitsPerSample == 8)); } }
        public bool IsPCM16 { get { return((m_Format == m_WaveAudioFormatPCM) && (m_BitsPerSample == 16)); } }
        public int DataLength { get { return((m_Data == null) ? 0 : m_Data.Length); } }

        /// <summary>
        /// Returns the pinned address of m_Data for a valid clip that is not mid-recording, or
        /// IntPtr.Zero otherwise. Later calls reuse the same pin and pointer, so one FreeBuffer
        /// releases it, and each call restarts VolumePeak at the first sample.
        /// </summary>
        public IntPtr GetBuffer()
        {
            if ((m_Valid == true) && ((m_ReadOnly == true) || (m_Recording == false))) {
                // Playback always starts at the beginning
                m_VolumeIndex = 0;
                if (m_GlobalBufferPointer != IntPtr.Zero)
                    return(m_GlobalBufferPointer);

                try {
                    m_GlobalBufferHandle = GCHandle.Alloc(m_Data, GCHandleType.Pinned);
                    m_GlobalBufferPointer = m_GlobalBufferHandle.AddrOfPinnedObject();
                    return(m_GlobalBufferPointer);
                }
                catch {
                }
            }

            return(IntPtr.Zero);
        }

        /// <summary>
        /// Clears the pointer and releases the pin taken by GetBuffer. With no pin held it does
        /// nothing, and a later GetBuffer pins again.
        /// </summary>
        public void FreeBuffer()
        {
            if (m_GlobalBufferPointer != IntPtr.Zero) {
                m_GlobalBufferPointer = IntPtr.Zero;
                m_GlobalBufferHandle.Free();
            }
        }
    }
}
