// Stand-in for the SDK's XCwrapper: the instance, line device and call functions, answered by
// the simulated line devices in Simulation.cs and Call.cs.
using System;
using System.Text;
using System.Threading;
using XCsdk.net.Simulation;

namespace XCsdk.net
{
    public static partial class XCwrapper
    {
        static ReturnCode OnCall(IntPtr hdCall, Func<Call, ReturnCode> Action)
        {
            lock (Sim.Lock)
            {
                Call call = Sim.GetCall(hdCall);
                return (call == null) ? ReturnCode.ErrorInvalidState : Action(call);
            }
        }

        /// <summary>
        /// Runs the action on the application and line device (0 for every device); fails where
        /// either is unknown.
        /// </summary>
        static ReturnCode OnLine(IntPtr hApp, uint LineDevice, Func<App, Line, ReturnCode> Action)
        {
            lock (Sim.Lock)
            {
                App app = Sim.GetApp(hApp);
                Line line = Sim.GetLine(LineDevice);
                return (app == null || line == null) ? ReturnCode.ErrorInvalidState : Action(app, line);
            }
        }

        // Instance

        public static ReturnCode Initialize()
        {
            lock (Sim.Lock)
            {
                if (Sim.InitCount++ == 0)
                    Sim.Lines = new[] { new Line(1, "SIP line 1", true, 8), new Line(2, "ISDN line 2", false, 2) };
                return ReturnCode.Success;
            }
        }

        public static ReturnCode GetNumLineDevices(out uint NumLineDevices)
        {
            lock (Sim.Lock)
            {
                NumLineDevices = (Sim.Lines == null) ? 0 : (uint)Sim.Lines.Length;
                return (Sim.Lines == null) ? ReturnCode.ErrorInvalidState : ReturnCode.Success;
            }
        }

        public static ReturnCode Terminate()
        {
            lock (Sim.Lock)
            {
                if (Sim.InitCount == 0)
                    return ReturnCode.ErrorInvalidState;
                if (--Sim.InitCount == 0)
                    Sim.Lines = null;
                return ReturnCode.Success;
            }
        }

        public static ReturnCode RegisterCallback(out IntPtr hApp, EventCallback Callback, uint MaxConnections, uint RxBuffers, uint MaxBufferSize)
        {
            lock (Sim.Lock)
            {
                hApp = IntPtr.Zero;
                if (Sim.Lines == null || Callback == null)
                    return ReturnCode.ErrorInvalidState;
                App app = new App { Callback = Callback, Registered = true };
                Sim.Apps[app.Handle] = app;
                hApp = app.Handle;
                return ReturnCode.Success;
            }
        }

        /// <summary>
        /// The application's listens and timer end, and its calls are hung up and freed.
        /// </summary>
        public static ReturnCode Unregister(IntPtr hApp)
        {
            lock (Sim.Lock)
            {
                App app = Sim.GetApp(hApp);
                if (app == null)
                    return ReturnCode.ErrorInvalidState;
                foreach (Call call in new System.Collections.Generic.List<Call>(Sim.Calls.Values))
                {
                    if (call.App == app)
                        call.Close();
                }
                foreach (Line line in Sim.Lines ?? new Line[0])
                    line.Listeners.Remove(app);
                if (app.Timer != null)
                    app.Timer.Dispose();
                app.Registered = false;
                Sim.Apps.Remove(hApp);
                return ReturnCode.Success;
            }
        }

        /// <summary>
        /// Sets what the application takes on a line device (0: on every device); ListenType.None
        /// stops it. A called number limits it to offers for that number.
        /// </summary>
        public static ReturnCode Listen(IntPtr hApp, ListenType Type, uint LineDevice, string CalledNumber)
        {
            lock (Sim.Lock)
            {
                App app = Sim.GetApp(hApp);
                if (app == null || (LineDevice != 0 && Sim.GetLine(LineDevice) == null))
                    return ReturnCode.ErrorInvalidState;
                foreach (Line line in Sim.Lines)
                {
                    if (LineDevice != 0 && line.Id != LineDevice)
                        continue;
                    if (Type == ListenType.None)
                        line.Listeners.Remove(app);
                    else
                        line.Listeners[app] = CalledNumber;
                }
                return ReturnCode.Success;
            }
        }

