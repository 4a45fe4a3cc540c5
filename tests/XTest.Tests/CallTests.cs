/*
 * Exercises calls between two ends of one CommInstance through CommCall, with each end's SDK
 * callbacks turned into short text events on a queue that the test waits on. The constructor sets
 * the shared settings and starts the instance before each test, and Dispose stops it after each
 * one. Dial creates the calling CommCall, Host.OnIncomingCall wraps each offered handle in a new
 * Party, and TakeOffered hands that Party to the test. Tests then drive both ends and call Expect
 * in the order the events must arrive, because Expect discards every event it passes over.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Xunit;
using static XCsdk.net.XCwrapper;

namespace XTest.Tests
{
    /// <summary>
    /// Calls on the SDK stand-in's simulated lines, placed and taken through CommInstance and
    /// CommCall as the call dialog does. Line device 1 is the SIP line, 2 the ISDN line.
    /// </summary>
    public partial class CallTests : IDisposable
    {
        /// <summary>Records a call's events for the test to wait on.</summary>
        class Party : ICommCallEvents
        {
            /// <summary>
            /// Filled from SDK callback threads and drained by the test thread, so a thread-safe
            /// blocking queue is used; each entry is the text form that Expect compares against.
            /// </summary>
            readonly BlockingCollection<string> m_Events = new BlockingCollection<string>();
            /// <summary>
            /// Assigned right after the CommCall is built, by Dial or Host.OnIncomingCall;
            /// callbacks that read call info go through it.
            /// </summary>
            internal CommCall Call;
            /// <summary>The data received: 16-bit samples of a voice call, the document of a fax call.</summary>
            internal readonly MemoryStream Received = new MemoryStream();
            /// <summary>
            /// Chooses how OnDataAvailable reads: raw bytes when set, 16-bit PCM when clear;
            /// SendTwoPages sets it on the receiving end.
            /// </summary>
            internal bool Fax;
            /// <summary>The last RTP statistics: interval, cumulated.</summary>
            internal volatile RtpStatistics[] Rtp;

            /// <summary>Waits up to 5 s for the event, passing over others.</summary>
            internal void Expect(string Event)
            {
                // Events that do not match are consumed, so a test that expects B before A loses A
                // and fails later on it.
                string next;
                DateTime end = DateTime.Now.AddSeconds(5);
                // The remaining time is recomputed on each pass and clamped at 0, because TryTake
                // rejects negative timeouts other than -1, and -1 would wait forever. When the
                // deadline passes, TryTake returns false and the loop ends.
                while (m_Events.TryTake(out next, Math.Max(0, (int)(end - DateTime.Now).TotalMilliseconds)))
                {
                    if (next == Event)
                        return;
                }
                Assert.Fail("No " + Event);
            }

            /// <summary>
            /// CallState names such as Ringing, Connected and OnHold become the event text
            /// directly.
            /// </summary>
            public void OnCallProgress(CallState NewState) { m_Events.Add(NewState.ToString()); }
            public void OnCallInfo() { m_Events.Add("CallInfo"); }
            public void OnEarlyDataChannelConnected() { }
            public void OnCallConnected() { m_Events.Add("CallConnected"); }
            public void OnCallDisconnected()
            {
                CallInfo info;
                Call.GetCallInfo(out info);
                // Masking keeps the low seven bits of the cause; for example 0x90 & 0x7F gives 16,
                // so the event reads "CallDisconnected 16 ActiveDisconnect". The call info is read
                // inside the callback, while the call still holds it.
                m_Events.Add("CallDisconnected " + (info.dwISDNCause & 0x7F) + " " + info.DisconnectReason);
            }
            public void OnCallHoldNotify() { m_Events.Add("HoldNotify"); }
            public void OnCallRetrievedNotify() { m_Events.Add("RetrievedNotify"); }
            public void OnSendVoiceEnded(SendVoiceEndReason Reason) { m_Events.Add("SendVoiceEnded"); }
            public void OnSendVoiceCanceled() { m_Events.Add("SendVoiceCanceled"); }
            /// <summary>
            /// The digit arrives as a character code, so 35 is recorded as "DTMF #".
            /// </summary>
            public void OnDTMFReceived(uint DTMFDigit) { m_Events.Add("DTMF " + (char)DTMFDigit); }
            /// <summary>Reads the data as the call dialog does.</summary>
            public void OnDataAvailable(uint DataAvailable)
            {
                // For voice the buffer is twice the count, so each reported unit is taken as one
                // 2-byte sample; for fax the count is used as bytes. Only the number of bytes
                // actually read is appended to Received.
                byte[] data = new byte[Fax ? DataAvailable : DataAvailable * 2];
                uint read;
                if (Fax)
                    Call.ReceiveData(data, out read);
                else
                    Call.ReceiveAudio(data, out read, AudioFormat.Raw_PCM_8K16BitMono);
                Received.Write(data, 0, (int)read);
            }
            public void OnFaxPageSent() { m_Events.Add("FaxPageSent"); }
            /// <summary>
            /// The text carries the remote fax id and the page count, for example "FaxSent Called
            /// 2" after two pages to the end whose local id is Called.
            /// </summary>
            public void OnFaxSent() { m_Events.Add("FaxSent" + FaxResult()); }
            public void OnFaxPageReceived() { m_Events.Add("FaxPageReceived"); }
            public void OnFaxReceived() { m_Events.Add("FaxReceived" + FaxResult()); }
            string FaxResult()
            {
                CallInfo info;
                Call.GetCallInfo(out info);
                return " " + info.RemoteFaxId + " " + info.dwFaxPages;
            }
            public void OnFaxDocumentSent() { m_Events.Add("FaxDocumentSent"); }
            public void OnDetailedFaxStatus(FaxStatusType Type)
            {
                // The status type is a set of flags, and only the phase report is turned into an
                // event such as "Phase C".
                if ((Type & FaxStatusType.PhaseReport) != 0)
                    m_Events.Add("Phase " + Call.FaxT30Phase);
            }
            public void OnRtpStatistics()
            {
                RtpStatistics interval, cumulated;
                Call.GetRtpStatistics(out interval, out cumulated);
                Rtp = new[] { interval, cumulated };
                // The event names the transmit and receive codecs of the interval, for example
                // "Rtp G711alaw G711alaw".
                m_Events.Add("Rtp " + interval.TxActiveCodec.Codec + " " + interval.RxActiveCodec.Codec);
            }
            public void OnT38Statistics() { }
            public void OnSIPSignaling(IntPtr MessageHandle)
            {
                SIPSignalingDetails details = new SIPSignalingDetails();
                bool received;
                string message = Call.GetSIPSignaling(MessageHandle, out received, ref details);
                // Only the start line, up to the first carriage return, is kept, with "< " for
                // received and "> " for sent messages, matching the strings
                // SipMessagesOfTheCallAreReported expects.
                m_Events.Add((received ? "< " : "> ") + message.Substring(0, message.IndexOf('\r')));
            }
        }

        /// <summary>The program's host part: offered calls get a CommCall, MWI results are kept.</summary>
        class Host : ICommInstanceEvents
        {
            /// <summary>
            /// Filled on the SDK thread as calls arrive; TakeOffered waits on it for up to 5 s.
            /// </summary>
            internal readonly BlockingCollection<Party> Offered = new BlockingCollection<Party>();
            /// <summary>
            /// Each entry is "handle reason" in the order the completions arrive.
            /// </summary>
            internal readonly BlockingCollection<string> Mwi = new BlockingCollection<string>();

            public void OnIncomingCall(IntPtr hSdkCall, ref CallInfo info)
            {
                // The Party is the event sink of the new CommCall, so every event of the offered
                // call lands in its queue from the start.
                Party party = new Party();
                party.Call = new CommCall(party, hSdkCall);
                Offered.Add(party);
            }
            public void OnMwiCompleted(uint Handle, uint Reason) { Mwi.Add(Handle + " " + Reason); }
            public void OnReInitializeNotify() { }
        }

        readonly Host m_Host = new Host();
        readonly CommInstance m_Instance;

        public CallTests()
        {
            // The settings object is shared by all tests, and
            // SetOptionsChoosesTheControllerAndListensThere changes it, so each test resets it
            // here to controller 1 with local number 100. That number shows up as the calling
            // number at the far end.
            Properties.Settings.Default.ControllerNumber = 1;
            Properties.Settings.Default.IncomingUseAllController = false;
            Properties.Settings.Default.SignalIncomingCalls = true;
            Properties.Settings.Default.LocalPhoneNumber = "100";
            m_Instance = new CommInstance(m_Host);
            // Start must succeed before SetOptions; xUnit runs this constructor and Dispose around
            // every test.
            Assert.True(m_Instance.Start());
            m_Instance.SetOptions(Properties.Settings.Default);
        }

        public void Dispose()
        {
            Assert.True(m_Instance.Stop());
        }

        Party Dial(string Number, CallType Type = CallType.Voice)
        {
            Party caller = new Party();
            caller.Call = new CommCall(caller, m_Instance);
            caller.Call.LineDevice = m_Instance.LineDevice;
            caller.Call.CallType = Type;
            // The called end reads "Alice" back as CallingName and from the INVITE.
            caller.Call.CallingName = "Alice";
            caller.Call.Dial(Number);
            return caller;
        }

        Party TakeOffered()
        {
            Party called;
            Assert.True(m_Host.Offered.TryTake(out called, 5000));
            return called;
        }

        Party[] Connect(string Number)
        {
            Party caller = Dial(Number);
            Party called = TakeOffered();
            // Both ends must report CallConnected before the pair is returned, so tests can use
            // the call at once; index 0 is the caller and 1 the called end.
            called.Call.Answer(CallType.Voice);
            caller.Expect("CallConnected");
            called.Expect("CallConnected");
            return new[] { caller, called };
        }

        [Fact]
        public void SetOptionsChoosesTheControllerAndListensThere()
        {
            Properties.Settings.Default.ControllerNumber = 2;
            m_Instance.SetOptions(Properties.Settings.Default);
            // Controller 2 selects line device 2, the ISDN line, with two channels and no message
            // waiting.
            Assert.Equal(2u, m_Instance.LineDevice);
            Assert.Equal(2u, m_Instance.Channels);
            Assert.False(m_Instance.IsSipDevice);
            Assert.False(m_Instance.IsMessageWaitingSupported);

            Party caller = new Party();
            caller.Call = new CommCall(caller, m_Instance);
            // LineDevice is left unset here, and the dial is expected to end with cause 18 and
            // NormalCallClearing.
            caller.Call.Dial("200");
            caller.Expect("CallDisconnected 18 NormalCallClearing");

            Properties.Settings.Default.ControllerNumber = 3;
            m_Instance.SetOptions(Properties.Settings.Default);
            // Controller 3 maps back to line device 1, the SIP line, with eight channels.
            Assert.Equal(1u, m_Instance.LineDevice);
            Assert.Equal(8u, m_Instance.Channels);
            Assert.True(m_Instance.IsSipDevice);
            Assert.True(m_Instance.IsMessageWaitingSupported);
        }

        [Fact]
        public void CallIsOfferedBackAlertedAnsweredAndHungUp()
        {
            Party caller = Dial("200");
            Party called = TakeOffered();
            Assert.Equal("200", called.Call.CalledNumber);
            Assert.Equal("100", called.Call.CallingNumber);
            Assert.Equal("Alice", called.Call.CallingName);
            // Alert on the called end is what produces Ringing at the caller; Answer then gives
            // Connected followed by CallConnected.
            called.Call.Alert();
            caller.Expect("Ringing");
            called.Call.Answer(CallType.Voice);
            caller.Expect("Connected");
            caller.Expect("CallConnected");
            called.Expect("CallConnected");
            called.Call.Disconnect();
            // The end that hangs up reports ActiveDisconnect, while the far end reports
            // NormalCallClearing with the same cause 16.
            called.Expect("CallDisconnected 16 ActiveDisconnect");
            caller.Expect("CallDisconnected 16 NormalCallClearing");
        }

        [Fact]
        public void RejectEndsTheCallerWithCallRejected()
        {
            Party caller = Dial("200");
            TakeOffered().Call.Reject(false);
            // Reject(false) reaches the caller as cause 21.
            caller.Expect("CallDisconnected 21 NormalCallClearing");
        }

        [Fact]
        public void HoldAndRetrieveReachTheFarEnd()
        {
            Party[] call = Connect("200");
            call[0].Call.Hold();
            // The holding end sees the OnHold state, while the far end gets only the notify;
            // Retrieve brings the holding end back to Connected.
            call[0].Expect("OnHold");
            call[1].Expect("HoldNotify");
            call[0].Call.Retrieve();
            call[0].Expect("Connected");
            call[1].Expect("RetrievedNotify");
        }

        [Fact]
        public void DtmfDigitsReachTheFarEnd()
        {
            Party[] call = Connect("200");
            // Digits are reported only after ReportDTMF(true); each character of "4#" arrives as
            // its own event, in order.
            call[1].Call.ReportDTMF(true);
            call[0].Call.SendDTMF("4#");
            call[1].Expect("DTMF 4");
            call[1].Expect("DTMF #");
        }

        [Fact]
        public void BlindTransferOffersTheFarEndToTheNewNumber()
        {
            Party[] call = Connect("200");
            // The called end's own leg ends with ActiveDisconnect; the original caller is then
            // offered to 300 with its calling number 100 kept.
            call[1].Call.BlindCallTransfer("300", TransferOption.CallDeflection);
            call[1].Expect("CallDisconnected 16 ActiveDisconnect");
            Party third = TakeOffered();
            Assert.Equal("300", third.Call.CalledNumber);
            Assert.Equal("100", third.Call.CallingNumber);
            third.Call.Answer(CallType.Voice);
            // The caller learns of the new party through a CallInfo event, after which
            // ConnectedNumber reads 300.
            call[0].Expect("CallInfo");
            Assert.Equal("300", call[0].Call.ConnectedNumber);
        }

        [Fact]
        public void DeflectionOffersTheCallToTheNewNumber()
        {
            Party caller = Dial("200");
            // Deflecting before answering offers the call to 300 with 200 as the redirecting
            // number, and the caller still gets Ringing when the new end alerts.
            TakeOffered().Call.BlindCallTransfer("300", TransferOption.CallDeflection);
            Party deflected = TakeOffered();
            Assert.Equal("300", deflected.Call.CalledNumber);
            Assert.Equal("200", deflected.Call.RedirectingNumber);
            deflected.Call.Alert();
            caller.Expect("Ringing");
        }

        [Fact]
        public void AttendedTransferJoinsTheFarEnds()
        {
            Party[] first = Connect("201");
            Party[] second = Connect("202");
            // Both caller legs end with ActiveDisconnect, and the DTMF sent from the first called
            // end arriving at the second proves the two called ends are joined.
            first[0].Call.CompleteCallTransfer(second[0].Call);
            first[0].Expect("CallDisconnected 16 ActiveDisconnect");
            second[0].Expect("CallDisconnected 16 ActiveDisconnect");
            second[1].Call.ReportDTMF(true);
            first[1].Call.SendDTMF("7");
            second[1].Expect("DTMF 7");
        }

        [Fact]
        public void SipMessagesOfTheCallAreReported()
        {
            Party caller = Dial("200");
            Party called = TakeOffered();
            SIPSignalingDetails details = new SIPSignalingDetails();
            bool received;
            // A zero handle on the called end yields the received INVITE, which SipMessage parses
            // for the calling name, contact, user agent and media port.
            SipMessage invite = new SipMessage(DateTime.Now, called.Call.GetSIPSignaling(IntPtr.Zero, out received, ref details), received, "UDP");
            Assert.True(invite.Received && invite.Invite);
            Assert.Equal("Alice", invite.CallingName);
            Assert.NotEqual("", invite.Contact + invite.UserAgent + invite.MediaPort);
            called.Call.Alert();
            called.Call.Answer(CallType.Voice);
            caller.Call.Disconnect();
            // Expect skips other messages, so these six must appear in this order among the
            // caller's signaling: INVITE out, 180 and 200 in, then ACK, BYE and the final 200.
            foreach (string message in new[] { "> INVITE sip:200@127.0.0.1 SIP/2.0", "< SIP/2.0 180 Ringing", "< SIP/2.0 200 OK",
                "> ACK sip:200@127.0.0.1 SIP/2.0", "> BYE sip:200@127.0.0.1 SIP/2.0", "< SIP/2.0 200 OK" })
                caller.Expect(message);
        }

        [Fact]
        public void MessageWaitingCompletesOnTheSipLineOnly()
        {
            Assert.True(m_Instance.MwiActivate(1, "200", "", "900", 2, 7));
            Assert.True(m_Instance.MwiActivate(2, "200", "", "900", 2, 8));
            Assert.True(m_Instance.MwiDeactivate(1, "200", "900", 9));
            string result;
            Assert.True(m_Host.Mwi.TryTake(out result, 5000));
            Assert.Equal("7 0", result);
            Assert.True(m_Host.Mwi.TryTake(out result, 5000));
            Assert.NotEqual("8 0", result);
            Assert.True(m_Host.Mwi.TryTake(out result, 5000));
            Assert.Equal("9 0", result);
        }

        /// <summary>Plays the audio into the call as CallDialog.StartPlay does.</summary>
        static void Play(Party From, WaveAudio Audio)
        {
            VoiceDescriptorMemory descriptor = new VoiceDescriptorMemory();
            descriptor.DataFormat = AudioFormat.Raw_PCM_8K16BitMono;
            descriptor.DataLength = (uint)Audio.DataLength;
            descriptor.DataSource = VoiceDataSource.Memory;
            // GetBuffer gives an unmanaged pointer to the samples; the announcement test copies
            // from it afterwards and then frees it with FreeBuffer.
            descriptor.pBuffer = Audio.GetBuffer();
            descriptor.PositionFormat = VoicePositionFormat.Bytes;
            // The descriptor carries its own marshaled size.
            descriptor.Size = (uint)Marshal.SizeOf(typeof(VoiceDescriptorMemory));
            // The single-item list plays the one descriptor; SendVoiceEnded is raised on the
            // sending end when it finishes.
            From.Call.SendVoiceEx(new ArrayList { descriptor }, false, 0);
        }

        [Fact]
        public void AnnouncementArrivesAtTheFarEnd()
        {
            Party[] call = Connect("200");
            WaveAudio announcement = new WaveAudio(Properties.Resources.Announcement);
            Play(call[0], announcement);
            call[0].Expect("SendVoiceEnded");
            call[0].Call.Disconnect();
            // The caller hung up, so the receiving end reports NormalCallClearing; by then all
            // received audio has been appended to Received.
            call[1].Expect("CallDisconnected 16 NormalCallClearing");
            byte[] sent = new byte[announcement.DataLength], received = call[1].Received.ToArray();
            Marshal.Copy(announcement.GetBuffer(), sent, 0, sent.Length);
            announcement.FreeBuffer();
            // The announcement starts with a 20 ms frame, silence before and after; the line's
            // G.711 A-law keeps each sample within half its quantization step (silence is 8).
            Func<int, int, bool> near = (At, i) => Math.Abs(BitConverter.ToInt16(received, At + i) - BitConverter.ToInt16(sent, i)) <= Math.Abs(BitConverter.ToInt16(sent, i)) / 32 + 16;
            // Candidate starts step by 320 bytes, which is 160 samples or 20 ms at 8 kHz. With
            // 24000 received and 16000 sent bytes, that gives 8000/320 + 1 = 26 offsets from 0 to
            // 8000, and the first offset where every sample is near is taken.
            int start = Enumerable.Range(0, (received.Length - sent.Length) / 320 + 1).Select(f => f * 320)
                .Where(At => Enumerable.Range(0, sent.Length / 2).All(i => near(At, 2 * i))).DefaultIfEmpty(-1).First();
            Assert.NotEqual(-1, start);
            // Every sample outside the matched span must lie within ±8, the allowed silence level.
            Assert.All(Enumerable.Range(0, received.Length / 2).Where(i => i < start / 2 || i >= (start + sent.Length) / 2), i => Assert.InRange(BitConverter.ToInt16(received, 2 * i), -8, 8));
        }

        [Fact]
        public void RtpStatisticsMeasureTheFramesOfTheWholeCall()
        {
            DateTime begin = DateTime.Now;
            Party[] call = Connect("200");
            // A 200 ms report interval with ten reports expected covers about 2 s, which spans the
            // announcement and silence after it.
            call[1].Call.RtpReportStatisticsInterval = 200;
            Play(call[0], new WaveAudio(Properties.Resources.Announcement));
            // A frame every 20 ms, during the 1 s announcement and after it, with the codec.
            for (int i = 0; i < 10; i++)
                call[1].Expect("Rtp G711alaw G711alaw");
            RtpStatistics[] rtp = call[1].Rtp;
            // The lower bound of 95 packets fits at least 1.9 s of 20 ms frames; the upper bound
            // is the elapsed time in frames plus 2, for example 3000 ms giving 152.
            Assert.InRange(rtp[0].PacketsTotal + rtp[1].PacketsTotal, 95u, (uint)((DateTime.Now - begin).TotalMilliseconds / 20) + 2);
            // The frames arrive at the media clock's 10 ms ticks, not exactly at their 20 ms slots.
            Assert.NotEqual(0u, rtp[1].JitterMax);
            foreach (RtpStatistics figures in rtp)
            {
                // On a loss-free line, none of the loss, overlap, error or early counts may be set
                // in either the interval or the cumulated figures.
                Assert.Equal(0u, figures.PacketLossConditions + figures.PacketsOverlapping + figures.PacketsError + figures.PacketsEarly);
                Assert.InRange(figures.JitterAvarage, 0u, figures.JitterMax);
            }
        }

        /// <summary>A two-page TIFF: 32x12 pels at 204x98 dpi, then 32x24 pels at 204x196 dpi.</summary>
        internal const string TwoPages = "SUkqAEgAAADw8PDwDw8PD/Dw8PAPDw8P8PDw8A8PDw/w8PDwDw8PD/Dw8PAPDw8P8PDw8A8PDw/MAAAAAQAAAGIAAAABAAAADAAAAQQAAQAAACAAAAABAQQAAQAAAAwAAAACAQMAAQAAAAEAAAADAQMAAQAAAAEAAAAGAQMAAQAAAAAAAAARAQQAAQAAAAgAAAAVAQMAAQAAAAEAAAAWAQQAAQAAAAwAAAAXAQQAAQAAADAAAAAaAQUAAQAAADgAAAAbAQUAAQAAAEAAAAAoAQMAAQAAAAIAAABOAQAADw8PD/Dw8PAPDw8P8PDw8A8PDw/w8PDwDw8PD/Dw8PAPDw8P8PDw8A8PDw/w8PDwDw8PD/Dw8PAPDw8P8PDw8A8PDw/w8PDwDw8PD/Dw8PAPDw8P8PDw8A8PDw/w8PDwzAAAAAEAAADEAAAAAQAAAAwAAAEEAAEAAAAgAAAAAQEEAAEAAAAYAAAAAgEDAAEAAAABAAAAAwEDAAEAAAABAAAABgEDAAEAAAAAAAAAEQEEAAEAAADeAAAAFQEDAAEAAAABAAAAFgEEAAEAAAAYAAAAFwEEAAEAAABgAAAAGgEFAAEAAAA+AQAAGwEFAAEAAABGAQAAKAEDAAEAAAACAAAAAAAAAA==";

        /// <summary>A fax call as the call dialog answers it; the answering end may accept polling.</summary>
        Party[] ConnectFax(bool Polling)
        {
            Party caller = Dial("200", CallType.Fax);
            caller.Call.FaxLocalId = "Caller";
            Party called = TakeOffered();
            called.Call.FaxLocalId = "Called";
            // Polling is enabled on the answering end before Answer, so it applies to the
            // connection being set up.
            called.Call.FaxEnablePolling = Polling;
            called.Call.Answer(CallType.Fax);
            foreach (Party end in new[] { caller, called })
            {
                // Reporting is switched on for both ends before waiting for the connection, so the
                // phase events of the transfer are queued.
                end.Call.EnableFaxStatusReporting = true;
                end.Expect("CallConnected");
            }
            return new[] { caller, called };
        }

        /// <summary>Sends the document as CallDialog.DataChannelUp does; answers the receiver's file.</summary>
        static string SendTwoPages(Party Sender, Party Receiver)
        {
            string document = Path.GetTempFileName(), received = Path.GetTempFileName();
            // The document is written to a temporary file because SendFax takes a path.
            File.WriteAllBytes(document, Convert.FromBase64String(TwoPages));
            Receiver.Fax = true;
            // With FaxPassReceiveData set, the received document also comes through
            // OnDataAvailable, and Fax makes that handler keep it as raw bytes.
            Receiver.Call.FaxPassReceiveData = true;
            // The receiver is set up before the sender starts; the returned path is where the
            // received TIFF is written.
            Receiver.Call.ReceiveFax(received, FaxFormat.TIFF_G4);
            Sender.Call.SendFax(document, FaxFormat.Autodetect);
            return received;
        }

        [Fact]
        public void TwoPageFaxArrivesAsTheFile()
        {
            Party[] call = ConnectFax(false);
            string received = SendTwoPages(call[0], call[1]);
            // Each page produces Phase C, Phase D and a page event, after the single Phase B. The
            // final result names the peer's local id and 2 pages.
            foreach (string sent in new[] { "Phase B", "Phase C", "Phase D", "FaxPageSent", "Phase C", "Phase D", "FaxPageSent", "FaxSent Called 2", "CallDisconnected 16 NormalCallClearing" })
                call[0].Expect(sent);
            foreach (string got in new[] { "Phase B", "Phase C", "Phase D", "FaxPageReceived", "Phase C", "Phase D", "FaxPageReceived", "FaxReceived Caller 2", "CallDisconnected 16 NormalCallClearing" })
                call[1].Expect(got);
            // The stored file and the bytes passed through OnDataAvailable must both equal the
            // sent document byte for byte.
            Assert.Equal(Convert.FromBase64String(TwoPages), File.ReadAllBytes(received));
            Assert.Equal(Convert.FromBase64String(TwoPages), call[1].Received.ToArray());
            // Once the call is gone, its page quality can't be read.
            call[1].Call.Close();
            // Reading the property after Close throws the SDK's exception type.
            Assert.Throws<XCsdk.net.Framework.XCsdkException>(() => call[1].Call.FaxPageQualityDetails);
        }

        [Fact]
        public void PollingTurnsTheDirection()
        {
            Party[] call = ConnectFax(true);
            CallInfo info;
            call[0].Call.GetCallInfo(out info);
            // The calling end sees polling as active, so the called end becomes the sender in the
            // transfer that follows.
            Assert.True(info.bPollingActive);
            string received = SendTwoPages(call[1], call[0]);
            // The caller now receives, with the called end's id and two pages.
            call[0].Expect("FaxReceived Called 2");
            Assert.Equal(Convert.FromBase64String(TwoPages), File.ReadAllBytes(received));
        }
    }
}
