using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using static XCsdk.net.XCwrapper;
using XTest.Properties;

namespace XTest
{
    internal partial class CallDialog
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            if (disposing)
                DisposeContextMenu();
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            MessageWaiting = new CustomControls.MessageWaitingControl();
            SelectViewTab = new CustomControls.FlatTabControl();
            CommunicationTabPage = new TabPage();
            ControlCall = new DialPad();
            MediaTabControl = new CustomControls.FlatTabControl();
            MediaVoiceTabPage = new TabPage();
            LabelVoiceFailureReason = new Label();
            MediaVoiceActiveTabPage = new TabPage();
            BallsLineVoiceConnecting = new BallsLine();
            RxVoiceMeter = new ProgressBar();
            TxVoiceMeter = new ProgressBar();
            LabelVoiceStatus = new Label();
            ButtonPlayRecorded = new CustomControls.FlatButton();
            ButtonPlayDefault = new CustomControls.FlatButton();
            ButtonRecord = new CustomControls.FlatButton();
            ButtonSwitchToFax = new CustomControls.FlatButton();
            ButtonHoldRetrieve = new CustomControls.FlatButton();
            ButtonTransferCall = new CustomControls.FlatButton();
            ButtonSpeakerState = new CustomControls.FlatButton();
            MediaFaxTabPage = new TabPage();
            FaxDocumentPreview = new PictureBox();
            LabelFaxDocumentPages = new Label();
            FaxDocumentPagesUpDown = new NumericUpDown();
            LabelSelectFaxDocument = new Label();
            FaxDocumentList = new ListView();
            FaxDocumentColumnFile = new ColumnHeader();
            FaxDocumentResolution = new ColumnHeader();
            ButtonSendFax = new CustomControls.DialPadButton();
            MediaFaxActiveTabPage = new TabPage();
            ButtonCloseFax = new CustomControls.FlatButton();
            ButtonSaveFax = new CustomControls.FlatButton();
            ButtonViewFax = new CustomControls.FlatButton();
            LabelValueStatus = new Label();
            LabelValueRetransmits = new Label();
            LabelValueQuality = new Label();
            LabelValuePages = new Label();
            LabelValueBitrate = new Label();
            LabelValueResolution = new Label();
            LabelValueCoding = new Label();
            LabelValueECM = new Label();
            LabelValueFaxId = new Label();
            LabelTextStatus = new Label();
            LabelTextRetransmits = new Label();
            LabelTextQuality = new Label();
            LabelTextPages = new Label();
            LabelTextBitRate = new Label();
            LabelTextResolution = new Label();
            LabelTextCoding = new Label();
            LabelTextECM = new Label();
            LabelTextFaxId = new Label();
            FaxImageProgress = new PictureBox();
            MediaMWITabPage = new TabPage();
            ButtonMediaFax = new CustomControls.FlatButton();
            GroupBoxSeparatorMedia = new GroupBox();
            ButtonMediaMWI = new CustomControls.FlatButton();
            ButtonMediaVoice = new CustomControls.FlatButton();
            QualityTabPage = new TabPage();
            CallDetailsTabPage = new TabPage();
            MediaTabPage = new TabPage();
            BallsLineFaxConnecting = new BallsLine();
            DataQuality = new CustomControls.QualityDialog();
            CallDetails = new CustomControls.CallDetailsControl();
            SelectViewTab.SuspendLayout();
            CommunicationTabPage.SuspendLayout();
            MediaTabControl.SuspendLayout();
            MediaVoiceActiveTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(BallsLineVoiceConnecting)).BeginInit();
            MediaFaxTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(FaxDocumentPreview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(FaxDocumentPagesUpDown)).BeginInit();
            MediaFaxActiveTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(FaxImageProgress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(BallsLineFaxConnecting)).BeginInit();
            SuspendLayout();
            // 
            // SelectViewTab
            // 
            SelectViewTab.ButtonImage = null;
            SelectViewTab.Controls.Add(CommunicationTabPage);
            SelectViewTab.Controls.Add(QualityTabPage);
            SelectViewTab.Controls.Add(CallDetailsTabPage);
            SelectViewTab.Controls.Add(MediaTabPage);
            SelectViewTab.Location = new Point(0, 0);
            SelectViewTab.Name = "SelectViewTab";
            SelectViewTab.SelectedIndex = 0;
            SelectViewTab.Size = new Size(766, 237);
            SelectViewTab.TabIndex = 0;
            SelectViewTab.MouseLeave += OnMouseLeave;
            SelectViewTab.MouseMove += OnMouseMove;
            SelectViewTab.MouseUp += OnMouseUp;
            // 
            // CommunicationTabPage
            // 
            CommunicationTabPage.BackColor = SystemColors.Window;
            CommunicationTabPage.Controls.Add(ControlCall);
            CommunicationTabPage.Controls.Add(MediaTabControl);
            CommunicationTabPage.Controls.Add(ButtonMediaFax);
            CommunicationTabPage.Controls.Add(GroupBoxSeparatorMedia);
            CommunicationTabPage.Controls.Add(ButtonMediaMWI);
            CommunicationTabPage.Controls.Add(ButtonMediaVoice);
            CommunicationTabPage.Controls.Add(MessageWaiting);
            CommunicationTabPage.Location = new Point(4, 25);
            CommunicationTabPage.Name = "CommunicationTabPage";
            CommunicationTabPage.Padding = new Padding(3);
            CommunicationTabPage.Size = new Size(758, 208);
            CommunicationTabPage.TabIndex = 0;
            CommunicationTabPage.Text = "COMMUNICATION";
            // 
            // MessageWaiting
            // 
            MessageWaiting.BackColor = SystemColors.Window;
            MessageWaiting.Location = new Point(81, 0);
            MessageWaiting.Name = "MessageWaiting";
            MessageWaiting.Size = new Size(200, 600);
            MessageWaiting.TabIndex = 49;
            MessageWaiting.ActivateHandler += OnMessageWaitingActivate;
            MessageWaiting.DeactivateHandler += OnMessageWaitingDeactivate;
            // 
            // ControlCall
            // 
            ControlCall.ActionType = DialPad.ActionMode.Dial;
            ControlCall.BackColor = SystemColors.Window;
            ControlCall.Location = new Point(81, 16);
            ControlCall.Name = "ControlCall";
            ControlCall.Size = new Size(182, 182);
            ControlCall.TabIndex = 48;
            ControlCall.DialButtonClicked += OnButtonCall;
            ControlCall.DisconnectButtonClicked += OnButtonDisconnect;
            ControlCall.DigitButtonClicked += OnDialPadDigit;
            // 
            // MediaTabControl
            // 
            MediaTabControl.ButtonImage = null;
            MediaTabControl.Controls.Add(MediaVoiceTabPage);
            MediaTabControl.Controls.Add(MediaVoiceActiveTabPage);
            MediaTabControl.Controls.Add(MediaFaxTabPage);
            MediaTabControl.Controls.Add(MediaFaxActiveTabPage);
            MediaTabControl.Controls.Add(MediaMWITabPage);
            MediaTabControl.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            MediaTabControl.ItemSize = new Size(0, 1);
            MediaTabControl.Location = new Point(275, 2);
            MediaTabControl.Name = "MediaTabControl";
            MediaTabControl.SelectedIndex = 0;
            MediaTabControl.Size = new Size(474, 205);
            MediaTabControl.SizeMode = TabSizeMode.Fixed;
            MediaTabControl.TabIndex = 47;
            // 
            // MediaVoiceTabPage
            // 
            MediaVoiceTabPage.BackColor = SystemColors.Window;
            MediaVoiceTabPage.Controls.Add(LabelVoiceFailureReason);
            MediaVoiceTabPage.Location = new Point(4, 5);
            MediaVoiceTabPage.Name = "MediaVoiceTabPage";
            MediaVoiceTabPage.Size = new Size(466, 196);
            MediaVoiceTabPage.TabIndex = 3;
            MediaVoiceTabPage.Text = "Voice";
            // 
            // LabelVoiceFailed
            // 
            LabelVoiceFailureReason.Location = new Point(30, 163);
            LabelVoiceFailureReason.Name = "LabelVoiceFailed";
            LabelVoiceFailureReason.Size = new Size(404, 19);
            LabelVoiceFailureReason.TabIndex = 40;
            LabelVoiceFailureReason.Text = "Failed with reason: Busy";
            LabelVoiceFailureReason.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // MediaVoiceActiveTabPage
            // 
            MediaVoiceActiveTabPage.BackColor = SystemColors.Window;
            MediaVoiceActiveTabPage.Controls.Add(BallsLineVoiceConnecting);
            MediaVoiceActiveTabPage.Controls.Add(RxVoiceMeter);
            MediaVoiceActiveTabPage.Controls.Add(TxVoiceMeter);
            MediaVoiceActiveTabPage.Controls.Add(LabelVoiceStatus);
            MediaVoiceActiveTabPage.Controls.Add(ButtonPlayRecorded);
            MediaVoiceActiveTabPage.Controls.Add(ButtonPlayDefault);
            MediaVoiceActiveTabPage.Controls.Add(ButtonRecord);
            MediaVoiceActiveTabPage.Controls.Add(ButtonSwitchToFax);
            MediaVoiceActiveTabPage.Controls.Add(ButtonHoldRetrieve);
            MediaVoiceActiveTabPage.Controls.Add(ButtonTransferCall);
            MediaVoiceActiveTabPage.Controls.Add(ButtonSpeakerState);
            MediaVoiceActiveTabPage.Location = new Point(4, 5);
            MediaVoiceActiveTabPage.Name = "MediaVoiceActiveTabPage";
            MediaVoiceActiveTabPage.Padding = new Padding(3);
            MediaVoiceActiveTabPage.Size = new Size(466, 196);
            MediaVoiceActiveTabPage.TabIndex = 0;
            MediaVoiceActiveTabPage.Text = "Voice";
            // 
            // BallsLineVoiceConnecting
            // 
            BallsLineVoiceConnecting.GradientColor1 = Color.LightBlue;
            BallsLineVoiceConnecting.GradientColor2 = Color.Blue;
            BallsLineVoiceConnecting.Location = new Point(30, 184);
            BallsLineVoiceConnecting.Name = "BallsLineVoiceConnecting";
            BallsLineVoiceConnecting.Size = new Size(406, 8);
            BallsLineVoiceConnecting.TabIndex = 41;
            BallsLineVoiceConnecting.TabStop = false;
            BallsLineVoiceConnecting.UpdateInterval = 100;
            // 
            // RxVoiceMeter
            // 
            RxVoiceMeter.Location = new Point(30, 123);
            RxVoiceMeter.Name = "RxVoiceMeter";
            RxVoiceMeter.Size = new Size(416, 14);
            RxVoiceMeter.TabIndex = 38;
            // 
            // TxVoiceMeter
            // 
            TxVoiceMeter.Location = new Point(30, 89);
            TxVoiceMeter.Name = "TxVoiceMeter";
            TxVoiceMeter.Size = new Size(416, 14);
            TxVoiceMeter.TabIndex = 39;
            // 
            // LabelVoiceStatus
            // 
            LabelVoiceStatus.Location = new Point(30, 163);
            LabelVoiceStatus.Name = "LabelVoiceStatus";
            LabelVoiceStatus.Size = new Size(404, 19);
            LabelVoiceStatus.TabIndex = 40;
            LabelVoiceStatus.Text = "Ringing";
            LabelVoiceStatus.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ButtonPlayRecorded
            // 
            ButtonPlayRecorded.BackgroundImageLayout = ImageLayout.None;
            ButtonPlayRecorded.FlatAppearance.BorderColor = SystemColors.Control;
            ButtonPlayRecorded.FlatAppearance.BorderSize = 0;
            ButtonPlayRecorded.FlatStyle = FlatStyle.Flat;
            ButtonPlayRecorded.Image = Resources.PlayStart;
            ButtonPlayRecorded.ImageAlign = ContentAlignment.TopCenter;
            ButtonPlayRecorded.Location = new Point(139, 5);
            ButtonPlayRecorded.Name = "ButtonPlayRecorded";
            ButtonPlayRecorded.Size = new Size(60, 55);
            ButtonPlayRecorded.TabIndex = 34;
            ButtonPlayRecorded.Text = "PlayBack";
            ButtonPlayRecorded.TextAlign = ContentAlignment.BottomCenter;
            ButtonPlayRecorded.UseVisualStyleBackColor = true;
            ButtonPlayRecorded.Click += OnButtonPlayRecorded;
            // 
            // ButtonPlayDefault
            // 
            ButtonPlayDefault.BackgroundImageLayout = ImageLayout.None;
            ButtonPlayDefault.FlatAppearance.BorderColor = SystemColors.Control;
            ButtonPlayDefault.FlatAppearance.BorderSize = 0;
            ButtonPlayDefault.FlatStyle = FlatStyle.Flat;
            ButtonPlayDefault.Image = Resources.PlayStart;
            ButtonPlayDefault.ImageAlign = ContentAlignment.TopCenter;
            ButtonPlayDefault.Location = new Point(9, 5);
            ButtonPlayDefault.Name = "ButtonPlayDefault";
            ButtonPlayDefault.Size = new Size(60, 55);
            ButtonPlayDefault.TabIndex = 32;
            ButtonPlayDefault.Text = "Play";
            ButtonPlayDefault.TextAlign = ContentAlignment.BottomCenter;
            ButtonPlayDefault.UseVisualStyleBackColor = true;
            ButtonPlayDefault.Click += OnButtonPlayDefault;
            // 
            // ButtonRecord
            // 
            ButtonRecord.BackgroundImageLayout = ImageLayout.None;
            ButtonRecord.FlatAppearance.BorderColor = SystemColors.Control;
            ButtonRecord.FlatAppearance.BorderSize = 0;
            ButtonRecord.FlatStyle = FlatStyle.Flat;
            ButtonRecord.Image = Resources.RecordStart;
            ButtonRecord.ImageAlign = ContentAlignment.TopCenter;
            ButtonRecord.Location = new Point(74, 5);
            ButtonRecord.Name = "ButtonRecord";
            ButtonRecord.Size = new Size(60, 55);
            ButtonRecord.TabIndex = 33;
            ButtonRecord.Text = "Record";
            ButtonRecord.TextAlign = ContentAlignment.BottomCenter;
            ButtonRecord.UseVisualStyleBackColor = true;
            ButtonRecord.Click += OnButtonRecord;
            // 
            // ButtonSwitchToFax
            // 
            ButtonSwitchToFax.BackgroundImageLayout = ImageLayout.None;
            ButtonSwitchToFax.FlatAppearance.BorderColor = SystemColors.Control;
            ButtonSwitchToFax.FlatAppearance.BorderSize = 0;
            ButtonSwitchToFax.FlatStyle = FlatStyle.Flat;
            ButtonSwitchToFax.Image = Resources.MediaFax;
            ButtonSwitchToFax.ImageAlign = ContentAlignment.TopCenter;
            ButtonSwitchToFax.Location = new Point(204, 5);
            ButtonSwitchToFax.Name = "ButtonSwitchToFax";
            ButtonSwitchToFax.Size = new Size(62, 55);
            ButtonSwitchToFax.TabIndex = 35;
            ButtonSwitchToFax.Text = "Send Fax";
            ButtonSwitchToFax.TextAlign = ContentAlignment.BottomCenter;
            ButtonSwitchToFax.UseVisualStyleBackColor = true;
            ButtonSwitchToFax.Click += OnButtonSwitchToFax;
            // 
            // ButtonHoldRetrieve
            // 
            ButtonHoldRetrieve.BackgroundImageLayout = ImageLayout.None;
            ButtonHoldRetrieve.FlatAppearance.BorderColor = SystemColors.Control;
            ButtonHoldRetrieve.FlatAppearance.BorderSize = 0;
            ButtonHoldRetrieve.FlatStyle = FlatStyle.Flat;
            ButtonHoldRetrieve.Image = Resources.HoldCall;
            ButtonHoldRetrieve.ImageAlign = ContentAlignment.TopCenter;
            ButtonHoldRetrieve.Location = new Point(269, 5);
            ButtonHoldRetrieve.Name = "ButtonHoldRetrieve";
            ButtonHoldRetrieve.Size = new Size(60, 55);
            ButtonHoldRetrieve.TabIndex = 36;
            ButtonHoldRetrieve.Text = "Hold";
            ButtonHoldRetrieve.TextAlign = ContentAlignment.BottomCenter;
            ButtonHoldRetrieve.UseVisualStyleBackColor = true;
            ButtonHoldRetrieve.Click += OnButtonHold;
            // 
            // ButtonTransferCall
            // 
            ButtonTransferCall.BackgroundImageLayout = ImageLayout.None;
            ButtonTransferCall.FlatAppearance.BorderColor = SystemColors.Control;
            ButtonTransferCall.FlatAppearance.BorderSize = 0;
            ButtonTransferCall.FlatStyle = FlatStyle.Flat;
            ButtonTransferCall.Image = Resources.TransferCall;
            ButtonTransferCall.ImageAlign = ContentAlignment.TopCenter;
            ButtonTransferCall.Location = new Point(334, 5);
            ButtonTransferCall.Name = "ButtonTransferCall";
            ButtonTransferCall.Size = new Size(60, 55);
            ButtonTransferCall.TabIndex = 37;
            ButtonTransferCall.Text = "Transfer";
            ButtonTransferCall.TextAlign = ContentAlignment.BottomCenter;
            ButtonTransferCall.UseVisualStyleBackColor = true;
            ButtonTransferCall.Click += OnButtonTransfer;
            // 
            // ButtonSpeakerState
            // 
            ButtonSpeakerState.BackgroundImageLayout = ImageLayout.None;
            ButtonSpeakerState.FlatAppearance.BorderColor = SystemColors.Control;
            ButtonSpeakerState.FlatAppearance.BorderSize = 0;
            ButtonSpeakerState.FlatStyle = FlatStyle.Flat;
            ButtonSpeakerState.Image = Resources.SpeakerDisabled;
            ButtonSpeakerState.ImageAlign = ContentAlignment.TopCenter;
            ButtonSpeakerState.Location = new Point(399, 5);
            ButtonSpeakerState.Name = "ButtonSpeakerState";
            ButtonSpeakerState.Size = new Size(60, 55);
            ButtonSpeakerState.TabIndex = 37;
            ButtonSpeakerState.Text = "Speaker";
            ButtonSpeakerState.TextAlign = ContentAlignment.BottomCenter;
            ButtonSpeakerState.UseVisualStyleBackColor = true;
            ButtonSpeakerState.Click += OnButtonSpeaker;
            // 
            // MediaFaxTabPage
            // 
            MediaFaxTabPage.BackColor = SystemColors.Window;
            MediaFaxTabPage.Controls.Add(FaxDocumentPreview);
            MediaFaxTabPage.Controls.Add(LabelFaxDocumentPages);
            MediaFaxTabPage.Controls.Add(FaxDocumentPagesUpDown);
            MediaFaxTabPage.Controls.Add(LabelSelectFaxDocument);
            MediaFaxTabPage.Controls.Add(FaxDocumentList);
            MediaFaxTabPage.Controls.Add(ButtonSendFax);
            MediaFaxTabPage.Location = new Point(4, 5);
            MediaFaxTabPage.Name = "MediaFaxTabPage";
            MediaFaxTabPage.Padding = new Padding(3);
            MediaFaxTabPage.Size = new Size(466, 196);
            MediaFaxTabPage.TabIndex = 1;
            MediaFaxTabPage.Text = "Fax";
            // 
            // FaxDocumentPreview
            // 
            FaxDocumentPreview.BorderStyle = BorderStyle.FixedSingle;
            FaxDocumentPreview.Location = new Point(330, 9);
            FaxDocumentPreview.Name = "FaxDocumentPreview";
            FaxDocumentPreview.Size = new Size(114, 178);
            FaxDocumentPreview.TabIndex = 4;
            FaxDocumentPreview.TabStop = false;
            // 
            // LabelFaxDocumentPages
            // 
            LabelFaxDocumentPages.AutoSize = true;
            LabelFaxDocumentPages.Location = new Point(24, 169);
            LabelFaxDocumentPages.Name = "LabelFaxDocumentPages";
            LabelFaxDocumentPages.Size = new Size(48, 13);
            LabelFaxDocumentPages.TabIndex = 3;
            LabelFaxDocumentPages.Text = "Pages:";
            // 
            // FaxDocumentPagesUpDown
            // 
            FaxDocumentPagesUpDown.Location = new Point(72, 166);
            FaxDocumentPagesUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            FaxDocumentPagesUpDown.Name = "FaxDocumentPagesUpDown";
            FaxDocumentPagesUpDown.Size = new Size(50, 22);
            FaxDocumentPagesUpDown.TabIndex = 2;
            FaxDocumentPagesUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // LabelSelectFaxDocument
            // 
            LabelSelectFaxDocument.AutoSize = true;
            LabelSelectFaxDocument.ForeColor = Color.Gray;
            LabelSelectFaxDocument.Location = new Point(23, 10);
            LabelSelectFaxDocument.Name = "LabelSelectFaxDocument";
            LabelSelectFaxDocument.Size = new Size(152, 13);
            LabelSelectFaxDocument.TabIndex = 1;
            LabelSelectFaxDocument.Text = "Select fax document to send";
            // 
            // FaxDocumentList
            // 
            FaxDocumentList.BorderStyle = BorderStyle.FixedSingle;
            FaxDocumentList.Columns.AddRange(new ColumnHeader[] { FaxDocumentColumnFile, FaxDocumentResolution });
            FaxDocumentList.FullRowSelect = true;
            FaxDocumentList.HeaderStyle = ColumnHeaderStyle.None;
            FaxDocumentList.HideSelection = false;
            FaxDocumentList.Location = new Point(24, 39);
            FaxDocumentList.MultiSelect = false;
            FaxDocumentList.Name = "FaxDocumentList";
            FaxDocumentList.Size = new Size(260, 105);
            FaxDocumentList.TabIndex = 0;
            FaxDocumentList.UseCompatibleStateImageBehavior = false;
            FaxDocumentList.View = View.Details;
            FaxDocumentList.SelectedIndexChanged += OnFaxDocListSelectionChanged;
            // 
            // FaxDocumentColumnFile
            // 
            FaxDocumentColumnFile.Text = "Name";
            FaxDocumentColumnFile.Width = 160;
            // 
            // FaxDocumentResolution
            // 
            FaxDocumentResolution.Text = "Resolution";
            FaxDocumentResolution.Width = 80;
            // 
            // ButtonSendFax
            // 
            ButtonSendFax.BackgroundImageLayout = ImageLayout.None;
            ButtonSendFax.FlatAppearance.BorderColor = SystemColors.Control;
            ButtonSendFax.FlatStyle = FlatStyle.Flat;
            ButtonSendFax.Image = Resources.SendFaxSmall;
            ButtonSendFax.Location = new Point(24, 159);
            ButtonSendFax.Margin = new Padding(0);
            ButtonSendFax.Name = "ButtonSendFax";
            ButtonSendFax.Size = new Size(115, 30);
            ButtonSendFax.TabIndex = 13;
            ButtonSendFax.Text = "  ";
            ButtonSendFax.UseVisualStyleBackColor = true;
            ButtonSendFax.Click += OnButtonSendFax;
            // 
            // MediaFaxActiveTabPage
            // 
            MediaFaxActiveTabPage.BackColor = SystemColors.Window;
            MediaFaxActiveTabPage.Controls.Add(BallsLineFaxConnecting);
            MediaFaxActiveTabPage.Controls.Add(ButtonCloseFax);
            MediaFaxActiveTabPage.Controls.Add(ButtonSaveFax);
            MediaFaxActiveTabPage.Controls.Add(ButtonViewFax);
            MediaFaxActiveTabPage.Controls.Add(LabelValueStatus);
            MediaFaxActiveTabPage.Controls.Add(LabelValueRetransmits);
            MediaFaxActiveTabPage.Controls.Add(LabelValueQuality);
            MediaFaxActiveTabPage.Controls.Add(LabelValuePages);
            MediaFaxActiveTabPage.Controls.Add(LabelValueBitrate);
            MediaFaxActiveTabPage.Controls.Add(LabelValueResolution);
            MediaFaxActiveTabPage.Controls.Add(LabelValueCoding);
            MediaFaxActiveTabPage.Controls.Add(LabelValueECM);
            MediaFaxActiveTabPage.Controls.Add(LabelValueFaxId);
            MediaFaxActiveTabPage.Controls.Add(LabelTextStatus);
            MediaFaxActiveTabPage.Controls.Add(LabelTextRetransmits);
            MediaFaxActiveTabPage.Controls.Add(LabelTextQuality);
            MediaFaxActiveTabPage.Controls.Add(LabelTextPages);
            MediaFaxActiveTabPage.Controls.Add(LabelTextBitRate);
            MediaFaxActiveTabPage.Controls.Add(LabelTextResolution);
            MediaFaxActiveTabPage.Controls.Add(LabelTextCoding);
            MediaFaxActiveTabPage.Controls.Add(LabelTextECM);
            MediaFaxActiveTabPage.Controls.Add(LabelTextFaxId);
            MediaFaxActiveTabPage.Controls.Add(FaxImageProgress);
            MediaFaxActiveTabPage.Location = new Point(4, 5);
            MediaFaxActiveTabPage.Name = "MediaFaxActiveTabPage";
            MediaFaxActiveTabPage.Size = new Size(466, 196);
            MediaFaxActiveTabPage.TabIndex = 4;
            MediaFaxActiveTabPage.Text = "tabPage1";
            // 
            // ButtonCloseFax
            // 
            ButtonCloseFax.BackgroundImageLayout = ImageLayout.None;
            ButtonCloseFax.FlatAppearance.BorderColor = SystemColors.Control;
            ButtonCloseFax.FlatAppearance.BorderSize = 0;
            ButtonCloseFax.FlatStyle = FlatStyle.Flat;
            ButtonCloseFax.Image = Resources.CloseFaxCall;
            ButtonCloseFax.ImageAlign = ContentAlignment.TopCenter;
            ButtonCloseFax.Location = new Point(413, 138);
            ButtonCloseFax.Name = "ButtonCloseFax";
            ButtonCloseFax.Size = new Size(50, 50);
            ButtonCloseFax.TabIndex = 49;
            ButtonCloseFax.Text = "Close";
            ButtonCloseFax.TextAlign = ContentAlignment.BottomCenter;
            ButtonCloseFax.UseVisualStyleBackColor = true;
            ButtonCloseFax.Click += OnButtonCloseFax;
            // 
            // ButtonSaveFax
            // 
            ButtonSaveFax.BackgroundImageLayout = ImageLayout.None;
            ButtonSaveFax.FlatAppearance.BorderColor = SystemColors.Control;
            ButtonSaveFax.FlatAppearance.BorderSize = 0;
            ButtonSaveFax.FlatStyle = FlatStyle.Flat;
            ButtonSaveFax.Image = Resources.FileSave;
            ButtonSaveFax.ImageAlign = ContentAlignment.TopCenter;
            ButtonSaveFax.Location = new Point(410, 78);
            ButtonSaveFax.Name = "ButtonSaveFax";
            ButtonSaveFax.Size = new Size(50, 50);
            ButtonSaveFax.TabIndex = 50;
            ButtonSaveFax.Text = "Save";
            ButtonSaveFax.TextAlign = ContentAlignment.BottomCenter;
            ButtonSaveFax.UseVisualStyleBackColor = true;
            ButtonSaveFax.Click += OnButtonSaveFax;
            // 
            // ButtonViewFax
            // 
            ButtonViewFax.BackgroundImageLayout = ImageLayout.None;
            ButtonViewFax.FlatAppearance.BorderColor = SystemColors.Control;
            ButtonViewFax.FlatAppearance.BorderSize = 0;
            ButtonViewFax.FlatStyle = FlatStyle.Flat;
            ButtonViewFax.Image = Resources.ViewFax;
            ButtonViewFax.ImageAlign = ContentAlignment.TopCenter;
            ButtonViewFax.Location = new Point(410, 9);
            ButtonViewFax.Name = "ButtonViewFax";
            ButtonViewFax.Size = new Size(50, 50);
            ButtonViewFax.TabIndex = 51;
            ButtonViewFax.Text = "View";
            ButtonViewFax.TextAlign = ContentAlignment.BottomCenter;
            ButtonViewFax.UseVisualStyleBackColor = true;
            ButtonViewFax.Click += OnButtonViewFax;
            // 
            // LabelValueStatus
            // 
            LabelValueStatus.AutoSize = true;
            LabelValueStatus.Location = new Point(100, 173);
            LabelValueStatus.Name = "LabelValueStatus";
            LabelValueStatus.Size = new Size(180, 13);
            LabelValueStatus.TabIndex = 60;
            LabelValueStatus.Text = "Transmitting";
            // 
            // LabelValueRetransmits
            // 
            LabelValueRetransmits.AutoSize = true;
            LabelValueRetransmits.Location = new Point(100, 152);
            LabelValueRetransmits.Name = "LabelValueRetransmits";
            LabelValueRetransmits.Size = new Size(180, 13);
            LabelValueRetransmits.TabIndex = 59;
            LabelValueRetransmits.Text = "0";
            // 
            // LabelValueQuality
            // 
            LabelValueQuality.AutoSize = true;
            LabelValueQuality.Location = new Point(100, 131);
            LabelValueQuality.Name = "LabelValueQuality";
            LabelValueQuality.Size = new Size(180, 13);
            LabelValueQuality.TabIndex = 58;
            LabelValueQuality.Text = "Perfect";
            // 
            // LabelValuePages
            // 
            LabelValuePages.AutoSize = true;
            LabelValuePages.Location = new Point(100, 110);
            LabelValuePages.Name = "LabelValuePages";
            LabelValuePages.Size = new Size(180, 13);
            LabelValuePages.TabIndex = 57;
            LabelValuePages.Text = "1 of 10";
            // 
            // LabelValueBitrate
            // 
            LabelValueBitrate.AutoSize = true;
            LabelValueBitrate.Location = new Point(100, 89);
            LabelValueBitrate.Name = "LabelValueBitrate";
            LabelValueBitrate.Size = new Size(180, 13);
            LabelValueBitrate.TabIndex = 56;
            LabelValueBitrate.Text = "14.400 bps";
            // 
            // LabelValueResolution
            // 
            LabelValueResolution.AutoSize = true;
            LabelValueResolution.Location = new Point(100, 68);
            LabelValueResolution.Name = "LabelValueResolution";
            LabelValueResolution.Size = new Size(180, 13);
            LabelValueResolution.TabIndex = 55;
            LabelValueResolution.Text = "200x200 dpi";
            // 
            // LabelValueCoding
            // 
            LabelValueCoding.AutoSize = true;
            LabelValueCoding.Location = new Point(100, 46);
            LabelValueCoding.Name = "LabelValueCoding";
            LabelValueCoding.Size = new Size(180, 13);
            LabelValueCoding.TabIndex = 54;
            LabelValueCoding.Text = "T.6(MMR)";
            // 
            // LabelValueECM
            // 
            LabelValueECM.AutoSize = true;
            LabelValueECM.Location = new Point(100, 26);
            LabelValueECM.Name = "LabelValueECM";
            LabelValueECM.Size = new Size(180, 13);
            LabelValueECM.TabIndex = 53;
            LabelValueECM.Text = "No (Disabled)";
            // 
            // LabelValueFaxId
            // 
            LabelValueFaxId.AutoSize = true;
            LabelValueFaxId.Location = new Point(100, 5);
            LabelValueFaxId.Name = "LabelValueFaxId";
            LabelValueFaxId.Size = new Size(180, 13);
            LabelValueFaxId.TabIndex = 52;
            LabelValueFaxId.Text = "+1 555 0100 000";
            // 
            // LabelTextStatus
            // 
            LabelTextStatus.AutoSize = true;
            LabelTextStatus.Location = new Point(8, 173);
            LabelTextStatus.Name = "LabelTextStatus";
            LabelTextStatus.Size = new Size(42, 13);
            LabelTextStatus.TabIndex = 51;
            LabelTextStatus.Text = "Status:";
            // 
            // LabelTextRetransmits
            // 
            LabelTextRetransmits.AutoSize = true;
            LabelTextRetransmits.Location = new Point(8, 152);
            LabelTextRetransmits.Name = "LabelTextRetransmits";
            LabelTextRetransmits.Size = new Size(70, 13);
            LabelTextRetransmits.TabIndex = 50;
            LabelTextRetransmits.Text = "Retransmits:";
            // 
            // LabelTextQuality
            // 
            LabelTextQuality.AutoSize = true;
            LabelTextQuality.Location = new Point(8, 131);
            LabelTextQuality.Name = "LabelTextQuality";
            LabelTextQuality.Size = new Size(47, 13);
            LabelTextQuality.TabIndex = 49;
            LabelTextQuality.Text = "Quality:";
            // 
            // LabelTextPages
            // 
            LabelTextPages.AutoSize = true;
            LabelTextPages.Location = new Point(8, 110);
            LabelTextPages.Name = "LabelTextPages";
            LabelTextPages.Size = new Size(35, 13);
            LabelTextPages.TabIndex = 48;
            LabelTextPages.Text = "Page:";
            // 
            // LabelTextBitRate
            // 
            LabelTextBitRate.AutoSize = true;
            LabelTextBitRate.Location = new Point(8, 89);
            LabelTextBitRate.Name = "LabelTextBitRate";
            LabelTextBitRate.Size = new Size(47, 13);
            LabelTextBitRate.TabIndex = 47;
            LabelTextBitRate.Text = "Bit rate:";
            // 
            // LabelTextResolution
            // 
            LabelTextResolution.AutoSize = true;
            LabelTextResolution.Location = new Point(8, 68);
            LabelTextResolution.Name = "LabelTextResolution";
            LabelTextResolution.Size = new Size(66, 13);
            LabelTextResolution.TabIndex = 46;
            LabelTextResolution.Text = "Resolution:";
            // 
            // LabelTextCoding
            // 
            LabelTextCoding.AutoSize = true;
            LabelTextCoding.Location = new Point(8, 47);
            LabelTextCoding.Name = "LabelTextCoding";
            LabelTextCoding.Size = new Size(48, 13);
            LabelTextCoding.TabIndex = 45;
            LabelTextCoding.Text = "Coding:";
            // 
            // LabelTextECM
            // 
            LabelTextECM.AutoSize = true;
            LabelTextECM.Location = new Point(8, 26);
            LabelTextECM.Name = "LabelTextECM";
            LabelTextECM.Size = new Size(33, 13);
            LabelTextECM.TabIndex = 44;
            LabelTextECM.Text = "ECM:";
            // 
            // LabelTextFaxId
            // 
            LabelTextFaxId.AutoSize = true;
            LabelTextFaxId.Location = new Point(8, 5);
            LabelTextFaxId.Name = "LabelTextFaxId";
            LabelTextFaxId.Size = new Size(41, 13);
            LabelTextFaxId.TabIndex = 43;
            LabelTextFaxId.Text = "Fax ID:";
            // 
            // FaxImageProgress
            // 
            FaxImageProgress.BorderStyle = BorderStyle.FixedSingle;
            FaxImageProgress.Location = new Point(290, 7);
            FaxImageProgress.Name = "FaxImageProgress";
            FaxImageProgress.Size = new Size(114, 179);
            FaxImageProgress.TabIndex = 42;
            FaxImageProgress.TabStop = false;
            // 
            // MediaMWITabPage
            // 
            MediaMWITabPage.BackColor = SystemColors.Window;
            MediaMWITabPage.Location = new Point(4, 5);
            MediaMWITabPage.Name = "MediaMWITabPage";
            MediaMWITabPage.Size = new Size(466, 196);
            MediaMWITabPage.TabIndex = 2;
            MediaMWITabPage.Text = "MWI";
            // 
            // ButtonMediaFax
            // 
            ButtonMediaFax.BackgroundImageLayout = ImageLayout.None;
            ButtonMediaFax.FlatAppearance.BorderColor = SystemColors.Control;
            ButtonMediaFax.FlatAppearance.BorderSize = 0;
            ButtonMediaFax.FlatStyle = FlatStyle.Flat;
            ButtonMediaFax.Image = Resources.MediaFax;
            ButtonMediaFax.ImageAlign = ContentAlignment.TopCenter;
            ButtonMediaFax.Location = new Point(10, 85);
            ButtonMediaFax.Name = "ButtonMediaFax";
            ButtonMediaFax.Size = new Size(50, 50);
            ButtonMediaFax.TabIndex = 29;
            ButtonMediaFax.Text = "Fax";
            ButtonMediaFax.TextAlign = ContentAlignment.BottomCenter;
            ButtonMediaFax.UseVisualStyleBackColor = true;
            ButtonMediaFax.Click += OnButtonMediaFax;
            // 
            // GroupBoxSeparatorMedia
            // 
            GroupBoxSeparatorMedia.Location = new Point(65, 0);
            GroupBoxSeparatorMedia.Name = "GroupBoxSeparatorMedia";
            GroupBoxSeparatorMedia.Size = new Size(2, 200);
            GroupBoxSeparatorMedia.TabIndex = 31;
            GroupBoxSeparatorMedia.TabStop = false;
            // 
            // ButtonMediaMWI
            // 
            ButtonMediaMWI.BackgroundImageLayout = ImageLayout.None;
            ButtonMediaMWI.FlatAppearance.BorderColor = SystemColors.Control;
            ButtonMediaMWI.FlatAppearance.BorderSize = 0;
            ButtonMediaMWI.FlatStyle = FlatStyle.Flat;
            ButtonMediaMWI.Image = Resources.MediaMWI;
            ButtonMediaMWI.ImageAlign = ContentAlignment.TopCenter;
            ButtonMediaMWI.Location = new Point(10, 149);
            ButtonMediaMWI.Name = "ButtonMediaMWI";
            ButtonMediaMWI.Size = new Size(50, 50);
            ButtonMediaMWI.TabIndex = 30;
            ButtonMediaMWI.Text = "MWI";
            ButtonMediaMWI.TextAlign = ContentAlignment.BottomCenter;
            ButtonMediaMWI.UseVisualStyleBackColor = true;
            ButtonMediaMWI.Click += OnButtonMediaMWI;
            // 
            // ButtonMediaVoice
            // 
            ButtonMediaVoice.BackgroundImageLayout = ImageLayout.None;
            ButtonMediaVoice.FlatAppearance.BorderColor = SystemColors.Control;
            ButtonMediaVoice.FlatAppearance.BorderSize = 0;
            ButtonMediaVoice.FlatStyle = FlatStyle.Flat;
            ButtonMediaVoice.Image = Resources.MediaVoice;
            ButtonMediaVoice.ImageAlign = ContentAlignment.TopCenter;
            ButtonMediaVoice.Location = new Point(10, 16);
            ButtonMediaVoice.Name = "ButtonMediaVoice";
            ButtonMediaVoice.Size = new Size(50, 50);
            ButtonMediaVoice.TabIndex = 28;
            ButtonMediaVoice.Text = "Voice";
            ButtonMediaVoice.TextAlign = ContentAlignment.BottomCenter;
            ButtonMediaVoice.UseVisualStyleBackColor = true;
            ButtonMediaVoice.Click += OnButtonMediaVoice;
            // 
            // QualityTabPage
            // 
            QualityTabPage.Controls.Add(DataQuality);
            QualityTabPage.BackColor = SystemColors.Window;
            QualityTabPage.Location = new Point(4, 25);
            QualityTabPage.Name = "QualityTabPage";
            QualityTabPage.Padding = new Padding(3);
            QualityTabPage.Size = new Size(758, 208);
            QualityTabPage.TabIndex = 1;
            QualityTabPage.Text = "RTP QUALITY";
            // 
            // DataQuality
            // 
            DataQuality.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            DataQuality.Location = new Point(0, 0);
            DataQuality.Name = "DataQuality";
            DataQuality.Size = new Size(600, 160);
            DataQuality.TabIndex = 6;
            // 
            // CallDetailsTabPage
            // 
            CallDetailsTabPage.Controls.Add(CallDetails);
            CallDetailsTabPage.BackColor = SystemColors.Window;
            CallDetailsTabPage.Location = new Point(4, 25);
            CallDetailsTabPage.Name = "CallDetailsTabPage";
            CallDetailsTabPage.Size = new Size(758, 208);
            CallDetailsTabPage.TabIndex = 2;
            CallDetailsTabPage.Text = "CALL DETAILS";
            // 
            // CallDetails
            // 
            CallDetails.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            CallDetails.Location = new Point(0, 0);
            CallDetails.Name = "CallDetails";
            CallDetails.Size = new Size(600, 160);
            CallDetails.TabIndex = 6;
            // 
            // MediaTabPage
            // 
            MediaTabPage.BackColor = SystemColors.Window;
            MediaTabPage.Location = new Point(4, 25);
            MediaTabPage.Name = "MediaTabPage";
            MediaTabPage.Size = new Size(758, 208);
            MediaTabPage.TabIndex = 3;
            MediaTabPage.Text = "AUDIO";
            // 
            // BallsLineFaxConnecting
            // 
            BallsLineFaxConnecting.GradientColor1 = Color.LightBlue;
            BallsLineFaxConnecting.GradientColor2 = Color.Blue;
            BallsLineFaxConnecting.Location = new Point(8, 188);
            BallsLineFaxConnecting.Name = "BallsLineFaxConnecting";
            BallsLineFaxConnecting.Size = new Size(450, 8);
            BallsLineFaxConnecting.TabIndex = 61;
            BallsLineFaxConnecting.TabStop = false;
            BallsLineFaxConnecting.UpdateInterval = 100;
            // 
            // CallDialog
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            Controls.Add(SelectViewTab);
            Enter += OnFocusEnter;
            Leave += OnFocusLeave;
            Name = "CallDialog";
            Size = new Size(770, 238);
            Load += OnLoad;
            MouseLeave += OnMouseLeave;
            MouseMove += OnMouseMove;
            MouseUp += OnMouseUp;
            SelectViewTab.ResumeLayout(false);
            CommunicationTabPage.ResumeLayout(false);
            MediaTabControl.ResumeLayout(false);
            MediaVoiceActiveTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(BallsLineVoiceConnecting)).EndInit();
            MediaFaxTabPage.ResumeLayout(false);
            MediaFaxTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(FaxDocumentPreview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(FaxDocumentPagesUpDown)).EndInit();
            MediaFaxActiveTabPage.ResumeLayout(false);
            MediaFaxActiveTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(FaxImageProgress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(BallsLineFaxConnecting)).EndInit();
            ResumeLayout(false);
        }
        #endregion

        private CustomControls.FlatTabControl SelectViewTab;
        private TabPage CommunicationTabPage;
        private TabPage QualityTabPage;
        private TabPage CallDetailsTabPage;
        private TabPage MediaTabPage;
        private CustomControls.FlatButton ButtonMediaVoice;
        private CustomControls.FlatButton ButtonMediaFax;
        private GroupBox GroupBoxSeparatorMedia;
        private CustomControls.FlatButton ButtonMediaMWI;
        private CustomControls.FlatButton ButtonSwitchToFax;
        private CustomControls.FlatButton ButtonPlayRecorded;
        private CustomControls.FlatButton ButtonRecord;
        private CustomControls.FlatButton ButtonPlayDefault;
        private Label LabelVoiceStatus;
        private ProgressBar TxVoiceMeter;
        private ProgressBar RxVoiceMeter;
        private CustomControls.FlatButton ButtonSpeakerState;
        private CustomControls.FlatButton ButtonTransferCall;
        private CustomControls.FlatButton ButtonHoldRetrieve;
        private CustomControls.FlatTabControl MediaTabControl;
        private TabPage MediaVoiceActiveTabPage;
        private TabPage MediaFaxTabPage;
        private TabPage MediaMWITabPage;
        private PictureBox FaxDocumentPreview;
        private Label LabelFaxDocumentPages;
        private NumericUpDown FaxDocumentPagesUpDown;
        private Label LabelSelectFaxDocument;
        private ListView FaxDocumentList;
        private ColumnHeader FaxDocumentColumnFile;
        private ColumnHeader FaxDocumentResolution;
        private CustomControls.DialPadButton ButtonSendFax;
        private TabPage MediaVoiceTabPage;
        private Label LabelVoiceFailureReason;
        private TabPage MediaFaxActiveTabPage;
        private Label LabelValueStatus;
        private Label LabelValueRetransmits;
        private Label LabelValueQuality;
        private Label LabelValuePages;
        private Label LabelValueBitrate;
        private Label LabelValueResolution;
        private Label LabelValueCoding;
        private Label LabelValueECM;
        private Label LabelValueFaxId;
        private Label LabelTextStatus;
        private Label LabelTextRetransmits;
        private Label LabelTextQuality;
        private Label LabelTextPages;
        private Label LabelTextBitRate;
        private Label LabelTextResolution;
        private Label LabelTextCoding;
        private Label LabelTextECM;
        private Label LabelTextFaxId;
        private PictureBox FaxImageProgress;
        private CustomControls.FlatButton ButtonViewFax;
        private CustomControls.FlatButton ButtonSaveFax;
        private CustomControls.FlatButton ButtonCloseFax;
        private DialPad ControlCall;
        private BallsLine BallsLineVoiceConnecting;
        private BallsLine BallsLineFaxConnecting;
        private CustomControls.QualityDialog DataQuality;            // Network quality data dialog
        private CustomControls.CallDetailsControl CallDetails;       // Control to display call details
        private CustomControls.MessageWaitingControl MessageWaiting; // Control to support MWI features
    }
}