        public static ReturnCode StartApplicationTimer(IntPtr hApp, uint WaitTime)
        {
            lock (Sim.Lock)
            {
                App app = Sim.GetApp(hApp);
                if (app == null)
                    return ReturnCode.ErrorInvalidState;
                if (app.Timer != null)
                    app.Timer.Dispose();
                Timer timer = null;
                timer = new Timer(State =>
                {
                    lock (Sim.Lock)
                    {
                        if (app.Timer != timer)
                            return;
                        app.Timer = null;
                        timer.Dispose();
                        Sim.Post(app, Event.ApplicationTimer, IntPtr.Zero, IntPtr.Zero, null);
                    }
                }, null, WaitTime, Timeout.Infinite);
                app.Timer = timer;
                return ReturnCode.Success;
            }
        }

        /// <summary>
        /// ErrorInvalidState where no timer runs (it has fired, or never started).
        /// </summary>
        public static ReturnCode StopApplicationTimer(IntPtr hApp)
        {
            lock (Sim.Lock)
            {
                App app = Sim.GetApp(hApp);
                if (app == null || app.Timer == null)
                    return ReturnCode.ErrorInvalidState;
                app.Timer.Dispose();
                app.Timer = null;
                return ReturnCode.Success;
            }
        }

        /// <summary>
        /// Line device 0 enables an instance-wide extension (ReinitNotify), any other one an
        /// extension of that device.
        /// </summary>
        public static ReturnCode EnableExtension(IntPtr hApp, uint LineDevice, Extension Ext)
        {
            return SetExtension(hApp, LineDevice, Ext, true);
        }

        public static ReturnCode DisableExtension(IntPtr hApp, uint LineDevice, Extension Ext)
        {
            return SetExtension(hApp, LineDevice, Ext, false);
        }

        static ReturnCode SetExtension(IntPtr hApp, uint LineDevice, Extension Ext, bool Enable)
        {
            lock (Sim.Lock)
            {
                App app = Sim.GetApp(hApp);
                Line line = Sim.GetLine(LineDevice);
                if (app == null || (LineDevice != 0 && line == null) || ((LineDevice == 0) != (Ext == Extension.ReinitNotify)))
                    return ReturnCode.ErrorInvalidState;
                System.Collections.Generic.HashSet<Extension> set = (line == null) ? app.Extensions : line.Extensions;
                if (Enable)
                    set.Add(Ext);
                else
                    set.Remove(Ext);
                return ReturnCode.Success;
            }
        }

        // Line devices

        public static ReturnCode GetLineDeviceInfo(uint LineDevice, ref LineDeviceInfo Info)
        {
            lock (Sim.Lock)
            {
                Line line = Sim.GetLine(LineDevice);
                if (line == null)
                    return ReturnCode.ErrorInvalidState;
                uint size = Info.Size;
                Info = line.Info;
                Info.Size = size;
                return ReturnCode.Success;
            }
        }

        public static ReturnCode GetDeviceName(uint LineDevice, StringBuilder Name, uint Capacity)
        {
            lock (Sim.Lock)
            {
                Line line = Sim.GetLine(LineDevice);
                if (line == null || line.Name.Length >= Capacity)
                    return (line == null) ? ReturnCode.ErrorInvalidState : ReturnCode.ErrorInsufficientBuffer;
                Name.Length = 0;
                Name.Append(line.Name);
                return ReturnCode.Success;
            }
        }

        public static bool CheckDeviceCapabilities(uint LineDevice, uint Capability)
        {
            lock (Sim.Lock)
            {
                Line line = Sim.GetLine(LineDevice);
                return line != null && line.Has(Capability);
            }
        }

