/*
 * Lets the user edit program settings in a dialog. The caller fills the combo boxes through the
 * Add methods, then calls LoadOptions, shows the dialog, and calls StoreOptions if the result is
 * OK. LoadOptions depends on the items already being present, because SelectComboBoxItem only
 * searches existing items. Several checkboxes are cleared and disabled when a controlling option
 * is off. The m_ fields keep their last real values so that switching the option back on restores
 * them. OK, Cancel, Return and Escape set DialogResult and close the form.
 */
using System;
using System.Windows.Forms;

namespace XTest
{
	public partial class Configuration : Form
	{
		public Configuration()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Items are shown in the order they are added, and duplicates are not rejected. Each item
		/// displays DisplayText and carries Value, which SelectComboBoxItem and
		/// GetComboBoxSelectedValue match and return.
		/// </summary>
		internal void AddController(uint Id, string DisplayText) { ComboBoxController.Items.Add(new ComboBoxDataItem(DisplayText, Id)); }
		internal void AddFaxTransmissionRate(uint Value, string DisplayText) { ComboBoxTransmissionRate.Items.Add(new ComboBoxDataItem(DisplayText, Value)); }
		internal void AddFaxOutgoingMode(uint Value, string DisplayText) { ComboBoxFaxOutgoingMode.Items.Add(new ComboBoxDataItem(DisplayText, Value)); }
		internal void AddWaveDeviceName(uint Value, string DisplayText) { ComboBoxWaveDeviceName.Items.Add(new ComboBoxDataItem(DisplayText, Value)); }
		internal void AddQualityRefreshInterval(uint Value, string DisplayText) { ComboBoxQualityRefresh.Items.Add(new ComboBoxDataItem(DisplayText, Value)); }
		/// <summary>
		/// Each presentation box gets its own item object with the same text and value, so both
		/// boxes offer the same choices.
		/// </summary>
		internal void AddPresentationMode(uint Value, string DisplayText)
		{
			ComboBoxLocalPresentation.Items.Add(new ComboBoxDataItem(DisplayText, Value));
			ComboBoxSecondLocalPresentation.Items.Add(new ComboBoxDataItem(DisplayText, Value));
		}
		internal void AddCodecCapabilityText(CodecCapability Codec, string DisplayText) { ComboBoxCodec.Items.Add(new ComboBoxDataItem(DisplayText, (uint)Codec)); }

