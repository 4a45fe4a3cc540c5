/*
 * Plays 16-bit mono PCM at 8000 Hz through the Windows waveform-audio API in winmm.dll, using a
 * fixed pool of unmanaged blocks that each hold a WAVEHDR followed by its sample data. The
 * constructor only records the pool's size. Open allocates the pool and opens the device, Write
 * copies incoming bytes into free blocks and queues them, and Close (also reached through Dispose)
 * resets the device and frees the blocks. Write and Close lock on the block list so they cannot
 * interleave; Open does not take that lock. GetDevices and GetDeviceIdFromName list output device
 * names and map a name to its position in that list, which is passed to Open as the device id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace XTest
{
    internal class WaveOut : IDisposable
    {
        #region External Structure

        /// <summary>
        /// Passed by reference to waveOutOpen; the sequential layout keeps the field order the
        /// native format structure expects, and cbSize stays 0 because PCM carries no extra format
        /// bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class WAVEFORMAT
        {
            public short wFormatTag;
            public short nChannels;
            public int nSamplesPerSec;
            public int nAvgBytesPerSec;
            public short nBlockAlign;
            public short wBitsPerSample;
            public short cbSize;
        }

        #endregion

        #region Private Structure

        private const Int32 MAXPNAMELEN = 32;
        /// <summary>
        /// Never used as a managed value: only Marshal.SizeOf and Marshal.OffsetOf read it, to lay
        /// out header fields inside the unmanaged blocks. Because of the IntPtr fields its size
        /// follows process bitness, 48 bytes on 64-bit and 32 on 32-bit.
        /// </summary>
        private struct WAVEHDR
        {
            public IntPtr lpData;
            public UInt32 dwBufferLength;
            public UInt32 dwBytesRecorded;
            public IntPtr dwUser;
            public UInt32 dwFlags;
            public UInt32 dwLoops;
            public IntPtr lpNext;
            public IntPtr reserved;
        }

        /// <summary>
        /// Filled in by waveOutGetDevCapsA; szPname is a fixed field of MAXPNAMELEN characters.
        /// </summary>
        private struct WAVEOUTCAPS
        {
            public UInt16 wMid;
            public UInt16 wPid;
            public UInt32 vDriverVersion;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAXPNAMELEN)]
            public string szPname;
            public UInt32 dwFormats;
            public UInt16 wChannels;
            public UInt16 wReserved1;
            public UInt32 dwSupport;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public Byte[] ManufacturerGuid;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public Byte[] ProductGuid;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public Byte[] NameGuid;
        };

        #endregion

        #region Private Variable

        const int WAVE_FORMAT_PCM = 1;
        const int CALLBACK_NULL = 0;
        /// <summary>
        /// Set in dwFlags by the driver when a queued block has finished playing; Write uses it to
        /// find blocks it can refill.
        /// </summary>
        const int WHDR_DONE = 1;
        const int WHDR_PREPARED = 2;

        const int MMSYSERR_NOERROR = 0;

        /// <summary>
        /// Both sizes are fixed at construction; each block carries at most m_WaveOutBufferSize
        /// bytes of samples.
        /// </summary>
        private int m_WaveOutBufferSize;
        private int m_WaveOutBufferCount;

        /// <summary>
        /// IntPtr.Zero means no device is open; Open, Close, IsOpen and Write all test this.
        /// </summary>
        private IntPtr m_hWaveOut;
        /// <summary>
        /// Each entry is one AllocHGlobal block holding a header followed by its data. The list is
        /// also the lock object for Write and Close.
        /// </summary>
        private List<IntPtr> m_WaveOutBuffers;

        #endregion

        #region API

        [DllImport("winmm.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern uint waveOutGetNumDevs();

        [DllImport("winmm.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern uint waveOutGetDevCapsA(uint hwo, ref WAVEOUTCAPS pwoc, uint cbwoc);

        [DllImport("winmm.dll")]
        private static extern int waveOutOpen
        (
            out IntPtr hWaveOut,
            int uDeviceID,
            WAVEFORMAT lpFormat,
            IntPtr dwCallback,
            IntPtr dwInstance,
            int dwFlags
        );

        [DllImport("winmm.dll")]
        static extern int waveOutReset(IntPtr hWaveOut);

        [DllImport("winmm.dll")]
        static extern int waveOutRestart(IntPtr hWaveOut);

        [DllImport("winmm.dll")]
        static extern int waveOutPrepareHeader(IntPtr hWaveOut, IntPtr lpWaveOutHdr, int uSize);

        [DllImport("winmm.dll")]
        static extern int waveOutWrite(IntPtr hWaveOut, IntPtr lpWaveOutHdr, int uSize);

        [DllImport("winmm.dll")]
        static extern int waveOutClose(IntPtr hWaveOut);

        /// <summary>
        /// Devices whose caps query fails are skipped, so the result can be shorter than
        /// waveOutGetNumDevs; stCaps is reused for every index.
        /// </summary>
        internal static string[] GetDevices() {
            List<string> Devices = new List<string>();
            WAVEOUTCAPS stCaps = new WAVEOUTCAPS();

            uint DeviceCount = waveOutGetNumDevs();
            for (uint i = 0; i < DeviceCount; i++) {
                if (waveOutGetDevCapsA(i, ref stCaps, (uint)Marshal.SizeOf(typeof(WAVEOUTCAPS))) == MMSYSERR_NOERROR) {
                    Devices.Add(stCaps.szPname);
                }
            }

            return Devices.ToArray();
        }

        /// <summary>
        /// Exact, case-sensitive match giving the first matching position; returns -1 for a null or
        /// empty name or when nothing matches.
        /// </summary>
        internal static int GetDeviceIdFromName(string Name) {
            int DeviceId = -1;

            string[] Devices = GetDevices();
            if (!string.IsNullOrEmpty(Name))
                for (int i = 0; i < Devices.Length; i++)
                    if (Name.Equals(Devices[i])) {
                        DeviceId = i;
                        break;
                    }

            return DeviceId;
        }

        /// <summary>
        /// Allocates nothing unmanaged; blocks and handle appear only in Open.
        /// </summary>
        internal WaveOut(int BufferCount, int BufferSize)
        {
            m_WaveOutBufferCount = BufferCount;
            m_WaveOutBufferSize = BufferSize;
            m_hWaveOut = IntPtr.Zero;
            m_WaveOutBuffers = new List<IntPtr>();
        }

        public void Dispose()
        {
            Close();
        }

        internal bool Open(int DeviceId)
        {
            // A second Open while a device is open returns false and leaves the existing pool and
            // handle untouched.
            if (m_hWaveOut != IntPtr.Zero) {
                return false;
            }
            // Frees the blocks an earlier Open that failed left behind.
            Close();

            for (int i = 0; i < m_WaveOutBufferCount; i++) {
                // One allocation per block, with the header first and the samples right after it,
                // so lpData points just past the header: on 64-bit with BufferSize 3200, the block
                // is 3248 bytes and lpData is the block address plus 48.
                IntPtr pWaveOutHdr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WAVEHDR)) + m_WaveOutBufferSize);
                if (pWaveOutHdr != IntPtr.Zero) {
                    Marshal.WriteIntPtr
                    (
                        pWaveOutHdr,
                        (int)Marshal.OffsetOf(typeof(WAVEHDR), "lpData"),
                        IntPtr.Add(pWaveOutHdr, Marshal.SizeOf(typeof(WAVEHDR)))
                    );

                    // A length of 0 marks a block that has never been written, which Write treats
                    // as free.
                    Marshal.WriteInt32
                    (
                        pWaveOutHdr,
                        (int)Marshal.OffsetOf(typeof(WAVEHDR), "dwBufferLength"),
                        0
                    );

                    Marshal.WriteInt32
                    (
                        pWaveOutHdr,
                        (int)Marshal.OffsetOf(typeof(WAVEHDR), "dwBytesRecorded"),
                        0
                    );

                    Marshal.WriteIntPtr
                    (
                        pWaveOutHdr,
                        (int)Marshal.OffsetOf(typeof(WAVEHDR), "dwUser"),
                        IntPtr.Zero
                    );

                    // Clearing the flags leaves the block neither prepared nor done.
                    Marshal.WriteInt32
                    (
                        pWaveOutHdr,
                        (int)Marshal.OffsetOf(typeof(WAVEHDR), "dwFlags"),
                        0
                    );

                    Marshal.WriteInt32
                    (
                        pWaveOutHdr,
                        (int)Marshal.OffsetOf(typeof(WAVEHDR), "dwLoops"),
                        0
                    );

                    Marshal.WriteIntPtr
                    (
                        pWaveOutHdr,
                        (int)Marshal.OffsetOf(typeof(WAVEHDR), "lpNext"),
                        IntPtr.Zero
                    );

                    Marshal.WriteIntPtr
                    (
                        pWaveOutHdr,
                        (int)Marshal.OffsetOf(typeof(WAVEHDR), "reserved"),
                        IntPtr.Zero
                    );

                    m_WaveOutBuffers.Add(pWaveOutHdr);
                }
            }

            // If any allocation failed, Open returns false with the blocks that did succeed still
            // held and no device handle; Close or the next Open frees them.
            if (m_WaveOutBuffers.Count != m_WaveOutBufferCount) {
                return false;
            }

            // 8000 samples/s times 1 channel times 2 bytes gives 16000 bytes/s and a block align
            // of 2, so a full 3200-byte block plays for 200 ms.
            WAVEFORMAT stWaveOutFormat = new WAVEFORMAT();
            stWaveOutFormat.wFormatTag = WAVE_FORMAT_PCM;
            stWaveOutFormat.nChannels = 1;
            stWaveOutFormat.nSamplesPerSec = 8000;
            stWaveOutFormat.nAvgBytesPerSec = 16000;
            stWaveOutFormat.nBlockAlign = 2;
            stWaveOutFormat.wBitsPerSample = 16;
            stWaveOutFormat.cbSize = 0;

            // With CALLBACK_NULL the driver sends no notification; Write learns that a block has
            // finished only by reading its dwFlags. If the open fails, the pool stays allocated
            // until Close or the next Open.
            if (waveOutOpen(out m_hWaveOut, DeviceId, stWaveOutFormat, IntPtr.Zero, IntPtr.Zero, CALLBACK_NULL) != MMSYSERR_NOERROR) {
                return false;
            }
            return true;
        }

        internal bool Close() {
            lock (m_WaveOutBuffers)
            {
                bool bOpen = (m_hWaveOut != IntPtr.Zero);
                if (bOpen) {
                    // Reset stops playback and hands back every queued block, so the close can go
                    // ahead and the memory freed below is no longer in the driver's queue.
                    waveOutReset(m_hWaveOut);
                    waveOutClose(m_hWaveOut);
                    m_hWaveOut = IntPtr.Zero;
                }
                // The blocks are freed either way; without a device they are those of an Open
                // that failed.
                foreach (IntPtr pWaveOutHdr in m_WaveOutBuffers) {
                    Marshal.FreeHGlobal(pWaveOutHdr);
                }
                m_WaveOutBuffers.Clear();
                // True only when a device was actually open.
                return bOpen;
            }
        }

        internal bool IsOpen() {
            return (m_hWaveOut != IntPtr.Zero);
        }
        
        /// <summary>
        /// Splits PcmData into chunks of at most the block size and queues each in the first free
        /// block. When no block is free it stops and the remaining bytes are dropped; it never
        /// waits. With BufferSize 3200 and 8000 bytes, the chunks are 3200, 3200 and 1600. With
        /// only two blocks free, the first 6400 bytes are queued and 1600 are lost.
        /// </summary>
        internal void Write(byte[] PcmData) {
            lock (m_WaveOutBuffers)
            {
                // While closed, data is ignored without error.
                if (m_hWaveOut == IntPtr.Zero) {
                    return;
                }

                int RemainCount = PcmData.Length;
                int RemainOffset = 0;

                // An empty array queues nothing.
                while (RemainCount != 0) {
                    IntPtr pWaveOutHdr = IntPtr.Zero;
                    foreach (IntPtr pHeader in m_WaveOutBuffers) {
                        int BufferLength = Marshal.ReadInt32(pHeader, (int)Marshal.OffsetOf(typeof(WAVEHDR), "dwBufferLength"));
                        int Flags = Marshal.ReadInt32(pHeader, (int)Marshal.OffsetOf(typeof(WAVEHDR), "dwFlags"));
                        // After its first use a block's length stays nonzero, so from then on
                        // WHDR_DONE is the only sign that it can be reused.
                        if (BufferLength == 0 || (Flags & WHDR_DONE) != 0) {
                            pWaveOutHdr = pHeader;
                            break;
                        }
                    }

                    if (pWaveOutHdr == IntPtr.Zero) {
                        break;
                    }
                    else {
                        // Takes the smaller of the remaining bytes and the block size.
                        int BufferLength = RemainCount > m_WaveOutBufferSize ? m_WaveOutBufferSize : RemainCount;
                        Marshal.WriteInt32
                        (
                            pWaveOutHdr,
                            (int)Marshal.OffsetOf(typeof(WAVEHDR), "dwBufferLength"),
                            BufferLength
                        );

                        IntPtr pBuffer = Marshal.ReadIntPtr(pWaveOutHdr, (int)Marshal.OffsetOf(typeof(WAVEHDR), "lpData"));
                        if (pBuffer != IntPtr.Zero) {
                            Marshal.Copy(PcmData, RemainOffset, pBuffer, BufferLength);
                        }

                        RemainCount -= BufferLength;
                        RemainOffset += BufferLength;

                        // Each reuse prepares the header again before queueing it. Once the block
                        // is queued, the driver sets WHDR_DONE when it has played, which makes the
                        // block selectable again.
                        if (waveOutPrepareHeader(m_hWaveOut, pWaveOutHdr, Marshal.SizeOf(typeof(WAVEHDR))) == MMSYSERR_NOERROR) {
                            waveOutWrite(m_hWaveOut, pWaveOutHdr, Marshal.SizeOf(typeof(WAVEHDR)));
                        }
                    }
                }
            }
        }

        #endregion
    }
}
