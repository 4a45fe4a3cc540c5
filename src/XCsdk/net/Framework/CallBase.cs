using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;


namespace XCsdk.net.Framework
{
    /// <summary>
    /// Represents a call. Contains Call related functions and properties.
    /// </summary>
    public class CallBase : CommonAudio
    {
        /// <summary>
        /// Maps the application handle the native SDK passes back in call events to the managed
        /// call object it belongs to. Converting a zero IntPtr to a GCHandle throws
        /// InvalidOperationException, so a call event without an application handle cannot reach
        /// this point.
        /// </summary>
        public static CallBase FromAppHandle(IntPtr hAppHandle)
        {
            // Convert the native IntPtr from the OnCallEvent to the callback object.
            GCHandle gcHandle = (GCHandle)hAppHandle;
            // The cast fails with InvalidCastException if the handle's target is not a CallBase.
            // If the handle has already been freed, the result is undefined.
            return (CallBase)gcHandle.Target;
        }

        /// <summary>
        /// Leaves the object without a native call. Create, Attach or one of the Connect methods
        /// must run before any other call method can reach the SDK.
        /// </summary>
        public CallBase()
        {
        }

        /// <summary>
        /// Constructor using the specified instance
        /// </summary>
        /// <param name="Inst">The instance used to create the call.</param>
        public CallBase(InstanceBase Inst)
        {
            // Throws XCsdkException if the SDK refuses to create the call. The managed handle is
            // already released by then, so the object stays in the unattached state.
            this.Create(Inst);
        }

        /// <summary>
        /// Constructor attaching to an existing native SDK call handle.
        /// </summary>
        /// <param name="hSdkCall">Native SDK call handle of an existing call.</param>
        public CallBase(IntPtr hSdkCall)
        {
            // Binds to a call the SDK already owns, such as one returned by Detach on another
            // object.
            this.Attach(hSdkCall);
        }

        /// <summary>
        /// Frees native resources. Called by the destructor or manually.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        override public void Close()
        {
            // Zeroing the handle after CloseCall makes repeated Close calls, for example from
            // OnCallDisconnected and then a later dispose, skip the native close instead of
            // closing twice.
            if (this.m_hSdkHandle != System.IntPtr.Zero)
            {
                // The native call is closed before base.Close runs, so base cleanup never sees a
                // live SDK call behind this object.
                XCwrapper.CloseCall(this.m_hSdkHandle);
                this.m_hSdkHandle = IntPtr.Zero;
            }

            // Runs even when no native call was held, so base resources are released in every
            // case.
            base.Close();
        }

        /// <summary>
        /// Create a call handle within the instance. 
        /// </summary>
        /// <param name="Inst">The instance used to create the call.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void Create(InstanceBase Inst)
        {
            // A second Create on an object that already owns a call would overwrite and lose the
            // existing native handle, so it is refused.
            if (this.m_hSdkHandle != System.IntPtr.Zero)
            {
                // no exception specified, let's use this one
                throw new System.InvalidOperationException();
            }

            // AllocHandle is evaluated before the native call, and its result is handed to the SDK
            // as the application handle. The SDK writes the new call handle straight into
            // m_hSdkHandle through the out parameter.
            XCwrapper.ReturnCode retVal = XCwrapper.CreateCall(Inst.hApp, this.AllocHandle(), out this.m_hSdkHandle);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                // On failure the managed handle is released so a failed Create leaves nothing
                // pinned. m_hSdkHandle is whatever the SDK wrote on failure; the checks elsewhere
                // only compare it against zero.
                this.FreeHandle();
                throw new XCsdkException("CreateCall", retVal);
            }
        }

        /****************************** Call Methods *********************************************************/

