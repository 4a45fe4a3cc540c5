using System;
using System.Runtime.InteropServices;
using System.Collections;

namespace XCsdk.net.Framework {

    /// <summary>
    /// Generic class to provide common methods for different object types
    /// </summary>
    public abstract class CommonAudio : HandleExchange {
        /// <summary>
        /// Callbacks below are raised from native events routed through the instance handle;
        /// derived classes must handle them without assuming the calling thread.
        /// </summary>
        public abstract void OnDataAvailable( uint DataAvailable );

        public abstract void OnRecordVoiceEnded( XCwrapper.RecordEndReason Reason );

        public abstract void OnSendVoiceEnded( XCwrapper.SendVoiceEndReason Reason );

        public abstract void OnSendVoiceRestarted();

        public abstract void OnSendVoiceCanceled();


        /// <summary>
        /// Replaces ICs current audio file and marks the end of the current audio.
        /// </summary>
        /// <param name="Filename">Name of the file to record onto or to play</param>
        /// <param name="bContinuous">Add minimal pauses between audio files?</param>
        public void SendVoiceFile( string Filename, bool bContinuous ) {
            // Every wrapper below follows one rule: any return code other than XC_SUCCESS becomes
            // an XCsdkException carrying the operation name and code, so callers never see a
            // status value.
            XCwrapper.ReturnCode eStatus = XCwrapper.SendVoiceFile( m_hSdkHandle, Filename, bContinuous );
            if ( eStatus != XCwrapper.ReturnCode.XC_SUCCESS )	throw new XCsdkException( "SendVoiceFile", eStatus );
        }

        /// <summary>
        /// Sends list of audio files.
        /// </summary>
        /// <param name="FileArray">Array of file names of the audio files to send</param>
        /// <param name="bContinuous">Eliminate pauses between audio files (if any) during playback.</param>
        public void SendMultipleVoiceFiles( string[] FileArray, bool bContinuous ) {
            // FileArray.Length is passed as the count, so a null array throws
            // NullReferenceException before reaching the SDK, and an empty array sends a count of
            // zero.
            XCwrapper.ReturnCode eStatus = XCwrapper.SendMultipleVoiceFiles( m_hSdkHandle, FileArray.Length, FileArray, bContinuous );
            if ( eStatus != XCwrapper.ReturnCode.XC_SUCCESS )	throw new XCsdkException( "SendMultipleVoiceFiles", eStatus );
        }

        /// <summary>
        /// Sends selectable list of voice segments.
        /// </summary>
        /// <param name="Descriptors">Collection of voice descriptors</param>
        /// <param name="bContinuous">Suppress pauses between audio files (if any) during playback.</param>
        /// <param name="MaxSeconds">End playback after this amount of time; use zero to override.</param>
        public void SendVoiceEx( ArrayList Descriptors, bool bContinuous, uint MaxSeconds ) {
            // MaxSeconds of zero removes the playback time limit rather than ending playback at
            // once.
            XCwrapper.ReturnCode eStatus = XCwrapper.SendVoiceEx( m_hSdkHandle, Descriptors, bContinuous, MaxSeconds );
            if ( eStatus != XCwrapper.ReturnCode.XC_SUCCESS )	throw new XCsdkException( "SendVoiceEx", eStatus );
        }

        /// <summary>
        /// Sends available audio.
        /// </summary>
        /// <param name="Desciptor">Current or new audio descriptor</param>
        public void AppendVoice( ref XCwrapper.VoiceDescriptorMemory Desciptor ) {
            // Passed by ref so the SDK can update the descriptor; the caller sees any changes
            // after the call returns.
            XCwrapper.ReturnCode eStatus = XCwrapper.AppendVoice( m_hSdkHandle, ref Desciptor );
            if ( eStatus != XCwrapper.ReturnCode.XC_SUCCESS )	throw new XCsdkException( "AppendVoice", eStatus );
        }