		/// <summary>
		/// Copies settings into the controls. The order matters in several places, because setting
		/// Checked or a selection can raise handlers that read and overwrite the m_ fields.
		/// </summary>
		internal void LoadOptions(Properties.Settings Options)
		{
			SelectComboBoxItem(ComboBoxController, Options.ControllerNumber);
			TextBoxLocalNumber.Text = Options.LocalPhoneNumber;
			TextBoxLocalName.Text = Options.LocalName;
			SelectComboBoxItem(ComboBoxLocalPresentation, Options.LocalPhoneNumberPresentation);

			CheckBoxSignalIncomingCall.Checked = Options.SignalIncomingCalls; 
			m_bAutoAnswer = Options.AutoAnswerIncomingCalls;
			m_bUseAllController = Options.IncomingUseAllController;
			m_bAnswerFax = Options.IncomingAnswerFax;
			// Setting Checked above can raise OnCheckBoxSignalIncomingCallCheckedChanged before
			// the three fields are loaded. This branch therefore re-applies the loaded values.
			if (CheckBoxSignalIncomingCall.Checked)
			{
				CheckBoxAutoAnswer.Checked = m_bAutoAnswer;
				CheckBoxAnswerFax.Checked = m_bAnswerFax;
				// Listening on all controllers only makes sense with more than one controller.
				// With one or none, the box is forced off and disabled.
				if (ComboBoxController.Items.Count > 1)
					CheckBoxListenAll.Checked = m_bUseAllController;
				else
				{
					CheckBoxListenAll.Checked = false;
					CheckBoxListenAll.Enabled = false;
				}
			}
			else
			{
				// The fields keep the loaded values, so ticking "Show incoming call" later
				// restores them.
				CheckBoxAutoAnswer.Checked = false;
				CheckBoxAutoAnswer.Enabled = false;
				CheckBoxListenAll.Checked = false;
				CheckBoxListenAll.Enabled = false;
				CheckBoxAnswerFax.Checked = false;
				CheckBoxAnswerFax.Enabled = false;
			}

			TextBoxHeadline.Text = Options.FaxHeadline;
			TextBoxStationId.Text = Options.FaxLocalId;
			SelectComboBoxItem(ComboBoxTransmissionRate, Options.FaxRate);
			CheckBoxDisableECM.Checked = Options.FaxDisableECM;
			CheckBoxEnableHighResolutions.Checked = Options.FaxEnableHighResolutions;
			CheckBoxAcceptPolling.Checked = Options.FaxAcceptPolling;

			// Mode 0 allows no fallback. For example, FaxFallbackOnTimeout true with mode 0 gives
			// an unchecked, disabled box and a false m_bFaxFallbackOnTimeout.
			SelectComboBoxItem(ComboBoxFaxOutgoingMode, Options.FaxOutgoingMode);
			CheckBoxFallbackOnTimeout.Enabled = (Options.FaxOutgoingMode != 0);
			CheckBoxFallbackOnTimeout.Checked = (Options.FaxFallbackOnTimeout && (Options.FaxOutgoingMode != 0));
			m_bFaxFallbackOnTimeout = CheckBoxFallbackOnTimeout.Checked;

			CheckBoxAnnouncement.Checked = Options.PlayAnnouncementOnConnect;
			CheckBoxEarlyDataChannel.Checked = Options.EarlyDataChannel;

			// The setting holds a device name. It is mapped to an id so it can match the item
			// values, and StoreOptions writes the displayed text back.
			SelectComboBoxItem(ComboBoxWaveDeviceName, (uint)WaveOut.GetDeviceIdFromName(Options.WaveDeviceName));
			CheckBoxAutoStream.Checked = Options.AutoStreamToFirstActive;
			SelectComboBoxItem(ComboBoxQualityRefresh, Options.QualityRefresh);

			TextBoxSecondLocalNumber.Text = Options.SecondLocalPhoneNumber;
			SelectComboBoxItem(ComboBoxSecondLocalPresentation, Options.SecondLocalPhoneNumberPresentation);

			// These fields and the two text boxes are filled before the codec is selected. The
			// selection raises OnCodecSelectedIndexChanged, which reads the enabled boxes back
			// into the fields before rebuilding them, so it must find the loaded values there.
			m_CodecFrameRate = Options.CodecFrameRate;
			m_CodecPacketizationInterval = Options.CodecPacketizationInterval;
			m_CodecPayload = Options.CodecPayloadOverwrite;
			TextBoxCodecPayload.Text = (Options.CodecPayloadOverwrite >= 0) ? Options.CodecPayloadOverwrite.ToString() : "";
			TextBoxCodecPacketizationInterval.Text = m_CodecPacketizationInterval.ToString();
			SelectComboBoxItem(ComboBoxCodec, Options.CodecOverwrite);

			// The DTMF flags are read from Properties.Settings.Default, not from Options.
			CheckBoxDtmfModeSpecify.Checked = Properties.Settings.Default.DtmfModeSpecified;
			m_bDtmfModeSignaling = Properties.Settings.Default.DtmfModeSignalingEnabled;
			m_bDtmfModeRtp = Properties.Settings.Default.DtmfModeRtpEnabled;
			m_bDtmfModeInband = Properties.Settings.Default.DtmfModeInbandEnabled;
			// The handler is called directly because setting Checked raises no event when the
			// value does not change. If the event does fire, it runs before the fields are loaded.
			// When unchecked, the handler copies the cleared boxes into the fields, so all three
			// become false; the next line then makes RTP the only mode shown if the user ticks the
			// box later.
			OnCheckBoxDtmfSpecifyCheckedChanged(CheckBoxDtmfModeSpecify, EventArgs.Empty);
			if (CheckBoxDtmfModeSpecify.Checked == false)
				m_bDtmfModeRtp = true;
		}

