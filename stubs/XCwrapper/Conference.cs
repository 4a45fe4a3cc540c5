// Stand-in for the SDK's native library: a conference of calls on the simulated lines. Its members
// hear each other, and what the conference sends reaches every member's far end; what meets in one
// 20 ms slot is summed into one frame, for each member and for the conference's recording.
using System;
using System.Collections.Generic;
using System.Linq;
using static XCsdk.net.XCwrapper;

namespace XCsdk.net.Simulation
{
    internal sealed class Conference
    {
        internal readonly IntPtr Handle = Sim.NewHandle();
        internal readonly IntPtr AppHandle;
        internal readonly App App;
        internal readonly Dictionary<Call, ConferenceRight> Members = new Dictionary<Call, ConferenceRight>();
        internal Call Master;
        internal uint MaxMembers = 8;
        internal ConferenceOption Options;
        internal ConferenceRight DefRights = ConferenceRight.ListenSpeak;
        internal ConferenceSupervisor Supervisor;
        internal bool RxData;
        /// <summary>What the members said while RxData is on, not yet read with ReceiveAudio.</summary>
        internal readonly List<short> RxAudio = new List<short>();
        internal readonly Sound Sound;
        /// <summary>The sum of what the members said in the slot, null where none spoke.</summary>
        int[] m_Heard;
        /// <summary>Stands for the application in the event queue, so that a destroyed conference gets no more events.</summary>
        readonly App m_Events;
        volatile bool m_Destroyed;

        internal Conference(App App, IntPtr haConf)
        {
            this.App = App;
            AppHandle = haConf;
            m_Events = new App { Registered = true, Callback = (Handle, Code, Param1, Param2) =>
            {
                if (!m_Destroyed && App.Registered)
                    App.Callback(App.Handle, Code, Param1, Param2);
            } };
            Sound = new Sound(Samples => Members.Where(m => (m.Value & ConferenceRight.Listen) != 0).ToList().ForEach(m => m.Key.Transmit(Samples)), Post);
            Sim.Conferences[Handle] = this;
        }

        /// <summary>The member with the call handle, null where it is none.</summary>
        internal Call Member(IntPtr hdCall)
        {
            return Members.Keys.FirstOrDefault(m => m.Handle == hdCall);
        }

        internal void Post(Event Code, uint Param)
        {
            Sim.Post(m_Events, Code, AppHandle, (IntPtr)Param, null);
        }

        /// <summary>
        /// A connected call of the conference's application, in no other conference or
        /// interconnect, joins with the default rights; the first one becomes the master.
        /// </summary>
        internal ReturnCode Join(Call Call)
        {
            if (Call == null || Call.App != App || Call.State != CallState.Connected || Call.Conference != null || Call.Li != null || Members.Count >= MaxMembers)
                return ReturnCode.ErrorInvalidState;
            Call.Hearing();
            Members[Call] = DefRights;
            Call.Conference = this;
            Master = Master ?? Call;
            return ReturnCode.Success;
        }

        /// <summary>Joins the call, and raises ConferenceInfo.</summary>
        internal ReturnCode Add(Call Call)
        {
            ReturnCode rc = Join(Call);
            if (rc == ReturnCode.Success)
                Post(Event.ConferenceInfo, 0);
            return rc;
        }

        internal ReturnCode Remove(Call Call)
        {
            if (Call == null || !Members.Remove(Call))
                return ReturnCode.ErrorInvalidState;
            Call.Conference = null;
            if (Master == Call)
                Master = Members.Keys.FirstOrDefault();
            if (Supervisor.hdSupervisor == Call.Handle)
                Supervisor = new ConferenceSupervisor();
            Post(Event.ConferenceInfo, 0);
            return ReturnCode.Success;
        }

        internal void Destroy(bool DisconnectCalls)
        {
            foreach (Call call in Members.Keys.ToList())
            {
                Remove(call);
                if (DisconnectCalls)
                    call.Hangup(16);
            }
            Sound.End();
            m_Destroyed = true;
            Sim.Conferences.Remove(Handle);
        }

        /// <summary>
        /// The conference's 20 ms slot: what the members said in the one before, summed, goes
        /// into the conference's recording and to the application where it receives the
        /// conference's data; then the conference sends its part of the members' frames.
        /// </summary>
        internal void Tick()
        {
            if (m_Heard != null)
            {
                short[] heard = m_Heard.Select(s => Sound.Clip16(s)).ToArray();
                m_Heard = null;
                Sound.Hear(heard);
                if (RxData)
                {
                    RxAudio.AddRange(heard);
                    Post(Event.DataAvailable, (uint)RxAudio.Count);
                }
            }
            Sound.Tick();
        }

        /// <summary>
        /// What a member hears goes into the next frame of the other members that listen (a
        /// supervisor's only to the member it talks to), and into the sum the conference hears.
        /// </summary>
        internal void Heard(Call From, short[] Samples)
        {
            if ((Members[From] & ConferenceRight.Speak) == 0)
                return;
            bool whisper = Supervisor.bEnable && Supervisor.hdSupervisor == From.Handle;
            foreach (KeyValuePair<Call, ConferenceRight> member in Members.ToList())
            {
                if (member.Key != From && (member.Value & ConferenceRight.Listen) != 0 && (!whisper || member.Key.Handle == Supervisor.hdTalkTo))
                    member.Key.Transmit(Samples);
            }
            Sound.Mix(ref m_Heard, Samples);
        }
    }
}
