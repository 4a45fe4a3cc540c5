// Stand-in for the SDK's native library and the line devices behind it: two simulated line
// devices in the process. A call dialled on a line is offered back to the application listening
// there (loopback), and every event reaches the registered callback from one stand-in thread, in
// the order the simulation raised it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using static XCsdk.net.XCwrapper;

namespace XCsdk.net.Simulation
{
    /// <summary>
    /// The simulation's state, shared by all registered applications. Every change happens under
    /// Lock; events are queued under it and delivered outside it.
    /// </summary>
    internal static partial class Sim
    {
        internal static readonly object Lock = new object();
        internal static Line[] Lines;
        internal static int InitCount;
        internal static readonly Dictionary<IntPtr, App> Apps = new Dictionary<IntPtr, App>();
        internal static readonly Dictionary<IntPtr, Call> Calls = new Dictionary<IntPtr, Call>();
        static long s_NextHandle = 0x100;
        static BlockingCollection<Action> s_Events;

        internal static IntPtr NewHandle()
        {
            return (IntPtr)Interlocked.Increment(ref s_NextHandle);
        }

        internal static Line GetLine(uint Id)
        {
            return (Lines != null && Id >= 1 && Id <= Lines.Length) ? Lines[Id - 1] : null;
        }

        internal static App GetApp(IntPtr hApp)
        {
            App app;
            return Apps.TryGetValue(hApp, out app) ? app : null;
        }

        internal static Call GetCall(IntPtr hdCall)
        {
            Call call;
            return Calls.TryGetValue(hdCall, out call) ? call : null;
        }

        /// <summary>
        /// Queues an event for the application. For a call event the application handle is read
        /// when the event is delivered (AttachToCall may bind it meanwhile); a closed call gets no
        /// more events, and a disconnect of a call without application handle carries the call
        /// handle instead.
        /// </summary>
        internal static void Post(App App, Event Code, IntPtr Param1, IntPtr Param2, Call Call)
        {
            if (App == null)
                return;
            if (s_Events == null)
            {
                s_Events = new BlockingCollection<Action>();
                Thread thread = new Thread(() => { foreach (Action Deliver in s_Events.GetConsumingEnumerable()) Deliver(); });
                thread.IsBackground = true;
                thread.Name = "XCwrapper stand-in events";
                thread.Start();
            }
            s_Events.Add(() =>
            {
                if (Call != null)
                {
                    if (Call.Closed)
                        return;
                    Param1 = Call.AppHandle;
                    if (Param1 == INVALID_APP_CALL_HANDLE && Code == Event.CallDisconnected)
                        Param2 = Call.Handle;
                }
                if (App.Registered)
                    App.Callback(App.Handle, Code, Param1, Param2);
            });
        }
    }

    /// <summary>
    /// A registered application: its callback, instance-wide extensions and application timer.
    /// </summary>
    internal partial class App
    {
        internal readonly IntPtr Handle = Sim.NewHandle();
        internal EventCallback Callback;
        internal bool Registered;
        internal readonly HashSet<Extension> Extensions = new HashSet<Extension>();
        internal Timer Timer;
    }

    /// <summary>
    /// A line device: what it offers, and what the applications set on it.
    /// </summary>
    internal partial class Line
    {
        internal LineDeviceInfo Info;
        internal string Name;
        internal bool Sip, ReportSip;
        internal LineDeviceParamsVoice Voice;
        internal LineDeviceParamsFax Fax;
        /// <summary>The listening applications, each with its called number (null or empty for any).</summary>
        internal readonly Dictionary<App, string> Listeners = new Dictionary<App, string>();
        internal readonly HashSet<Extension> Extensions = new HashSet<Extension>();

        internal Line(uint Id, string Name, bool Sip, uint Channels)
        {
            this.Name = Name;
            this.Sip = Sip;
            Info.Channels = Channels;
            Info.CapiControllerId = Id;
            Info.SerialNumber = 1000 + Id;
            Info.HardwareLineIndex = Id - 1;
            Info.bFaxSupported = Info.bHoldRetrieveSupported = Info.bTransferSupported = Info.bCallDeflectionSupported = true;
            Info.bVoIPSupport = Sip;
        }

        internal uint Id
        {
            get { return Info.CapiControllerId; }
        }

        /// <summary>
        /// Answers CheckDeviceCapabilities: 100 PSTN, 101 IP, 102 analog, 200 SIP, 201 H.323, 400 message waiting.
        /// </summary>
        internal bool Has(uint Capability)
        {
            return Capability == 100 ? !Sip : (Capability == 101 || Capability == 200 || Capability == 400) ? Sip : false;
        }

        /// <summary>
        /// The device's local number for a call of the type: from SetLineDeviceParamsVoice or
        /// SetLineDeviceParamsFax, the other one where that is empty.
        /// </summary>
        internal string LocalNumber(CallType Type)
        {
            string voice = Voice.LocalNumber ?? "", fax = Fax.LocalNumber ?? "";
            return (Type == CallType.Fax ? (fax.Length > 0 ? fax : voice) : (voice.Length > 0 ? voice : fax));
        }

        internal int ChannelsInUse
        {
            get { return Sim.Calls.Values.Count(c => c.Line == this && c.State != CallState.Null && c.State != CallState.Disconnected); }
        }
    }
}