		/// <summary>
		/// Writes the controls back into the settings. Disabled boxes store their cleared state,
		/// not the remembered m_ values.
		/// </summary>
		internal void StoreOptions(Properties.Settings Options)
		{
			Options.ControllerNumber = GetComboBoxSelectedValue(ComboBoxController);
			Options.LocalPhoneNumber = TextBoxLocalNumber.Text;
			Options.LocalName = TextBoxLocalName.Text;
			Options.LocalPhoneNumberPresentation = GetComboBoxSelectedValue(ComboBoxLocalPresentation);

			Options.SignalIncomingCalls = CheckBoxSignalIncomingCall.Checked;
			Options.AutoAnswerIncomingCalls = CheckBoxAutoAnswer.Checked;
			Options.IncomingUseAllController = CheckBoxListenAll.Checked;
			Options.IncomingAnswerFax = CheckBoxAnswerFax.Checked;

			Options.FaxHeadline = TextBoxHeadline.Text;
			Options.FaxLocalId = TextBoxStationId.Text;
			Options.FaxRate = GetComboBoxSelectedValue(ComboBoxTransmissionRate);
			Options.FaxDisableECM = CheckBoxDisableECM.Checked;
			Options.FaxEnableHighResolutions = CheckBoxEnableHighResolutions.Checked;
			Options.FaxAcceptPolling = CheckBoxAcceptPolling.Checked;
			Options.FaxOutgoingMode = GetComboBoxSelectedValue(ComboBoxFaxOutgoingMode);
			Options.FaxFallbackOnTimeout = CheckBoxFallbackOnTimeout.Checked;

			Options.PlayAnnouncementOnConnect = CheckBoxAnnouncement.Checked;
			Options.EarlyDataChannel = CheckBoxEarlyDataChannel.Checked;

			Options.WaveDeviceName = GetComboBoxSelectedText(ComboBoxWaveDeviceName);
			Options.AutoStreamToFirstActive = CheckBoxAutoStream.Checked;
			Options.QualityRefresh = GetComboBoxSelectedValue(ComboBoxQualityRefresh);

			Options.SecondLocalPhoneNumber = TextBoxSecondLocalNumber.Text;
			Options.SecondLocalPhoneNumberPresentation = GetComboBoxSelectedValue(ComboBoxSecondLocalPresentation);

			Options.CodecOverwrite = GetComboBoxSelectedValue(ComboBoxCodec);
			// The frame-rate box is empty for the Default codec and for codecs outside the three
			// groups in OnCodecSelectedIndexChanged. In that case the stored value is 0.
			Options.CodecFrameRate = GetComboBoxSelectedValue(ComboBoxCodecFrameRate);
			// Empty text stores 0. The boxes hold at most nine digits, so the conversion cannot
			// overflow.
			Options.CodecPacketizationInterval = (string.IsNullOrEmpty(TextBoxCodecPacketizationInterval.Text)) ? 0 : Convert.ToUInt32(TextBoxCodecPacketizationInterval.Text);
			// -1 stands for "no payload overwrite", matching LoadOptions, which shows a negative
			// value as empty text.
			Options.CodecPayloadOverwrite = (string.IsNullOrEmpty(TextBoxCodecPayload.Text)) ? -1 : Convert.ToInt32(TextBoxCodecPayload.Text);

			// The DTMF flags go to Properties.Settings.Default rather than Options.
			Properties.Settings.Default.DtmfModeSpecified = CheckBoxDtmfModeSpecify.Checked;
			Properties.Settings.Default.DtmfModeSignalingEnabled = CheckBoxDtmfModeSignaling.Checked;
			Properties.Settings.Default.DtmfModeRtpEnabled = CheckBoxDtmfModeRtp.Checked;
			Properties.Settings.Default.DtmfModeInbandEnabled = CheckBoxDtmfModeInband.Checked;
		}

