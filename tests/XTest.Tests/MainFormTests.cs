/*
 * Drives the main form end to end. xUnit builds a new instance per test, so each test gets a
 * freshly constructed form with reset settings and its own temporary folder, which is deleted on
 * dispose. Private fields and handlers are reached by reflection, so renaming one breaks these
 * tests at run time, not at compile time. Calls are placed from one call dialog and offered in
 * another dialog of the same form. Their events arrive asynchronously, so checks on call state go
 * through WaitFor, which pumps the message loop until a condition holds. The fax tests build a
 * TIFF page themselves and count the pages of the file received.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using static XCsdk.net.XCwrapper;

namespace XTest.Tests
{
    /// <summary>
    /// The program's jobs, run from the main form as the program starts it: the form is shown
    /// under Xvfb and driven through its controls' handlers; the calls go to the SDK stand-in's
    /// loopback line 1.
    /// </summary>
    public class MainFormTests : IDisposable
    {
        readonly MainForm m_Form;
        /// <summary>
        /// The folder is named by a new GUID per instance, so recordings and fax pages from
        /// separate tests do not share a folder.
        /// </summary>
        readonly string m_SpeakerFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public MainFormTests()
        {
            Directory.CreateDirectory(m_SpeakerFolder);
            // Set before the form is constructed. SpeakerPlaysTheFarEndIntoTheWaveDevice looks for
            // the written .wav file in this folder.
            Environment.SetEnvironmentVariable("XTEST_WAVEOUT_DIR", m_SpeakerFolder);
            // Resetting the shared default settings keeps values changed by an earlier test, such
            // as LocalPhoneNumber, IncomingAnswerFax or FaxAcceptPolling, out of this one.
            Properties.Settings.Default.Reset();
            m_Form = new MainForm();
            m_Form.Show();
            // Tests start from Dialogs[0], so construction waits until the panel holds exactly one
            // call dialog.
            WaitFor(() => Dialogs.Count == 1);
        }

        public void Dispose()
        {
            // The form is closed and disposed first; the folder and everything in it is deleted
            // last.
            m_Form.Close();
            m_Form.Dispose();
            Directory.Delete(m_SpeakerFolder, true);
        }

        #region Helpers
        internal static object Get(object Owner, string Name)
        {
            // Walks from the runtime type up through its base classes. GetField with these flags
            // does not return private fields declared on a base type. The first match wins, so a
            // field redeclared in a derived class is read from the derived one.
            for (Type Type = Owner.GetType(); Type != null; Type = Type.BaseType)
            {
                FieldInfo Field = Type.GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (Field != null)
                    return Field.GetValue(Owner);
            }
            // Reached only when no type in the chain declares the field, so a renamed field fails
            // with the name that was looked for.
            throw new MissingMemberException(Name);
        }
        internal static void Run(object Owner, string Handler, object Sender = null, EventArgs Args = null)
        {
            // The handler is looked up on the runtime type only, among non-public instance
            // methods, and gets the usual (sender, EventArgs) pair. A null Args becomes
            // EventArgs.Empty. An exception in the handler surfaces wrapped in
            // TargetInvocationException.
            Owner.GetType().GetMethod(Handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Owner, new object[] { Sender, Args ?? EventArgs.Empty });
        }
        /// <summary>Pumps the UI until the condition holds, or fails after a while.</summary>
        internal static void WaitFor(Func<bool> Condition, int Milliseconds = 10000)
        {
            // The deadline is fixed once, so it bounds the whole wait. The condition is tested
            // before the deadline, so one that already holds returns at once without pumping.
            DateTime End = DateTime.Now.AddMilliseconds(Milliseconds);
            while (!Condition())
            {
                Assert.True(DateTime.Now < End, "Timed out");
                // DoEvents processes queued window messages, including BeginInvoke work, so
                // updates posted to the form run while the test thread waits. The 5 ms sleep keeps
                // the loop from spinning.
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }
        }
        /// <summary>
        /// Rebuilt on every read from the children of CallDialogPanel, in their current order, so
        /// it reflects dialogs added or removed since. Every child there is cast to CallDialog.
        /// </summary>
        List<CallDialog> Dialogs
        {
            get
            {
                List<CallDialog> List = new List<CallDialog>();
                foreach (Control Item in ((Control)Get(m_Form, "CallDialogPanel")).Controls)
                    List.Add((CallDialog)Item);
                return List;
            }
        }
        static string Status(CallDialog Dialog)
        {
            return ((Label)Get(Dialog, "LabelVoiceStatus")).Text;
        }
        static CallState State(CallDialog Dialog)
        {
            return (CallState)Get(Dialog, "m_CallState");
        }
        static IncomingCallDialog Panel(CallDialog Dialog)
        {
            return (IncomingCallDialog)Get(Dialog, "m_IncomingCallDialog");
        }
        /// <summary>The dialog that shows the answer panel for a call to Number.</summary>
        CallDialog Offered(string Number)
        {
            CallDialog Callee = null;
            // The assignment inside the lambda keeps the dialog found by the last poll. A dialog
            // matches when its answer panel is visible and LabelCalledNumber shows exactly Number.
            WaitFor(() => (Callee = Dialogs.Find(d => Panel(d).Visible && ((Label)Get(Panel(d), "LabelCalledNumber")).Text == Number)) != null);
            return Callee;
        }
        /// <summary>Dials from the caller; the call is offered back in another dialog.</summary>
        CallDialog Dial(CallDialog Caller, string Number)
        {
            // Sets the number on the caller's own dial pad and runs its dial handler, then waits
            // for the dialog where that number is offered.
            DialPad Pad = (DialPad)Get(Caller, "ControlCall");
            Pad.Number = Number;
            Run(Pad, "OnButtonDial");
            return Offered(Number);
        }
        void Answer(CallDialog Caller, CallDialog Callee)
        {
            // Returns only when both dialogs report Connected, so the steps after Answer act on an
            // established call.
            Run(Panel(Callee), "OnButtonAnswer");
            WaitFor(() => State(Caller) == CallState.Connected && State(Callee) == CallState.Connected);
        }
        /// <summary>Points at the dialog's top right corner, on its tab control, and clicks there.</summary>
        static void ClickTopRight(CallDialog Dialog)
        {
            // The point is 12 pixels in from the dialog's right edge and 8 from the top. The move
            // is sent before the button-up, in the order a real click arrives.
            MouseEventArgs Click = new MouseEventArgs(MouseButtons.Left, 1, Dialog.Width - 12, 8, 0);
            // The protected methods are taken from typeof(Control). Invoking a virtual method
            // through reflection still dispatches to the override on the tab control's own type.
            foreach (string Handler in new[] { "OnMouseMove", "OnMouseUp" })
                typeof(Control).GetMethod(Handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Get(Dialog, "SelectViewTab"), new object[] { Click });
        }
        #endregion

        [Fact]
        public void VoiceCallIsAnsweredHeldRetrievedAndReported()
        {
            CallDialog Caller = Dialogs[0];
            CallDialog Callee = Dial(Caller, "200");
            Answer(Caller, Callee);

            // Hold is a toggle. The first run puts the caller on hold and the callee shows the
            // hold notice. The second run of the same handler retrieves the call, and both
            // statuses leave those texts.
            Run(Caller, "OnButtonHold");
            WaitFor(() => Status(Caller) == Properties.Resources.CallStateHold);
            WaitFor(() => Status(Callee) == Properties.Resources.CallStateHoldNotify);
            Run(Caller, "OnButtonHold");
            WaitFor(() => Status(Caller) != Properties.Resources.CallStateHold && Status(Callee) != Properties.Resources.CallStateHoldNotify);

            Run(Caller, "OnButtonDisconnect");
            WaitFor(() => Caller.Idle && Callee.Idle);
            // WriteReport returns the path it wrote. Both dialogs of the single call must appear
            // as successful calls in the summary and as two detail entries, with report.xsl beside
            // the report.
            string FileName = (string)m_Form.GetType().GetMethod("WriteReport", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m_Form, null);
            XmlDocument Report = new XmlDocument();
            Report.Load(FileName);
            Assert.Equal(2, Report.SelectNodes("/XTestReport/Summary/Call[@Result='Success']").Count);
            Assert.Equal(2, Report.SelectNodes("/XTestReport/Details/Call").Count);
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(FileName), "report.xsl")));
            File.Delete(FileName);
        }
    
        [Fact]
        public void CallsEndWhenTheirInfoOrTheirLineIsGone()
        {
            CallDialog Caller = Dialogs[0];
            CallDialog Callee = Dial(Caller, "200");
            Answer(Caller, Callee);
            // The SDK can no longer give the call's info when its disconnect arrives.
            ((XCsdk.net.Framework.CallBase)Get(Callee, "m_ActiveCall")).Close();
            // OnCallDisconnected is called directly after the call object is closed. Both dialogs
            // must still end idle.
            Callee.OnCallDisconnected();
            WaitFor(() => Caller.Idle && Callee.Idle);
            // The next call goes to a line device that is gone: its setup fails, and it finishes a
            // report of its own.
            Caller.DeviceId = 9;
            ((DialPad)Get(Caller, "ControlCall")).Number = "300";
            Run(Get(Caller, "ControlCall"), "OnButtonDial");
            // No WaitFor is used here: the caller is expected to be idle already when the dial
            // handler returns.
            Assert.True(Caller.Idle);
            // The HashSet counts each report object once. Three distinct reports are expected: the
            // two from the connected call and one from the failed dial.
            Assert.Equal(3, new HashSet<object>((IEnumerable<object>)Get(m_Form, "m_Reports")).Count);
        }

        [Fact]
        public void PadEditsTheNumberSetLast()
        {
            DialPad Pad = (DialPad)Get(Dialogs[0], "ControlCall");
            ComboBox Box = (ComboBox)Get(Pad, "ComboBoxDialNumber");
            Box.Text = "12345";
            Box.SelectionStart = 5;
            // The key-up runs with the caret after the fifth typed digit. Setting Number
            // afterwards must replace that text: the digit key then appends to "1", giving "12",
            // and backspace on "9" leaves an empty string.
            Run(Pad, "OnComboBoxDialNumberKeyUp", Box, new KeyEventArgs(Keys.D5));
            Pad.Number = "1";
            Run(Pad, "OnButtonDigit2");
            Assert.Equal("12", Pad.Number);
            Pad.Number = "9";
            Run(Pad, "OnButtonBackSpace");
            Assert.Equal("", Pad.Number);
        }

        [Fact]
        public void OfferedCallIsDeclined()
        {
            CallDialog Caller = Dialogs[0];
            // The callee declines the offered call. The caller must then show a failure reason
            // containing the Cause021 text.
            Run(Panel(Dial(Caller, "200")), "OnButtonDecline");
            WaitFor(() => ((Label)Get(Caller, "LabelVoiceFailureReason")).Text.Contains(Properties.Resources.Cause021));
        }

        [Fact]
        public void OfferedCallIsRedirected()
        {
            IncomingCallDialog Answer = Panel(Dial(Dialogs[0], "200"));
            // The first redirect opens the panel's RedirectPad. Its own redirect handler sends the
            // call to 300, which must then be offered in a dialog showing 300.
            Run(Answer, "OnButtonRedirect");
            DialPad Pad = (DialPad)Get(Answer, "RedirectPad");
            Pad.Number = "300";
            Run(Pad, "OnButtonRedirect");
            Offered("300");
        }

        [Fact]
        public void DtmfSentShowsAtTheFarEnd()
        {
            CallDialog Caller = Dialogs[0];
            CallDialog Callee = Dial(Caller, "200");
            Answer(Caller, Callee);
            DialPad Pad = (DialPad)Get(Callee, "ControlCall");
            Control Key = (Control)Get(Pad, "ButtonDigit5");
            System.Drawing.Color Normal = Key.BackColor;
            // The digit is pressed on the caller. The matching key on the callee's pad must turn
            // LightBlue when the digit arrives there.
            Run(Get(Caller, "ControlCall"), "OnButtonDigit5");
            WaitFor(() => Key.BackColor == System.Drawing.Color.LightBlue);
            // A second flash while one shows still ends in the key's own colour.
            Pad.AnimateDialButton('5', 100);
            Pad.AnimateDialButton('5', 100);
            WaitFor(() => Key.BackColor == Normal);
        }

        [Fact]
        public void CallIsTransferredBlind()
        {
            CallDialog Caller = Dialogs[0];
            CallDialog Callee = Dial(Caller, "200");
            Answer(Caller, Callee);
            // The transfer handler gets the button as sender and builds m_ContextMenu. The first
            // drop-down entry of its first item is the blind transfer control.
            Run(Caller, "OnButtonTransfer", Get(Caller, "ButtonTransferCall"));
            ContextMenuStrip Menu = (ContextMenuStrip)Get(Caller, "m_ContextMenu");
            BlindTransferToolStripControl Blind = (BlindTransferToolStripControl)((ToolStripMenuItem)Menu.Items[0]).DropDownItems[0];
            ((DialPad)Get(Blind, "m_TransferDestination")).Number = "300";
            Run(Blind, "OnButtonTransferClicked");
            // The call to 300 must be offered in a different dialog from the one that took the
            // first call.
            Assert.NotSame(Callee, Offered("300"));
        }

        [Fact]
        public void TransferMenuMadeAgainDisposesThePreviousPad()
        {
            CallDialog Caller = Dialogs[0];
            Answer(Caller, Dial(Caller, "200"));
            Run(Caller, "OnButtonTransfer", Get(Caller, "ButtonTransferCall"));
            ToolStripItem Pad = ((ToolStripMenuItem)((ContextMenuStrip)Get(Caller, "m_ContextMenu")).Items[0]).DropDownItems[0];
            // Building the menu a second time must dispose the pad item created the first time.
            Run(Caller, "OnButtonTransfer", Get(Caller, "ButtonTransferCall"));
            Assert.True(Pad.IsDisposed);
        }

        [Fact]
        public void CloseButtonClosesTheDialogAndHangsUp()
        {
            // OnRibbonNewCall adds the dialog at index 1, which places the call. Clicking its
            // top-right corner must remove it from the panel and end the call at the callee.
            Run(m_Form, "OnRibbonNewCall");
            CallDialog Caller = Dialogs[1];
            CallDialog Callee = Dial(Caller, "200");
            ClickTopRight(Caller);
            Assert.DoesNotContain(Caller, Dialogs);
            WaitFor(() => Callee.Idle);
        }

        [Fact]
        public void RibbonButtonHidesAndShowsTheRibbon()
        {
            Control Ribbon = (Control)Get(m_Form, "Ribbon");
            // On Dialogs[0] the same click toggles the ribbon's visibility, and two clicks restore
            // it.
            ClickTopRight(Dialogs[0]);
            Assert.False(Ribbon.Visible);
            ClickTopRight(Dialogs[0]);
            Assert.True(Ribbon.Visible);
        }

        [Fact]
        public void CallIsTransferredAttendedToTheOtherParty()
        {
            // The local number is set after the constructor's reset. The attended transfer entry
            // is found by its menu text, which is formatted with the other call's number, 300.
            Properties.Settings.Default.LocalPhoneNumber = "100";
            CallDialog First = Dialogs[0];
            CallDialog FirstCallee = Dial(First, "200");
            Answer(First, FirstCallee);
            Run(m_Form, "OnRibbonNewCall");
            // After the first call the panel holds two dialogs, so the one opened by
            // OnRibbonNewCall is read at index 2.
            CallDialog Second = Dialogs[2];
            CallDialog SecondCallee = Dial(Second, "300");
            Answer(Second, SecondCallee);

            Run(First, "OnButtonTransfer", Get(First, "ButtonTransferCall"));
            ContextMenuStrip Menu = (ContextMenuStrip)Get(First, "m_ContextMenu");
            ToolStripItem Item = null;
            foreach (ToolStripItem Entry in Menu.Items)
                if (Entry.Text == string.Format(Properties.Resources.MenuTextAttendedTransfer, "300"))
                    Item = Entry;
            Assert.NotNull(Item);
            // Choosing the entry lets both transferring dialogs go idle while both callees stay
            // Connected.
            Run(First, "OnMenuItemAttendedTransferClicked", Menu, new ToolStripItemClickedEventArgs(Item));
            WaitFor(() => First.Idle && Second.Idle);
            Assert.Equal(CallState.Connected, State(FirstCallee));
            Assert.Equal(CallState.Connected, State(SecondCallee));
        }

        [Fact]
        public void MessageWaitingIsSwitchedOnAndOff()
        {
            CallDialog Dialog = Dialogs[0];
            Run(Dialog, "OnButtonMediaMWI");
            CustomControls.MessageWaitingControl Mwi = (CustomControls.MessageWaitingControl)Get(Dialog, "MessageWaiting");
            TextBox Destination = (TextBox)Get(Mwi, "TextBoxDestinationNumber");
            Destination.Text = "20";
            Run(Mwi, "OnButtonActivate");
            // Editing the number while the operation is pending keeps the other button locked.
            Destination.Text = "200";
            Assert.False(((Control)Get(Mwi, "ButtonDeactivate")).Enabled);
            WaitFor(() => Mwi.ResultText == Properties.Resources.MwiActivateSuccess);
            Run(Mwi, "OnButtonDeactivate");
            WaitFor(() => Mwi.ResultText == Properties.Resources.MwiDeactivateSuccess);
        }

        [Fact]
        public void OptionsReachTheDialogs()
        {
            // Run blocks while OnRibbonOptions shows the options dialog, so the edits are posted
            // with BeginInvoke and run inside that dialog's message loop. They wait for the
            // Configuration form, type a name, and set DialogResult to OK to close it.
            m_Form.BeginInvoke(new MethodInvoker(delegate
            {
                WaitFor(() => Application.OpenForms["Configuration"] != null);
                Form Options = Application.OpenForms["Configuration"];
                ((TextBox)Get(Options, "TextBoxLocalName")).Text = "Alice";
                Options.DialogResult = DialogResult.OK;
            }));
            Run(m_Form, "OnRibbonOptions");
            // After OK, the new local name must have reached the first dialog's m_LocalName.
            Assert.Equal("Alice", Get(Dialogs[0], "m_LocalName"));
        }
    
        [Fact]
        public void AnnouncementIsPlayedAndTheRecordingPlayedBack()
        {
            CallDialog Caller = Dialogs[0];
            CallDialog Callee = Dial(Caller, "200");
            Answer(Caller, Callee);
            Control Play = (Control)Get(Caller, "ButtonPlayDefault");
            Control PlayRecorded = (Control)Get(Callee, "ButtonPlayRecorded");
            // Record toggles on the callee. It starts before the caller plays its announcement and
            // stops after playback ends, which must enable the play-recorded button.
            Run(Callee, "OnButtonRecord");
            Run(Caller, "OnButtonPlayDefault");
            // While playing, the button reads as a stop button. The callee's receive meter passing
            // 1000 shows audio arrived.
            Assert.Equal(Properties.Resources.ButtonTextStopPlay, Play.Text);
            WaitFor(() => ((ProgressBar)Get(Callee, "RxVoiceMeter")).Value > 1000);
            WaitFor(() => Play.Text != Properties.Resources.ButtonTextStopPlay);
            Run(Callee, "OnButtonRecord");
            Assert.True(PlayRecorded.Enabled);

            // The recording is then played back in the other direction, and the caller's meter
            // must rise.
            Run(Callee, "OnButtonPlayRecorded");
            Assert.Equal(Properties.Resources.ButtonTextStopPlayRecorded, PlayRecorded.Text);
            WaitFor(() => ((ProgressBar)Get(Caller, "RxVoiceMeter")).Value > 1000);
            WaitFor(() => PlayRecorded.Text != Properties.Resources.ButtonTextStopPlayRecorded);
        }

        [Fact]
        public void SpeakerPlaysTheFarEndIntoTheWaveDevice()
        {
            CallDialog Caller = Dialogs[0];
            CallDialog Callee = Dial(Caller, "200");
            Answer(Caller, Callee);
            Run(Callee, "OnButtonSpeaker");
            Run(Caller, "OnButtonPlayDefault");
            Control Play = (Control)Get(Caller, "ButtonPlayDefault");
            WaitFor(() => Play.Text != Properties.Resources.ButtonTextStopPlay);
            // The form is closed before the folder is read, and exactly one .wav file must be
            // there afterwards.
            m_Form.Close();

            string[] Files = Directory.GetFiles(m_SpeakerFolder, "*.wav");
            Assert.Single(Files);
            byte[] Heard = File.ReadAllBytes(Files[0]);
            // The file must start with the RIFF tag. In the standard 44-byte WAV header, the
            // 32-bit value at offset 40 is the data length in bytes, which must be at least 16000.
            Assert.Equal("RIFF", System.Text.Encoding.ASCII.GetString(Heard, 0, 4));
            Assert.True(BitConverter.ToInt32(Heard, 40) >= 16000);
        }

        /// <summary>Adds a one-page document to the fax documents every dialog can send.</summary>
        void AddFaxDocument()
        {
            // The blank page is 1728 by 400 pixels, saved as TIFF in the test folder and passed to
            // the form's private AddFaxDocuments.
            string Document = Path.Combine(m_SpeakerFolder, "page.tif");
            using (System.Drawing.Bitmap Page = new System.Drawing.Bitmap(1728, 400))
            {
                using (System.Drawing.Graphics Paper = System.Drawing.Graphics.FromImage(Page))
                    Paper.Clear(System.Drawing.Color.White);
                Page.Save(Document, System.Drawing.Imaging.ImageFormat.Tiff);
            }
            m_Form.GetType().GetMethod("AddFaxDocuments", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m_Form, new object[] { new string[] { Document } });
        }
        /// <summary>The pages of the fax the dialog received, as its Save would write them.</summary>
        static int ReceivedPages(CallDialog Dialog)
        {
            // The file is read fully into memory before decoding, so the image does not hold the
            // file itself. The page count is the number of frames in the Page dimension.
            using (System.Drawing.Image Fax = System.Drawing.Image.FromStream(new MemoryStream(File.ReadAllBytes((string)Get(Dialog, "m_FaxReceiveTempFilename")))))
                return Fax.GetFrameCount(System.Drawing.Imaging.FrameDimension.Page);
        }

        [Fact]
        public void FaxSentIsReceivedAndPreviewed()
        {
            AddFaxDocument();
            Properties.Settings.Default.IncomingAnswerFax = true;
            // With the early data channel, each end's data channel comes up twice.
            Properties.Settings.Default.EarlyDataChannel = true;
            ((CommInstance)Get(m_Form, "m_CommInstance")).SetOptions(Properties.Settings.Default);
            CallDialog Sender = Dialogs[0];
            Run(Sender, "OnButtonMediaFax");
            ((NumericUpDown)Get(Sender, "FaxDocumentPagesUpDown")).Value = 2;
            CallDialog Receiver = Dial(Sender, "200");
            Run(Panel(Receiver), "OnButtonAnswer");

            // Each end's preview grows as the pages pass; a preview replaced is released.
            PictureBox[] Previews = { (PictureBox)Get(Sender, "FaxImageProgress"), (PictureBox)Get(Receiver, "FaxImageProgress") };
            List<System.Drawing.Image> Shown = new List<System.Drawing.Image>();
            // Every distinct image shown in either preview is collected until both dialogs go
            // idle. Up to 20 seconds are allowed.
            WaitFor(() =>
            {
                foreach (PictureBox Preview in Previews)
                    if (Preview.Image != null && !Shown.Contains(Preview.Image))
                        Shown.Add(Preview.Image);
                return Sender.Idle && Receiver.Idle;
            }, 20000);
            Assert.Equal(Properties.Resources.FaxStatusSuccess, ((Label)Get(Receiver, "LabelValueStatus")).Text);
            Assert.NotNull(Previews[1].Image);
            // Images still shown are removed from the list. Each remaining one was replaced, and
            // reading its Width must throw ArgumentException, as a disposed GDI+ image does.
            Shown.RemoveAll(Image => Array.Exists(Previews, Preview => Preview.Image == Image));
            Assert.NotEmpty(Shown);
            foreach (System.Drawing.Image Replaced in Shown)
                Assert.Throws<ArgumentException>(() => Replaced.Width);
            Assert.True(((Control)Get(Receiver, "ButtonViewFax")).Visible);
            Assert.Equal(2, ReceivedPages(Receiver));
        }

        [Fact]
        public void VoiceCallSwitchedToFaxDeliversIt()
        {
            AddFaxDocument();
            CallDialog Caller = Dialogs[0];
            CallDialog Callee = Dial(Caller, "200");
            Answer(Caller, Callee);
            // An established voice call is switched to fax and the document is sent. The callee
            // must receive it as one page.
            Run(Caller, "OnButtonSwitchToFax");
            Run(Caller, "OnButtonSendFax");

            WaitFor(() => Caller.Idle && Callee.Idle, 20000);
            Assert.Equal(Properties.Resources.FaxStatusSuccess, ((Label)Get(Callee, "LabelValueStatus")).Text);
            Assert.Equal(1, ReceivedPages(Callee));
        }

        [Fact]
        public void PolledDocumentArrivesAtTheCaller()
        {
            AddFaxDocument();
            Properties.Settings.Default.IncomingAnswerFax = true;
            Properties.Settings.Default.FaxAcceptPolling = true;
            Run(m_Form, "OnRibbonNewCall");
            CallDialog Caller = Dialogs[0];
            // Dialog 1, opened here, and the caller both enter fax mode before dialing. With
            // polling accepted, the caller must end with a preview and one received page.
            Run(Dialogs[1], "OnButtonMediaFax");
            Run(Caller, "OnButtonMediaFax");
            CallDialog Callee = Dial(Caller, "200");
            Run(Panel(Callee), "OnButtonAnswer");

            WaitFor(() => Caller.Idle && Callee.Idle, 20000);
            Assert.NotNull(((PictureBox)Get(Caller, "FaxImageProgress")).Image);
            Assert.Equal(1, ReceivedPages(Caller));
        }

        [Fact]
        public void QualityViewAndCallDetailsFillDuringACall()
        {
            // The high refresh interval is set before the call. The wait ends when the receive
            // codec shows A-law and the fourth quality value shows "0 / 0".
            Properties.Settings.Default.QualityRefresh = (uint)ConfigOptions.RefreshInterval.High;
            CallDialog Caller = Dialogs[0];
            CallDialog Callee = Dial(Caller, "200");
            Answer(Caller, Callee);
            CustomControls.CallDetailsControl Details = (CustomControls.CallDetailsControl)Get(Callee, "CallDetails");
            Label Loss = (Label)Get(Get(Callee, "DataQuality"), "LabelValueFour");
            WaitFor(() => Details.RxCodec == Properties.Resources.CodecG711alaw && Loss.Text == "0 / 0");
            Assert.Contains("200", Details.ToHeader);
            // The label's right edge must lie within the quality panel's width.
            Assert.InRange(Loss.Right, 1, ((Control)Get(Callee, "DataQuality")).Width);
        }
    }
}