        /// <summary>
        /// Sends available audio.
        /// </summary>
        /// <param name="Desciptor">Current or new audio descriptor</param>
        public void AppendVoice( ref XCwrapper.VoiceDescriptorFile Desciptor ) {
            XCwrapper.ReturnCode eStatus = XCwrapper.AppendVoice( m_hSdkHandle, ref Desciptor );
            if ( eStatus != XCwrapper.ReturnCode.XC_SUCCESS )	throw new XCsdkException( "AppendVoice", eStatus );
        }

        /// <summary>
        /// Tells device to stop sending audio.
        /// </summary>
        public void StopSendingVoiceFile() {
            // Same SDK call as StopSending; only the operation name in the exception differs.
            XCwrapper.ReturnCode eStatus = XCwrapper.StopSending( m_hSdkHandle );
            if ( eStatus != XCwrapper.ReturnCode.XC_SUCCESS )	throw new XCsdkException( "StopSendingVoiceFile", eStatus );
        }

        /// <summary>
        /// Tells device to stop sending audio.
        /// </summary>
        public void StopSending() {
            XCwrapper.ReturnCode eStatus = XCwrapper.StopSending( m_hSdkHandle );
            if ( eStatus != XCwrapper.ReturnCode.XC_SUCCESS )	throw new XCsdkException( "StopSending", eStatus );
        }

        /// <summary>
        /// Stops playback, preserving audio queue.
        /// </summary>
        public void PauseSend() {
            XCwrapper.ReturnCode eStatus = XCwrapper.PauseSend( m_hSdkHandle );
            if ( eStatus != XCwrapper.ReturnCode.XC_SUCCESS )	throw new XCsdkException( "PauseSend", eStatus );
        }

        /// <summary>
        /// Restarts audio playback from current position.
        /// </summary>
        public void ContinueSend() {
            XCwrapper.ReturnCode eStatus = XCwrapper.ContinueSend( m_hSdkHandle );
            if ( eStatus != XCwrapper.ReturnCode.XC_SUCCESS )	throw new XCsdkException( "ContinueSend", eStatus );
        }

        /// <summary>
        /// Forward audio playback
        /// </summary>
        /// <param name="Position">VoicePosition structure set to a valid FileName ID and Offset; Size is set by this method</param>
        public void ForwardSend( ref XCwrapper.VoicePosition Position ) {
            // The SDK reads Size to tell which struct layout it was given, so it is always
            // overwritten with the marshalled size, not trusted from the caller.
            Position.Size = (uint)( Marshal.SizeOf( typeof( XCwrapper.VoicePosition ) ) );

            XCwrapper.ReturnCode eStatus = XCwrapper.ForwardSend( m_hSdkHandle, ref Position );
            if ( eStatus != XCwrapper.ReturnCode.XC_SUCCESS )	throw new XCsdkException( "ForwardSend", eStatus );
        }

        /// <summary>
        /// Rewind audio playback
        /// </summary>
        /// <param name="Position">VoicePosition structure set to a valid FileName ID and Offset; Size is set by this method</param>
        public void RewindSend( ref XCwrapper.VoicePosition Position ) {
            // Size is set for the same reason as in ForwardSend.
            Position.Size = (uint)( Marshal.SizeOf( typeof( XCwrapper.VoicePosition ) ) );

            XCwrapper.ReturnCode eStatus = XCwrapper.RewindSend( m_hSdkHandle, ref Position );
            if ( eStatus != XCwrapper.ReturnCode.XC_SUCCESS )	throw new XCsdkException( "RewindSend", eStatus );
        }

        /// <summary>
        /// Get the current playback position (for reporting status during playback)
        /// </summary>
        /// <param name="Position">VoicePosition structure set to a FileName ID and Offset, or zero if no file currently playing</param>
        public void GetSendPosition( ref XCwrapper.VoicePosition Position ) {
            // On return, a zero FileName ID and Offset mean nothing is playing.
            Position.Size = (uint)( Marshal.SizeOf( typeof( XCwrapper.VoicePosition ) ) );

            XCwrapper.ReturnCode eStatus = XCwrapper.GetSendPosition( m_hSdkHandle, ref Position );
            if ( eStatus != XCwrapper.ReturnCode.XC_SUCCESS )	throw new XCsdkException( "GetSendPosition", eStatus );
        }