        /// <summary>
        /// Gets information about the current call.
        /// </summary>
        /// <param name="CallInfo">A buffer to fill with the requested information.</param>
        public void GetCallInfo(out XCwrapper.CallInfo CallInfo)
        {
            // A fresh struct is used so the caller never receives stale data when the call throws.
            CallInfo = new XCwrapper.CallInfo();
            // Size carries the marshalled size of the managed struct, in bytes, so the native side
            // knows how much of the buffer it may fill.
            CallInfo.Size = (uint)Marshal.SizeOf(typeof(XCwrapper.CallInfo));

            XCwrapper.ReturnCode retVal = XCwrapper.GetCallInfo(this.m_hSdkHandle, ref CallInfo);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("GetCallInfo", retVal);
            }
        }

        /// <summary>
        /// Digitally dials a telephone number.
        /// </summary>
        /// <param name="DestinationNumber">The destination number to dial.</param>
        public void Dial(string DestinationNumber)
        {
            // Operates on the existing call handle. On an object that was never created or
            // attached, the handle is zero and the SDK's error is raised as an exception.
            XCwrapper.ReturnCode retVal = XCwrapper.Dial(this.m_hSdkHandle, DestinationNumber);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("Dial", retVal);
            }
        }

        /// <summary>
        /// Attaches the call object to an existing native call handle obtained from Detach().
        /// </summary>
        /// <param name="hSdkHandle">The native handle of the call to attach to.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void Attach(IntPtr hSdkHandle)
        {
            // Attaching over a live handle would orphan the previous native call, so it is
            // refused.
            if (this.m_hSdkHandle != System.IntPtr.Zero)
            {
                // no exception specified, let's use this one
                throw new System.InvalidOperationException();
            }

            // Must come before AttachToCall, because m_hHandle is what the SDK is given as this
            // call's application handle.
            this.AllocHandle();

            // m_hSdkHandle is assigned only after this succeeds, so a failed attach leaves the
            // object unattached and Attach can be retried.
            XCwrapper.ReturnCode retVal = XCwrapper.AttachToCall(hSdkHandle, (IntPtr)this.m_hHandle);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                // Releases the handle allocated just above, so failed attempts do not accumulate
                // handles.
                this.FreeHandle();
                throw new XCsdkException("AttachToCall", retVal);
            }

            // Set last so the object never records a handle the SDK did not accept.
            this.m_hSdkHandle = hSdkHandle;
        }

        /// <summary>
        /// Detaches from the native SDK call handle.
        /// </summary>
        /// <returns>The still existing native SDK call handle.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public IntPtr Detach()
        {
            // Detaching an object that holds no call is a usage error rather than a no-op.
            if (this.m_hSdkHandle == System.IntPtr.Zero)
            {
                // no exception specified, let's use this one
                throw new System.InvalidOperationException();
            }

            // The native handle is kept in a local so it can still be returned after the field is
            // cleared.
            IntPtr hSdkHandle = this.m_hSdkHandle;
            // The field is cleared first, so Close and the other call methods on this object no
            // longer reach the native call once detach starts.
            this.m_hSdkHandle = System.IntPtr.Zero;
            // Replaces the stored application handle with the invalid marker before the managed
            // handle is freed. The return code is ignored, so the detach always completes on the
            // managed side.
            XCwrapper.AttachToCall(hSdkHandle, XCwrapper.INVALID_APP_CALL_HANDLE);
            // Freed only after the native side has been told to drop it, in that order.
            this.FreeHandle();
            // The caller now owns the native call and must pass it to Attach or close it some
            // other way. This object will not close it.
            return hSdkHandle;
        }

        /// <summary>
        /// Rejects an incoming call.
        /// </summary>
        /// <param name="bOtherMayTakeIt">Set to true if other devices may offer the call. Set to false to prevent other devices from using the call</param>
        public void Reject(bool bOtherMayTakeIt)
        {
            // With bOtherMayTakeIt set, the call may still be offered to other devices after this
            // reject.
            XCwrapper.ReturnCode retVal = XCwrapper.Reject(this.m_hSdkHandle, bOtherMayTakeIt);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("Reject", retVal);
            }
        }

        /// <summary>
        /// Signals proceeding for the call.
        /// </summary>
        /// <exception cref="XCsdkException"></exception>
        public void Proceeding()
        {
            // Passes this object's application handle along with the call, like Alert and the
            // Answer methods do.
            XCwrapper.ReturnCode retVal = XCwrapper.Proceeding(this.m_hSdkHandle, (IntPtr)this.m_hHandle);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("Proceeding", retVal);
            }
        }

        /// <summary>
        /// Signals alerting for the call.
        /// </summary>
        /// <exception cref="XCsdkException"></exception>
        public void Alert()
        {
            // The application handle is passed again here, so events for the call keep resolving
            // to this object.
            XCwrapper.ReturnCode retVal = XCwrapper.Alert(this.m_hSdkHandle, (IntPtr)this.m_hHandle);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("Alert", retVal);
            }
        }

        /// <summary>
        /// Accepts the incoming call.
        /// </summary>
        /// <param name="CallType">Specifies type of the call that should be established</param>
        /// <exception cref="XCsdkException"></exception>
        public void Answer(XCwrapper.CallType CallType)
        {
            // CallType chooses the kind of connection to establish on answer. Fax and voice each
            // have their own Answer method with extra options.
            XCwrapper.ReturnCode retVal = XCwrapper.Answer(this.m_hSdkHandle, (IntPtr)this.m_hHandle, CallType);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("Answer", retVal);
            }
        }

        /// <summary>
        /// Accepts an incoming call and establish it as a voice call. 
        /// </summary>
        /// <param name="VoiceOptions">Voice options to use for the voice call.</param>
        /// <exception cref="XCsdkException"></exception>
        public void AnswerVoice(XCwrapper.VoiceOption VoiceOptions)
        {
            // The VoiceOption flags are passed to the SDK as their raw unsigned value.
            XCwrapper.ReturnCode retVal = XCwrapper.AnswerVoice(this.m_hSdkHandle, (IntPtr)this.m_hHandle, (uint)VoiceOptions);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("AnswerVoice", retVal);
            }
        }

        /// <summary>
        /// Accepts an incoming call and establish it as a fax call
        /// </summary>
        /// <exception cref="XCsdkException"></exception>
        public void AnswerFax(string LocalFaxId, string HeadLine, XCwrapper.FaxMaxSpeed MaxSpeed, XCwrapper.FaxOptions FaxOptions)
        {
            // LocalFaxId and HeadLine go to the SDK as given, with no length check in this method.
            // SetCallTypeFax documents limits of 20 and 160 characters for the same values.
            XCwrapper.ReturnCode retVal = XCwrapper.AnswerFax(this.m_hSdkHandle, (IntPtr)this.m_hHandle, LocalFaxId, HeadLine, MaxSpeed, FaxOptions);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("AnswerFax", retVal);
            }
        }

        /// <summary>
        /// Creates a new call and connects it to a destination. This performs setting the remote number and other call properties and then making the call.
        /// </summary>
        /// <param name="Inst">The instance used to create the call.</param>
        /// <param name="DestinationNumber">Remote Numer to call</param>
        /// <param name="CallType">Select voice or data call. For faxing please use the ConnectFax() method.</param>
        /// <param name="LineDevice">Device port to use, if no default will be used.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void Connect(InstanceBase Inst, string DestinationNumber, XCwrapper.CallType CallType, UInt32 LineDevice)
        {
            // Connect creates a new native call, so the object must not already hold one.
            if (this.m_hSdkHandle != System.IntPtr.Zero)
            {
                // no exception specified, let's use this one
                throw new System.InvalidOperationException();
            }

            // Creation and dialing happen in a single native call. On success the new call handle
            // is written directly into m_hSdkHandle.
            XCwrapper.ReturnCode retVal = XCwrapper.Connect(Inst.hApp, this.AllocHandle(), out this.m_hSdkHandle, DestinationNumber, CallType, LineDevice);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                // Releases the application handle if the connect attempt fails, leaving the object
                // reusable.
                this.FreeHandle();
                throw new XCsdkException("Connect", retVal);
            }
        }

        /// <summary>
        /// Creates a new call and connects it to a destination. This performs setting the remote number and other call properties and then making the call.
        /// </summary>
        /// <param name="Inst">The instance used to create the call.</param>
        /// <param name="DestinationNumber">Remote Numer to call</param>
        /// <param name="LineDevice">Device port to use, if no default will be used.</param>
        /// <param name="LocalNumber">Local called number. Optional. If unsure just pass an empty string</param>
        /// <param name="LocalSubAddress">Local called sub-address. Optional. If unsure just pass an empty string</param>
        /// <param name="VoiceOptions">Voice Options to use. </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void ConnectVoice(InstanceBase Inst, string DestinationNumber, UInt32 LineDevice, string LocalNumber, string LocalSubAddress, XCwrapper.VoiceOption VoiceOptions)
        {
            // Same precondition as Connect: the object must not already own a native call.
            if (this.m_hSdkHandle != System.IntPtr.Zero)
            {
                // no exception specified, let's use this one
                throw new System.InvalidOperationException();
            }

            // The VoiceOption flags are cast to their unsigned value. LocalNumber and
            // LocalSubAddress are optional, and the parameter docs say to pass empty strings when
            // they are unknown.
            XCwrapper.ReturnCode retVal = XCwrapper.ConnectVoice(Inst.hApp, this.AllocHandle(), out this.m_hSdkHandle, DestinationNumber, LineDevice, LocalNumber, LocalSubAddress, (uint)VoiceOptions);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                // Undoes the AllocHandle made in the argument list when the SDK rejects the
                // connect.
                this.FreeHandle();
                throw new XCsdkException("ConnectVoice", retVal);
            }
        }

        /// <summary>
        /// Creates a new call and connects it to a destination. This performs setting the remote number and other call properties and then making the call.
        /// </summary>
        /// <param name="Inst">The instance used to create the call.</param>
        /// <param name="DestinationNumber">Remote Numer to call</param>
        /// <param name="LineDevice">Device port to use, if no default shall be used.</param>
        /// <param name="LocalNumber">Local called number. Optional. If unsure just pass an empty string</param>
        /// <param name="LocalSubAddress">Local called sub-address. Optional. If unsure just pass an empty string</param>
        /// <param name="LocalFaxId">Local Fax ID (CSID) that will be transmitted to the remote station as the identity of the sender</param>
        /// <param name="HeadLine">Headline text that shall be printed on every page of a received fax. This string can have a maximum length of 160</param>
        /// <param name="MaxSpeed">Maximum transmission speed.</param>
        /// <param name="FaxOptions">Fax options to use for the fax call.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void ConnectFax(InstanceBase Inst, string DestinationNumber, UInt32 LineDevice, string LocalNumber, string LocalSubAddress, string LocalFaxId, string HeadLine, XCwrapper.FaxMaxSpeed MaxSpeed, XCwrapper.FaxOptions FaxOptions)
        {
            // Same precondition as the other Connect methods: no call may be held.
            if (this.m_hSdkHandle != System.IntPtr.Zero)
            {
                // no exception specified, let's use this one
                throw new System.InvalidOperationException();
            }

            // Every fax parameter is passed straight through. The object gets a native call only
            // if this returns Success.
            XCwrapper.ReturnCode retVal = XCwrapper.ConnectFax(Inst.hApp, this.AllocHandle(), out this.m_hSdkHandle, DestinationNumber, LineDevice, LocalNumber, LocalSubAddress, LocalFaxId, HeadLine, MaxSpeed, FaxOptions);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                // Keeps the handle bookkeeping balanced after a failed fax connect.
                this.FreeHandle();
                throw new XCsdkException("ConnectFax", retVal);
            }
        }

        /// <summary>
        /// Establishes a data, HDLC data, or raw B-channel call.
        /// </summary>
        /// <param name="CallType">Specifies type of the call that should be established. This function cannot be used for fax or voice calls.</param>
        public void SetCallType(XCwrapper.CallType CallType)
        {
            // The parameter documentation says fax and voice types must use SetCallTypeFax and
            // SetCallTypeVoice instead of this method.
            XCwrapper.ReturnCode retVal = XCwrapper.SetCallType(this.m_hSdkHandle, CallType);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("SetCallType", retVal);
            }
        }

        /// <summary>
        /// Establishes a call as a fax call.
        /// </summary>
        /// <param name="pLocalFaxId">Local Fax ID (CSID) that will be transmitted to the remote station as the identity of the sender. This string can have a maximum length of 20 digits or characters</param>
        /// <param name="pHeadLine">Headline text that shall be printed on every page of a recieved fax. This string can have a maximum length of 160.</param>
        /// <param name="MaxSpeed">Maximum transmission speed</param>
        /// <param name="FaxOptions">Fax options to use for the fax call.</param>
        public void SetCallTypeFax(string pLocalFaxId, string pHeadLine, XCwrapper.FaxMaxSpeed MaxSpeed, XCwrapper.FaxOptions FaxOptions)
        {
            // The documented limits are 20 characters for the fax ID and 160 for the headline.
            // This method does not check them.
            XCwrapper.ReturnCode retVal = XCwrapper.SetCallTypeFax(this.m_hSdkHandle, pLocalFaxId, pHeadLine, MaxSpeed, FaxOptions);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("SetCallTypeFax", retVal);
            }
        }

        /// <summary>
        /// Establishes a call as a voice call.
        /// </summary>
        /// <param name="VoiceOptions">Voice options to use for the voice call.</param>
        public void SetCallTypeVoice(XCwrapper.VoiceOption VoiceOptions)
        {
            // The VoiceOption flags are passed as their unsigned value.
            XCwrapper.ReturnCode retVal = XCwrapper.SetCallTypeVoice(this.m_hSdkHandle, (uint)VoiceOptions);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("SetCallTypeVoice", retVal);
            }
        }

        /// <summary>
        /// Disconnects the current call.
        /// </summary>
        public void Disconnect()
        {
            // Throws XCsdkException when the SDK rejects the disconnect. The native handle is not
            // closed here; Close or OnCallDisconnected does that.
            XCwrapper.ReturnCode retVal = XCwrapper.Disconnect(this.m_hSdkHandle);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("Disconnect", retVal);
            }
        }

        /********************** Fax Methods ********************************************************/

        /// <summary>
        /// Sends a fax from a file.
        /// </summary>
        /// <param name="Filename">Name of the fax file to transmit.</param>
        /// <param name="Format">Type of the fax file.</param>
        public void SendFax(string Filename, XCwrapper.FaxFormat Format)
        {
            // Sends a single file. Use SendMultipleFaxFiles to send several files as one document.
            XCwrapper.ReturnCode retVal = XCwrapper.SendFax(this.m_hSdkHandle, Filename, Format);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("SendFax", retVal);
            }
        }

        /// <summary>
        /// Transmit additional fax file (can be called only multiple times in a OnFaxDocumentSent() to transmit fax data sequentially in a document event driven manner). 
        /// </summary>
        /// <param name="Filename">Name of the fax file to transmit.</param>
        /// <param name="Format">Type of the fax file.</param>
        /// <param name="bNewDocument">If this parameter is true, then the file is transmitted as new documents; else adds the file to existing fax document.</param>
        public void AppendFax(string Filename, XCwrapper.FaxFormat Format, bool bNewDocument)
        {
            // The parameter documentation limits this to use from OnFaxDocumentSent. bNewDocument
            // chooses between starting a new document and extending the current one.
            XCwrapper.ReturnCode retVal = XCwrapper.AppendFax(this.m_hSdkHandle, Filename, Format, bNewDocument);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("AppendFax", retVal);
            }
        }

        /// <summary>
        /// Send multiple fax files in sequence as a series of pages of a single fax document. All fax files must be of the same type.
        /// </summary>
        /// <param name="FileArray"></param>
        /// <param name="Format">Type of the fax file.</param>
        public void SendMultipleFaxFiles(string[] FileArray, XCwrapper.FaxFormat Format)
        {
            // The count passed to the SDK is the array length, so every element is sent. A null
            // array throws NullReferenceException before the SDK is called.
            XCwrapper.ReturnCode retVal = XCwrapper.SendMultipleFaxFiles(this.m_hSdkHandle, FileArray.Length, FileArray, Format);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("SendMultipleFaxFiles", retVal);
            }
        }

        /// <summary>
        /// Transmit additional fax files (can be called only multiple times in a OnFaxDocumentSent() to transmit fax data sequentially in a document event driven manner).
        /// </summary>
        /// <param name="FileArray"></param>
        /// <param name="Format">Type of the fax file.</param>
        /// <param name="bNewDocument">If this parameter is true, then the file is transmitted as new documents; else adds the file to existing fax document.</param>
        public void AppendFaxFiles(string[] FileArray, XCwrapper.FaxFormat Format, bool bNewDocument)
        {
            // Same count rule as SendMultipleFaxFiles, and likewise a null array throws before the
            // SDK is reached.
            XCwrapper.ReturnCode retVal = XCwrapper.AppendFaxFiles(this.m_hSdkHandle, FileArray.Length, FileArray, Format, bNewDocument);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("AppendFaxFiles", retVal);
            }
        }

        /// <summary>
        /// Receives a fax and saves the received data to a file.
        /// </summary>
        /// <param name="Filename">Name of the fax file to receive.</param>
        /// <param name="Format">Type of the fax file.</param>
        public void ReceiveFax(string Filename, XCwrapper.FaxFormat Format)
        {
            // The Format given here decides how the received data is written to Filename.
            XCwrapper.ReturnCode retVal = XCwrapper.ReceiveFax(this.m_hSdkHandle, Filename, Format);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("ReceiveFax", retVal);
            }
        }

        /******************* Audio Methods ***************************************/

        /// <summary>
        /// Sets the volume of the paly or record stream. To apply the volume on a line interconnect connection pass XCwrapper.Volume.InterConnect.
        /// </summary>
        /// <param name="Volume">The new volume.</param>
        /// <param name="Direction">Specifies whether the volume for the play or record stream shoud be changed.</param>
        public void SetVolume(XCwrapper.Volume Volume, XCwrapper.Direction Direction)
        {
            // Pass XCwrapper.Volume.InterConnect to adjust a line interconnect instead of the
            // call's own stream.
            XCwrapper.ReturnCode retVal = XCwrapper.SetVolume(this.m_hSdkHandle, Volume, Direction);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("SetVolume", retVal);
            }
        }

        /// <summary>
        /// Enables or disables the reporting of a received DTMF digit via the OnDTMFReceived() callback.
        /// </summary>
        /// <param name="bEnable">Indication whether to enable or disable the receive of DTMF tones.</param>
        public void ReportDTMF(bool bEnable)
        {
            // Reporting goes through OnDTMFReceived. This switch does not change what is collected
            // for GetDTMFBuffer.
            XCwrapper.ReturnCode retVal = XCwrapper.ReportDTMF(this.m_hSdkHandle, bEnable);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("ReportDTMF", retVal);
            }
        }

        /// <summary>
        /// Sends DTMF tones over a voice call.
        /// </summary>
        /// <param name="Tones">String of DTMF tones to send. Sending DTMF tones over a fax call will cause the fax to be enterrupted.</param>
        public void SendDTMF(string Tones)
        {
            // The parameter documentation warns that sending DTMF during a fax call interrupts the
            // fax.
            XCwrapper.ReturnCode retVal = XCwrapper.SendDTMF(this.m_hSdkHandle, Tones);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("SendDTMF", retVal);
            }
        }

        /// <summary>
        /// Sets various DTMF processing rules.
        /// </summary>
        /// <param name="Group">Specifies to which received or sent dtmf digits the rule grouping should be applied.</param>
        /// <param name="TerminationDigitMask">Specifies which digits should terminate the input sequence and fire the event OnDTMFTerminationDigit().</param>
        /// <param name="MaxDigits">The maximum amount of digits that are processed before the event OnDTMFMaxDigits() is fired. If no termindation digit was pressed or not check it can still be received with GetDTMFBuffer()</param>
        /// <param name="InterDigitTimeout">Time in milliseconds after a digit was received or sent to wait for the next digit. A value of 0 disables the Timeout. After the timeout expired the event OnDTMFInterDigitTimeout() is fired.</param>
        /// <param name="InitialDigitTimeout">Maximum amount of time in milliseconds to wait for a first digit. A value of 0 disables the Timeout. After the timeout expired the event OnDTMFInitialDigitTimeout() is fired.</param>
        /// <param name="MaxTimeout">Maximum amount of time in milliseconds to wait for input. A value of 0 disables the Timeout. After the timeout expired the event OnDTMFMaxTimeout() is fired.</param>
        public void SetDTMFProcessingRules(XCwrapper.ProcessingGroup Group, XCwrapper.TerminationDigit TerminationDigitMask, UInt32 MaxDigits, UInt32 InterDigitTimeout, UInt32 InitialDigitTimeout, UInt32 MaxTimeout)
        {
            // For each of the three timeouts, a value of 0 disables it. Each timeout, the digit
            // count and the termination digits have their own event.
            XCwrapper.ReturnCode retVal = XCwrapper.SetDTMFProcessingRules(this.m_hSdkHandle, Group, TerminationDigitMask, MaxDigits, InterDigitTimeout, InitialDigitTimeout, MaxTimeout);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("SetDTMFProcessingRules", retVal);
            }
        }

        /// <summary>
        /// Retrieves the DTMF input collected by the SDK.
        /// </summary>
        /// <returns>A string containig the buffer.</returns>
        public string GetDTMFBuffer()
        {
            // The capacity is fixed at 256 characters and passed as the buffer size. The SDK
            // decides what happens when more digits were collected; no retry with a larger buffer
            // is made here.
            StringBuilder Buffer = new StringBuilder(256);

            // Unlike the SIP getters, this does not retry on ErrorInsufficientBuffer. That code is
            // raised as an exception.
            XCwrapper.ReturnCode retVal = XCwrapper.GetDTMFBuffer(this.m_hSdkHandle, Buffer, (uint)Buffer.Capacity);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("GetDTMFBuffer", retVal);
            }

            // Returns an empty string when the SDK reports success without writing any digits.
            return Buffer.ToString();
        }

        /// <summary>
        /// Clears the DTMF input collected by the SDK and stops any DTMF timers.
        /// </summary>
        public void ClearDTMFBuffer()
        {
            // The summary says this also stops any running DTMF timers, not only the buffer.
            XCwrapper.ReturnCode retVal = XCwrapper.ClearDTMFBuffer(this.m_hSdkHandle);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("ClearDTMFBuffer", retVal);
            }
        }

        /// <summary>
        /// Enables or disables reporting of received audio tones via OnToneDetected().
        /// </summary>
        /// <param name="bEnable">Indication whether to enable or disable reporting of audio tones.</param>
        public void ReportTones(bool bEnable)
        {
            // Detections are delivered through OnToneDetected while enabled.
            XCwrapper.ReturnCode retVal = XCwrapper.ReportTones(this.m_hSdkHandle, bEnable);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("ReportTones", retVal);
            }
        }

        /// <summary>
        /// Sends a continuous audio tone until stopped or timeout expires.
        /// </summary>
        /// <param name="Tone">The audio tone to send.</param>
        /// <param name="MaxSeconds">Amount of seconds to continue to rend the tone.</param>
        public void SendContinuousTone(XCwrapper.ContinuousTone Tone, UInt32 MaxSeconds)
        {
            // MaxSeconds bounds how long the tone plays. StopContinuousTone can end it earlier.
            XCwrapper.ReturnCode retVal = XCwrapper.SendContinuousTone(this.m_hSdkHandle, Tone, MaxSeconds);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("SendContinuousTone", retVal);
            }
        }

        /// <summary>
        /// Stops sending a previously started continuous audio tone.
        /// </summary>
        public void StopContinuousTone()
        {
            // Throws XCsdkException when the SDK rejects the stop, for example when no tone is
            // being sent.
            XCwrapper.ReturnCode retVal = XCwrapper.StopContinuousTone(this.m_hSdkHandle);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("StopContinuousTone", retVal);
            }
        }

        /// <summary>
        /// Connects two calls for a line interconnect.
        /// </summary>
        /// <param name="other">The secondary call paticipating in the line interconnect.</param>
        public void LIConnect(CallBase other)
        {
            // other.SdkHandle is read at call time. If the other call is unattached, its handle is
            // zero and the SDK's error is raised. A null other throws NullReferenceException.
            XCwrapper.ReturnCode retVal = XCwrapper.LIConnect(this.m_hSdkHandle, other.SdkHandle);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("LIConnect", retVal);
            }
        }

        /// <summary>
        /// Disconnects a line interconnect.
        /// </summary>
        /// <param name="bDisconnectCalls">If set to true, the connected calls will be disconnected.</param>
        public void LIDisconnect(bool bDisconnectCalls)
        {
            // With bDisconnectCalls set, both interconnected calls are disconnected too, not just
            // the link between them.
            XCwrapper.ReturnCode retVal = XCwrapper.LIDisconnect(this.m_hSdkHandle, bDisconnectCalls);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("LIDisconnect", retVal);
            }
        }

        /**************************** Data Methods ***************************/

        /// <summary>
        /// Enables or disables receiving data on the call.
        /// </summary>
        /// <param name="bEnable">If set to true, data will be received from the call.</param>
        public void EnableRxData(bool bEnable)
        {
            // Incoming data is announced through OnDataAvailable and fetched with ReceiveData.
            XCwrapper.ReturnCode retVal = XCwrapper.EnableRxData(this.m_hSdkHandle, bEnable);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("EnableRxData", retVal);
            }
        }

        /// <summary>
        /// Enables or disables receiving data on the line interconnect call.
        /// </summary>
        /// <param name="bEnable">If set to true, data will be received on the line inter connect.</param>
        public void LIEnableRxData(bool bEnable)
        {
            // Same as EnableRxData, but for the line interconnect path.
            XCwrapper.ReturnCode retVal = XCwrapper.LIEnableRxData(this.m_hSdkHandle, bEnable);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("LIEnableRxData", retVal);
            }
        }

        /// <summary>
        /// Sends data on the call.
        /// </summary>
        /// <param name="Data">Pointer to a buffer containing the data.</param>
        /// <param name="Length">Length of the data in Data to be sent.</param>
        /// <param name="Handle">Handle identifying the data buffer.</param>
        public void SendData(byte[] Data, UInt32 Length, UInt32 Handle)
        {
            // Length is passed separately from the array and is not checked against Data.Length
            // here, so it must not exceed the array. Handle comes back in OnDataSent to identify
            // this buffer.
            XCwrapper.ReturnCode retVal = XCwrapper.SendData(this.m_hSdkHandle, Data, Length, Handle);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("SendData", retVal);
            }
        }

        /// <summary>
        /// Receives data from the call that has been received in response to a OnDataAvailable() invocation.
        /// </summary>
        /// <param name="Data">Pointer to a buffer to store received data.</param>
        /// <param name="DataReceived">Length of the data in Data.</param>
        public void ReceiveData(byte[] Data, out UInt32 DataReceived)
        {
            // The whole array length is offered as capacity. DataReceived tells how many leading
            // bytes are valid; the rest of the array is left as it was.
            XCwrapper.ReturnCode retVal = XCwrapper.ReceiveData(this.m_hSdkHandle, Data, (uint)Data.Length, out DataReceived);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("ReceiveData", retVal);
            }
        }

        /********************************** Call Control Methods ***************************************************/

        /// <summary>
        /// Places a call on hold.
        /// </summary>
        public void Hold()
        {
            // The outcome arrives asynchronously in OnHoldCompleted. Success here only means the
            // request was accepted.
            XCwrapper.ReturnCode retVal = XCwrapper.Hold(this.m_hSdkHandle);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("Hold", retVal);
            }
        }

        /// <summary>
        /// Retrieves a call from hold.
        /// </summary>
        public void Retrieve()
        {
            // The final result is reported through OnRetrieveCompleted.
            XCwrapper.ReturnCode retVal = XCwrapper.Retrieve(this.m_hSdkHandle);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("Retrieve", retVal);
            }
        }

        /// <summary>
        /// Sets up a consultation call for  a transfer.
        /// </summary>
        /// <param name="ConsultationCall">the consulation call for the transfer. This will be updated with the returned SDK call handle.</param>
        /// <param name="DestinationNumber">The transfer destination number if any is known.</param>
        public void SetupCallTransfer(CallBase ConsultationCall, string DestinationNumber)
        {
            // Fails before any native work, so a null argument never reaches the SDK.
            if (null == ConsultationCall)
            {
                throw new ArgumentNullException("ConsultCall");
            }

            // The consultation object must be unattached, because this method gives it the native
            // handle created by the SDK. A handle it already holds would be lost.
            if (IntPtr.Zero != ConsultationCall.m_hSdkHandle)
            {
                // Thrown without a message. The cause is always an already attached consultation
                // call.
                throw new ArgumentException();
            }

            IntPtr hSdkConsultationCall;
            // The consultation object's application handle is passed so that events for the new
            // call reach that object, not this one.
            XCwrapper.ReturnCode retVal = XCwrapper.SetupCallTransfer(this.m_hSdkHandle, ConsultationCall.AllocHandle(), out hSdkConsultationCall, DestinationNumber);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                ConsultationCall.FreeHandle();
                throw new XCsdkException("SetupCallTransfer", retVal);
            }

            // Assigned only on success, so a failed setup leaves the consultation object
            // unattached and reusable. The outcome of the transfer itself arrives later in
            // OnSetupTransferCompleted.
            ConsultationCall.m_hSdkHandle = hSdkConsultationCall;
        }

        /// <summary>
        /// Combines a call and a consultation call created with a call transfer using a consult transfer. This method is needed if the link to the transferred call should be retained.
        /// </summary>
        /// <param name="ConsultCall">The consultation call to perform to call transfer on.</param>
        public void CompleteCallTransfer(CallBase ConsultCall)
        {
            // Uses TransferOption.Default. The two-argument overload allows Release or Hold
            // instead.
            XCwrapper.ReturnCode retVal = XCwrapper.CompleteCallTransfer(this.m_hSdkHandle, ConsultCall.SdkHandle, XCwrapper.TransferOption.Default);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("CompleteCallTransfer", retVal);
            }
        }

        /// <summary>
        /// Combines a call and a consultation call created with a call transfer using a consult transfer. This method is needed if the link to the transferred call should be retained.
        /// </summary>
        /// <param name="ConsultCall">The consultation call to perform to call transfer on.</param>
        /// <param name="TransferOptions">If XCwrapper.TransferOption.Release is passed the consultation call will be disconnected, if XCwrapper.TransferOption.Hold is pass the current call will be placed on hold.</param>
        public void CompleteCallTransfer(CallBase ConsultCall, XCwrapper.TransferOption TransferOptions)
        {
            // Release disconnects the consultation call and Hold parks this call, per the
            // parameter documentation.
            XCwrapper.ReturnCode retVal = XCwrapper.CompleteCallTransfer(this.m_hSdkHandle, ConsultCall.SdkHandle, TransferOptions);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("CompleteCallTransfer", retVal);
            }
        }

        /// <summary>
        /// Transfers a call to another destination and disconnects the call. The remote destination will be called and the call will be transfered without having to consult the other destination.
        /// </summary>
        /// <param name="DestinationNumber">The number that should be transfered to.</param>
        public void BlindCallTransfer(string DestinationNumber)
        {
            // Default options. The overload accepts TransferOption.Hold.
            XCwrapper.ReturnCode retVal = XCwrapper.BlindCallTransfer(this.m_hSdkHandle, DestinationNumber, XCwrapper.TransferOption.Default);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("BlindCallTransfer", retVal);
            }
        }

        /// <summary>
        /// Transfers a call to another destination and disconnects the call. The remote destination will be called and the call will be transfered without having to consult the other destination.
        /// </summary>
        /// <param name="DestinationNumber">The number that should be transfered to.</param>
        /// <param name="TransferOptions">If TransferOption::Hold is set the call will be held.</param>
        public void BlindCallTransfer(string DestinationNumber, XCwrapper.TransferOption TransferOptions)
        {
            // Completion is reported through OnTransferCompleted.
            XCwrapper.ReturnCode retVal = XCwrapper.BlindCallTransfer(this.m_hSdkHandle, DestinationNumber, TransferOptions);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("BlindCallTransfer", retVal);
            }
        }

        /// <summary>
        /// Setup and start a single tone detector.
        /// </summary>
        /// <param name="ReportFlags">Options for the single tone detector.</param>
        /// <param name="MinDuration">Minimum duration in 10 millisecond increments before a detection is reported. Values can range from 0 to a maximum of 65,534. A value of 0 indicates no minimum.</param>
        /// <param name="MinSNR">Minimum signal-to-noise ratio for the detection. Values can range from 0 to 30.</param>
        /// <param name="MinLevel">Minimum signal-level used for tone detection. Values can range from -63 to 0.</param>
        /// <param name="MaxAM">Maximum amplitude modulation. Values can range from 0 to 10.</param>
        /// <param name="MaxFM">Maximum frequency modulation. Values can range from 0 to 10.</param>
        public void DetectSingleTone(UInt32 ReportFlags, UInt32 MinDuration, int MinSNR, int MinLevel, UInt32 MaxAM, UInt32 MaxFM)
        {
            // The documented ranges are MinDuration 0 to 65534 in 10 ms units, SNR 0 to 30, level
            // -63 to 0, and AM and FM 0 to 10. None are checked here. For example, MinDuration 50
            // means at least 500 ms.
            XCwrapper.ReturnCode retVal = XCwrapper.DetectSingleTone(this.m_hSdkHandle, ReportFlags, MinDuration, MinSNR, MinLevel, MaxAM, MaxFM);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("DetectSingleTone", retVal);
            }
        }

        /// <summary>
        /// Setup and start a dual tone detector.
        /// </summary>
        /// <param name="ReportFlags">Options for the dual tone detector.</param>
        /// <param name="MinDuration">Minimum duration in 10 millisecond increments before a detection is reported. Values can range from 0 to a maximum of 65,534. A value of 0 indicates no minimum.</param>
        /// <param name="MinSNR">Minimum signal-to-noise ratio for the detection. Values can range from 0 to 30.</param>
        /// <param name="MinLevel">Minimum signal-level used for tone detection. Values can range from -63 to 0.</param>
        /// <param name="MaxDiffHighToLow">Maximum offset in Hertz of the higher frequency from its expected target. Values can range from 0 to 50.</param>
        /// <param name="MaxDiffLowToHigh">Maximum offset in Hertz of the lower frequency from its expected target. Values can range from 0 to 50.</param>
        public void DetectDualTone(UInt32 ReportFlags, UInt32 MinDuration, int MinSNR, int MinLevel, int MaxDiffHighToLow, int MaxDiffLowToHigh)
        {
            // The ranges match DetectSingleTone, with both frequency offsets from 0 to 50 Hz.
            // Values are not validated on the managed side.
            XCwrapper.ReturnCode retVal = XCwrapper.DetectDualTone(this.m_hSdkHandle, ReportFlags, MinDuration, MinSNR, MinLevel, MaxDiffHighToLow, MaxDiffLowToHigh);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("DetectDualTone", retVal);
            }
        }

        /// <summary>
        /// Retrieves tone detection results.
        /// </summary>
        /// <param name="Results">A buffer to contain the detection results.</param>
        public void GetToneDetectorResult(out XCwrapper.ToneDetectorResults Results)
        {
            // Zeroed first so the out value is defined even when the call throws.
            Results = new XCwrapper.ToneDetectorResults();

            // Unlike GetCallInfo, no Size field is set before this call.
            XCwrapper.ReturnCode retVal = XCwrapper.GetToneDetectorResult(this.m_hSdkHandle, ref Results);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("GetToneDetectorResult", retVal);
            }
        }

        /// <summary>
        /// Stops a tone detector started with DetectSingleTone() or DetectDualTone().
        /// </summary>
        public void DetectorStop()
        {
            // Stops whichever of the single or dual tone detectors is active.
            XCwrapper.ReturnCode retVal = XCwrapper.DetectorStop(this.m_hSdkHandle);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("DetectorStop", retVal);
            }
        }

        /// <summary>
        /// Starts the call timer. OnCallTimer() will be called whenever the specified time has expired.
        /// </summary>
        /// <param name="WaitTime">The time to to wait in milliseconds until OnCallTimer() is called.</param>
        public void StartCallTimer(uint WaitTime)
        {
            // WaitTime is in milliseconds. Expiry is reported through OnCallTimer.
            XCwrapper.ReturnCode retVal = XCwrapper.StartCallTimer(this.m_hSdkHandle, WaitTime);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("StartCallTimer", retVal);
            }
        }

        /// <summary>
        /// Stops a running call timer.
        /// </summary>
        /// <returns>Indication whether the timer was stopped.</returns>
        public bool StopCallTimer()
        {
            // Only Success means a timer was actually stopped.
            XCwrapper.ReturnCode retVal = XCwrapper.StopCallTimer(this.m_hSdkHandle);
            if (XCwrapper.ReturnCode.Success == retVal)
            {
                return true;
            }

            // ErrorInvalidState is treated as "nothing to stop" and returns false instead of
            // throwing. Every other failure still throws.
            if (XCwrapper.ReturnCode.ErrorInvalidState == retVal)
            {
                return false;
            }

            // Reached only for return codes other than Success and ErrorInvalidState.
            throw new XCsdkException("StopCallTimer", retVal);
        }

        /*************************************** SIP Methods ************************************************************************/

        /// <summary>
        /// Gets the value of a specific SIP header.
        /// </summary>
        /// <param name="hMessage">Identifies the SIP message from which to retrieve the SIP header. Pass NULL to retrieve the header from the current SIP message being processed in the call.</param>
        /// <param name="Name">The requested SIP header to retrieve.</param>
        /// <returns>The requested SIP Header.</returns>
        public string GetSIPHeader(IntPtr hMessage, StringBuilder Name)
        {
            // Starts at 256 characters, which saves the second native call for most headers.
            StringBuilder Buffer = new StringBuilder(256);
            uint SizeNeeded;

            // Passing IntPtr.Zero as hMessage reads from the message currently being processed on
            // the call.
            XCwrapper.ReturnCode retVal = XCwrapper.GetSIPHeader(this.m_hSdkHandle, hMessage, Name, Buffer, (uint)Buffer.Capacity, out SizeNeeded);
            // Only this error triggers a retry. SizeNeeded is then the capacity the SDK asked for.
            if (XCwrapper.ReturnCode.ErrorInsufficientBuffer == retVal)
            {
                // For example, a header needing 400 characters gets a new builder of capacity 400
                // and a second read. The cast to int assumes SizeNeeded is within the int range.
                Buffer = new StringBuilder((int)SizeNeeded);

                // There is exactly one retry. If the message grows between the two reads, the
                // second error is thrown below rather than retried.
                retVal = XCwrapper.GetSIPHeader(this.m_hSdkHandle, hMessage, Name, Buffer, (uint)Buffer.Capacity, out SizeNeeded);
            }

            // Checks the outcome of whichever attempt ran last.
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("GetSIPHeader", retVal);
            }

            return Buffer.ToString();
        }

        /// <summary>
        /// Sends a SIP INFO message.
        /// </summary>
        /// <param name="Message">The message contents of the INFO method to be sent</param>
        /// <param name="hMessageHandle">Identifies the SIP message from which to copy header values to the call. Passing NULL prevents header values from being copied to the call.</param>
        public void SendSIPInfoMessage(string Message, IntPtr hMessageHandle)
        {
            // Passing IntPtr.Zero as hMessageHandle copies no header values to the call. Delivery
            // is reported later through OnSIPInfoMessageSent.
            XCwrapper.ReturnCode retVal = XCwrapper.SendSIPInfoMessage(this.m_hSdkHandle, Message, hMessageHandle);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("SendSIPInfoMessage", retVal);
            }
        }

        /// <summary>
        /// Enables or disables reporting of receiving SIP INFO messages.
        /// </summary>
        /// <param name="bEnable">True to enable reporting of SIP INFO messages. False to Disable reporting of SIP INFO messages.</param>
        public void ReportSIPInfoMessages(bool bEnable)
        {
            // While enabled, received INFO messages arrive through OnSIPInfoMessageReceived.
            XCwrapper.ReturnCode retVal = XCwrapper.ReportSIPInfoMessages(this.m_hSdkHandle, bEnable);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("ReportSIPInfoMessages", retVal);
            }
        }

        /// <summary>
        /// Gets the message of a SIP INFO Message.
        /// </summary>
        /// <param name="hMessage">Identifies the SIP INFO message for which to retrieve the message. Passing INVALID_APP_CALL_HANDLE retrieves the latest INFO message.</param>
        /// <returns>The message of the SIP INFO Message.</returns>
        public string GetSIPInfoMessage(IntPtr hMessage)
        {
            // Starts at capacity 1, so any non-empty message takes two native calls: one to learn
            // SizeNeeded and one to read.
            StringBuilder Buffer = new StringBuilder(1);
            uint SizeNeeded;

            XCwrapper.ReturnCode retVal = XCwrapper.GetSIPInfoMessage(this.m_hSdkHandle, hMessage, Buffer, (uint)Buffer.Capacity, out SizeNeeded);
            // One resize-and-retry, the same as GetSIPHeader.
            if (XCwrapper.ReturnCode.ErrorInsufficientBuffer == retVal)
            {
                // SizeNeeded becomes the new capacity directly, with no extra room added here.
                Buffer = new StringBuilder((int)SizeNeeded);

                retVal = XCwrapper.GetSIPInfoMessage(this.m_hSdkHandle, hMessage, Buffer, (uint)Buffer.Capacity, out SizeNeeded);
            }

            // A second ErrorInsufficientBuffer is thrown, not retried.
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("GetSIPInfoMessage", retVal);
            }

            return Buffer.ToString();
        }

        /// <summary>
        /// Gets the values of a specific SIP signaling method
        /// </summary>
        /// <param name="hMessage">Identifies the SIP message from which to retrieve the SIP message. Pass NULL to retrieve the message from the current SIP message being sent or received.</param>
        /// <param name="bReceived">Indicates whether the message was received (true), or being sent (false).</param>
        /// <param name="Details">Details of the SIP signaling method </param>
        /// <returns>Contents of outgoing or received message, if any</returns>
        public string GetSIPSignaling(IntPtr hMessage, out bool bReceived, ref XCwrapper.SIPSignalingDetails Details)
        {
            // The capacity of 1 forces a size query first whenever the message has contents.
            StringBuilder Buffer = new StringBuilder(1);
            uint SizeNeeded;

            // bReceived and Details are filled by the native call. Details is passed by ref, so
            // the caller's struct is both sent in and overwritten.
            XCwrapper.ReturnCode retVal = XCwrapper.GetSIPSignaling(this.m_hSdkHandle, hMessage, out bReceived, ref Details, Buffer, (uint)Buffer.Capacity, out SizeNeeded);
            if (XCwrapper.ReturnCode.ErrorInsufficientBuffer == retVal)
            {
                // Sized from SizeNeeded for the single retry.
                Buffer = new StringBuilder((int)SizeNeeded);

                // The retry overwrites bReceived and Details again with the results of the second
                // read.
                retVal = XCwrapper.GetSIPSignaling(this.m_hSdkHandle, hMessage, out bReceived, ref Details, Buffer, (uint)Buffer.Capacity, out SizeNeeded);
            }

            // A message without contents is an empty string, not an error. bReceived and Details
            // still hold whatever the SDK returned.
            if (XCwrapper.ReturnCode.ErrorNoDataAvailable == retVal)
            {
                return "";
            }

            // Any other failure, including a second ErrorInsufficientBuffer, throws.
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("GetSIPSignaling", retVal);
            }

            return Buffer.ToString();
        }

        /// <summary>
        /// Gets the current RTP statistics.
        /// </summary>
        /// <param name="Interval">Buffer that contains statistics generated during the interval since the last statistis report.</param>
        /// <param name="Cumulated">Buffer that contains statistics generated during the lifetime of the call.</param>
        /// <returns>Indication whether both RTP Statistics where retrieved.</returns>
        public bool GetRtpStatistics(out XCwrapper.RtpStatistics Interval, out XCwrapper.RtpStatistics Cumulated)
        {
            // Returns false instead of throwing, so callers can poll statistics without handling
            // exceptions.
            bool bResult = false;

            // Both outs are zeroed first, so a false result still leaves defined structs.
            Interval = new XCwrapper.RtpStatistics();
            Cumulated = new XCwrapper.RtpStatistics();

            // The && short-circuits: if the interval read fails, the cumulated read never runs and
            // Cumulated stays zeroed. The size passed is the marshalled struct size.
            if (XCwrapper.ReturnCode.Success == XCwrapper.GetCallProperties(this.m_hSdkHandle, XCwrapper.CallPropertyType.RtpStatistics, ref Interval, (uint)Marshal.SizeOf(typeof(XCwrapper.RtpStatistics))) &&
                XCwrapper.GetCallProperties(this.m_hSdkHandle, XCwrapper.CallPropertyType.RtpStatisticsCummulated, ref Cumulated, (uint)Marshal.SizeOf(typeof(XCwrapper.RtpStatistics))) == XCwrapper.ReturnCode.Success)
            {
                // True only when both reads succeeded.
                bResult = true;
            }

            return bResult;
        }

        /// <summary>
        /// Gets the current T.38 statistics.
        /// </summary>
        /// <param name="Interval">Buffer that contains statistics generated during the interval since the last statistis report.</param>
        /// <param name="Cumulated">Buffer that contains statistics generated during the lifetime of the call.</param>
        /// <returns>Indication whether both T.38 statistics where retrieved.</returns>
        public bool GetT38Statistics(out XCwrapper.T38Statistics Interval, out XCwrapper.T38Statistics Cumulated)
        {
            // Same false-instead-of-throw pattern as GetRtpStatistics.
            bool bResult = false;

            // Zeroed outs remain when a read fails.
            Interval = new XCwrapper.T38Statistics();
            Cumulated = new XCwrapper.T38Statistics();

            // Short-circuit again: a failed interval read skips the cumulated read.
            if (XCwrapper.ReturnCode.Success == XCwrapper.GetCallProperties(this.m_hSdkHandle, XCwrapper.CallPropertyType.T38Statistics, ref Interval, (uint)Marshal.SizeOf(typeof(XCwrapper.T38Statistics))) &&
                XCwrapper.GetCallProperties(this.m_hSdkHandle, XCwrapper.CallPropertyType.T38StatisticsCummulated, ref Cumulated, (uint)Marshal.SizeOf(typeof(XCwrapper.T38Statistics))) == XCwrapper.ReturnCode.Success)
            {
                bResult = true;
            }

            return bResult;
        }
        /**********************Codec Capability Methods***************************/

        /// <summary>
        /// Sets the codec capabilities of the call to use on the next connect. 
        /// </summary>
        /// <param name="CodecSelector">One of the VoipCodec entries.</param>
        /// <param name="SampleRate">Sample rate of codec. Setting the sample rate to default (0) allows the XC-SDK to choose its most efficient setting.</param>
        /// <param name="PacketizationInterval">Packetization interval of codec. Setting the packetization interval to default (0)  allows the XC-SDK to choose its most efficient setting.</param>
        /// <param name="PayloadOverwrite">If set to a value between 0 and 255 then this value will be used as the SDP attribute, value of a=rtpmap:payload for dynamically assigned payload types. Will be ignored on static payload types.</param>
        public void SetCodecCapabilities(XCwrapper.Codec CodecSelector, UInt32 SampleRate, UInt32 PacketizationInterval, int PayloadOverwrite)
        {
            // Codec.Unknown makes the whole method a no-op. Neither the codec list nor the payload
            // type is touched.
            if (XCwrapper.Codec.Unknown != CodecSelector) //default is unknown, which means no overwrite is to be performed
            {
                // The list always carries exactly one codec entry. The codec and its rate and
                // interval are set below.
                XCwrapper.CodecList List = new XCwrapper.CodecList();
                // Count is fixed at 1 to match the single entry filled in below.
                List.Count = 1;
                List.Codecs.Codec = CodecSelector;
                // 0 leaves the sample rate choice to the SDK, per the parameter documentation.
                List.Codecs.SampleRate = SampleRate;
                // 0 likewise lets the SDK pick the packetization interval.
                List.Codecs.PacketizationInterval = PacketizationInterval;

                // The codec list is applied first. If it fails, the exception below means the
                // payload type is never set.
                XCwrapper.ReturnCode retVal = XCwrapper.SetCallProperties(this.m_hSdkHandle, XCwrapper.CallPropertyType.CodecList, ref List);
                if (XCwrapper.ReturnCode.Success != retVal)
                {
                    throw new XCsdkException("SetCallProperties", retVal);
                }

                // A negative value skips the overwrite. For example, -1 leaves the payload type
                // alone and 96 sets it to 96. Values above 255 are not rejected here and are
                // passed through unchanged by the uint cast.
                if (0 <= PayloadOverwrite)
                {
                    // Throws XCsdkException if the SDK rejects the payload type, after the codec
                    // list has already been changed.
                    this.SetUInt32Property(XCwrapper.CallPropertyType.CodecPayloadType, (uint)PayloadOverwrite);
                }
            }
        }

        /// <summary>
        /// Supporting function to retrieve a uint32 call property.
        /// </summary>
        /// <param name="Type">The property to retrieve.</param>
        /// <returns>The retrieved property.</returns>
        public UInt32 GetUInt32Property(XCwrapper.CallPropertyType Type)
        {
            // Valid only when the call below returns Success, which is checked before it is
            // returned.
            uint Result;

            // Used by every uint, enum and bool getter in this class, so any failure here surfaces
            // as an exception from the property.
            XCwrapper.ReturnCode retVal = XCwrapper.GetCallProperties(this.m_hSdkHandle, Type, out Result);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("GetCallProperties", retVal);
            }

            return Result;
        }

        /// <summary>
        /// Supporting function to set a uint32 call property.
        /// </summary>
        /// <param name="Type">The property to set.</param>
        /// <param name="Value">The new property setting.</param>
        public void SetUInt32Property(XCwrapper.CallPropertyType Type, UInt32 Value)
        {
            // The bool setters funnel here with 1 for true and 0 for false.
            XCwrapper.ReturnCode retVal = XCwrapper.SetCallProperties(this.m_hSdkHandle, Type, Value);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("SetCallProperties", retVal);
            }
        }

        /// <summary>
        /// Supporting function to retrieve a binary data call property.
        /// </summary>
        /// <param name="Type">The property to retrieve.</param>
        /// <returns>The retrieved property.</returns>
        public byte[] GetBinaryDataProperty(XCwrapper.CallPropertyType Type)
        {
            // BinaryData holds one length byte followed by up to 255 data bytes.
            XCwrapper.BinaryData Result = new XCwrapper.BinaryData();
            // The array is sized to the struct's 255 data bytes so marshalling has a full buffer
            // to fill.
            Result.Data = new byte[255];

            // 255 + 1 is the struct size: 255 data bytes plus the length byte.
            XCwrapper.ReturnCode retVal = XCwrapper.GetCallProperties(this.m_hSdkHandle, Type, ref Result, 255 + 1);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("GetCallProperties", retVal);
            }

            // The result is trimmed to nDataLength, so a property of 3 bytes returns a 3-element
            // array, and a length of 0 returns an empty array.
            byte[] Data = new byte[Result.nDataLength];
            // Copies only the valid prefix. The unused tail of the 255-byte buffer is dropped.
            Array.Copy(Result.Data, Data, Result.nDataLength);

            return Data;
        }

        /// <summary>
        /// Supporting function to set a binary data call property.
        /// </summary>
        /// <param name="Type">The property to set.</param>
        /// <param name="Value">The new property setting.</param>
        public void SetBinaryDataProperty(XCwrapper.CallPropertyType Type, byte[] Value)
        {
            // 255 is the most the one-byte length field and the data array can hold. A null Value
            // throws NullReferenceException here.
            if (Value.Length > 255)
            {
                throw new ArgumentOutOfRangeException();
            }

            // The full fixed-size layout is always sent, whatever the payload length.
            XCwrapper.BinaryData BData = new XCwrapper.BinaryData();
            // The array is always exactly 255 bytes, because the marshalled struct expects a
            // fixed-length buffer.
            BData.Data = new byte[255];
            // The byte cast cannot overflow, because the check above caps the length at 255. An
            // empty array sends length 0.
            BData.nDataLength = (byte)Value.Length;
            // Bytes past Value.Length stay zero.
            Array.Copy(Value, BData.Data, Value.Length);

            XCwrapper.ReturnCode retVal = XCwrapper.SetCallProperties(this.m_hSdkHandle, Type, ref BData);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("SetCallProperties", retVal);
            }
        }

        /// <summary>
        /// Supporting function to retrieve a string call property.
        /// </summary>
        /// <param name="Type">The property to retrieve.</param>
        /// <param name="Capacity">The size of the property.</param>
        /// <returns>The retrieved property.</returns>
        public string GetStringProperty(XCwrapper.CallPropertyType Type, int Capacity)
        {
            // Capacity is the total buffer size handed to the SDK. Callers in this class pass 128,
            // 21 or 20.
            StringBuilder Result = new StringBuilder(Capacity);

            // There is no retry when the value does not fit. What the SDK does with a too-small
            // buffer is decided on the native side.
            XCwrapper.ReturnCode retVal = XCwrapper.GetCallProperties(this.m_hSdkHandle, Type, Result, (uint)Result.Capacity);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("GetCallProperties", retVal);
            }

            // Returns only the characters the SDK wrote into the buffer.
            return Result.ToString();
        }

        /// <summary>
        /// Supporting function to set a string call property.
        /// </summary>
        /// <param name="Type">The property to set.</param>
        /// <param name="Value">The new property setting.</param>
        /// <param name="MaxSize">The maximum size of the property.</param>
        public void SetStringProperty(XCwrapper.CallPropertyType Type, string Value, int MaxSize)
        {
            // One position of MaxSize is reserved for the terminator. With MaxSize 128 at most 127
            // characters are accepted, and with 21 at most 20. A null Value throws
            // NullReferenceException.
            if (Value.Length > MaxSize - 1)
            {
                throw new ArgumentOutOfRangeException();
            }

            // Only the string is passed. MaxSize is enforced solely by the check above.
            XCwrapper.ReturnCode retVal = XCwrapper.SetCallProperties(this.m_hSdkHandle, Type, Value);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("SetCallProperties", retVal);
            }
        }

        /// <summary>
        /// Supporting function to get a number information call property
        /// </summary>
        /// <param name="Type">The property to retrieve.</param>
        /// <returns>The retrieved property.</returns>
        public XCwrapper.NumberInformation GetNumInfoProperty(XCwrapper.CallPropertyType Type)
        {
            // Starts zeroed, so fields the SDK does not set read as zero.
            XCwrapper.NumberInformation Result = new XCwrapper.NumberInformation();

            // The buffer size is the marshalled size of NumberInformation.
            XCwrapper.ReturnCode retVal = XCwrapper.GetCallProperties(this.m_hSdkHandle, Type, ref Result, (uint)Marshal.SizeOf(typeof(XCwrapper.NumberInformation)));
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("GetCallProperties", retVal);
            }

            return Result;
        }

        /// <summary>
        /// Supporting function to set a number information call property.
        /// </summary>
        /// <param name="Type">The property to set.</param>
        /// <param name="NumberInfo">The new property setting.</param>
        public void SetNumInfoProperty(XCwrapper.CallPropertyType Type, ref XCwrapper.NumberInformation NumberInfo)
        {
            // Passed by ref so the struct marshals in place. Callers that pass a property setter's
            // value send a copy.
            XCwrapper.ReturnCode retVal = XCwrapper.SetCallProperties(this.m_hSdkHandle, Type, ref NumberInfo, (uint)Marshal.SizeOf(typeof(XCwrapper.NumberInformation)));
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("SetCallProperties", retVal);
            }
        }

        /// <summary>
        /// Defaults call property configurations. 
        /// </summary>
        /// <param name="Type">The type of call to default the properties for.</param>
        public void DefaultCallProperties(XCwrapper.CallType Type)
        {
            // Restores the SDK's defaults for the given call type, so properties set earlier on
            // this call may be replaced.
            XCwrapper.ReturnCode retVal = XCwrapper.DefaultCallProperties(this.m_hSdkHandle, Type);
            if (XCwrapper.ReturnCode.Success != retVal)
            {
                throw new XCsdkException("DefaultCallProperties", retVal);
            }
        }

        /// <summary>
        /// The call's type. 
        /// </summary>
        public XCwrapper.CallType CallType
        {
            // Raw uint from the SDK cast to the enum. Values outside the enum's named members pass
            // through unchanged.
            get { return (XCwrapper.CallType)this.GetUInt32Property(XCwrapper.CallPropertyType.CallType); }
            // The enum is stored as its underlying unsigned value.
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.CallType, (uint)value); }
        }

        /// <summary>
        /// Device port to be used for the outbound call.  
        /// </summary>
        public UInt32 LineDevice
        {
            get { return this.GetUInt32Property(XCwrapper.CallPropertyType.LineDevice); }
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.LineDevice, value); }
        }

        /// <summary>
        /// Specifies the TSAPI (for SONET), ISDN, H323, or SIP service.  
        /// </summary>
        public UInt32 SignaledService
        {
            get { return this.GetUInt32Property(XCwrapper.CallPropertyType.SignaledService); }
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.SignaledService, value); }
        }

        /// <summary>
        /// Defines type of service required from the network. 
        /// </summary>
        public byte[] BearerCapabilities
        {
            // Returns at most 255 bytes, trimmed to the reported length.
            get { return this.GetBinaryDataProperty(XCwrapper.CallPropertyType.BearerCapabilities); }
            // Arrays longer than 255 bytes throw ArgumentOutOfRangeException before reaching the
            // SDK.
            set { this.SetBinaryDataProperty(XCwrapper.CallPropertyType.BearerCapabilities, value); }
        }

        /// <summary>
        /// The number dialed by the remote party. 
        /// </summary>
        public string CalledNumber
        {
            // Read into a 128-character buffer.
            get { return this.GetStringProperty(XCwrapper.CallPropertyType.CalledNumber, 128); }
        }

        /// <summary>
        /// Number of caller. 
        /// </summary>
        public string CallingNumber
        {
            get { return this.GetStringProperty(XCwrapper.CallPropertyType.CallingNumber, 128); }
            // Accepts up to 127 characters because of the terminator slot.
            set { this.SetStringProperty(XCwrapper.CallPropertyType.CallingNumber, value, 128); }
        }

        /// <summary>
        /// The Called Party Number information element. 
        /// </summary>
        public XCwrapper.NumberInformation CalledNumberParams
        {
            get { return this.GetNumInfoProperty(XCwrapper.CallPropertyType.CalledNumberParams); }
            // The value is passed by ref into the setter helper, which needs a variable rather
            // than a property.
            set { this.SetNumInfoProperty(XCwrapper.CallPropertyType.CalledNumberParams, ref value); }
        }

        /// <summary>
        /// The Calling Party Number information element. 
        /// </summary>
        public XCwrapper.NumberInformation CallingNumberParams
        {
            get { return this.GetNumInfoProperty(XCwrapper.CallPropertyType.CallingNumberParams); }
            set { this.SetNumInfoProperty(XCwrapper.CallPropertyType.CallingNumberParams, ref value); }
        }

        /// <summary>
        /// The Redirecting Party Number. 
        /// </summary>
        public string RedirectingNumber
        {
            get { return this.GetStringProperty(XCwrapper.CallPropertyType.RedirectingNumber, 128); }
        }

        /// <summary>
        /// The Redirected Party Number. 
        /// </summary>
        public string RedirectedNumber
        {
            get { return this.GetStringProperty(XCwrapper.CallPropertyType.RedirectedNumber, 128); }
        }

        /// <summary>
        /// The transmit rate of the call in bits per second (bps) of all channels combined. 
        /// </summary>
        public UInt32 TxSpeed
        {
            get { return this.GetUInt32Property(XCwrapper.CallPropertyType.TxSpeed); }
        }

        /// <summary>
        /// The receive rate of the call in bits per second (bps) of all channels combined. 
        /// </summary>
        public UInt32 RxSpeed
        {
            get { return this.GetUInt32Property(XCwrapper.CallPropertyType.RxSpeed); }
        }

        /// <summary>
        /// The disconnect reason. Gets the disconnect reason if the call was disconnected. This does not include voice file playback and recording termination reasons.
        /// </summary>
        public XCwrapper.DisconnectReason DiscReason
        {
            // The enum cast passes unknown codes through unchanged.
            get { return (XCwrapper.DisconnectReason)this.GetUInt32Property(XCwrapper.CallPropertyType.DiscReason); }
        }

        /// <summary>
        /// The Public Network line disconnect reason. 
        /// </summary>
        public uint SignaledLineDiscReason
        {
            get { return this.GetUInt32Property(XCwrapper.CallPropertyType.SignaledLineDiscReason); }
        }

        /// <summary>
        /// The Public Network line reject reason. 
        /// </summary>
        public XCwrapper.RejectReason RejectReason
        {
            // Write-only. There is no getter for reading the reason back.
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.RejectReason, (uint)value); }
        }

        /// <summary>
        /// Enable the Windows Echo Canceler feature for this call. 
        /// </summary>
        public bool VoiceEchoCanceler
        {
            // true is sent as 1 and false as 0, like every bool setter here.
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.VoiceEchoCanceler, value ? 1u : 0u); }
        }

        /// <summary>
        /// Enable early media capabilities on a new call. 
        /// </summary>
        public bool VoiceEarlyDataChannel
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.VoiceEarlyDataChannel, value ? 1u : 0u); }
        }

        /// <summary>
        /// The number of milliseconds of continuous silence that can occur before the call is disconnected with RCT_SILENCE. Voice data only. See Silence Detection in the XC-SDK User's Guide.
        /// </summary>
        public uint VoiceRecordSilenceTimeout
        {
            // The value is in milliseconds, per the summary.
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.VoiceRecordSilenceTimeout, value); }
        }

        /// <summary>
        /// The Second Calling  Party Number identification. 
        /// </summary>
        public string SecondCallingNumber
        {
            get { return this.GetStringProperty(XCwrapper.CallPropertyType.SecondCallingNumber, 128); }
            // Accepts up to 127 characters.
            set { this.SetStringProperty(XCwrapper.CallPropertyType.SecondCallingNumber, value, 128); }
        }

        /// <summary>
        /// The Second Calling Party Number information element. 
        /// </summary>
        public XCwrapper.NumberInformation SecondCallingNumberParams
        {
            get { return this.GetNumInfoProperty(XCwrapper.CallPropertyType.SecondCallingNumberParams); }
            set { this.SetNumInfoProperty(XCwrapper.CallPropertyType.SecondCallingNumberParams, ref value); }
        }

        /// <summary>
        /// The Calling Party name. Not available for systems exposing H.323 services. 
        /// </summary>
        public string CallingName
        {
            get { return this.GetStringProperty(XCwrapper.CallPropertyType.CallingName, 128); }
            set { this.SetStringProperty(XCwrapper.CallPropertyType.CallingName, value, 128); }
        }

        /// <summary>
        /// The Connected Party name. Not available for systems exposing H.323 services. 
        /// </summary>
        public string ConnectedName
        {
            get { return this.GetStringProperty(XCwrapper.CallPropertyType.ConnectedName, 128); }
            set { this.SetStringProperty(XCwrapper.CallPropertyType.ConnectedName, value, 128); }
        }

        /// <summary>
        /// The Calling Party SubAddress. 
        /// </summary>
        public string CallingSubAddress
        {
            get { return this.GetStringProperty(XCwrapper.CallPropertyType.CallingSubAddress, 128); }
            set { this.SetStringProperty(XCwrapper.CallPropertyType.CallingSubAddress, value, 128); }
        }

        /// <summary>
        /// The Called number SubAddress. 
        /// </summary>
        public string CalledSubAddress
        {
            get { return this.GetStringProperty(XCwrapper.CallPropertyType.CalledSubAddress, 128); }
            set { this.SetStringProperty(XCwrapper.CallPropertyType.CalledSubAddress, value, 128); }
        }

        /// <summary>
        /// The Original Called Party Number. 
        /// </summary>
        public string OriginalCalledNumber
        {
            get { return this.GetStringProperty(XCwrapper.CallPropertyType.OriginalCalledNumber, 128); }
        }

        /// <summary>
        /// Gets the connected party number identification. 
        /// </summary>
        public string ConnectedNumber
        {
            get { return this.GetStringProperty(XCwrapper.CallPropertyType.ConnectedNumber, 128); }
        }

        /// <summary>
        /// The name of the called party. Not available for systems exposing H.323 services. 
        /// </summary>
        public string CalledName
        {
            get { return this.GetStringProperty(XCwrapper.CallPropertyType.CalledName, 128); }
            set { this.SetStringProperty(XCwrapper.CallPropertyType.CalledName, value, 128); }
        }

        /// <summary>
        /// A XC-Object device number that specifies a data channel for ISDN Circuit Switched Data calls. 
        /// </summary>
        public uint DataChannel
        {
            get { return this.GetUInt32Property(XCwrapper.CallPropertyType.DataChannel); }
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.DataChannel, value); }
        }

        /// <summary>
        /// The cause of call disconnection for a SONET or CAPI-like service. 
        /// </summary>
        public XCwrapper.ActiveDiscReason ActiveDisconnectReason
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.DisconnectReason, (uint)value); }
        }

        /// <summary>
        /// The explanation of the call disconnection for a SONET or CAPI-like service. 
        /// </summary>
        public uint ActiveDisconnectCause
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.DisconnectCause, value); }
        }

        /// <summary>
        /// The number identifying the destination of a received call that went through a redirection. 
        /// </summary>
        public string RedirectionNumber
        {
            get { return this.GetStringProperty(XCwrapper.CallPropertyType.RedirectionNumber, 128); }
        }

        /// <summary>
        /// The reason a call was redirected. 
        /// </summary>
        public uint RedirectReason
        {
            get { return this.GetUInt32Property(XCwrapper.CallPropertyType.RedirectReason); }
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.RedirectReason, value); }
        }

        /// <summary>
        /// Defines which audio tones the XC-SDK should send when the RecordVoiceFile() method is executed. 
        /// </summary>
        public string VoiceRecordStartTones
        {
            // MaxSize 20 allows at most 19 tone characters.
            set { this.SetStringProperty(XCwrapper.CallPropertyType.VoiceRecordStartTones, value, 20); }
        }

        /// <summary>
        /// The length of a DTMF tone to send. Used when DTMF digits are only specified in SendDTMF(). 
        /// </summary>
        public uint VoiceDTMF_SendDuration
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.VoiceDTMF_SendDuration, value); }
        }

        /// <summary>
        /// The length of the pause between DTMF digits. Used when DTMF digits are only specified in SendDTMF(). 
        /// </summary>
        public uint VoiceDTMF_SendPause
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.VoiceDTMF_SendPause, value); }
        }

        /// <summary>
        /// Detection duration in milliseconds of an incoming DTMF tone. 
        /// </summary>
        public uint VoiceDTMF_DetectDuration
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.VoiceDTMF_DetectDuration, value); }
        }

        /// <summary>
        /// Detection pause or interval in milliseconds of an incoming DTMF tone. 
        /// </summary>
        public uint VoiceDTMF_DetectPause
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.VoiceDTMF_DetectPause, value); }
        }

        /// <summary>
        /// Remove DTMF tones from voice stream after hardware detection. When true, the application must report incoming DTMF digits with ReportDTMF() and retrieve them with GetDTMFBuffer().
        /// </summary>
        public bool VoiceRemoveDTMFFromStream
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.VoiceRemoveDTMFFromStream, value ? 1u : 0u); }
        }

        /// <summary>
        /// Terminates a data channel connect process in approximately 8 seconds, before the call proceeding state is reached, if the far-end sends a receiver-not-ready signal. 
        /// </summary>
        public bool VoiceEarlyDataDiscOnInfo
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.VoiceEarlyDataDiscOnInfo, value ? 1u : 0u); }
        }

        /// <summary>
        /// The local fax ID (CSID) upon which the called party should identify the fax callling party. 
        /// </summary>
        public string FaxLocalId
        {
            // MaxSize 21 allows at most 20 characters, matching the 20-character fax ID limit
            // given on SetCallTypeFax.
            set { this.SetStringProperty(XCwrapper.CallPropertyType.FaxLocalId, value, 21); }
        }

        /// <summary>
        /// The headline to be printed at the top of each page of a transmitted fax with a received fax ID pattern. 
        /// </summary>
        public string FaxHeadline
        {
            // MaxSize 161 allows the 160 characters documented on SetCallTypeFax and ConnectFax.
            set { this.SetStringProperty(XCwrapper.CallPropertyType.FaxHeadline, value, 161); }
        }

        /// <summary>
        /// The echo option for received faxes. 
        /// </summary>
        public uint FaxHeadlineMode
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.FaxHeadlineMode, value); }
        }

        /// <summary>
        /// The page on which  the fax headline shall be printed. 
        /// </summary>
        public uint FaxHeadlineStartPage
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.FaxHeadlineStartPage, value); }
        }

        /// <summary>
        /// The identifier of the remote station. The is also valid for early fax calls andmay be used to determine who is calling. 
        /// </summary>
        public string FaxRemoteId
        {
            // Read into a 21-character buffer, the same size the fax ID setters allow.
            get { return this.GetStringProperty(XCwrapper.CallPropertyType.FaxRemoteId, 21); }
        }

        /// <summary>
        /// The number of TIFF pages sent or received in a fax stream operation. 
        /// </summary>
        public uint FaxPages
        {
            get { return this.GetUInt32Property(XCwrapper.CallPropertyType.FaxPages); }
        }

        /// <summary>
        /// The maximum data transmission speed in bits per second for faxing. 
        /// </summary>
        public uint FaxMaxSpeed
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.FaxMaxSpeed, value); }
        }

        /// <summary>
        /// Fax--The resolution of a transmitted or received fax document. 
        /// </summary>
        public bool FaxHighResolution
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.FaxHighResolution, value ? 1u : 0u); }
        }

        /// <summary>
        /// Allow the board to respond to a poll request for a received fax. 
        /// </summary>
        public bool FaxEnablePolling
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.FaxEnablePolling, value ? 1u : 0u); }
        }

        /// <summary>
        /// Specify  whether this session is a reverse session or not. 
        /// </summary>
        public bool FaxReverseSession
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.FaxReverseSession, value ? 1u : 0u); }
        }

        /// <summary>
        /// Save each fax page from a remote station into a separate file when true. 
        /// </summary>
        public bool FaxMultiDocument
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.FaxMultiDocument, value ? 1u : 0u); }
        }

        /// <summary>
        /// Disables the use of Error Correction Mode (ECM) during a G3 fax session. 
        /// </summary>
        public bool FaxDisableECM
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.FaxDisableECM, value ? 1u : 0u); }
        }

        /// <summary>
        /// Disables the use of modified Huffman compression. 
        /// </summary>
        public bool FaxDisableMR
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.FaxDisableMR, value ? 1u : 0u); }
        }

        /// <summary>
        /// Disables the use of modified modified Huffman compression. 
        /// </summary>
        public bool FaxDisableMMR
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.FaxDisableMMR, value ? 1u : 0u); }
        }

        /// <summary>
        /// The quality of the reception of media descriptions. 
        /// </summary>
        public XCwrapper.FaxPageQuality FaxPageQuality
        {
            get { return (XCwrapper.FaxPageQuality)this.GetUInt32Property(XCwrapper.CallPropertyType.FaxPageQuality); }
        }

        /// <summary>
        /// The end-of-page-signal reason for a receiving page. 
        /// </summary>
        public XCwrapper.FaxPageEnd FaxPageEndInfo
        {
            get { return (XCwrapper.FaxPageEnd)this.GetUInt32Property(XCwrapper.CallPropertyType.FaxPageEndInfo); }
        }

        /// <summary>
        /// The features supported by the remote station based on the TCF capabilities. 
        /// </summary>
        public byte[] FaxRemoteFeatures
        {
            get { return this.GetBinaryDataProperty(XCwrapper.CallPropertyType.FaxRemoteFeatures); }
        }

        /// <summary>
        /// The maximum number of pels per line selected by the remote station for the current document. 
        /// </summary>
        public uint FaxRemoteMaxHorzRes
        {
            get { return this.GetUInt32Property(XCwrapper.CallPropertyType.FaxRemoteMaxHorzRes); }
        }

        /// <summary>
        /// The vertical resolution selected by the remote station for the current document (scan lines per inch). 
        /// </summary>
        public uint FaxRemoteMaxVertRes
        {
            get { return this.GetUInt32Property(XCwrapper.CallPropertyType.FaxRemoteMaxVertRes); }
        }

        /// <summary>
        /// The maximum transmission speed selected by the remote station for the current document. 
        /// </summary>
        public uint FaxRemoteMaxSpeed
        {
            get { return this.GetUInt32Property(XCwrapper.CallPropertyType.FaxRemoteMaxSpeed); }
        }

        /// <summary>
        /// The contents of the non-standard facilities frame sent by a remote station. 
        /// </summary>
        public byte[] FaxRemoteNSF
        {
            get { return this.GetBinaryDataProperty(XCwrapper.CallPropertyType.FaxRemoteNSF); }
        }

        /// <summary>
        /// The contents of the  non-standard facilities package that will be transmitted in the next T.30 document session. 
        /// </summary>
        public byte[] FaxLocalNSF
        {
            set { this.SetBinaryDataProperty(XCwrapper.CallPropertyType.FaxLocalNSF, value); }
        }

        /// <summary>
        /// Attempts to create a color fax session (high-bit JBIG color support only). 
        /// </summary>
        public bool FaxEnableColor
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.FaxEnableColor, value ? 1u : 0u); }
        }

        /// <summary>
        /// The respective signaling capability of a color call.  
        /// </summary>
        public bool FaxColorSelected
        {
            // Any non-zero value from the SDK counts as true.
            get { return (this.GetUInt32Property(XCwrapper.CallPropertyType.FaxColorSelected) != 0); }
        }

        /// <summary>
        /// Specifies whether handling of a request for  transition interrupt occurring during the negotiation phase is supported by the application. 
        /// </summary>
        public bool EnableInterrupt
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.EnableInterrupt, value ? 1u : 0u); }
        }

        /// <summary>
        /// Accept or requests a transition interrupt. 
        /// </summary>
        public bool RequestInterrupt
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.RequestInterrupt, value ? 1u : 0u); }
        }

        /// <summary>
        /// The capability of a fax procedure interrupt operation. 
        /// </summary>
        public bool FaxProcedureInterrupt
        {
            get { return (this.GetUInt32Property(XCwrapper.CallPropertyType.FaxProcedureInterrupt) != 0); }
        }

        /// <summary>
        /// Activate session security. 
        /// </summary>
        public bool FaxEnableSecurity
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.FaxEnableSecurity, value ? 1u : 0u); }
        }

        /// <summary>
        /// Whether the remote site supports sub-addressing. 
        /// </summary>
        public bool FaxRemoteSupportsSubaddr
        {
            get { return (this.GetUInt32Property(XCwrapper.CallPropertyType.FaxRemoteSupportsSubaddr) != 0); }
        }

        /// <summary>
        /// Whether the remote site supports a password. 
        /// </summary>
        public bool FaxRemoteSupportsPassword
        {
            get { return (this.GetUInt32Property(XCwrapper.CallPropertyType.FaxRemoteSupportsPassword) != 0); }
        }

        /// <summary>
        /// The subaddress the board shall request when calling a remote station that supports subaddressing. 
        /// </summary>
        public string FaxSignalSubAddress
        {
            // Up to 20 characters, because MaxSize is 21.
            set { this.SetStringProperty(XCwrapper.CallPropertyType.FaxSignalSubAddress, value, 21); }
        }

        /// <summary>
        /// The password the board shall request when calling a remote station that supports passwords. 
        /// </summary>
        public string FaxSignalPassword
        {
            // Up to 20 characters, like the subaddress.
            set { this.SetStringProperty(XCwrapper.CallPropertyType.FaxSignalPassword, value, 21); }
        }

        /// <summary>
        /// The subaddress received by the board using the current fax protocol. 
        /// </summary>
        public string FaxRemoteSubAddress
        {
            // Read into a 21-character buffer, matching the setter's limit.
            get { return this.GetStringProperty(XCwrapper.CallPropertyType.FaxRemoteSubAddress, 21); }
        }

        /// <summary>
        /// The password received by the board using the current fax protocol. 
        /// </summary>
        public string FaxRemotePassword
        {
            get { return this.GetStringProperty(XCwrapper.CallPropertyType.FaxRemotePassword, 21); }
        }

        /// <summary>
        /// Disables file buffering of received fax pages. 
        /// </summary>
        public bool FaxDisableFileBuffering
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.FaxDisableFileBuffering, value ? 1u : 0u); }
        }

        /// <summary>
        /// Allows the received application file stream to exceed the size of the received fax image. 
        /// </summary>
        public bool FaxAllowDocumentStretching
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.FaxAllowDocumentStretching, value ? 1u : 0u); }
        }

        /// <summary>
        /// The length of the longest scan line of a received fax. 
        /// </summary>
        public uint FaxRemoteScanLineLength
        {
            get { return this.GetUInt32Property(XCwrapper.CallPropertyType.FaxRemoteScanLineLength); }
        }

        /// <summary>
        /// Allows the application to receive un-packed image data immediately after it is received. 
        /// </summary>
        public bool FaxPassDataOnNextPageStart
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.FaxPassDataOnNextPageStart, value ? 1u : 0u); }
        }

        /// <summary>
        /// The starting page suffix number when receiving a fax. 
        /// </summary>
        public uint FaxStartPage
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.FaxStartPage, value); }
        }

        /// <summary>
        /// Enables and disables the reporting of T.30 milestone status messages. 
        /// </summary>
        public bool EnableFaxStatusReporting
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.EnableFaxStatusReporting, value ? 1u : 0u); }
        }

        /// <summary>
        /// Allows the optional use of Full-Resolution mode of the communications channel. 
        /// </summary>
        public bool FaxEnableClearChannel
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.FaxEnableClearChannel, value ? 1u : 0u); }
        }

        /// <summary>
        /// The current T.30 fax session phase.
        /// </summary>
        public XCwrapper.FaxPhase FaxT30Phase
        {
            get { return (XCwrapper.FaxPhase)this.GetUInt32Property(XCwrapper.CallPropertyType.FaxT30Phase); }
        }

        /// <summary>
        /// The session result report for a sent fax document.
        /// </summary>
        public UInt32 FaxResultReport
        {
            get { return this.GetUInt32Property(XCwrapper.CallPropertyType.FaxResultReport); }
        }

        /// <summary>
        /// The details of page quality.
        /// </summary>
        public XCwrapper.FaxPageQualityDetails FaxPageQualityDetails
        {
            get
            {
                // Returned unchanged, with all fields at their defaults, when allocation or
                // marshalling fails below.
                XCwrapper.FaxPageQualityDetails Details = new XCwrapper.FaxPageQualityDetails();

                // Starts as zero so the finally block can tell whether anything was allocated.
                IntPtr pBuffer = IntPtr.Zero;
                try
                {
                    // Unmanaged memory is used because the SDK fills a raw buffer, which is then
                    // marshalled into the struct.
                    pBuffer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(XCwrapper.FaxPageQualityDetails)));
                    // A failed query throws, so the buffer the SDK did not fill is never read.
                    XCwrapper.ReturnCode retVal = XCwrapper.GetCallProperties(this.m_hSdkHandle, XCwrapper.CallPropertyType.FaxReportPageQuality, pBuffer, (uint)Marshal.SizeOf(typeof(XCwrapper.FaxPageQualityDetails)));
                    if (XCwrapper.ReturnCode.Success != retVal)
                    {
                        throw new XCsdkException("GetCallProperties", retVal);
                    }
                    // Copies the unmanaged bytes into a managed struct before the buffer is freed.
                    Details = (XCwrapper.FaxPageQualityDetails)Marshal.PtrToStructure(pBuffer, typeof(XCwrapper.FaxPageQualityDetails));
                }
                catch (OutOfMemoryException)
                {
                }
                catch (ArgumentException)
                {
                }
                finally
                {
                    // Frees only what was allocated, so a failed AllocHGlobal does not lead to a
                    // bogus free.
                    if (IntPtr.Zero != pBuffer)
                    {
                        // Runs on success and after both caught exception types, so the buffer is
                        // never leaked on those paths.
                        Marshal.FreeHGlobal(pBuffer);
                    }
                }

                // A failed read by the SDK has thrown XCsdkException by now.
                return Details;
            }
        }

        /// <summary>
        /// The horizontal resolution of the current document in pels per inch.
        /// </summary>
        public UInt32 FaxHorizontalResolution
        {
            get { return this.GetUInt32Property(XCwrapper.CallPropertyType.FaxHorizontalResolution); }
        }

        /// <summary>
        /// The vertical resolution of the current document in pels per inch.
        /// </summary>
        public UInt32 FaxVerticalResolution
        {
            get { return this.GetUInt32Property(XCwrapper.CallPropertyType.FaxVerticalResolution); }
        }

        /// <summary>
        /// Image encoding mode of a fax document.
        /// </summary>
        public XCwrapper.FaxMediaMode FaxMediaMode
        {
            get { return (XCwrapper.FaxMediaMode)this.GetUInt32Property(XCwrapper.CallPropertyType.FaxMediaMode); }
        }

        /// <summary>
        /// The sent status of fax documents transmitted during a T.30 session.
        /// </summary>
        public UInt32 FaxPageImageLinesSent
        {
            get { return this.GetUInt32Property(XCwrapper.CallPropertyType.FaxPageImageLinesSent); }
        }

        /// <summary>
        /// Specifies when the variable-length data is down-scaled to fit. 
        /// </summary>
        public XCwrapper.FaxScaleDown FaxScaleDownOptions
        {
            // The enum is stored as its underlying unsigned value.
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.FaxScaleDownOptions, (uint)value); }
        }

        /// <summary>
        /// Allows the application to receive un-packed image data immediately after it is received. 
        /// </summary>
        public bool FaxPassReceiveData
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.FaxPassReceiveData, value ? 1u : 0u); }
        }

        /// <summary>
        /// The number of ECM retransmissions received from the remote side for the current receiving fax page. 
        /// </summary>
        public UInt32 FaxEcmRetransmits
        {
            get { return this.GetUInt32Property(XCwrapper.CallPropertyType.FaxEcmRetransmits); }
        }

        /// <summary>
        /// The number of ms between intervals when RTP statistics on a VoIP call should be reported. 
        /// </summary>
        public uint RtpReportStatisticsInterval
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.RtpReportStatisticsInterval, value); }
        }

        /// <summary>
        /// The number of ms between intervals when T.38 statistics on a  VoIP call should be reported. 
        /// </summary>
        public uint T38ReportStatisticsInterval
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.T38ReportStatisticsInterval, value); }
        }

        /// <summary>
        /// The B1 protocol type. 
        /// </summary>
        public uint B1Protocol
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.B1Protocol, value); }
        }

        /// <summary>
        /// The B2 protocol type. 
        /// </summary>
        public uint B2Protocol
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.B2Protocol, value); }
        }

        /// <summary>
        /// The B3 protocol type. 
        /// </summary>
        public uint B3Protocol
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.B3Protocol, value); }
        }

        /// <summary>
        /// Additional information for B1 protocol type (up to 255 bytes). 
        /// </summary>
        public byte[] B1Configuration
        {
            set { this.SetBinaryDataProperty(XCwrapper.CallPropertyType.B1Configuration, value); }
        }

        /// <summary>
        /// Additional information for B2 protocol type (up to 255 bytes).
        /// </summary>
        public byte[] B2Configuration
        {
            set { this.SetBinaryDataProperty(XCwrapper.CallPropertyType.B2Configuration, value); }
        }

        /// <summary>
        /// Additional information for B3 protocol type (up to 255 bytes). 
        /// </summary>
        public byte[] B3Configuration
        {
            set { this.SetBinaryDataProperty(XCwrapper.CallPropertyType.B3Configuration, value); }
        }

        /// <summary>
        /// Low Layer Compatibility.
        /// </summary>
        public byte[] LLC
        {
            get { return this.GetBinaryDataProperty(XCwrapper.CallPropertyType.LLC); }
            set { this.SetBinaryDataProperty(XCwrapper.CallPropertyType.LLC, value); }
        }

        /// <summary>
        /// High Layer Compatibility. 
        /// </summary>
        public byte[] HLC
        {
            get { return this.GetBinaryDataProperty(XCwrapper.CallPropertyType.HLC); }
            set { this.SetBinaryDataProperty(XCwrapper.CallPropertyType.HLC, value); }
        }

        /// <summary>
        /// Specific B Channel Information. 
        /// </summary>
        public byte[] B_ChannelInfo
        {
            set { this.SetBinaryDataProperty(XCwrapper.CallPropertyType.B_ChannelInfo, value); }
        }

        /// <summary>
        /// Keypad Facility Information Element. 
        /// </summary>
        public byte[] KeypadFacility
        {
            get { return this.GetBinaryDataProperty(XCwrapper.CallPropertyType.KeypadFacility); }
            set { this.SetBinaryDataProperty(XCwrapper.CallPropertyType.KeypadFacility, value); }
        }

        /// <summary>
        /// User-User Info IE. 
        /// </summary>
        public byte[] UserUserInfo
        {
            get { return this.GetBinaryDataProperty(XCwrapper.CallPropertyType.UserUserInfo); }
            set { this.SetBinaryDataProperty(XCwrapper.CallPropertyType.UserUserInfo, value); }
        }

        /// <summary>
        /// Facility Data Array IE. 
        /// </summary>
        public byte[] FacilityDataArray
        {
            get { return this.GetBinaryDataProperty(XCwrapper.CallPropertyType.FacilityDataArray); }
            set { this.SetBinaryDataProperty(XCwrapper.CallPropertyType.FacilityDataArray, value); }
        }

        /// <summary>
        /// Display information element. 
        /// </summary>
        public byte[] DisplayInfo
        {
            get { return this.GetBinaryDataProperty(XCwrapper.CallPropertyType.DisplayInfo); }
        }

        /// <summary>
        /// Total units of charge for this call.
        /// </summary>
        public uint TotalChargeUnits
        {
            get { return this.GetUInt32Property(XCwrapper.CallPropertyType.TotalChargeUnits); }
        }

        /// <summary>
        /// Channel Info element of Alert indication. 
        /// </summary>
        public byte[] ChannelInfoElement
        {
            get { return this.GetBinaryDataProperty(XCwrapper.CallPropertyType.ChannelInfoElement); }
        }

        /// <summary>
        /// Progress Indicator element of Alert indication. 
        /// </summary>
        public byte[] ProgressIndElement
        {
            get { return this.GetBinaryDataProperty(XCwrapper.CallPropertyType.ProgressIndElement); }
        }

        /// <summary>
        /// Controls data flow when RTR (H.323) or B3SetRxSubWndSize (H.323 and SIP) parameters are used. 
        /// </summary>
        public uint GlobalConfiguration
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.GlobalConfiguration, value); }
        }

        /// <summary>
        /// Initiate a data channel to be established in the  direction the answer was initated from. 
        /// </summary>
        public bool ReverseDataChannelConnect
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.ReverseDataChannelConnect, value ? 1u : 0u); }
        }

        /// <summary>
        /// Cause Info element of Release indication. Not supported with H.323 services.
        /// </summary>
        public byte[] CauseInfoElement
        {
            get { return this.GetBinaryDataProperty(XCwrapper.CallPropertyType.CauseInfoElement); }
        }

        /// <summary>
        /// Allows the sending of all the DTMF digits at once. A SendingComplete IE message will be sent with the last DTMF digit. 
        /// </summary>
        public bool SendingComplete
        {
            // Any non-zero stored value reads as true.
            get { return (0 != this.GetUInt32Property(XCwrapper.CallPropertyType.SendingComplete)); }
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.SendingComplete, value ? 1u : 0u); }
        }

        /// <summary>
        /// Call transfer complete requires WaitOnResponse and puts the XC-Object in a single call transfer scenario. 
        /// </summary>
        public bool UseSameChannelForTransfer
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.UseSameChannelForTransfer, value ? 1u : 0u); }
        }

        /// <summary>
        /// Time in milliseconds to wait for a response from the remote party when making a call. If not answered by the remote party, the call will automatically be disconnected with RCT_NOANSWER. 
        /// </summary>
        public uint NoAnswerTimeout
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.NoAnswerTimeout, value); }
        }

        /// <summary>
        /// Time in milliseconds to wait for a voice or data call to be connected before a TTimDiscReason. 
        /// </summary>
        public uint ConnectTimeout
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.ConnectTimeout, value); }
        }

        /// <summary>
        /// Inhibits the auto-holding after the second call is connected.  
        /// </summary>
        public bool NoHoldBeforeTransfer
        {
            set { this.SetUInt32Property(XCwrapper.CallPropertyType.NoHoldBeforeTransfer, value ? 1u : 0u); }
        }

        /****************** Callback functions *************************/

        /// <summary>
        /// Called when data is available for received on the call.
        /// </summary>
        /// <param name="DataAvailable">Amount of data availble in bytes.</param>
        override public void OnDataAvailable(UInt32 DataAvailable)
        {
        }

        /// <summary>
        /// Called when a voice record operation terminates.
        /// </summary>
        /// <param name="Reason">Reason for terminating the record operation.</param>
        override public void OnRecordVoiceEnded(XCwrapper.RecordEndReason Reason)
        {
        }

        /// <summary>
        /// Called when a voice send operation terminates.
        /// </summary>
        /// <param name="Reason">Reason for terminating the send operation.</param>
        override public void OnSendVoiceEnded(XCwrapper.SendVoiceEndReason Reason)
        {
        }

        /// <summary>
        /// Called when a voice send operation restarts.
        /// </summary>
        override public void OnSendVoiceRestarted()
        {
        }

        /// <summary>
        /// Called when a voice send operation is canceled.
        /// </summary>
        override public void OnSendVoiceCanceled()
        {
        }

        /// <summary>
        /// Called to report a state change of the call. Indicates that there has been a change in the progress state of the call.
        /// </summary>
        /// <param name="NewState">The new progress state of the call.</param>
        public virtual void OnCallProgress(XCwrapper.CallState NewState)
        {
        }

        /// <summary>
        /// Called  to report that the information about the call has changed. 
        /// </summary>
        public virtual void OnCallInfo()
        {
        }

        /// <summary>
        /// Called to report that early media capabilities are now available on a new call. 
        /// </summary>
        public virtual void OnEarlyDataChannelConnected()
        {
        }

        /// <summary>
        /// Called after a call has been successfully connected. 
        /// </summary>
        public virtual void OnCallConnected()
        {
        }

        /// <summary>
        /// Called when a call disconnects.
        /// </summary>
        public virtual void OnCallDisconnected()
        {
            // The default response to a disconnect is to close the native call. An override that
            // does not call the base keeps the handle open until Close is called some other way.
            this.Close();
        }

        /// <summary>
        /// Called for every page of a fax document. 
        /// </summary>
        public virtual void OnFaxPageSent()
        {
        }

        /// <summary>
        /// Called for each fax document that was sent. 
        /// </summary>
        public virtual void OnFaxSent()
        {
        }

        /// <summary>
        /// Called for every page of a fax document that is received. 
        /// </summary>
        public virtual void OnFaxPageReceived()
        {
        }

        /// <summary>
        /// Called after a fax has been received. 
        /// </summary>
        public virtual void OnFaxReceived()
        {
        }

        /// <summary>
        /// Called after an asynchronous SendData() completes.
        /// </summary>
        /// <param name="DataHandle">Is the handle passed to the associated SendData().</param>
        public virtual void OnDataSent(UInt32 DataHandle)
        {
        }

        /// <summary>
        /// Called for every DTMF digit received over a voice call. 
        /// </summary>
        /// <param name="DTMFDigit">The digit received.</param>
        public virtual void OnDTMFReceived(UInt32 DTMFDigit)
        {
        }

        /// <summary>
        /// Called when sending a sequence of DTMF digits over a voice call. 
        /// </summary>
        public virtual void OnSendDTMFToneEnded()
        {
        }

        /// <summary>
        /// Called when a single-frequency tone or a dual-frequency tone is detected.
        /// </summary>
        /// <param name="Tone">The continuous tone (single or dual) that was detected.</param>
        public virtual void OnToneDetected(XCwrapper.ContinuousTone Tone)
        {
        }
        
        /// <summary>
        /// Called when the sending of a continuous tone has finished.
        /// </summary>
        public virtual void OnSendToneEnded()
        {
        }

        /// <summary>
        /// Called after the Hold() command completes. 
        /// </summary>
        /// <param name="Result">The result. Only successfull if ReturnCode.SUCCESS.</param>
        public virtual void OnHoldCompleted(XCwrapper.ReturnCode Result)
        {
        }

        /// <summary>
        /// Called after the Retrieve() command completes. 
        /// </summary>
        /// <param name="Result">The result. Only successfull if ReturnCode.SUCCESS.</param>
        public virtual void OnRetrieveCompleted(XCwrapper.ReturnCode Result)
        {
        }

        /// <summary>
        /// Called after the SetupCallTransfer() command completes. 
        /// </summary>
        /// <param name="Result">The result. Only successfull if ReturnCode.SUCCESS.</param>
        public virtual void OnSetupTransferCompleted(XCwrapper.ReturnCode Result)
        {
        }

        /// <summary>
        /// Called after the CompleteCallTransfer() or BlindCallTransfer() command completes.
        /// </summary>
        /// <param name="Result">The result. Only successfull if ReturnCode.SUCCESS.</param>
        public virtual void OnTransferCompleted(XCwrapper.ReturnCode Result)
        {
        }

        /// <summary>
        /// Called after the LIConnect() command completes. 
        /// </summary>
        /// <param name="Participant">Points to the line interconnect call that is now connected.</param>
        public virtual void OnLIConnectCompleted(CallBase Participant)
        {
        }

        /// <summary>
        /// Called after the LIDisconnect() command completes. 
        /// </summary>
        /// <param name="Participant">Points to the line interconnect call that was disconnected.</param>
        public virtual void OnLIDisconnected(CallBase Participant)
        {
        }

        /// <summary>
        /// Called when a call is being disconnected. 
        /// </summary>
        public virtual void OnCallDisconnectNotify()
        {
        }

        /// <summary>
        /// Called when a call is being placed on hold. 
        /// </summary>
        public virtual void OnCallHoldNotify()
        {
        }

        /// <summary>
        /// Called when a call has been taken off hold. 
        /// </summary>
        public virtual void OnCallRetrievedNotify()
        {
        }

        /// <summary>
        /// Called when a call has been transferred 
        /// </summary>
        public virtual void OnCallTransferredNotify()
        {
        }

        /// <summary>
        /// Called when before sending a fax the and colaslecing the fax data if faxfiles were sent using AppendFaxFiles() or SendMultipleFaxfiles().
        /// </summary>
        public virtual void OnFaxDocumentSent()
        {
        }

        /// <summary>
        /// Called when the maximum Number of DTMF digits that should be processed has been reached.
        /// </summary>
        /// <param name="NumDigits">The amount of DTMF digits that were processed.</param>
        public virtual void OnDTMFMaxDigits(UInt32 NumDigits)
        {
        }

        /// <summary>
        /// Called when a termination digit was processed by the DTMF processing rules.
        /// </summary>
        /// <param name="Digit">The Digit to termiante the DTMF processing.</param>
        public virtual void OnDTMFTerminationDigit(UInt32 Digit)
        {
        }

        /// <summary>
        /// Called when a inter digit timeout is received.
        /// </summary>
        /// <param name="NumDigits">The amount of DTMF digits that were processed.</param>
        public virtual void OnDTMFInterDigitTimeout(UInt32 NumDigits)
        {
        }

        /// <summary>
        /// Called when a initial digit timeout is received.
        /// </summary>
        /// <param name="NumDigits">The amount of DTMF digits that were processed.</param>
        public virtual void OnDTMFInitialDigitTimeout(UInt32 NumDigits)
        {
        }

        /// <summary>
        /// Called when a max timeout is received.
        /// </summary>
        /// <param name="NumDigits">The amount of DTMF digits that were processed.</param>
        public virtual void OnDTMFMaxTimeout(UInt32 NumDigits)
        {
        }

        /// <summary>
        /// Used by the SDK to establish the outcome of fax sends or receives by returning detailed status messages.
        /// </summary>
        /// <param name="Type"></param>
        public virtual void OnDetailedFaxStatus(XCwrapper.FaxStatusType Type)
        {
        }

        /// <summary>
        /// Used to establish that a tone has been detected by a call that has a detector engaged. 
        /// </summary>
        public virtual void OnGenericToneDetected()
        {
        }

        /// <summary>
        /// Called when the call timer has expired. 
        /// </summary>
        public virtual void OnCallTimer()
        {
        }

        /// <summary>
        /// Called to the RTP statistics reporting interval has expired. 
        /// </summary>
        public virtual void OnRtpStatistics()
        {
        }

        /// <summary>
        /// Called when a T.38 statistics collection interval has expired. 
        /// </summary>
        public virtual void OnT38Statistics()
        {
        }

        /// <summary>
        /// When a SIP call receives a SIP network message, this event is fired. 
        /// </summary>
        /// <param name="MessageHandle">Identifies the SIP message received. </param>
        public virtual void OnSIPMessageReceived(IntPtr MessageHandle)
        {
        }

        /// <summary>
        /// Called when a SIP INFO message is sent and result available. 
        /// </summary>
        /// <param name="bSuccess">Indicates whether the INFO message has been sent successfully or not.</param>
        public virtual void OnSIPInfoMessageSent(bool bSuccess)
        {
        }

        /// <summary>
        /// Called when a SIP INFO message is received when previously enabled. 
        /// </summary>
        /// <param name="MessageHandle">Identifies the received SIP INFO message. This parameter can be passed to GetSIPInfoMessage() or GetSIPHeader() to retrieve the message contents or associated header values.</param>
        public virtual void OnSIPInfoMessageReceived(IntPtr MessageHandle)
        {
        }

        /// <summary>
        /// Called to determine SIP signaling status. 
        /// </summary>
        /// <param name="MessageHandle">Identifies the sent or received SIP message. This parameter can be passed to GetSIPSignaling() to retrieve details of the message.</param>
        public virtual void OnSIPSignaling(IntPtr MessageHandle)
        {
        }
    }
}