		/// <summary>
		/// Searches linearly for the first item whose Value matches, or falls back to the first
		/// item. An empty box is left unchanged. The cast is direct, so every item must be a
		/// ComboBoxDataItem. For example, in {8000, 16000, 24000, 48000}, 24000 selects index 2 and
		/// 11025 selects index 0.
		/// </summary>
		private void SelectComboBoxItem(ComboBox Box, uint Value)
		{
			int Index = 0;
			foreach (object Item in Box.Items)
			{
				if (((ComboBoxDataItem)Item).Value == Value)
				{
					Box.SelectedIndex = Index;
					return;
				}
				Index++;
			}
			if (Box.Items.Count > 0)
				Box.SelectedIndex = 0;
		}

		/// <summary>
		/// Returns 0 when nothing is selected. Callers cannot tell this apart from an item whose
		/// value is 0.
		/// </summary>
		private uint GetComboBoxSelectedValue(ComboBox Box)
		{
			int SelectedIndex = Box.SelectedIndex;
			if (SelectedIndex < 0) return 0;
			ComboBoxDataItem Item = Box.Items[SelectedIndex] as ComboBoxDataItem;
			if (Item == null) return 0;
			return Item.Value;
		}

		/// <summary>
		/// Returns the item's display text, or "" when nothing is selected.
		/// </summary>
		private string GetComboBoxSelectedText(ComboBox Box)
		{
			int SelectedIndex = Box.SelectedIndex;
			if (SelectedIndex < 0) return "";
			ComboBoxDataItem Item = Box.Items[SelectedIndex] as ComboBoxDataItem;
			if (Item == null) return "";
			return Item.ToString();
		}

		/// <summary>
		/// Rebuilds the list from the numbers, shown as their own text, selects the first entry and
		/// sets whether the user may change it.
		/// </summary>
		private void SetComboBoxIntValues(ComboBox Box, uint[] Values, bool bEnabled)
		{
			Box.Items.Clear();
			foreach (uint Value in Values)
				Box.Items.Add(new ComboBoxDataItem(Value.ToString(), Value));
			if (Box.Items.Count > 0)
				Box.SelectedIndex = 0;
			Box.Enabled = bEnabled;
		}

		/// <summary>
		/// Multiplies position and size recursively through all child controls, truncating to whole
		/// pixels. With factor 1.25, ButtonOK at (246,361), size 78x24, becomes (307,451), size
		/// 97x30.
		/// </summary>
		void ScaleManual(Control Ctrl, double Factor)
		{
			Ctrl.Location = new System.Drawing.Point((int)(Ctrl.Location.X * Factor), (int)(Ctrl.Location.Y * Factor));
			Ctrl.Size = new System.Drawing.Size((int)(Ctrl.Width * Factor), (int)(Ctrl.Height * Factor));
			foreach (Control Cur in Ctrl.Controls)
				ScaleManual(Cur, Factor);
		}

		void OnLoad(object sender, EventArgs e)
		{
			const float DefaultDpi = 96;
			const float ActualDpi = 120;
			System.Drawing.Graphics g = this.CreateGraphics();
			// Scaling happens only at exactly 120 DPI, with factor 1.25. Any other DPI leaves the
			// layout unchanged.
			if (g.DpiX == ActualDpi)
			{
				ScaleManual(this, g.DpiX / DefaultDpi);
			}
			g.Dispose();
		}

		void OnCheckBoxSignalIncomingCallCheckedChanged(object sender, EventArgs e)
		{
			// Checking restores the remembered states and enables the boxes. Unchecking first
			// saves the auto-answer and listen-all states into their fields, then clears and
			// disables the boxes.
			if (CheckBoxSignalIncomingCall.Checked)
			{
				CheckBoxAutoAnswer.Checked = m_bAutoAnswer;
				CheckBoxAutoAnswer.Enabled = true;
				CheckBoxAnswerFax.Checked = m_bAnswerFax;
				CheckBoxAnswerFax.Enabled = true;
				if (ComboBoxController.Items.Count > 1)
				{
					CheckBoxListenAll.Checked = m_bUseAllController;
					CheckBoxListenAll.Enabled = true;
				}
				else
				{
					CheckBoxListenAll.Checked = false;
					CheckBoxListenAll.Enabled = false;
				}
			}
			else
			{
				m_bAutoAnswer = CheckBoxAutoAnswer.Checked;
				m_bUseAllController = CheckBoxListenAll.Checked;
				CheckBoxAutoAnswer.Checked = false;
				CheckBoxAutoAnswer.Enabled = false;
				CheckBoxListenAll.Checked = false;
				CheckBoxListenAll.Enabled = false;
				CheckBoxAnswerFax.Checked = false;
				CheckBoxAnswerFax.Enabled = false;
			}
		}

