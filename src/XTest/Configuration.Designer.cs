namespace XTest
{
	partial class Configuration
	{
		private class ComboBoxDataItem
		{
			public ComboBoxDataItem(string Text, uint Value) { m_Text = Text; m_Value = Value; }
			public override string ToString() { return m_Text; }
			public uint Value { get { return m_Value; } }
			private readonly uint m_Value;
			private readonly string m_Text;
		};

		public enum CodecCapability
		{
			Default = 0,
			G711_Ulaw = 1,
			G711_Alaw = 2,
			GSM_610 = 3,
			G729 = 4,
			PCM16 = 5,
			G722 = 6,
			T38_Udptl = 7,
			Innovaphone = 8,
			Patton = 9,
			Telephone = 10
		};

		private uint m_CodecFrameRate = m_CodecDefaultFrameRate;
		private uint m_CodecPacketizationInterval = m_CodecDefaultPacketizationInterval;
		private int m_CodecPayload = -1;

		private bool m_bAutoAnswer;
		private bool m_bUseAllController;
		private bool m_bAnswerFax;
		private bool m_bFaxFallbackOnTimeout;
		private const uint m_CodecDefaultFrameRate = 8000;
		private const uint m_CodecDefaultPacketizationInterval = 20;
		private bool m_bDtmfModeSignaling;
		private bool m_bDtmfModeRtp;
		private bool m_bDtmfModeInband;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Configuration));
			this.TabControlProperties = new CustomControls.FlatTabControl();
			this.TabPageGeneral = new System.Windows.Forms.TabPage();
			this.GroupBoxLocalNumber = new System.Windows.Forms.GroupBox();
			this.GroupBoxController = new System.Windows.Forms.GroupBox();
			this.GroupBoxIncomingCall = new System.Windows.Forms.GroupBox();
			this.TabPageFaxOptions = new System.Windows.Forms.TabPage();
			this.TabPageAudioOptions = new System.Windows.Forms.TabPage();
			this.TabPageRefresh = new System.Windows.Forms.TabPage();
			this.TabPageSpecial = new System.Windows.Forms.TabPage();
			this.ButtonOK = new CustomControls.FlatButton();
			this.ButtonCancel = new CustomControls.FlatButton();
			this.LabelControllerDescription = new System.Windows.Forms.Label();
			this.ComboBoxController = new System.Windows.Forms.ComboBox();
			this.ComboBoxLocalPresentation = new System.Windows.Forms.ComboBox();
			this.LabelLocalNameDescription = new System.Windows.Forms.Label();
			this.TextBoxLocalName = new System.Windows.Forms.TextBox();
			this.LabelLocalNumberDescription = new System.Windows.Forms.Label();
			this.TextBoxLocalNumber = new System.Windows.Forms.TextBox();
			this.CheckBoxSignalIncomingCall = new System.Windows.Forms.CheckBox();
			this.CheckBoxAutoAnswer = new System.Windows.Forms.CheckBox();
			this.CheckBoxListenAll = new System.Windows.Forms.CheckBox();
			this.CheckBoxAnswerFax = new System.Windows.Forms.CheckBox();
			this.GroupBoxHeadline = new System.Windows.Forms.GroupBox();
			this.LabelHeadlineDescription = new System.Windows.Forms.Label();
			this.TextBoxHeadline = new System.Windows.Forms.TextBox();
			this.GroupBoxStationId = new System.Windows.Forms.GroupBox();
			this.TextBoxStationId = new System.Windows.Forms.TextBox();
			this.LabelStationIdDescription = new System.Windows.Forms.Label();
			this.GroupBoxCommunication = new System.Windows.Forms.GroupBox();
			this.LabelTransmissionRate = new System.Windows.Forms.Label();
			this.ComboBoxTransmissionRate = new System.Windows.Forms.ComboBox();
			this.CheckBoxDisableECM = new System.Windows.Forms.CheckBox();
			this.CheckBoxFallbackOnTimeout = new System.Windows.Forms.CheckBox();
			this.LabelFaxOutgoingMode = new System.Windows.Forms.Label();
			this.ComboBoxFaxOutgoingMode = new System.Windows.Forms.ComboBox();
			this.CheckBoxAcceptPolling = new System.Windows.Forms.CheckBox();
			this.CheckBoxEnableHighResolutions = new System.Windows.Forms.CheckBox();
			this.GroupBoxAnnounement = new System.Windows.Forms.GroupBox();
			this.CheckBoxAnnouncement = new System.Windows.Forms.CheckBox();
			this.GroupBoxEarlyDataChannel = new System.Windows.Forms.GroupBox();
			this.CheckBoxEarlyDataChannel = new System.Windows.Forms.CheckBox();
			this.GroupBoxStreamToSpeaker = new System.Windows.Forms.GroupBox();
			this.LabelWaveDeviceName = new System.Windows.Forms.Label();
			this.ComboBoxWaveDeviceName = new System.Windows.Forms.ComboBox();
			this.CheckBoxAutoStream = new System.Windows.Forms.CheckBox();
			this.GroupBoxQualityRefresh = new System.Windows.Forms.GroupBox();
			this.LabelQualityRefresh = new System.Windows.Forms.Label();
			this.ComboBoxQualityRefresh = new System.Windows.Forms.ComboBox();
			this.GroupBoxSecondLocalNumber = new System.Windows.Forms.GroupBox();
			this.TextBoxSecondLocalNumber = new System.Windows.Forms.TextBox();
			this.ComboBoxSecondLocalPresentation = new System.Windows.Forms.ComboBox();
			this.LabelSecondLocalNumberDescription = new System.Windows.Forms.Label();
			this.GroupBoxCodecSelection = new System.Windows.Forms.GroupBox();
			this.LabelCodec = new System.Windows.Forms.Label();
			this.ComboBoxCodec = new System.Windows.Forms.ComboBox();
			this.LabelCodecFrameRate = new System.Windows.Forms.Label();
			this.ComboBoxCodecFrameRate = new System.Windows.Forms.ComboBox();
			this.LabelCodecPacketizationInterval = new System.Windows.Forms.Label();
			this.TextBoxCodecPacketizationInterval = new System.Windows.Forms.TextBox();
			this.LabelCodecPayload = new System.Windows.Forms.Label();
			this.TextBoxCodecPayload = new System.Windows.Forms.TextBox();
			this.GroupBoxDtmfMode = new System.Windows.Forms.GroupBox();
			this.CheckBoxDtmfModeSpecify = new System.Windows.Forms.CheckBox();
			this.CheckBoxDtmfModeSignaling = new System.Windows.Forms.CheckBox();
			this.CheckBoxDtmfModeRtp = new System.Windows.Forms.CheckBox();
			this.CheckBoxDtmfModeInband = new System.Windows.Forms.CheckBox();
			this.TabControlProperties.SuspendLayout();
			this.TabPageGeneral.SuspendLayout();
			this.GroupBoxLocalNumber.SuspendLayout();
			this.GroupBoxController.SuspendLayout();
			this.GroupBoxIncomingCall.SuspendLayout();
			this.TabPageFaxOptions.SuspendLayout();
			this.TabPageAudioOptions.SuspendLayout();
			this.TabPageRefresh.SuspendLayout();
			this.TabPageSpecial.SuspendLayout();
			this.GroupBoxHeadline.SuspendLayout();
			this.GroupBoxStationId.SuspendLayout();
			this.GroupBoxCommunication.SuspendLayout();
			this.GroupBoxAnnounement.SuspendLayout();
			this.GroupBoxEarlyDataChannel.SuspendLayout();
			this.GroupBoxStreamToSpeaker.SuspendLayout();
			this.GroupBoxQualityRefresh.SuspendLayout();
			this.GroupBoxSecondLocalNumber.SuspendLayout();
			this.GroupBoxCodecSelection.SuspendLayout();
			this.GroupBoxDtmfMode.SuspendLayout();
			this.SuspendLayout();
			// 
			// TabControlProperties
			// 
			this.TabControlProperties.ButtonImage = null;
			this.TabControlProperties.Controls.Add(this.TabPageGeneral);
			this.TabControlProperties.Controls.Add(this.TabPageFaxOptions);
			this.TabControlProperties.Controls.Add(this.TabPageAudioOptions);
			this.TabControlProperties.Controls.Add(this.TabPageRefresh);
			this.TabControlProperties.Controls.Add(this.TabPageSpecial);
			this.TabControlProperties.Location = new System.Drawing.Point(0, 0);
			this.TabControlProperties.Name = "TabControlProperties";
			this.TabControlProperties.SelectedIndex = 0;
			this.TabControlProperties.Size = new System.Drawing.Size(434, 353);
			this.TabControlProperties.TabIndex = 0;
			// 
			// TabPageGeneral
			// 
			this.TabPageGeneral.BackColor = System.Drawing.Color.White;
			this.TabPageGeneral.Controls.Add(this.GroupBoxLocalNumber);
			this.TabPageGeneral.Controls.Add(this.GroupBoxController);
			this.TabPageGeneral.Controls.Add(this.GroupBoxIncomingCall);
			this.TabPageGeneral.Location = new System.Drawing.Point(4, 25);
			this.TabPageGeneral.Name = "TabPageGeneral";
			this.TabPageGeneral.Padding = new System.Windows.Forms.Padding(3);
			this.TabPageGeneral.Size = new System.Drawing.Size(426, 324);
			this.TabPageGeneral.TabIndex = 0;
			this.TabPageGeneral.Text = "GENERAL";
			// 
			// GroupBoxLocalNumber
			// 
			this.GroupBoxLocalNumber.Controls.Add(this.ComboBoxLocalPresentation);
			this.GroupBoxLocalNumber.Controls.Add(this.TextBoxLocalName);
			this.GroupBoxLocalNumber.Controls.Add(this.LabelLocalNameDescription);
			this.GroupBoxLocalNumber.Controls.Add(this.TextBoxLocalNumber);
			this.GroupBoxLocalNumber.Controls.Add(this.LabelLocalNumberDescription);
			this.GroupBoxLocalNumber.Location = new System.Drawing.Point(10, 90);
			this.GroupBoxLocalNumber.Name = "GroupBoxLocalNumber";
			this.GroupBoxLocalNumber.Size = new System.Drawing.Size(406, 103);
			this.GroupBoxLocalNumber.TabIndex = 1;
			this.GroupBoxLocalNumber.TabStop = false;
			this.GroupBoxLocalNumber.Text = "Local phone number and name";
			// 
			// GroupBoxController
			// 
			this.GroupBoxController.Controls.Add(this.ComboBoxController);
			this.GroupBoxController.Controls.Add(this.LabelControllerDescription);
			this.GroupBoxController.Location = new System.Drawing.Point(10, 10);
			this.GroupBoxController.Name = "GroupBoxController";
			this.GroupBoxController.Size = new System.Drawing.Size(406, 73);
			this.GroupBoxController.TabIndex = 0;
			this.GroupBoxController.TabStop = false;
			this.GroupBoxController.Text = "Controller";
			// 
			// GroupBoxIncomingCall
			// 
			this.GroupBoxIncomingCall.Controls.Add(this.CheckBoxAutoAnswer);
			this.GroupBoxIncomingCall.Controls.Add(this.CheckBoxListenAll);
			this.GroupBoxIncomingCall.Controls.Add(this.CheckBoxSignalIncomingCall);
			this.GroupBoxIncomingCall.Controls.Add(this.CheckBoxAnswerFax);
			this.GroupBoxIncomingCall.Location = new System.Drawing.Point(10, 199);
			this.GroupBoxIncomingCall.Name = "GroupBoxIncomingCall";
			this.GroupBoxIncomingCall.Size = new System.Drawing.Size(406, 120);
			this.GroupBoxIncomingCall.TabIndex = 1;
			this.GroupBoxIncomingCall.TabStop = false;
			this.GroupBoxIncomingCall.Text = "Incoming Call";
			// 
			// TabPageFaxOptions
			// 
			this.TabPageFaxOptions.Controls.Add(this.GroupBoxCommunication);
			this.TabPageFaxOptions.Controls.Add(this.GroupBoxStationId);
			this.TabPageFaxOptions.Controls.Add(this.GroupBoxHeadline);
			this.TabPageFaxOptions.Location = new System.Drawing.Point(4, 25);
			this.TabPageFaxOptions.Name = "TabPageFaxOptions";
			this.TabPageFaxOptions.Padding = new System.Windows.Forms.Padding(3);
			this.TabPageFaxOptions.Size = new System.Drawing.Size(426, 324);
			this.TabPageFaxOptions.TabIndex = 1;
			this.TabPageFaxOptions.Text = "FAX";
			this.TabPageFaxOptions.UseVisualStyleBackColor = true;
			// 
			// TabPageAudioOptions
			// 
			this.TabPageAudioOptions.Controls.Add(this.GroupBoxAnnounement);
			this.TabPageAudioOptions.Controls.Add(this.GroupBoxEarlyDataChannel);
			this.TabPageAudioOptions.Controls.Add(this.GroupBoxStreamToSpeaker);
			this.TabPageAudioOptions.Location = new System.Drawing.Point(4, 25);
			this.TabPageAudioOptions.Name = "TabPageAudioOptions";
			this.TabPageAudioOptions.Size = new System.Drawing.Size(426, 324);
			this.TabPageAudioOptions.TabIndex = 2;
			this.TabPageAudioOptions.Text = "AUDIO";
			this.TabPageAudioOptions.UseVisualStyleBackColor = true;
			// 
			// TabPageRefresh
			// 
			this.TabPageRefresh.Controls.Add(this.GroupBoxQualityRefresh);
			this.TabPageRefresh.Location = new System.Drawing.Point(4, 25);
			this.TabPageRefresh.Name = "TabPageRefresh";
			this.TabPageRefresh.Size = new System.Drawing.Size(426, 324);
			this.TabPageRefresh.TabIndex = 3;
			this.TabPageRefresh.Text = "REFRESH";
			this.TabPageRefresh.UseVisualStyleBackColor = true;
			// 
			// TabPageSpecial
			// 
			this.TabPageSpecial.Controls.Add(this.GroupBoxSecondLocalNumber);
			this.TabPageSpecial.Controls.Add(this.GroupBoxCodecSelection);
			this.TabPageSpecial.Controls.Add(this.GroupBoxDtmfMode);
			this.TabPageSpecial.Location = new System.Drawing.Point(4, 25);
			this.TabPageSpecial.Name = "TabPageSpecial";
			this.TabPageSpecial.Size = new System.Drawing.Size(426, 324);
			this.TabPageSpecial.TabIndex = 3;
			this.TabPageSpecial.Text = "SPECIAL";
			this.TabPageSpecial.UseVisualStyleBackColor = true;
			// 
			// ButtonOK
			// 
			this.ButtonOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.ButtonOK.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.ButtonOK.FlatAppearance.BorderSize = 1;
			this.ButtonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.ButtonOK.Location = new System.Drawing.Point(246, 361);
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.Size = new System.Drawing.Size(78, 24);
			this.ButtonOK.TabIndex = 1;
			this.ButtonOK.Text = "&OK";
			this.ButtonOK.UseVisualStyleBackColor = true;
			this.ButtonOK.Click += new System.EventHandler(this.OnOK);
			// 
			// ButtonCancel
			// 
			this.ButtonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.ButtonCancel.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.ButtonCancel.FlatAppearance.BorderSize = 1;
			this.ButtonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.ButtonCancel.Location = new System.Drawing.Point(342, 361);
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.Size = new System.Drawing.Size(78, 24);
			this.ButtonCancel.TabIndex = 2;
			this.ButtonCancel.Text = "&Cancel";
			this.ButtonCancel.UseVisualStyleBackColor = true;
			this.ButtonCancel.Click += new System.EventHandler(this.OnCancel);
			// 
			// LabelControllerDescription
			// 
			this.LabelControllerDescription.AutoSize = true;
			this.LabelControllerDescription.Location = new System.Drawing.Point(21, 20);
			this.LabelControllerDescription.Name = "LabelControllerDescription";
			this.LabelControllerDescription.Size = new System.Drawing.Size(200, 13);
			this.LabelControllerDescription.TabIndex = 0;
			this.LabelControllerDescription.Text = "Select the XCAPI controller to be used";
			// 
			// ComboBoxController
			// 
			this.ComboBoxController.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxController.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.ComboBoxController.FormattingEnabled = true;
			this.ComboBoxController.Location = new System.Drawing.Point(20, 42);
			this.ComboBoxController.Name = "ComboBoxController";
			this.ComboBoxController.Size = new System.Drawing.Size(366, 21);
			this.ComboBoxController.TabIndex = 1;
			// 
			// LabelLocalNumberDescription
			// 
			this.LabelLocalNumberDescription.AutoSize = true;
			this.LabelLocalNumberDescription.Location = new System.Drawing.Point(21, 20);
			this.LabelLocalNumberDescription.Name = "LabelLocalNumberDescription";
			this.LabelLocalNumberDescription.Size = new System.Drawing.Size(180, 13);
			this.LabelLocalNumberDescription.TabIndex = 0;
			this.LabelLocalNumberDescription.Text = "Enter the local phone number";
			// 
			// TextBoxLocalNumber
			// 
			this.TextBoxLocalNumber.Location = new System.Drawing.Point(20, 42);
			this.TextBoxLocalNumber.Name = "TextBoxLocalNumber";
			this.TextBoxLocalNumber.Size = new System.Drawing.Size(180, 22);
			this.TextBoxLocalNumber.TabIndex = 1;
			// 
			// LabelLocalNameDescription
			// 
			this.LabelLocalNameDescription.AutoSize = true;
			this.LabelLocalNameDescription.Location = new System.Drawing.Point(227, 20);
			this.LabelLocalNameDescription.Name = "LabelLocalNameDescription";
			this.LabelLocalNameDescription.Size = new System.Drawing.Size(160, 13);
			this.LabelLocalNameDescription.TabIndex = 0;
			this.LabelLocalNameDescription.Text = "Enter the local name";
			// 
			// TextBoxLocalName
			// 
			this.TextBoxLocalName.Location = new System.Drawing.Point(226, 42);
			this.TextBoxLocalName.Name = "TextBoxLocalName";
			this.TextBoxLocalName.Size = new System.Drawing.Size(160, 22);
			this.TextBoxLocalName.TabIndex = 1;
			// 
			// ComboBoxLocalPresentation
			// 
			this.ComboBoxLocalPresentation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxLocalPresentation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.ComboBoxLocalPresentation.FormattingEnabled = true;
			this.ComboBoxLocalPresentation.Location = new System.Drawing.Point(20, 72);
			this.ComboBoxLocalPresentation.Name = "ComboBoxLocalPresentation";
			this.ComboBoxLocalPresentation.Size = new System.Drawing.Size(366, 21);
			this.ComboBoxLocalPresentation.TabIndex = 1;
			// 
			// CheckBoxSignalIncomingCall
			// 
			this.CheckBoxSignalIncomingCall.AutoSize = true;
			this.CheckBoxSignalIncomingCall.Location = new System.Drawing.Point(26, 23);
			this.CheckBoxSignalIncomingCall.Name = "CheckBoxSignalIncomingCall";
			this.CheckBoxSignalIncomingCall.Size = new System.Drawing.Size(126, 17);
			this.CheckBoxSignalIncomingCall.TabIndex = 0;
			this.CheckBoxSignalIncomingCall.Text = "Show incoming call";
			this.CheckBoxSignalIncomingCall.UseVisualStyleBackColor = true;
			this.CheckBoxSignalIncomingCall.CheckedChanged += new System.EventHandler(this.OnCheckBoxSignalIncomingCallCheckedChanged);
			// 
			// CheckBoxAutoAnswer
			// 
			this.CheckBoxAutoAnswer.AutoSize = true;
			this.CheckBoxAutoAnswer.Location = new System.Drawing.Point(26, 44);
			this.CheckBoxAutoAnswer.Name = "CheckBoxAutoAnswer";
			this.CheckBoxAutoAnswer.Size = new System.Drawing.Size(91, 17);
			this.CheckBoxAutoAnswer.TabIndex = 1;
			this.CheckBoxAutoAnswer.Text = "Auto answer";
			this.CheckBoxAutoAnswer.UseVisualStyleBackColor = true;
			// 
			// CheckBoxListenAll
			// 
			this.CheckBoxListenAll.AutoSize = true;
			this.CheckBoxListenAll.Location = new System.Drawing.Point(26, 65);
			this.CheckBoxListenAll.Name = "CheckBoxListenAll";
			this.CheckBoxListenAll.Size = new System.Drawing.Size(91, 17);
			this.CheckBoxListenAll.TabIndex = 2;
			this.CheckBoxListenAll.Text = "Use all controller";
			this.CheckBoxListenAll.UseVisualStyleBackColor = true;
			// 
			// CheckBoxAnswerFax
			// 
			this.CheckBoxAnswerFax.AutoSize = true;
			this.CheckBoxAnswerFax.Location = new System.Drawing.Point(26, 86);
			this.CheckBoxAnswerFax.Name = "CheckBoxAnswerFax";
			this.CheckBoxAnswerFax.Size = new System.Drawing.Size(91, 17);
			this.CheckBoxAnswerFax.TabIndex = 3;
			this.CheckBoxAnswerFax.Text = "Answer using fax mode";
			this.CheckBoxAnswerFax.UseVisualStyleBackColor = true;
			// 
			// GroupBoxHeadline
			// 
			this.GroupBoxHeadline.Controls.Add(this.TextBoxHeadline);
			this.GroupBoxHeadline.Controls.Add(this.LabelHeadlineDescription);
			this.GroupBoxHeadline.Location = new System.Drawing.Point(10, 90);
			this.GroupBoxHeadline.Name = "GroupBoxHeadline";
			this.GroupBoxHeadline.Size = new System.Drawing.Size(406, 73);
			this.GroupBoxHeadline.TabIndex = 0;
			this.GroupBoxHeadline.TabStop = false;
			this.GroupBoxHeadline.Text = "Headline";
			// 
			// LabelHeadlineDescription
			// 
			this.LabelHeadlineDescription.AutoSize = true;
			this.LabelHeadlineDescription.Location = new System.Drawing.Point(21, 20);
			this.LabelHeadlineDescription.Name = "LabelHeadlineDescription";
			this.LabelHeadlineDescription.Size = new System.Drawing.Size(274, 13);
			this.LabelHeadlineDescription.TabIndex = 0;
			this.LabelHeadlineDescription.Text = "Enter the headline printed on the top of sent pages";
			// 
			// TextBoxHeadline
			// 
			this.TextBoxHeadline.Location = new System.Drawing.Point(20, 42);
			this.TextBoxHeadline.Name = "TextBoxHeadline";
			this.TextBoxHeadline.Size = new System.Drawing.Size(366, 22);
			this.TextBoxHeadline.TabIndex = 1;
			// 
			// GroupBoxStationId
			// 
			this.GroupBoxStationId.Controls.Add(this.TextBoxStationId);
			this.GroupBoxStationId.Controls.Add(this.LabelStationIdDescription);
			this.GroupBoxStationId.Location = new System.Drawing.Point(10, 10);
			this.GroupBoxStationId.Name = "GroupBoxStationId";
			this.GroupBoxStationId.Size = new System.Drawing.Size(406, 73);
			this.GroupBoxStationId.TabIndex = 1;
			this.GroupBoxStationId.TabStop = false;
			this.GroupBoxStationId.Text = "Station ID";
			// 
			// TextBoxStationId
			// 
			this.TextBoxStationId.Location = new System.Drawing.Point(20, 42);
			this.TextBoxStationId.Name = "TextBoxStationId";
			this.TextBoxStationId.Size = new System.Drawing.Size(366, 22);
			this.TextBoxStationId.TabIndex = 1;
			// 
			// LabelStationIdDescription
			// 
			this.LabelStationIdDescription.AutoSize = true;
			this.LabelStationIdDescription.Location = new System.Drawing.Point(21, 20);
			this.LabelStationIdDescription.Name = "LabelStationIdDescription";
			this.LabelStationIdDescription.Size = new System.Drawing.Size(310, 13);
			this.LabelStationIdDescription.TabIndex = 0;
			this.LabelStationIdDescription.Text = "Enter the station ID to be signaled to the remote fax device";
			// 
			// GroupBoxCommunication
			// 
			this.GroupBoxCommunication.Controls.Add(this.ComboBoxFaxOutgoingMode);
			this.GroupBoxCommunication.Controls.Add(this.LabelFaxOutgoingMode);
			this.GroupBoxCommunication.Controls.Add(this.CheckBoxAcceptPolling);
			this.GroupBoxCommunication.Controls.Add(this.CheckBoxEnableHighResolutions);
			this.GroupBoxCommunication.Controls.Add(this.CheckBoxDisableECM);
			this.GroupBoxCommunication.Controls.Add(this.CheckBoxFallbackOnTimeout);
			this.GroupBoxCommunication.Controls.Add(this.ComboBoxTransmissionRate);
			this.GroupBoxCommunication.Controls.Add(this.LabelTransmissionRate);
			this.GroupBoxCommunication.Location = new System.Drawing.Point(10, 170);
			this.GroupBoxCommunication.Name = "GroupBoxCommunication";
			this.GroupBoxCommunication.Size = new System.Drawing.Size(406, 149);
			this.GroupBoxCommunication.TabIndex = 2;
			this.GroupBoxCommunication.TabStop = false;
			this.GroupBoxCommunication.Text = "Communication Options";
			// 
			// LabelTransmissionRate
			// 
			this.LabelTransmissionRate.AutoSize = true;
			this.LabelTransmissionRate.Location = new System.Drawing.Point(21, 22);
			this.LabelTransmissionRate.Name = "LabelTransmissionRate";
			this.LabelTransmissionRate.Size = new System.Drawing.Size(133, 13);
			this.LabelTransmissionRate.TabIndex = 0;
			this.LabelTransmissionRate.Text = "Transmission rate (bits/s)";
			// 
			// ComboBoxTransmissionRate
			// 
			this.ComboBoxTransmissionRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxTransmissionRate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.ComboBoxTransmissionRate.FormattingEnabled = true;
			this.ComboBoxTransmissionRate.Location = new System.Drawing.Point(192, 18);
			this.ComboBoxTransmissionRate.Name = "ComboBoxTransmissionRate";
			this.ComboBoxTransmissionRate.Size = new System.Drawing.Size(192, 21);
			this.ComboBoxTransmissionRate.TabIndex = 1;
			// 
			// LabelFaxOutgoingMode
			// 
			this.LabelFaxOutgoingMode.AutoSize = true;
			this.LabelFaxOutgoingMode.Location = new System.Drawing.Point(21, 44);
			this.LabelFaxOutgoingMode.Name = "LabelFaxOutgoingMode";
			this.LabelFaxOutgoingMode.Size = new System.Drawing.Size(133, 13);
			this.LabelFaxOutgoingMode.TabIndex = 0;
			this.LabelFaxOutgoingMode.Text = "Outgoing establishment";
			// 
			// ComboBoxFaxOutgoingMode
			// 
			this.ComboBoxFaxOutgoingMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxFaxOutgoingMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.ComboBoxFaxOutgoingMode.FormattingEnabled = true;
			this.ComboBoxFaxOutgoingMode.Location = new System.Drawing.Point(192, 40);
			this.ComboBoxFaxOutgoingMode.Name = "ComboBoxFaxOutgoingMode";
			this.ComboBoxFaxOutgoingMode.Size = new System.Drawing.Size(192, 21);
			this.ComboBoxFaxOutgoingMode.TabIndex = 1;
			this.ComboBoxFaxOutgoingMode.SelectedIndexChanged += new System.EventHandler(this.OnFaxOutgoingModeSelectedIndexChanged);
			// 
			// CheckBoxFallbackOnTimeout
			// 
			this.CheckBoxFallbackOnTimeout.AutoSize = true;
			this.CheckBoxFallbackOnTimeout.Location = new System.Drawing.Point(26, 65);
			this.CheckBoxFallbackOnTimeout.Name = "CheckBoxFallbackOnTimeout";
			this.CheckBoxFallbackOnTimeout.Size = new System.Drawing.Size(214, 17);
			this.CheckBoxFallbackOnTimeout.TabIndex = 2;
			this.CheckBoxFallbackOnTimeout.Text = "Fallback to fax after timeout if no CED received";
			this.CheckBoxFallbackOnTimeout.UseVisualStyleBackColor = true;
			// 
			// CheckBoxDisableECM
			// 
			this.CheckBoxDisableECM.AutoSize = true;
			this.CheckBoxDisableECM.Location = new System.Drawing.Point(26, 86);
			this.CheckBoxDisableECM.Name = "CheckBoxDisableECM";
			this.CheckBoxDisableECM.Size = new System.Drawing.Size(214, 17);
			this.CheckBoxDisableECM.TabIndex = 2;
			this.CheckBoxDisableECM.Text = "Disable Error Correction Mode (ECM)";
			this.CheckBoxDisableECM.UseVisualStyleBackColor = true;
			// 
			// CheckBoxEnableHighResolutions
			// 
			this.CheckBoxEnableHighResolutions.AutoSize = true;
			this.CheckBoxEnableHighResolutions.Location = new System.Drawing.Point(26, 107);
			this.CheckBoxEnableHighResolutions.Name = "CheckBoxEnableHighResolutions";
			this.CheckBoxEnableHighResolutions.Size = new System.Drawing.Size(268, 17);
			this.CheckBoxEnableHighResolutions.TabIndex = 3;
			this.CheckBoxEnableHighResolutions.Text = "Enable high resolutions (up to 1200 x 1200 DPI)";
			this.CheckBoxEnableHighResolutions.UseVisualStyleBackColor = true;
			// 
			// CheckBoxAcceptPolling
			// 
			this.CheckBoxAcceptPolling.AutoSize = true;
			this.CheckBoxAcceptPolling.Location = new System.Drawing.Point(26, 128);
			this.CheckBoxAcceptPolling.Name = "CheckBoxAcceptPolling";
			this.CheckBoxAcceptPolling.Size = new System.Drawing.Size(268, 17);
			this.CheckBoxAcceptPolling.TabIndex = 4;
			this.CheckBoxAcceptPolling.Text = "Accept incoming polling requests";
			this.CheckBoxAcceptPolling.UseVisualStyleBackColor = true;
			// 
			// GroupBoxAnnounement
			// 
			this.GroupBoxAnnounement.Controls.Add(this.CheckBoxAnnouncement);
			this.GroupBoxAnnounement.Location = new System.Drawing.Point(10, 10);
			this.GroupBoxAnnounement.Name = "GroupBoxAnnounement";
			this.GroupBoxAnnounement.Size = new System.Drawing.Size(406, 85);
			this.GroupBoxAnnounement.TabIndex = 0;
			this.GroupBoxAnnounement.TabStop = false;
			this.GroupBoxAnnounement.Text = "Announcement";
			// 
			// CheckBoxAnnouncement
			// 
			this.CheckBoxAnnouncement.AutoSize = true;
			this.CheckBoxAnnouncement.Location = new System.Drawing.Point(27, 34);
			this.CheckBoxAnnouncement.Name = "CheckBoxAnnouncement";
			this.CheckBoxAnnouncement.Size = new System.Drawing.Size(242, 17);
			this.CheckBoxAnnouncement.TabIndex = 0;
			this.CheckBoxAnnouncement.Text = "Play build-in announcement after connect";
			this.CheckBoxAnnouncement.UseVisualStyleBackColor = true;
			// 
			// GroupBoxEarlyDataChannel
			// 
			this.GroupBoxEarlyDataChannel.Controls.Add(this.CheckBoxEarlyDataChannel);
			this.GroupBoxEarlyDataChannel.Location = new System.Drawing.Point(10, 100);
			this.GroupBoxEarlyDataChannel.Name = "GroupBoxEarlyDataChannel";
			this.GroupBoxEarlyDataChannel.Size = new System.Drawing.Size(406, 85);
			this.GroupBoxEarlyDataChannel.TabIndex = 0;
			this.GroupBoxEarlyDataChannel.TabStop = false;
			this.GroupBoxEarlyDataChannel.Text = "Early Media";
			// 
			// CheckBoxEarlyDataChannel
			// 
			this.CheckBoxEarlyDataChannel.AutoSize = true;
			this.CheckBoxEarlyDataChannel.Location = new System.Drawing.Point(27, 34);
			this.CheckBoxEarlyDataChannel.Name = "CheckBoxEarlyDataChannel";
			this.CheckBoxEarlyDataChannel.Size = new System.Drawing.Size(242, 17);
			this.CheckBoxEarlyDataChannel.TabIndex = 0;
			this.CheckBoxEarlyDataChannel.Text = "Enable audio before call is connected";
			this.CheckBoxEarlyDataChannel.UseVisualStyleBackColor = true;
			// 
			// GroupBoxStreamToSpeaker
			// 
			this.GroupBoxStreamToSpeaker.Controls.Add(this.LabelWaveDeviceName);
			this.GroupBoxStreamToSpeaker.Controls.Add(this.ComboBoxWaveDeviceName);
			this.GroupBoxStreamToSpeaker.Controls.Add(this.CheckBoxAutoStream);
			this.GroupBoxStreamToSpeaker.Location = new System.Drawing.Point(10, 190);
			this.GroupBoxStreamToSpeaker.Name = "GroupBoxStreamToSpeaker";
			this.GroupBoxStreamToSpeaker.Size = new System.Drawing.Size(406, 129);
			this.GroupBoxStreamToSpeaker.TabIndex = 0;
			this.GroupBoxStreamToSpeaker.TabStop = false;
			this.GroupBoxStreamToSpeaker.Text = "Streaming received audio to sound card";
			// 
			// LabelWaveDeviceName
			// 
			this.LabelWaveDeviceName.AutoSize = true;
			this.LabelWaveDeviceName.Location = new System.Drawing.Point(21, 34);
			this.LabelWaveDeviceName.Name = "LabelWaveDeviceName";
			this.LabelWaveDeviceName.Size = new System.Drawing.Size(133, 13);
			this.LabelWaveDeviceName.TabIndex = 0;
			this.LabelWaveDeviceName.Text = "Sound device";
			// 
			// ComboBoxWaveDeviceName
			// 
			this.ComboBoxWaveDeviceName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxWaveDeviceName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.ComboBoxWaveDeviceName.FormattingEnabled = true;
			this.ComboBoxWaveDeviceName.Location = new System.Drawing.Point(192, 30);
			this.ComboBoxWaveDeviceName.Name = "ComboBoxWaveDeviceName";
			this.ComboBoxWaveDeviceName.Size = new System.Drawing.Size(192, 21);
			this.ComboBoxWaveDeviceName.TabIndex = 1;
			// 
			// CheckBoxAutoStream
			// 
			this.CheckBoxAutoStream.AutoSize = true;
			this.CheckBoxAutoStream.Location = new System.Drawing.Point(27, 64);
			this.CheckBoxAutoStream.Name = "CheckBoxAutoStream";
			this.CheckBoxAutoStream.Size = new System.Drawing.Size(242, 17);
			this.CheckBoxAutoStream.TabIndex = 0;
			this.CheckBoxAutoStream.Text = "Automatically enable audio for the first instance";
			this.CheckBoxAutoStream.UseVisualStyleBackColor = true;
			// 
			// GroupBoxQualityRefresh
			// 
			this.GroupBoxQualityRefresh.Controls.Add(this.ComboBoxQualityRefresh);
			this.GroupBoxQualityRefresh.Controls.Add(this.LabelQualityRefresh);
			this.GroupBoxQualityRefresh.Location = new System.Drawing.Point(10, 10);
			this.GroupBoxQualityRefresh.Name = "GroupBoxQualityRefresh";
			this.GroupBoxQualityRefresh.Size = new System.Drawing.Size(406, 85);
			this.GroupBoxQualityRefresh.TabIndex = 0;
			this.GroupBoxQualityRefresh.TabStop = false;
			this.GroupBoxQualityRefresh.Text = "Quality Refresh";
			// 
			// LabelQualityRefresh
			// 
			this.LabelQualityRefresh.AutoSize = true;
			this.LabelQualityRefresh.Location = new System.Drawing.Point(21, 25);
			this.LabelQualityRefresh.Name = "LabelQualityRefresh";
			this.LabelQualityRefresh.Size = new System.Drawing.Size(312, 13);
			this.LabelQualityRefresh.TabIndex = 0;
			this.LabelQualityRefresh.Text = "Select the refresh speed for the RTP and T.38 quality display";
			// 
			// ComboBoxQualityRefresh
			// 
			this.ComboBoxQualityRefresh.FormattingEnabled = true;
			this.ComboBoxQualityRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.ComboBoxQualityRefresh.Location = new System.Drawing.Point(20, 52);
			this.ComboBoxQualityRefresh.Name = "ComboBoxQualityRefresh";
			this.ComboBoxQualityRefresh.Size = new System.Drawing.Size(366, 21);
			this.ComboBoxQualityRefresh.TabIndex = 1;
			// 
			// GroupBoxSecondLocalNumber
			// 
			this.GroupBoxSecondLocalNumber.Controls.Add(this.ComboBoxSecondLocalPresentation);
			this.GroupBoxSecondLocalNumber.Controls.Add(this.TextBoxSecondLocalNumber);
			this.GroupBoxSecondLocalNumber.Controls.Add(this.LabelSecondLocalNumberDescription);
			this.GroupBoxSecondLocalNumber.Location = new System.Drawing.Point(10, 10);
			this.GroupBoxSecondLocalNumber.Name = "GroupBoxSecondLocalNumber";
			this.GroupBoxSecondLocalNumber.Size = new System.Drawing.Size(406, 103);
			this.GroupBoxSecondLocalNumber.TabIndex = 1;
			this.GroupBoxSecondLocalNumber.TabStop = false;
			this.GroupBoxSecondLocalNumber.Text = "Second local (calling) phone number";
			// 
			// LabelSecondLocalNumberDescription
			// 
			this.LabelSecondLocalNumberDescription.AutoSize = true;
			this.LabelSecondLocalNumberDescription.Location = new System.Drawing.Point(21, 20);
			this.LabelSecondLocalNumberDescription.Name = "LabelLocalNumberDescription";
			this.LabelSecondLocalNumberDescription.Size = new System.Drawing.Size(366, 13);
			this.LabelSecondLocalNumberDescription.TabIndex = 0;
			this.LabelSecondLocalNumberDescription.Text = "Enter the second local (calling) phone number";
			// 
			// TextBoxSecondLocalNumber
			// 
			this.TextBoxSecondLocalNumber.Location = new System.Drawing.Point(20, 42);
			this.TextBoxSecondLocalNumber.Name = "TextBoxSecondLocalNumber";
			this.TextBoxSecondLocalNumber.Size = new System.Drawing.Size(366, 22);
			this.TextBoxSecondLocalNumber.TabIndex = 1;
			// 
			// ComboBoxSecondLocalPresentation
			// 
			this.ComboBoxSecondLocalPresentation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxSecondLocalPresentation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.ComboBoxSecondLocalPresentation.FormattingEnabled = true;
			this.ComboBoxSecondLocalPresentation.Location = new System.Drawing.Point(20, 72);
			this.ComboBoxSecondLocalPresentation.Name = "ComboBoxSecondLocalPresentation";
			this.ComboBoxSecondLocalPresentation.Size = new System.Drawing.Size(366, 21);
			this.ComboBoxSecondLocalPresentation.TabIndex = 1;
			// 
			// GroupBoxCodecSelection
			// 
			this.GroupBoxCodecSelection.Controls.Add(this.LabelCodec);
			this.GroupBoxCodecSelection.Controls.Add(this.ComboBoxCodec);
			this.GroupBoxCodecSelection.Controls.Add(this.LabelCodecFrameRate);
			this.GroupBoxCodecSelection.Controls.Add(this.ComboBoxCodecFrameRate);
			this.GroupBoxCodecSelection.Controls.Add(this.LabelCodecPacketizationInterval);
			this.GroupBoxCodecSelection.Controls.Add(this.TextBoxCodecPacketizationInterval);
			this.GroupBoxCodecSelection.Controls.Add(this.LabelCodecPayload);
			this.GroupBoxCodecSelection.Controls.Add(this.TextBoxCodecPayload);
			this.GroupBoxCodecSelection.Location = new System.Drawing.Point(10, 116);
			this.GroupBoxCodecSelection.Name = "GroupBoxCodecSelection";
			this.GroupBoxCodecSelection.Size = new System.Drawing.Size(406, 120);
			this.GroupBoxCodecSelection.TabIndex = 1;
			this.GroupBoxCodecSelection.TabStop = false;
			this.GroupBoxCodecSelection.Text = "Codec Selection";
			// 
			// LabelCodec
			// 
			this.LabelCodec.AutoSize = true;
			this.LabelCodec.Location = new System.Drawing.Point(21, 22);
			this.LabelCodec.Name = "LabelCodec";
			this.LabelCodec.Size = new System.Drawing.Size(133, 13);
			this.LabelCodec.TabIndex = 0;
			this.LabelCodec.Text = "Audio Codec:";
			// 
			// ComboBoxCodec
			// 
			this.ComboBoxCodec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxCodec.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.ComboBoxCodec.FormattingEnabled = true;
			this.ComboBoxCodec.Location = new System.Drawing.Point(192, 18);
			this.ComboBoxCodec.Name = "ComboBoxCodec";
			this.ComboBoxCodec.Size = new System.Drawing.Size(192, 21);
			this.ComboBoxCodec.TabIndex = 1;
			this.ComboBoxCodec.SelectedIndexChanged += new System.EventHandler(this.OnCodecSelectedIndexChanged);
			// 
			// LabelCodecFrameRate
			// 
			this.LabelCodecFrameRate.AutoSize = true;
			this.LabelCodecFrameRate.Location = new System.Drawing.Point(21, 46);
			this.LabelCodecFrameRate.Name = "LabelCodecFrameRate";
			this.LabelCodecFrameRate.Size = new System.Drawing.Size(133, 13);
			this.LabelCodecFrameRate.TabIndex = 0;
			this.LabelCodecFrameRate.Text = "Sample Rate:";
			// 
			// ComboBoxCodecFrameRate
			// 
			this.ComboBoxCodecFrameRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxCodecFrameRate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.ComboBoxCodecFrameRate.FormattingEnabled = true;
			this.ComboBoxCodecFrameRate.Location = new System.Drawing.Point(192, 42);
			this.ComboBoxCodecFrameRate.Name = "ComboBoxCodecFrameRate";
			this.ComboBoxCodecFrameRate.Size = new System.Drawing.Size(192, 21);
			this.ComboBoxCodecFrameRate.TabIndex = 1;
			// 
			// LabelCodecPacketizationInterval
			// 
			this.LabelCodecPacketizationInterval.AutoSize = true;
			this.LabelCodecPacketizationInterval.Location = new System.Drawing.Point(21, 70);
			this.LabelCodecPacketizationInterval.Name = "LabelCodecPacketizationInterval";
			this.LabelCodecPacketizationInterval.Size = new System.Drawing.Size(133, 13);
			this.LabelCodecPacketizationInterval.TabIndex = 0;
			this.LabelCodecPacketizationInterval.Text = "Packetization Interval:";
			// 
			// TextBoxCodecPacketizationInterval
			// 
			this.TextBoxCodecPacketizationInterval.Location = new System.Drawing.Point(192, 66);
			this.TextBoxCodecPacketizationInterval.MaxLength = 9;
			this.TextBoxCodecPacketizationInterval.Name = "TextBoxCodecPacketizationInterval";
			this.TextBoxCodecPacketizationInterval.Size = new System.Drawing.Size(192, 22);
			this.TextBoxCodecPacketizationInterval.TabIndex = 1;
			this.TextBoxCodecPacketizationInterval.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnTextBoxKeyPress);
			this.TextBoxCodecPacketizationInterval.TextChanged += new System.EventHandler(this.OnTextBoxAllowOnlyDigits);
			// 
			// LabelCodecPayload
			// 
			this.LabelCodecPayload.AutoSize = true;
			this.LabelCodecPayload.Location = new System.Drawing.Point(21, 94);
			this.LabelCodecPayload.Name = "LabelCodecPayload";
			this.LabelCodecPayload.Size = new System.Drawing.Size(133, 13);
			this.LabelCodecPayload.TabIndex = 0;
			this.LabelCodecPayload.Text = "Payload overwrite (optional):";
			// 
			// TextBoxCodecPayload
			// 
			this.TextBoxCodecPayload.Location = new System.Drawing.Point(192, 90);
			this.TextBoxCodecPayload.MaxLength = 9;
			this.TextBoxCodecPayload.Name = "TextBoxCodecPayload";
			this.TextBoxCodecPayload.Size = new System.Drawing.Size(192, 22);
			this.TextBoxCodecPayload.TabIndex = 1;
			this.TextBoxCodecPayload.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnTextBoxKeyPress);
			this.TextBoxCodecPayload.TextChanged += new System.EventHandler(this.OnTextBoxAllowOnlyDigits);
			// 
			// GroupBoxDtmfMode
			// 
			this.GroupBoxDtmfMode.Controls.Add(this.CheckBoxDtmfModeSpecify);
			this.GroupBoxDtmfMode.Controls.Add(this.CheckBoxDtmfModeSignaling);
			this.GroupBoxDtmfMode.Controls.Add(this.CheckBoxDtmfModeRtp);
			this.GroupBoxDtmfMode.Controls.Add(this.CheckBoxDtmfModeInband);
			this.GroupBoxDtmfMode.Location = new System.Drawing.Point(10, 239);
			this.GroupBoxDtmfMode.Name = "GroupBoxDtmfMode";
			this.GroupBoxDtmfMode.Size = new System.Drawing.Size(406, 83);
			this.GroupBoxDtmfMode.TabIndex = 1;
			this.GroupBoxDtmfMode.TabStop = false;
			this.GroupBoxDtmfMode.Text = "DTMF Mode";
			// 
			// CheckBoxDtmfModeSpecify
			// 
			this.CheckBoxDtmfModeSpecify.AutoSize = true;
			this.CheckBoxDtmfModeSpecify.Location = new System.Drawing.Point(27, 13);
			this.CheckBoxDtmfModeSpecify.Name = "CheckBoxDtmfModeSpecify";
			this.CheckBoxDtmfModeSpecify.Size = new System.Drawing.Size(242, 17);
			this.CheckBoxDtmfModeSpecify.TabIndex = 0;
			this.CheckBoxDtmfModeSpecify.Text = "Overwrite default DTMF processing";
			this.CheckBoxDtmfModeSpecify.UseVisualStyleBackColor = true;
			this.CheckBoxDtmfModeSpecify.CheckedChanged += new System.EventHandler(this.OnCheckBoxDtmfSpecifyCheckedChanged);
			// 
			// CheckBoxDtmfModeSignaling
			// 
			this.CheckBoxDtmfModeSignaling.AutoSize = true;
			this.CheckBoxDtmfModeSignaling.Location = new System.Drawing.Point(50, 30);
			this.CheckBoxDtmfModeSignaling.Name = "CheckBoxDtmfModeSignaling";
			this.CheckBoxDtmfModeSignaling.Size = new System.Drawing.Size(242, 17);
			this.CheckBoxDtmfModeSignaling.TabIndex = 0;
			this.CheckBoxDtmfModeSignaling.Text = "Enable DTMF via SIP INFO messages";
			this.CheckBoxDtmfModeSignaling.UseVisualStyleBackColor = true;
			// 
			// CheckBoxDtmfModeRtp
			// 
			this.CheckBoxDtmfModeRtp.AutoSize = true;
			this.CheckBoxDtmfModeRtp.Location = new System.Drawing.Point(50, 47);
			this.CheckBoxDtmfModeRtp.Name = "CheckBoxDtmfModeRtp";
			this.CheckBoxDtmfModeRtp.Size = new System.Drawing.Size(242, 17);
			this.CheckBoxDtmfModeRtp.TabIndex = 0;
			this.CheckBoxDtmfModeRtp.Text = "Enable DTMF via RTP (RFC 2833)";
			this.CheckBoxDtmfModeRtp.UseVisualStyleBackColor = true;
			// 
			// CheckBoxDtmfModeInband
			// 
			this.CheckBoxDtmfModeInband.AutoSize = true;
			this.CheckBoxDtmfModeInband.Location = new System.Drawing.Point(50, 64);
			this.CheckBoxDtmfModeInband.Name = "CheckBoxDtmfModeInband";
			this.CheckBoxDtmfModeInband.Size = new System.Drawing.Size(242, 17);
			this.CheckBoxDtmfModeInband.TabIndex = 0;
			this.CheckBoxDtmfModeInband.Text = "Enable DTMF via inband audio";
			this.CheckBoxDtmfModeInband.UseVisualStyleBackColor = true;
			// 
			// Configuration
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.ClientSize = new System.Drawing.Size(436, 392);
			this.Controls.Add(this.ButtonCancel);
			this.Controls.Add(this.ButtonOK);
			this.Controls.Add(this.TabControlProperties);
			this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Configuration";
			this.ShowInTaskbar = false;
			this.Text = "XCAPI Test Options";
			this.Load += new System.EventHandler(this.OnLoad);
			this.TabControlProperties.ResumeLayout(false);
			this.TabPageGeneral.ResumeLayout(false);
			this.GroupBoxLocalNumber.ResumeLayout(false);
			this.GroupBoxLocalNumber.PerformLayout();
			this.GroupBoxController.ResumeLayout(false);
			this.GroupBoxController.PerformLayout();
			this.GroupBoxIncomingCall.ResumeLayout(false);
			this.GroupBoxIncomingCall.PerformLayout();
			this.TabPageFaxOptions.ResumeLayout(false);
			this.TabPageAudioOptions.ResumeLayout(false);
			this.TabPageRefresh.ResumeLayout(false);
			this.TabPageSpecial.ResumeLayout(false);
			this.GroupBoxHeadline.ResumeLayout(false);
			this.GroupBoxHeadline.PerformLayout();
			this.GroupBoxStationId.ResumeLayout(false);
			this.GroupBoxStationId.PerformLayout();
			this.GroupBoxCommunication.ResumeLayout(false);
			this.GroupBoxCommunication.PerformLayout();
			this.GroupBoxAnnounement.ResumeLayout(false);
			this.GroupBoxAnnounement.PerformLayout();
			this.GroupBoxEarlyDataChannel.ResumeLayout(false);
			this.GroupBoxEarlyDataChannel.PerformLayout();
			this.GroupBoxStreamToSpeaker.ResumeLayout(false);
			this.GroupBoxStreamToSpeaker.PerformLayout();
			this.GroupBoxQualityRefresh.ResumeLayout(false);
			this.GroupBoxQualityRefresh.PerformLayout();
			this.GroupBoxSecondLocalNumber.ResumeLayout(false);
			this.GroupBoxSecondLocalNumber.PerformLayout();
			this.GroupBoxCodecSelection.ResumeLayout(false);
			this.GroupBoxCodecSelection.PerformLayout();
			this.GroupBoxDtmfMode.ResumeLayout(false);
			this.GroupBoxDtmfMode.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		private CustomControls.FlatTabControl TabControlProperties;
		private System.Windows.Forms.TabPage TabPageGeneral;
		private System.Windows.Forms.TabPage TabPageFaxOptions;
		private System.Windows.Forms.TabPage TabPageAudioOptions;
		private System.Windows.Forms.TabPage TabPageRefresh;
		private System.Windows.Forms.TabPage TabPageSpecial;
		private System.Windows.Forms.Button ButtonOK;
		private System.Windows.Forms.GroupBox GroupBoxLocalNumber;
		private System.Windows.Forms.GroupBox GroupBoxIncomingCall;
		private System.Windows.Forms.GroupBox GroupBoxController;
		private System.Windows.Forms.Button ButtonCancel;
		private System.Windows.Forms.TextBox TextBoxLocalNumber;
		private System.Windows.Forms.ComboBox ComboBoxLocalPresentation;
		private System.Windows.Forms.Label LabelLocalNumberDescription;
		private System.Windows.Forms.TextBox TextBoxLocalName;
		private System.Windows.Forms.Label LabelLocalNameDescription;
		private System.Windows.Forms.ComboBox ComboBoxController;
		private System.Windows.Forms.Label LabelControllerDescription;
		private System.Windows.Forms.CheckBox CheckBoxAutoAnswer;
		private System.Windows.Forms.CheckBox CheckBoxListenAll;
		private System.Windows.Forms.CheckBox CheckBoxSignalIncomingCall;
		private System.Windows.Forms.CheckBox CheckBoxAnswerFax;
		private System.Windows.Forms.GroupBox GroupBoxCommunication;
		private System.Windows.Forms.ComboBox ComboBoxFaxOutgoingMode;
		private System.Windows.Forms.Label LabelFaxOutgoingMode;
		private System.Windows.Forms.CheckBox CheckBoxFallbackOnTimeout;
		private System.Windows.Forms.CheckBox CheckBoxAcceptPolling;
		private System.Windows.Forms.CheckBox CheckBoxEnableHighResolutions;
		private System.Windows.Forms.CheckBox CheckBoxDisableECM;
		private System.Windows.Forms.ComboBox ComboBoxTransmissionRate;
		private System.Windows.Forms.Label LabelTransmissionRate;
		private System.Windows.Forms.GroupBox GroupBoxStationId;
		private System.Windows.Forms.TextBox TextBoxStationId;
		private System.Windows.Forms.Label LabelStationIdDescription;
		private System.Windows.Forms.GroupBox GroupBoxHeadline;
		private System.Windows.Forms.TextBox TextBoxHeadline;
		private System.Windows.Forms.Label LabelHeadlineDescription;
		private System.Windows.Forms.GroupBox GroupBoxAnnounement;
		private System.Windows.Forms.CheckBox CheckBoxAnnouncement;
		private System.Windows.Forms.GroupBox GroupBoxEarlyDataChannel;
		private System.Windows.Forms.CheckBox CheckBoxEarlyDataChannel;
		private System.Windows.Forms.GroupBox GroupBoxStreamToSpeaker;
		private System.Windows.Forms.ComboBox ComboBoxWaveDeviceName;
		private System.Windows.Forms.Label LabelWaveDeviceName;
		private System.Windows.Forms.CheckBox CheckBoxAutoStream;
		private System.Windows.Forms.GroupBox GroupBoxQualityRefresh;
		private System.Windows.Forms.ComboBox ComboBoxQualityRefresh;
		private System.Windows.Forms.Label LabelQualityRefresh;
		private System.Windows.Forms.GroupBox GroupBoxSecondLocalNumber;
		private System.Windows.Forms.TextBox TextBoxSecondLocalNumber;
		private System.Windows.Forms.ComboBox ComboBoxSecondLocalPresentation;
		private System.Windows.Forms.Label LabelSecondLocalNumberDescription;
		private System.Windows.Forms.GroupBox GroupBoxCodecSelection;
		private System.Windows.Forms.Label LabelCodec;
		private System.Windows.Forms.ComboBox ComboBoxCodec;
		private System.Windows.Forms.Label LabelCodecFrameRate;
		private System.Windows.Forms.ComboBox ComboBoxCodecFrameRate;
		private System.Windows.Forms.Label LabelCodecPacketizationInterval;
		private System.Windows.Forms.TextBox TextBoxCodecPacketizationInterval;
		private System.Windows.Forms.Label LabelCodecPayload;
		private System.Windows.Forms.TextBox TextBoxCodecPayload;
		private System.Windows.Forms.GroupBox GroupBoxDtmfMode;
		private System.Windows.Forms.CheckBox CheckBoxDtmfModeSpecify;
		private System.Windows.Forms.CheckBox CheckBoxDtmfModeSignaling;
		private System.Windows.Forms.CheckBox CheckBoxDtmfModeRtp;
		private System.Windows.Forms.CheckBox CheckBoxDtmfModeInband;
	}
}
