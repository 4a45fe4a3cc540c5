/*
 * Drives the Framework end to end on the simulated lines: each test acts on one end of a call,
 * conference or instance and waits for the text that the other end's overrides record. Probe,
 * Meeting and Watcher turn Framework callbacks into strings on a BlockingCollection, and Expect
 * takes strings from it until the wanted one appears. Answered sets up the common start: an
 * outgoing Probe on m_Instance, and the offered call from TakeOffered detached into a second Probe
 * and answered, with both ends connected. Expect removes the events it skips, so each test waits
 * for events in the order they arrive.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Text;
using XCsdk.net.Framework;
using XTest.Properties;
using Xunit;
using static XCsdk.net.XCwrapper;

namespace XTest.Tests
{
    /// <summary>
    /// The Framework's call, conference and line device calls that the call dialog doesn't make,
    /// on the simulated lines, through subclasses as a Framework caller writes them.
    /// </summary>
    public partial class CallTests
    {
        /// <summary>
        /// Takes events until one equals Event. Each TryTake waits up to 5000 ms, so the wait
        /// restarts after every unwanted event, and the test fails only after 5 s with nothing new.
        /// Skipped events are removed, so a later Expect can't find them.
        /// </summary>
        static void Expect(BlockingCollection<string> Events, string Event)
        {
            string next;
            while (Events.TryTake(out next, 5000))
            {
                if (next == Event)
                    return;
            }
            Assert.Fail("No " + Event);
        }

        /// <summary>A call that records the events it gets.</summary>
        class Probe : CallBase
        {
            readonly BlockingCollection<string> m_Events = new BlockingCollection<string>();
            internal CallBase Participant;

            /// <summary>
            /// A Probe built without an instance gets its call from Connect, ConnectVoice or
            /// ConnectFax. One built with an instance already holds a call, so Create on it throws.
            /// One built from a handle wraps an SDK call detached from another object.
            /// </summary>
            internal Probe() { }
            internal Probe(InstanceBase Instance) : base(Instance) { }
            internal Probe(IntPtr hSdkCall) : base(hSdkCall) { }

            internal void Expect(string Event) { CallTests.Expect(m_Events, Event); }

            void Add(string Event) { m_Events.Add(Event); }
            public override void OnCallProgress(CallState NewState) { Add(NewState.ToString()); }
            public override void OnCallConnected() { Add("CallConnected"); }
            /// <summary>
            /// The only override here that also passes its event on to CallBase.
            /// </summary>
            public override void OnCallDisconnected() { Add("CallDisconnected"); base.OnCallDisconnected(); }
            public override void OnDataAvailable(uint DataAvailable) { Add("DataAvailable"); }
            public override void OnDataSent(uint DataHandle) { Add("DataSent " + DataHandle); }
            public override void OnSendVoiceEnded(SendVoiceEndReason Reason) { Add("SendVoiceEnded"); }
            public override void OnSendVoiceRestarted() { Add("SendVoiceRestarted"); }
            public override void OnRecordVoiceEnded(RecordEndReason Reason) { Add("RecordVoiceEnded " + Reason); }
            public override void OnDTMFMaxDigits(uint NumDigits) { Add("DTMFMaxDigits " + NumDigits); }
            public override void OnDTMFTerminationDigit(uint Digit) { Add("DTMFTerminationDigit " + (char)Digit); }
            public override void OnDTMFInterDigitTimeout(uint NumDigits) { Add("DTMFInterDigitTimeout " + NumDigits); }
            public override void OnDTMFInitialDigitTimeout(uint NumDigits) { Add("DTMFInitialDigitTimeout " + NumDigits); }
            public override void OnDTMFMaxTimeout(uint NumDigits) { Add("DTMFMaxTimeout " + NumDigits); }
            public override void OnSendToneEnded() { Add("SendToneEnded"); }
            public override void OnToneDetected(ContinuousTone Tone) { Add("ToneDetected " + Tone); }
            public override void OnGenericToneDetected() { Add("GenericToneDetected"); }
            public override void OnSetupTransferCompleted(ReturnCode Result) { Add("SetupTransferCompleted " + Result); }
            public override void OnTransferCompleted(ReturnCode Result) { Add("TransferCompleted " + Result); }
            public override void OnCallDisconnectNotify() { Add("CallDisconnectNotify"); }
            public override void OnCallTransferredNotify() { Add("CallTransferredNotify"); }
            public override void OnCallTimer() { Add("CallTimer"); }
            /// <summary>
            /// Keeps the participant so a test can check which call the interconnect joined.
            /// </summary>
            public override void OnLIConnectCompleted(CallBase Participant) { this.Participant = Participant; Add("LIConnectCompleted"); }
            public override void OnLIDisconnected(CallBase Participant) { Add("LIDisconnected"); }
            /// <summary>
            /// Reads the User-Agent header of the received message by its handle and records its
            /// value after the event name.
            /// </summary>
            public override void OnSIPMessageReceived(IntPtr MessageHandle) { Add("SIPMessageReceived " + GetSIPHeader(MessageHandle, new StringBuilder("User-Agent"))); }
            public override void OnSIPInfoMessageSent(bool bSuccess) { Add("SIPInfoMessageSent " + bSuccess); }
            public override void OnSIPInfoMessageReceived(IntPtr MessageHandle) { Add("SIPInfoMessageReceived " + GetSIPInfoMessage(MessageHandle)); }
        }

        class Meeting : ConferenceBase
        {
            internal readonly BlockingCollection<string> Events = new BlockingCollection<string>();

            internal Meeting(InstanceBase Instance, CallBase FirstMember) : base(Instance, FirstMember) { }

            /// <summary>
            /// The base handles the event before Members.Length is read, and that count is recorded
            /// with the event name.
            /// </summary>
            public override void OnConferenceInfo() { base.OnConferenceInfo(); Events.Add("ConferenceInfo " + Members.Length); }
            public override void OnDataAvailable(uint DataAvailable) { Events.Add("DataAvailable"); }
            public override void OnSendVoiceEnded(SendVoiceEndReason Reason) { Events.Add("SendVoiceEnded"); }
        }

        /// <summary>The program's instance, with the events CommInstance leaves to its base.</summary>
        class Watcher : CommInstance
        {
            internal readonly BlockingCollection<string> Events = new BlockingCollection<string>();

            internal Watcher() : base(null) { }

            public override void OnApplicationTimer() { Events.Add("ApplicationTimer"); }
            /// <summary>
            /// Records the device number and the status flags. Layer1 and Layer2 together print as
            /// "Layer1, Layer2", which is the text the timer test waits for.
            /// </summary>
            public override void OnDeviceStatusChanged(uint LineDevice, DeviceStatusEvents StatusType) { Events.Add(LineDevice + " " + StatusType); }
        }

        /// <summary>An answered call on line device 1: the caller and the called end.</summary>
        Probe[] Answered(string Number)
        {
            // The caller dials on m_Instance. The offered side comes from TakeOffered, and its SDK
            // handle is detached from the CommCall and wrapped in a Probe so its events are
            // recorded here. Both ends must report CallConnected, caller first, before the pair is
            // returned.
            Probe caller = new Probe(m_Instance);
            caller.Dial(Number);
            Probe called = new Probe(TakeOffered().Call.Detach());
            called.Answer(CallType.Voice);
            caller.Expect("CallConnected");
            called.Expect("CallConnected");
            return new[] { caller, called };
        }

        [Fact]
        public void ConnectProceedingDetachAttachAndTheOneShotListen()
        {
            m_Instance.ListenAll(ListenType.All);
            Probe caller = new Probe();
            // Dials 200 on line device 2 with 150 as the calling number. The offered call must
            // show both, and a second Connect on the same Probe is refused.
            caller.ConnectVoice(m_Instance, "200", 2, "150", "", VoiceOption.Default);
            Assert.Throws<InvalidOperationException>(() => caller.Connect(m_Instance, "201", CallType.Voice, 2));
            CommCall offered = TakeOffered().Call;
            Assert.Equal("150", offered.CallingNumber);
            Assert.Equal(2u, offered.LineDevice);
            offered.Proceeding();
            // Detach hands the SDK handle to the new Probe, and the CommCall can't give it out a
            // second time.
            Probe called = new Probe(offered.Detach());
            Assert.Throws<InvalidOperationException>(() => offered.Detach());
            // Switching to fax and back before answering leaves the call type on voice, the last
            // one set.
            called.SetCallTypeFax("", "", FaxMaxSpeed.Automatic, FaxOptions.Default);
            Assert.Equal(CallType.Fax, called.CallType);
            called.SetCallTypeVoice(VoiceOption.Default);
            called.AnswerVoice(VoiceOption.Default);
            caller.Expect("CallConnected");
            Assert.Equal(CallType.Voice, called.CallType);

            Probe fax = new Probe(m_Instance);
            Assert.Throws<InvalidOperationException>(() => fax.Create(m_Instance));
            fax.Close();
            fax = new Probe();
            fax.ConnectFax(m_Instance, "300", 1, "", "", "FAX 1", "", FaxMaxSpeed.Max14400, FaxOptions.Default);
            CommCall unattended = TakeOffered().Call;
            Assert.Equal(CallType.Fax, unattended.CallType);
            // The unattended offer's handle is kept after detaching. Once the fax call that made
            // it is disconnected, wrapping that handle in a new Probe is expected to throw.
            IntPtr handle = unattended.Detach();
            fax.Disconnect();
            called.Disconnect();
            caller.Expect("CallDisconnected");
            Assert.Throws<XCsdkException>(() => new Probe(handle));
        }

        [Fact]
        public void VoiceIsSentPausedMovedAndRecordedIntoAWaveFile()
        {
            Probe[] call = Answered("200");
            // A unique temporary name keeps this recording apart from any other file.
            string file = Path.Combine(Path.GetTempPath(), "xtest-" + Guid.NewGuid().ToString("N") + ".wav");
            call[1].RecordVoiceFile(file, AudioFormat.Raw_PCM_8K16BitMono, 0);
            WaveAudio announcement = new WaveAudio(Resources.Announcement);
            // The announcement's PCM data is sent from memory, in the same 8 kHz 16-bit mono
            // format that the far end records.
            VoiceDescriptorMemory voice = new VoiceDescriptorMemory { DataFormat = AudioFormat.Raw_PCM_8K16BitMono, DataLength = (uint)announcement.DataLength, pBuffer = announcement.GetBuffer() };
            call[0].SetVolume(Volume.Minus6dB, Direction.Play);
            call[0].AppendVoice(ref voice);
            // Sending is paused so the position can be moved. A forward to offset 12000 in file 1
            // works, a rewind to 14000 (ahead of 12000) is expected to throw, and the position
            // read back stays at 12000.
            call[0].PauseSend();
            VoicePosition position = new VoicePosition { FileNameId = 1, Offset = 12000 };
            call[0].ForwardSend(ref position);
            position.Offset = 14000;
            Assert.Throws<XCsdkException>(() => call[0].RewindSend(ref position));
            call[0].GetSendPosition(ref position);
            Assert.Equal(12000u, position.Offset);
            call[0].ContinueSend();
            call[0].Expect("SendVoiceRestarted");
            call[0].Expect("SendVoiceEnded");
            // The record position is read before stopping and becomes the lower bound for the data
            // size checked below.
            call[1].GetRecordPosition(ref position);
            call[1].StopRecording();
            call[1].Expect("RecordVoiceEnded Stopped");
            byte[] wave = File.ReadAllBytes(file);
            // In the 44-byte WAV header, offset 20 holds the format (1 for PCM) and offset 34
            // holds the bits per sample.
            Assert.Equal(1, BitConverter.ToInt16(wave, 20));
            Assert.Equal(16, BitConverter.ToInt16(wave, 34));
            // The call goes on hearing silence after the announcement.
            Assert.InRange(BitConverter.ToUInt32(wave, 40), position.Offset, position.Offset + 8000);
            // wave.Length / 2 - 22 counts the 16-bit samples after the 44-byte header; for
            // example, a 16044-byte file holds 8000 samples. The loudest of them must lie between
            // 3900 and 4100.
            Assert.InRange(Enumerable.Range(0, wave.Length / 2 - 22).Max(i => BitConverter.ToInt16(wave, 44 + 2 * i)), 3900, 4100);

            // The recording is appended in A-law with 1 as the last argument, where 0 was used
            // before, and it ends with MaxRecordTime rather than a stop.
            call[1].RecordAppendVoiceFile(file, AudioFormat.Raw_aLaw8K8BitMono, 1);
            // A recording already runs on this call, so starting another is expected to throw.
            Assert.Throws<XCsdkException>(() => call[1].RecordVoiceFile(file, AudioFormat.Raw_PCM_8K16BitMono, 0));
            call[1].PauseRecording();
            call[1].ContinueRecording();
            call[0].AppendVoice(ref voice);
            call[1].Expect("RecordVoiceEnded MaxRecordTime");
            byte[] appended = File.ReadAllBytes(file);
            // Format 6 is A-law. The bound counts the earlier data at half its byte size (one byte
            // per earlier 16-bit sample) plus more than 7000 new bytes: with 16000 earlier data
            // bytes, the file must exceed 44 + 8000 + 7000 = 15044 bytes.
            Assert.Equal(6, BitConverter.ToInt16(appended, 20));
            Assert.True(appended.Length > 44 + (wave.Length - 44) / 2 + 7000);
            announcement.FreeBuffer();
            File.Delete(file);
        }

        [Fact]
        public void DtmfDigitsAreCollectedUnderTheRules()
        {
            Probe[] call = Answered("200");
            // With # as the termination digit, sending 12# ends collection at the #, and the
            // buffer keeps the # as well.
            call[1].SetDTMFProcessingRules(ProcessingGroup.Received, TerminationDigit.Pound, 0, 0, 0, 0);
            call[0].SendDTMF("12#");
            call[1].Expect("DTMFTerminationDigit #");
            Assert.Equal("12#", call[1].GetDTMFBuffer());
            call[1].ClearDTMFBuffer();
            // At two digits the max-digits event fires with 2, yet the third digit sent still
            // lands in the buffer, which then reads 345.
            call[1].SetDTMFProcessingRules(ProcessingGroup.Received, TerminationDigit.None, 2, 0, 0, 0);
            call[0].SendDTMF("345");
            call[1].Expect("DTMFMaxDigits 2");
            Assert.Equal("345", call[1].GetDTMFBuffer());
            call[1].ClearDTMFBuffer();
            // Only an inter-digit timeout is set, so a single digit 6 followed by a pause gives
            // the event with 1.
            call[1].SetDTMFProcessingRules(ProcessingGroup.Received, TerminationDigit.None, 0, 50, 0, 0);
            call[0].SendDTMF("6");
            call[1].Expect("DTMFInterDigitTimeout 1");
            // The buffer still holds the 6, so the initial-digit timeout reports 1. After the
            // clear that follows, the max timeout reports 0.
            call[1].SetDTMFProcessingRules(ProcessingGroup.Sent, TerminationDigit.None, 0, 0, 50, 0);
            call[1].Expect("DTMFInitialDigitTimeout 1");
            call[1].ClearDTMFBuffer();
            call[1].SetDTMFProcessingRules(ProcessingGroup.Received, TerminationDigit.None, 0, 0, 0, 50);
            call[1].Expect("DTMFMaxTimeout 0");
        }

        [Fact]
        public void TonesAreSentReportedAndDetected()
        {
            Probe[] call = Answered("200");
            call[1].ReportTones(true);
            // ReportTones yields ToneDetected with the tone's name, and DetectSingleTone yields
            // GenericToneDetected, whose measured frequencies are read next.
            call[1].DetectSingleTone(0, 10, 10, -40, 0, 0);
            // A last argument of 0 keeps the tone going until StopContinuousTone, which then gives
            // SendToneEnded; a second stop, with no tone left, is expected to throw. With 1 below,
            // SendToneEnded arrives without any stop.
            call[0].SendContinuousTone(ContinuousTone.FaxCED, 0);
            call[1].Expect("ToneDetected FaxCED");
            call[1].Expect("GenericToneDetected");
            ToneDetectorResults result;
            call[1].GetToneDetectorResult(out result);
            Assert.InRange(result.Frequency1, 2090u, 2110u);
            Assert.Equal(0u, result.Frequency2);
            call[0].StopContinuousTone();
            call[0].Expect("SendToneEnded");
            Assert.Throws<XCsdkException>(() => call[0].StopContinuousTone());
            // The single-tone detector is stopped before the dual-tone detector is set.
            call[1].DetectorStop();
            call[1].DetectDualTone(0, 10, 10, -40, 10, 10);
            call[0].SendContinuousTone(ContinuousTone.BusyTone, 1);
            call[1].Expect("ToneDetected BusyTone");
            call[1].Expect("GenericToneDetected");
            call[1].GetToneDetectorResult(out result);
            Assert.InRange(result.Frequency1, 470u, 490u);
            Assert.InRange(result.Frequency2, 610u, 630u);
            call[0].Expect("SendToneEnded");
        }

        [Fact]
        public void DataReachesAFarEndThatReceivesData()
        {
            Probe[] call = Answered("200");
            // Three bytes go out with data handle 7, which comes back in the DataSent event.
            call[0].SendData(new byte[] { 1, 2, 3 }, 3, 7);
            call[0].Expect("DataSent 7");
            byte[] data = new byte[8];
            uint received;
            // Before EnableRxData the far end receives nothing, even though data was sent.
            call[1].ReceiveData(data, out received);
            Assert.Equal(0u, received);
            call[1].EnableRxData(true);
            // Only the first two of the three bytes are sent, so just 4 and 5 arrive. Take
            // compares only the received bytes of the 8-byte buffer.
            call[0].SendData(new byte[] { 4, 5, 6 }, 2, 8);
            call[1].Expect("DataAvailable");
            call[1].ReceiveData(data, out received);
            Assert.Equal(new byte[] { 4, 5 }, data.Take((int)received));
        }

        [Fact]
        public void FaxDocumentsAppendedDuringTheSendFollowIt()
        {
            Party[] call = ConnectFax(false);
            string more = Path.GetTempFileName();
            File.WriteAllBytes(more, Convert.FromBase64String(TwoPages));
            // Appending before the send has started is expected to throw. After SendTwoPages,
            // AppendFaxFiles takes the same file as a second document, and four pages are reported
            // on both ends.
            Assert.Throws<XCsdkException>(() => call[0].Call.AppendFax(more, FaxFormat.Autodetect, true));
            SendTwoPages(call[0], call[1]);
            call[0].Call.AppendFaxFiles(new[] { more }, FaxFormat.Autodetect, true);
            call[0].Expect("FaxDocumentSent");
            call[0].Expect("FaxDocumentSent");
            call[0].Expect("FaxSent Called 4");
            call[1].Expect("FaxReceived Caller 4");
            File.Delete(more);
        }

        [Fact]
        public void ConsultationCallIsSetUpAndTransferred()
        {
            Probe[] call = Answered("200");
            Probe consultation = new Probe();
            // Setting up the transfer puts the first call on hold before the completion event. The
            // same consultation call can't be used for a second setup.
            call[1].SetupCallTransfer(consultation, "300");
            call[1].Expect("OnHold");
            call[1].Expect("SetupTransferCompleted Success");
            Assert.Throws<ArgumentException>(() => call[1].SetupCallTransfer(consultation, "301"));
            Probe third = new Probe(TakeOffered().Call.Detach());
            third.Answer(CallType.Voice);
            consultation.Expect("CallConnected");
            call[1].CompleteCallTransfer(consultation);
            call[1].Expect("TransferCompleted Success");
            // Completing the transfer tells both remaining far ends that they were disconnected
            // and transferred, and it ends the consultation call.
            call[0].Expect("CallDisconnectNotify");
            call[0].Expect("CallTransferredNotify");
            third.Expect("CallDisconnectNotify");
            third.Expect("CallTransferredNotify");
            consultation.Expect("CallDisconnected");
        }

        [Fact]
        public void TimersFireAndTheIsdnLineReportsItsLayers()
        {
            // A second instance, started and stopped here, watches line device 2 while the call is
            // made on m_Instance.
            Watcher watcher = new Watcher();
            Assert.True(watcher.Start());
            try
            {
                LineDevice isdn = watcher.GetLineDevice(2);
                isdn.SetLineDeviceStatusEvents(DeviceStatusEvents.Layer1 | DeviceStatusEvents.Layer2);
                isdn.Listen();
                // Layer 1 stays deactivated until a call runs on the line. Placing one raises both
                // layers and reports them as one status change, and disconnecting lowers them
                // again.
                Assert.Equal(Layer1Status.Deactivated, isdn.Layer1Status);
                Probe caller = new Probe();
                caller.Connect(m_Instance, "200", CallType.Voice, 2);
                Expect(watcher.Events, "2 Layer1, Layer2");
                Assert.Equal(Layer2Status.Activated, isdn.Layer2Status);
                caller.StartCallTimer(10);
                caller.Expect("CallTimer");
                // A timer that has already fired can't be stopped, so both StopCallTimer and
                // StopApplicationTimer give false.
                Assert.False(caller.StopCallTimer());
                caller.Disconnect();
                Expect(watcher.Events, "2 Layer1, Layer2");
                Assert.Equal(Layer1Status.Deactivated, isdn.Layer1Status);
                watcher.StartApplicationTimer(10);
                Expect(watcher.Events, "ApplicationTimer");
                Assert.False(watcher.StopApplicationTimer());
            }
            finally
            {
                watcher.Stop();
            }
        }

        [Fact]
        public void ConferenceMembersHearTheConferenceAndEachOther()
        {
            Probe[] first = Answered("201");
            Probe[] second = Answered("202");
            Meeting meeting = new Meeting(m_Instance, first[1]);
            // The constructor already made the conference with its first member, so Create throws.
            Assert.Throws<InvalidOperationException>(() => meeting.Create(m_Instance.hApp));
            meeting.AddMember(second[1]);
            Expect(meeting.Events, "ConferenceInfo 2");
            Assert.True(meeting.IsConferenceMaster(first[1]));
            meeting.SetConferenceMaster(second[1]);
            Assert.False(meeting.IsConferenceMaster(first[1]));
            // With two members already in, a maximum of 2 makes adding a third member throw.
            meeting.MaxMembers = 2;
            Assert.Throws<XCsdkException>(() => meeting.AddMember(first[0]));
            meeting.SetMemberRights(first[1], ConferenceRight.Listen);
            Assert.Equal(ConferenceRight.Listen, meeting.GetMemberRights(first[1]));

            WaveAudio announcement = new WaveAudio(Resources.Announcement);
            // The announcement is played into the conference. Each member's far end must detect it
            // as a tone, and the conference itself gets SendVoiceEnded.
            VoiceDescriptorMemory voice = new VoiceDescriptorMemory { DataFormat = AudioFormat.Raw_PCM_8K16BitMono, DataLength = (uint)announcement.DataLength, Duration = 3200, pBuffer = announcement.GetBuffer() };
            first[0].DetectSingleTone(0, 10, 10, -40, 0, 0);
            second[0].DetectSingleTone(0, 10, 10, -40, 0, 0);
            meeting.AppendVoice(ref voice);
            first[0].Expect("GenericToneDetected");
            second[0].Expect("GenericToneDetected");
            Expect(meeting.Events, "SendVoiceEnded");
            announcement.FreeBuffer();

            // A beep from one member's far end reaches another member's far end, and, with
            // receiving enabled, it also reaches the conference's own data.
            meeting.EnableRxData(true);
            first[0].ReportTones(true);
            second[0].SendContinuousTone(ContinuousTone.Beep, 1);
            first[0].Expect("ToneDetected Beep");
            Expect(meeting.Events, "DataAvailable");
            // Destroying with true takes the member calls down too, which first[0] sees as
            // CallDisconnected.
            meeting.Destroy(true);
            first[0].Expect("CallDisconnected");
        }

        /// <summary>How many 20 ms frames of a 16-bit WAV file carry 1100 Hz or 2100 Hz (Goertzel), and how many both.</summary>
        static int[] TonesInFrames(string File)
        {
            byte[] wave = System.IO.File.ReadAllBytes(File);
            int[] frames = new int[2];
            // Walks 20 ms frames (160 samples, or 320 bytes, at 8 kHz 16-bit) starting from the
            // end of the 44-byte header. A partial last frame is skipped.
            for (int at = 44; at + 320 <= wave.Length; at += 320)
            {
                int heard = new[] { 1100.0, 2100.0 }.Count(f =>
                {
                    // Goertzel with k = 2cos(2πf/8000): k ≈ 1.299 for 1100 Hz and k ≈ -0.157 for
                    // 2100 Hz. Both tones fall on whole 50 Hz bins of a 160-sample frame.
                    double k = 2 * Math.Cos(2 * Math.PI * f / 8000), s1 = 0, s2 = 0;
                    for (int i = 0; i < 160; i++)
                    {
                        double s0 = BitConverter.ToInt16(wave, at + 2 * i) + k * s1 - s2;
                        s2 = s1;
                        s1 = s0;
                    }
                    // The squared magnitude is about (80·A)² for a sine of amplitude A, so the
                    // 1e10 threshold needs A above about 1250.
                    return s1 * s1 + s2 * s2 - k * s1 * s2 > 1e10;
                });
                // frames[0] counts frames with either tone, and frames[1] counts those with both.
                frames[0] += (heard > 0) ? 1 : 0;
                frames[1] += (heard == 2) ? 1 : 0;
            }
            return frames;
        }

        [Fact]
        public void ConferenceMixesTwoMembersTalkingAtOnce()
        {
            Probe[] first = Answered("201"), second = Answered("202"), third = Answered("203");
            Meeting meeting = new Meeting(m_Instance, first[1]);
            meeting.AddMember(second[1]);
            meeting.AddMember(third[1]);
            string[] files = { Path.GetTempFileName(), Path.GetTempFileName() };
            // The third member's far end and the conference record while the first two far ends
            // send the CNG and CED tones, which are the 1100 Hz and 2100 Hz that TonesInFrames
            // looks for.
            third[0].RecordVoiceFile(files[0], AudioFormat.Raw_PCM_8K16BitMono, 0);
            meeting.RecordVoiceFile(files[1], AudioFormat.Raw_PCM_8K16BitMono, 0);
            first[0].SendContinuousTone(ContinuousTone.FaxCNG, 1);
            second[0].SendContinuousTone(ContinuousTone.FaxCED, 1);
            first[0].Expect("SendToneEnded");
            second[0].Expect("SendToneEnded");
            // Recording runs a little past the end of the tones before both recordings stop.
            System.Threading.Thread.Sleep(200);
            third[0].StopRecording();
            meeting.StopRecording();
            // 1 s of both: about 50 frames (8,000 samples), nearly all of them with both tones.
            foreach (string file in files)
            {
                int[] frames = TonesInFrames(file);
                Assert.InRange(frames[0], 45, 55);
                Assert.InRange(frames[1], 40, frames[0]);
                File.Delete(file);
            }
            meeting.Destroy(true);
        }

        [Fact]
        public void InterconnectedCallsLetTheirFarEndsHearEachOther()
        {
            Probe[] first = Answered("201");
            Probe[] second = Answered("202");
            // A call can't be interconnected with itself.
            Assert.Throws<XCsdkException>(() => first[1].LIConnect(first[1]));
            first[1].LIConnect(second[1]);
            first[1].Expect("LIConnectCompleted");
            Assert.Same(second[1], first[1].Participant);
            first[1].LIEnableRxData(true);
            second[0].ReportTones(true);
            // With the calls interconnected, a tone from one far end is heard by the other. With
            // LI receive data on, the first called end gets a full 320-byte buffer.
            first[0].SendContinuousTone(ContinuousTone.DialTone, 1);
            second[0].Expect("ToneDetected DialTone");
            byte[] data = new byte[320];
            uint received;
            first[1].ReceiveData(data, out received);
            Assert.Equal(320u, received);
            // Ending the interconnect is reported to the other call.
            first[1].LIDisconnect(false);
            second[1].Expect("LIDisconnected");
        }

        [Fact]
        public void SipHeadersAndInfoMessagesReachTheFarEnd()
        {
            // User-Agent is registered on line device 1 before the call, so its value can be read
            // from messages received on that line's calls.
            m_Instance.GetLineDevice(1).RegisterSIPHeader(1, "User-Agent");
            Probe[] call = Answered("200");
            call[1].ReportSIPInfoMessages(true);
            // The caller sends an INFO message and then gets a SIP message carrying the User-Agent
            // value, plus a successful sent event. Asking for a Contact header with IntPtr.Zero is
            // expected to throw.
            call[0].SendSIPInfoMessage("Signal=5", IntPtr.Zero);
            call[0].Expect("SIPMessageReceived XTest SDK stand-in");
            call[0].Expect("SIPInfoMessageSent True");
            Assert.Throws<XCsdkException>(() => call[0].GetSIPHeader(IntPtr.Zero, new StringBuilder("Contact")));
            call[1].Expect("SIPInfoMessageReceived Signal=5");

            m_Instance.ListenAll(ListenType.All);
            Probe isdn = new Probe();
            // On the ISDN line device 2 a SIP INFO message can't go out, so the sent event reports
            // False.
            isdn.Connect(m_Instance, "300", CallType.Voice, 2);
            new Probe(TakeOffered().Call.Detach()).Answer(CallType.Voice);
            isdn.Expect("CallConnected");
            isdn.SendSIPInfoMessage("Signal=6", IntPtr.Zero);
            isdn.Expect("SIPInfoMessageSent False");
        }
    }
}