		void OnFaxOutgoingModeSelectedIndexChanged(object sender, EventArgs e)
		{
			uint Selected = GetComboBoxSelectedValue(ComboBoxFaxOutgoingMode);
			// The box changes only when the mode crosses between zero and non-zero. Going from
			// mode 1 to mode 2 leaves it as it is. Going to 0 saves the current tick and clears
			// it, and a later non-zero mode restores that tick.
			if (CheckBoxFallbackOnTimeout.Enabled && Selected == 0)
			{
				m_bFaxFallbackOnTimeout = CheckBoxFallbackOnTimeout.Checked;
				CheckBoxFallbackOnTimeout.Checked = false;
				CheckBoxFallbackOnTimeout.Enabled = false;
			}
			else if (!CheckBoxFallbackOnTimeout.Enabled && Selected != 0)
			{
				CheckBoxFallbackOnTimeout.Checked = m_bFaxFallbackOnTimeout;
				CheckBoxFallbackOnTimeout.Enabled = true;
			}
		}

		/// <summary>
		/// First saves the current values of the enabled codec inputs into the fields, then
		/// rebuilds the inputs for the new codec. For example, interval 30 under G711_Alaw, then
		/// Default, then G711_Alaw again shows 30 once more. The text boxes hold at most nine
		/// digits, so the conversions cannot overflow.
		/// </summary>
		void OnCodecSelectedIndexChanged(object sender, EventArgs e)
		{
			CodecCapability Selected = (CodecCapability)GetComboBoxSelectedValue(ComboBoxCodec);
			if (TextBoxCodecPacketizationInterval.Enabled)
				m_CodecPacketizationInterval = (string.IsNullOrEmpty(TextBoxCodecPacketizationInterval.Text)) ? 0 : Convert.ToUInt32(TextBoxCodecPacketizationInterval.Text);
			if (ComboBoxCodecFrameRate.Enabled && ComboBoxCodecFrameRate.Items.Count > 0)
				m_CodecFrameRate = GetComboBoxSelectedValue(ComboBoxCodecFrameRate);
			if (TextBoxCodecPayload.Enabled)
				m_CodecPayload = (string.IsNullOrEmpty(TextBoxCodecPayload.Text)) ? -1 : Convert.ToInt32(TextBoxCodecPayload.Text);
			if (Selected == CodecCapability.Default)
			{
				SetComboBoxIntValues(ComboBoxCodecFrameRate, new uint[0], false);
				TextBoxCodecPacketizationInterval.Text = "";
				TextBoxCodecPayload.Text = "";
				TextBoxCodecPacketizationInterval.Enabled = false;
				TextBoxCodecPayload.Enabled = false;
			}
			else if (Selected == CodecCapability.G711_Ulaw || Selected == CodecCapability.G711_Alaw || Selected == CodecCapability.PCM16)
			{
				// These codecs offer four rates. The remembered rate is selected if it is in the
				// list, otherwise 8000.
				SetComboBoxIntValues(ComboBoxCodecFrameRate, new uint[] { m_CodecDefaultFrameRate, 16000, 24000, 48000 }, true);
				SelectComboBoxItem(ComboBoxCodecFrameRate, m_CodecFrameRate);
				TextBoxCodecPacketizationInterval.Text = m_CodecPacketizationInterval.ToString();
				TextBoxCodecPayload.Text = (m_CodecPayload >= 0) ? m_CodecPayload.ToString() : "";
				TextBoxCodecPacketizationInterval.Enabled = true;
				TextBoxCodecPayload.Enabled = true;
			}
			else if (Selected == CodecCapability.GSM_610 || Selected == CodecCapability.G729 || Selected == CodecCapability.G722 || Selected == CodecCapability.Innovaphone)
			{
				// This group uses a fixed 8000 rate that the user cannot change.
				SetComboBoxIntValues(ComboBoxCodecFrameRate, new uint[] { m_CodecDefaultFrameRate }, false);
				TextBoxCodecPacketizationInterval.Text = m_CodecPacketizationInterval.ToString();
				TextBoxCodecPayload.Text = (m_CodecPayload >= 0) ? m_CodecPayload.ToString() : "";
				TextBoxCodecPacketizationInterval.Enabled = true;
				TextBoxCodecPayload.Enabled = true;
			}
			else
			{
				// The remaining codecs, T38_Udptl, Patton and Telephone, have no rate or interval;
				// only the payload can be set.
				SetComboBoxIntValues(ComboBoxCodecFrameRate, new uint[0], false);
				TextBoxCodecPacketizationInterval.Text = "";
				TextBoxCodecPacketizationInterval.Enabled = false;
				TextBoxCodecPayload.Text = (m_CodecPayload >= 0) ? m_CodecPayload.ToString() : "";
				TextBoxCodecPayload.Enabled = true;
			}
		}