        public static ReturnCode SetLineDeviceParamsFax(IntPtr hApp, uint LineDevice, ref LineDeviceParamsFax Params)
        {
            LineDeviceParamsFax values = Params;
            return OnLine(hApp, LineDevice, (app, line) => { line.Fax = values; return ReturnCode.Success; });
        }

        public static ReturnCode SetLineDeviceParamsVoice(IntPtr hApp, uint LineDevice, ref LineDeviceParamsVoice Params)
        {
            LineDeviceParamsVoice values = Params;
            return OnLine(hApp, LineDevice, (app, line) => { line.Voice = values; return ReturnCode.Success; });
        }

        public static ReturnCode MWIActivate(IntPtr hApp, uint LineDevice, ref MWIActivateParams Params)
        {
            return Mwi(hApp, LineDevice, Params.ReceivingUserNumber, Params.Handle);
        }

        public static ReturnCode MWIDeactivate(IntPtr hApp, uint LineDevice, ref MWIDeactivateParams Params)
        {
            return Mwi(hApp, LineDevice, Params.ReceivingUserNumber, Params.Handle);
        }

        /// <summary>
        /// A message waiting request completes with MWICompleted for its handle: reason 0, or the
        /// Q.850 cause (as 0x34xx) 69 where the line has no message waiting, 28 where no receiving
        /// user is given.
        /// </summary>
        static ReturnCode Mwi(IntPtr hApp, uint LineDevice, string ReceivingUser, uint Handle)
        {
            return OnLine(hApp, LineDevice, (app, line) =>
            {
                uint reason = !line.Has(400) ? 0x3445u : string.IsNullOrEmpty(ReceivingUser) ? 0x341Cu : 0u;
                Sim.Post(app, Event.MWICompleted, (IntPtr)Handle, (IntPtr)reason, null);
                return ReturnCode.Success;
            });
        }

        public static ReturnCode ReportSIPSignaling(uint LineDevice, bool bEnable)
        {
            lock (Sim.Lock)
            {
                Line line = Sim.GetLine(LineDevice);
                if (line == null || !line.Sip)
                    return ReturnCode.ErrorInvalidState;
                line.ReportSip = bEnable;
                return ReturnCode.Success;
            }
        }

        // Calls

        /// <summary>
        /// A new outgoing call on line device 1 (the LineDevice property chooses another before
        /// dialling).
        /// </summary>
        public static ReturnCode CreateCall(IntPtr hApp, IntPtr haCall, out IntPtr hdCall)
        {
            IntPtr handle = IntPtr.Zero;
            ReturnCode rc = OnLine(hApp, 1, (app, line) =>
            {
                handle = new Call(app, line, true) { AppHandle = haCall }.Handle;
                return ReturnCode.Success;
            });
            hdCall = handle;
            return rc;
        }

        public static ReturnCode Dial(IntPtr hdCall, string Destination)
        {
            return OnCall(hdCall, c => c.Dial(Destination));
        }

        public static ReturnCode AttachToCall(IntPtr hdCall, IntPtr haCall)
        {
            return OnCall(hdCall, c => { c.AppHandle = haCall; return ReturnCode.Success; });
        }

        public static ReturnCode GetCallInfo(IntPtr hdCall, ref CallInfo Info)
        {
            CallInfo info = Info;
            ReturnCode rc = OnCall(hdCall, c => { info = c.CurrentInfo; return ReturnCode.Success; });
            info.Size = Info.Size;
            Info = info;
            return rc;
        }

        public static ReturnCode CloseCall(IntPtr hdCall)
        {
            return OnCall(hdCall, c => { c.Close(); return ReturnCode.Success; });
        }

        public static ReturnCode Alert(IntPtr hdCall, IntPtr haCall)
        {
            return OnCall(hdCall, c => c.Alert(haCall));
        }

        public static ReturnCode Answer(IntPtr hdCall, IntPtr haCall, CallType Type)
        {
            return OnCall(hdCall, c => c.Answer(haCall, Type, VoiceOption.Default));
        }