        /// <summary>
        /// Tells ICs to save a new audio file to its memory
        /// </summary>
        /// <param name="Filename">Name of the file to record onto or to play</param>
        /// <param name="Format">Format of data, see <see cref="XCwrapper.AudioFormat"/></param>
        /// <param name="MaxRecordTime">End recording at this amount of time; zero overrides</param>
        public void RecordVoiceFile( string Filename, XCwrapper.AudioFormat Format, uint MaxRecordTime ) {
            // MaxRecordTime of zero removes the recording time limit.
            XCwrapper.ReturnCode eStatus = XCwrapper.RecordVoiceFile( m_hSdkHandle, Filename, Format, MaxRecordTime );
            if ( eStatus != XCwrapper.ReturnCode.XC_SUCCESS )	throw new XCsdkException( "RecordVoiceFile", eStatus );
        }

        /// <summary>
        /// Tells ICs to append audio to an existing audio file.
        /// </summary>
        /// <param name="Filename">Name of the file to record onto or to play</param>
        public void RecordAppendVoiceFile( string Filename, XCwrapper.AudioFormat Format, uint MaxRecordTime ) {
            XCwrapper.ReturnCode eStatus = XCwrapper.RecordAppendVoiceFile( m_hSdkHandle, Filename, Format, MaxRecordTime );
            if ( eStatus != XCwrapper.ReturnCode.XC_SUCCESS )	throw new XCsdkException( "RecordAppendVoiceFile", eStatus );
        }

        /// <summary>
        /// Use this function to stop recording audio
        /// </summary>
        public void StopRecording() {
            XCwrapper.ReturnCode eStatus = XCwrapper.StopRecording( m_hSdkHandle );
            if ( eStatus != XCwrapper.ReturnCode.XC_SUCCESS )	throw new XCsdkException( "StopRecording", eStatus );
        }

        /// <summary>
        /// Use this function to temporarily stop recording audio
        /// </summary>
        public void PauseRecording() {
            XCwrapper.ReturnCode eStatus = XCwrapper.PauseRecording( m_hSdkHandle );
            if ( eStatus != XCwrapper.ReturnCode.XC_SUCCESS )	throw new XCsdkException( "PauseRecording", eStatus );
        }

        /// <summary>
        /// Use this function to restart recording audio after a pause
        /// </summary>
        public void ContinueRecording() {
            XCwrapper.ReturnCode eStatus = XCwrapper.ContinueRecording( m_hSdkHandle );
            if ( eStatus != XCwrapper.ReturnCode.XC_SUCCESS )	throw new XCsdkException( "ContinueRecording", eStatus );
        }

        /// <summary>
        /// Get the current record position. Use this to query about recording status (e.g. during recording)
        /// </summary>
        /// <remarks>Position.Size is set to the size of the struct before the call</remarks>
        public void GetRecordPosition( ref XCwrapper.VoicePosition Position ) {
            // Size is filled in here, so callers need only supply the struct.
            Position.Size = (uint)( Marshal.SizeOf( typeof( XCwrapper.VoicePosition ) ) );

            XCwrapper.ReturnCode eStatus = XCwrapper.GetRecordPosition( m_hSdkHandle, ref Position );
            if ( eStatus != XCwrapper.ReturnCode.XC_SUCCESS )	throw new XCsdkException( "GetRecordPosition", eStatus );
        }


        /// <param name="Data">Placeholder for data</param>
        /// <param name="DataReceived">How many bytes were filled into buffer?</param>
        /// <param name="Format">Format of available data</param>
        public void ReceiveAudio( byte[] Data, out uint DataReceived, XCwrapper.AudioFormat Format ) {
            // The buffer length is used as the capacity, so DataReceived can be at most
            // Data.Length; a null Data throws before the call. DataReceived is set even when the
            // call fails and throws.
            XCwrapper.ReturnCode eStatus = XCwrapper.ReceiveAudio( m_hSdkHandle, Data, (uint)Data.Length, out DataReceived, Format );
            if ( eStatus != XCwrapper.ReturnCode.XC_SUCCESS )	throw new XCsdkException( "ReceiveAudio", eStatus );
        }
    }
}