		/// <summary>
		/// Removes non-digits that arrive without a keypress, for example "2a0" becomes "20".
		/// Assigning Text raises TextChanged again, but that pass finds nothing to remove, so it
		/// stops.
		/// </summary>
		private void OnTextBoxAllowOnlyDigits(object sender, EventArgs e)
		{
			TextBox Box = sender as TextBox;
			if (Box != null)
			{
				string Output = "";
				bool bChanged = false;
				string Input = Box.Text;
				for (int i = 0; i < Input.Length; i++)
				{
					char ch = Input[i];
					if (ch >= '0' && ch <= '9')
						Output += ch.ToString();
					else
						bChanged = true;
				}
				if (bChanged)
					Box.Text = Output;
			}
		}

		private void OnTextBoxKeyPress(object sender, KeyPressEventArgs e)
		{
			// Typed non-digits are swallowed, while control characters such as Backspace still
			// pass through.
			e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
		}

		private void OnCheckBoxDtmfSpecifyCheckedChanged(object sender, EventArgs e)
		{
			// Uses the same save-and-restore pattern as the incoming-call options, covering all
			// three DTMF modes.
			if (CheckBoxDtmfModeSpecify.Checked)
			{
				CheckBoxDtmfModeSignaling.Checked = m_bDtmfModeSignaling;
				CheckBoxDtmfModeSignaling.Enabled = true;
				CheckBoxDtmfModeRtp.Checked = m_bDtmfModeRtp;
				CheckBoxDtmfModeRtp.Enabled = true;
				CheckBoxDtmfModeInband.Checked = m_bDtmfModeInband;
				CheckBoxDtmfModeInband.Enabled = true;
			}
			else
			{
				m_bDtmfModeSignaling = CheckBoxDtmfModeSignaling.Checked;
				CheckBoxDtmfModeSignaling.Checked = false;
				CheckBoxDtmfModeSignaling.Enabled = false;
				m_bDtmfModeRtp = CheckBoxDtmfModeRtp.Checked;
				CheckBoxDtmfModeRtp.Enabled = false;
				CheckBoxDtmfModeRtp.Checked = false;
				m_bDtmfModeInband = CheckBoxDtmfModeInband.Checked;
				CheckBoxDtmfModeInband.Enabled = false;
				CheckBoxDtmfModeInband.Checked = false;
			}
		}

		void OnCancel(object sender, EventArgs e)
		{
			// A caller using ShowDialog receives this result; only OK should lead to StoreOptions.
			DialogResult = DialogResult.Cancel;
			Close();
		}

		void OnOK(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		protected override bool ProcessCmdKey(ref Message Msg, Keys KeyData)
		{
			// Escape and Return are handled for the whole form, even while a text box has focus,
			// so Return always confirms the dialog.
			if (KeyData == Keys.Escape)
			{
				OnCancel(this, EventArgs.Empty);
				return true;
			}
			else if (KeyData == Keys.Return)
			{
				OnOK(this, EventArgs.Empty);
				return true;
			}
			else
				return base.ProcessCmdKey(ref Msg, KeyData);
		}
	}
}