        public static ReturnCode AnswerVoice(IntPtr hdCall, IntPtr haCall, uint VoiceOptions)
        {
            return OnCall(hdCall, c => c.Answer(haCall, CallType.Voice, (VoiceOption)VoiceOptions));
        }

        public static ReturnCode AnswerFax(IntPtr hdCall, IntPtr haCall, string LocalFaxId, string HeadLine, FaxMaxSpeed MaxSpeed, FaxOptions Options)
        {
            return OnCall(hdCall, c =>
            {
                c.Props[CallPropertyType.FaxLocalId] = LocalFaxId;
                c.Props[CallPropertyType.FaxHeadline] = HeadLine;
                c.Props[CallPropertyType.FaxMaxSpeed] = (uint)MaxSpeed;
                c.Props[CallPropertyType.FaxDisableECM] = ((Options & FaxOptions.DisableECM) != 0) ? 1u : 0u;
                c.Props[CallPropertyType.FaxDisableMMR] = ((Options & FaxOptions.DisableMMR) != 0) ? 1u : 0u;
                c.Props[CallPropertyType.FaxDisableMR] = ((Options & FaxOptions.DisableMR) != 0) ? 1u : 0u;
                return c.Answer(haCall, CallType.Fax, VoiceOption.Default);
            });
        }

        /// <summary>Ends an offered call with cause 21 (call rejected).</summary>
        public static ReturnCode Reject(IntPtr hdCall, bool bOtherMayTakeIt)
        {
            return OnCall(hdCall, c => (c.Outgoing || c.Active) ? ReturnCode.ErrorInvalidState : c.Hangup(21));
        }

        /// <summary>Ends the call with its DisconnectCause property, else cause 16 (normal clearing).</summary>
        public static ReturnCode Disconnect(IntPtr hdCall)
        {
            return OnCall(hdCall, c => c.Hangup(c.Get(CallPropertyType.DisconnectCause, 16u)));
        }

        public static ReturnCode Hold(IntPtr hdCall)
        {
            return OnCall(hdCall, c => c.Hold());
        }

        public static ReturnCode Retrieve(IntPtr hdCall)
        {
            return OnCall(hdCall, c => c.Retrieve());
        }

        public static ReturnCode BlindCallTransfer(IntPtr hdCall, string Destination, TransferOption Option)
        {
            return OnCall(hdCall, c => c.BlindTransfer(Destination));
        }

        public static ReturnCode CompleteCallTransfer(IntPtr hdCall, IntPtr hdConsult, TransferOption Option)
        {
            return OnCall(hdCall, c => c.CompleteTransfer(Sim.GetCall(hdConsult)));
        }

        public static ReturnCode ReportDTMF(IntPtr hdCall, bool bEnable)
        {
            return OnCall(hdCall, c => { c.ReportDtmf = bEnable; return ReturnCode.Success; });
        }

        public static ReturnCode SendDTMF(IntPtr hdCall, string Tones)
        {
            return OnCall(hdCall, c => c.SendDtmf(Tones));
        }

        /// <summary>
        /// The message with the handle of a SIPSignaling event, or for IntPtr.Zero the message the
        /// call is currently taking in (its latest received one); ErrorNoDataAvailable where there
        /// is none.
        /// </summary>
        public static ReturnCode GetSIPSignaling(IntPtr hdCall, IntPtr hMessage, out bool bReceived, ref SIPSignalingDetails Details, StringBuilder Buffer, uint Capacity, out uint SizeNeeded)
        {
            SipEntry message = null;
            ReturnCode rc = OnCall(hdCall, c =>
            {
                int index = (hMessage == IntPtr.Zero) ? c.Sip.FindLastIndex(m => m.Received) : (int)hMessage - 1;
                message = (index >= 0 && index < c.Sip.Count) ? c.Sip[index] : null;
                return (message == null) ? ReturnCode.ErrorNoDataAvailable : ReturnCode.Success;
            });
            bReceived = message != null && message.Received;
            SizeNeeded = (message == null) ? 0 : (uint)message.Text.Length + 1;
            Details.Transport = TransportProtocol.UDP;
            if (rc == ReturnCode.Success && Capacity < SizeNeeded)
                return ReturnCode.ErrorInsufficientBuffer;
            if (rc == ReturnCode.Success)
            {
                Buffer.Length = 0;
                Buffer.Append(message.Text);
            }
            return rc;
        }

        // Call properties: what was set on the call, what its far end set, and what the
        // simulation worked out for it.

        public static ReturnCode GetCallProperties(IntPtr hdCall, CallPropertyType Type, out uint Value)
        {
            uint value = 0;
            ReturnCode rc = OnCall(hdCall, c =>
            {
                value = (Type == CallPropertyType.LineDevice) ? c.Line.Id
                    : (Type == CallPropertyType.DiscReason) ? (uint)c.Info.DisconnectReason
                    : c.Get(Type, 0u);
                return ReturnCode.Success;
            });
            Value = value;
            return rc;
        }

        public static ReturnCode GetCallProperties(IntPtr hdCall, CallPropertyType Type, ref BinaryData Value, uint Size)
        {
            byte[] data = null;
            ReturnCode rc = OnCall(hdCall, c => { data = c.Get(Type, new byte[0]); return ReturnCode.Success; });
            if (rc == ReturnCode.Success)
            {
                Value.Data = Value.Data ?? new byte[255];
                Value.nDataLength = (byte)data.Length;
                Array.Copy(data, Value.Data, data.Length);
            }
            return rc;
        }

        public static ReturnCode GetCallProperties(IntPtr hdCall, CallPropertyType Type, StringBuilder Value, uint Capacity)
        {
            return OnCall(hdCall, c =>
            {
                string text = c.Text(Type);
                if (text.Length >= Capacity)
                    return ReturnCode.ErrorInsufficientBuffer;
                Value.Length = 0;
                Value.Append(text);
                return ReturnCode.Success;
            });
        }

        public static ReturnCode GetCallProperties(IntPtr hdCall, CallPropertyType Type, ref NumberInformation Value, uint Size)
        {
            NumberInformation value = Value;
            ReturnCode rc = OnCall(hdCall, c => { value = c.Get(Type, new NumberInformation()); return ReturnCode.Success; });
            Value = value;
            return rc;
        }

        public static ReturnCode SetCallProperties(IntPtr hdCall, CallPropertyType Type, ref CodecList Value)
        {
            CodecList list = Value;
            return OnCall(hdCall, c =>
            {
                if (list.Count > 0)
                    c.Codec = list.Codecs;
                return ReturnCode.Success;
            });
        }

        /// <summary>
        /// The LineDevice property moves a call not yet dialled to that device.
        /// </summary>
        public static ReturnCode SetCallProperties(IntPtr hdCall, CallPropertyType Type, uint Value)
        {
            return OnCall(hdCall, c =>
            {
                if (Type == CallPropertyType.LineDevice)
                {
                    Line line = Sim.GetLine(Value);
                    if (line == null || c.State != CallState.Null)
                        return ReturnCode.ErrorInvalidState;
                    c.Line = line;
                }
                c.Props[Type] = Value;
                return ReturnCode.Success;
            });
        }

        public static ReturnCode SetCallProperties(IntPtr hdCall, CallPropertyType Type, ref BinaryData Value)
        {
            byte[] data = new byte[Value.nDataLength];
            Array.Copy(Value.Data, data, data.Length);
            return OnCall(hdCall, c => { c.Props[Type] = data; return ReturnCode.Success; });
        }

        public static ReturnCode SetCallProperties(IntPtr hdCall, CallPropertyType Type, string Value)
        {
            return OnCall(hdCall, c => { c.Props[Type] = Value ?? ""; return ReturnCode.Success; });
        }

        public static ReturnCode SetCallProperties(IntPtr hdCall, CallPropertyType Type, ref NumberInformation Value, uint Size)
        {
            NumberInformation value = Value;
            return OnCall(hdCall, c => { c.Props[Type] = value; return ReturnCode.Success; });
        }
    }
}
