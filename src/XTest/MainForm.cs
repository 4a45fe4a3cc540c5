using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using static XCsdk.net.XCwrapper;
using XTest.Properties;

namespace XTest
{
	/// <summary>
	/// The main window. It hosts the ribbon and the call dialogs, and joins them with the SDK
	/// instance, the options, the speaker, the fax documents and the call report.
	/// </summary>
	internal partial class MainForm : Form, ICommInstanceEvents, ICallInformation
	{
		#region Member
		/// <summary>
		/// The SDK instance all call dialogs place and take their calls with.
		/// </summary>
		private CommInstance m_CommInstance;
		/// <summary>
		/// The wave device shared by the call dialogs for their speaker.
		/// </summary>
		private WaveOut m_WaveOutDevice;
		/// <summary>
		/// The fax documents offered by every call dialog.
		/// </summary>
		private FaxSendFileManager m_FaxDocuments;
		/// <summary>
		/// The recently called numbers, shared by every call dialog.
		/// </summary>
		private List<string> m_RecentNumbers = new List<string>();
		/// <summary>
		/// The report items of the finished calls.
		/// </summary>
		private List<ReportItem> m_Reports = new List<ReportItem>();
		#endregion

		#region Constructor
		public MainForm()
		{
			InitializeComponent();
			m_CommInstance = new CommInstance(this);
		}
		#endregion

		#region Call dialogs
		/// <summary>
		/// Creates a call dialog, hosts it and hands it the instance, the options, the speaker and
		/// the documents. The dialog is added before anything else, so its Load has run.
		/// </summary>
		private CallDialog AddCallDialog(CallDialog.ControlButtonType Button)
		{
			CallDialog Dialog = new CallDialog();
			Dialog.CloseButtonClicked += OnCallDialogClose;
			Dialog.RibbonButtonClicked += OnCallDialogRibbon;
			Dialog.RecentNumbersChanged += OnRecentNumbersChanged;
			Dialog.CallFinished += OnCallFinished;
			Dialog.SpeakerEnabled += OnSpeakerEnabled;
			CallDialogPanel.Controls.Add(Dialog);
			Dialog.CommonCallInformation = this;
			Dialog.RecentNumbers = m_RecentNumbers;
			ApplyOptions(Dialog);
			if (m_FaxDocuments != null)
				Dialog.Documents = m_FaxDocuments.Documents;
			Dialog.ControlButton = Button;
			Dialog.SetInitialFocus();
			return Dialog;
		}
		/// <summary>
		/// Pushes the instance, the speaker and the settings to one call dialog.
		/// </summary>
		private void ApplyOptions(CallDialog Dialog)
		{
			Settings Options = Settings.Default;
			Dialog.CommunicationInstance = m_CommInstance;
			Dialog.DeviceId = m_CommInstance.LineDevice;
			Dialog.DeviceSupportsSip = m_CommInstance.IsSipDevice;
			Dialog.LocalName = Options.LocalName;
			Dialog.LocalNumberPresentation = (NumberPresentation)Options.LocalPhoneNumberPresentation;
			Dialog.SecondLocalNumber = Options.SecondLocalPhoneNumber;
			Dialog.SecondLocalNumberPresentation = (NumberPresentation)Options.SecondLocalPhoneNumberPresentation;
			Dialog.DtmfMode = GetDtmfMode(Options);
			Dialog.CodecSelector = GetCodec((Configuration.CodecCapability)Options.CodecOverwrite);
			Dialog.CodecSampleRate = Options.CodecFrameRate;
			Dialog.CodecPacketizationIntervall = Options.CodecPacketizationInterval;
			Dialog.CodecPayloadOverwrite = Options.CodecPayloadOverwrite;
			Dialog.FaxAcceptPolling = Options.FaxAcceptPolling;
			Dialog.AutoAnswer = Options.AutoAnswerIncomingCalls;
			Dialog.AnswerFax = Options.IncomingAnswerFax;
			Dialog.PlayAnnouncementOnConnect = Options.PlayAnnouncementOnConnect;
			Dialog.QualityRefresh = (ConfigOptions.RefreshInterval)Options.QualityRefresh;
			Dialog.FaxConfigDisableEcm = Options.FaxDisableECM;
			Dialog.FaxConfigMaxSpeed = Options.FaxRate;
			Dialog.WaveOutDevice = m_WaveOutDevice;
			// The first call dialog streams to the speaker from the start when the options ask
			// for it.
			if (Options.AutoStreamToFirstActive && CallDialogPanel.Controls.IndexOf(Dialog) == 0)
				Dialog.SpeakerState = true;
		}
		/// <summary>
		/// The DTMF modes chosen in the options; the platform decides when none is specified.
		/// </summary>
		private static DtmfMode GetDtmfMode(Settings Options)
		{
			if (!Options.DtmfModeSpecified)
				return DtmfMode.PlatformDefined;
			DtmfMode Mode = DtmfMode.PlatformDefined;
			if (Options.DtmfModeSignalingEnabled)
				Mode |= DtmfMode.Signaling;
			if (Options.DtmfModeRtpEnabled)
				Mode |= DtmfMode.Rtp;
			if (Options.DtmfModeInbandEnabled)
				Mode |= DtmfMode.Inband;
			return Mode;
		}
		/// <summary>
		/// Maps the codec chosen in the options onto the SDK's codec. A codec the SDK does not
		/// name is left to the platform.
		/// </summary>
		private static Codec GetCodec(Configuration.CodecCapability Capability)
		{
			switch (Capability)
			{
				case Configuration.CodecCapability.G711_Ulaw: return Codec.G711ulaw;
				case Configuration.CodecCapability.G711_Alaw: return Codec.G711alaw;
				case Configuration.CodecCapability.GSM_610: return Codec.GSM;
				case Configuration.CodecCapability.G729: return Codec.G729;
				case Configuration.CodecCapability.PCM16: return Codec.Linear;
				case Configuration.CodecCapability.G722: return Codec.G722;
				default: return Codec.PlatformDefined;
			}
		}
		/// <summary>
		/// Opens the wave device named in the settings; a device that does not open leaves the
		/// speakers off.
		/// </summary>
		private void OpenWaveOutDevice()
		{
			if (m_WaveOutDevice != null)
				m_WaveOutDevice.Dispose();
			m_WaveOutDevice = new WaveOut(8, 1600);
			m_WaveOutDevice.Open(WaveOut.GetDeviceIdFromName(Settings.Default.WaveDeviceName));
		}
		private IEnumerable<CallDialog> CallDialogs
		{
			get
			{
				foreach (Control Item in CallDialogPanel.Controls)
					yield return (CallDialog)Item;
			}
		}
		#endregion

		#region Form events
		private void OnLoad(object sender, EventArgs e)
		{
			m_CommInstance.Start();
			m_CommInstance.SetOptions(Settings.Default);
			OpenWaveOutDevice();
			CallDialog Dialog = AddCallDialog(CallDialog.ControlButtonType.RibbonHide);
			m_FaxDocuments = new FaxSendFileManager(Dialog.PreviewSize);
		}
		private void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			m_FaxDocuments.Reset();
			m_WaveOutDevice.Dispose();
			m_CommInstance.Stop();
			Settings.Default.Save();
		}
		#endregion

		#region Call dialog events
		private void OnCallDialogClose(object sender, EventArgs e)
		{
			CallDialogPanel.Controls.Remove((CallDialog)sender);
			((CallDialog)sender).Dispose();
		}
		/// <summary>
		/// Hides or shows the ribbon, and sets the button that does the opposite next.
		/// </summary>
		private void OnCallDialogRibbon(object sender, EventArgs e)
		{
			CallDialog Dialog = (CallDialog)sender;
			Ribbon.Visible = !Ribbon.Visible;
			Dialog.ControlButton = Ribbon.Visible ? CallDialog.ControlButtonType.RibbonHide : CallDialog.ControlButtonType.RibbonShow;
		}
		private void OnRecentNumbersChanged(object sender, EventArgs e)
		{
			m_RecentNumbers = ((CallDialog)sender).RecentNumbers;
			foreach (CallDialog Dialog in CallDialogs)
				if (Dialog != sender)
					Dialog.RecentNumbers = m_RecentNumbers;
		}
		private void OnCallFinished(object sender, EventArgs e)
		{
			m_Reports.Add(((CallDialog)sender).Report);
		}
		/// <summary>
		/// Only one speaker plays at a time: the others are switched off.
		/// </summary>
		private void OnSpeakerEnabled(object sender, EventArgs e)
		{
			foreach (CallDialog Dialog in CallDialogs)
				if (Dialog != sender)
					Dialog.SpeakerState = false;
		}
		#endregion

		#region Ribbon events
		private void OnRibbonNewCall(object sender, EventArgs e)
		{
			AddCallDialog(CallDialog.ControlButtonType.Close);
		}
		/// <summary>
		/// Shows the options dialog; on OK the settings are stored, saved and applied.
		/// </summary>
		private void OnRibbonOptions(object sender, EventArgs e)
		{
			using (Configuration Dialog = new Configuration())
			{
				foreach (XCsdk.net.Framework.LineDevice Device in m_CommInstance.Devices)
					Dialog.AddController(Device.LineDev, Device.Name);
				foreach (NumberPresentation Presentation in Enum.GetValues(typeof(NumberPresentation)))
					Dialog.AddPresentationMode((uint)Presentation, Presentation.ToString());
				// Rate 0 leaves the speed to the line (LineDevice.SetLineDeviceParamsFax).
				Dialog.AddFaxTransmissionRate(0, "Automatic");
				foreach (uint Rate in new uint[] { 2400, 4800, 7200, 9600, 14400, 28800, 33600 })
					Dialog.AddFaxTransmissionRate(Rate, Rate.ToString());
				foreach (ConfigOptions.FaxOutgoingMode Mode in Enum.GetValues(typeof(ConfigOptions.FaxOutgoingMode)))
					Dialog.AddFaxOutgoingMode((uint)Mode, Mode.ToString());
				string[] Devices = WaveOut.GetDevices();
				for (int i = 0; i < Devices.Length; i++)
					Dialog.AddWaveDeviceName((uint)i, Devices[i]);
				foreach (ConfigOptions.RefreshInterval Interval in Enum.GetValues(typeof(ConfigOptions.RefreshInterval)))
					Dialog.AddQualityRefreshInterval((uint)Interval, Interval.ToString());
				foreach (Configuration.CodecCapability Capability in Enum.GetValues(typeof(Configuration.CodecCapability)))
					Dialog.AddCodecCapabilityText(Capability, Capability.ToString());
				Dialog.LoadOptions(Settings.Default);
				if (Dialog.ShowDialog(this) != DialogResult.OK)
					return;
				Dialog.StoreOptions(Settings.Default);
			}
			Settings.Default.Save();
			m_CommInstance.SetOptions(Settings.Default);
			OpenWaveOutDevice();
			foreach (CallDialog Dialog in CallDialogs)
				ApplyOptions(Dialog);
		}
		/// <summary>
		/// Adds the TIFF files the user chooses to the documents every call dialog can send.
		/// </summary>
		private void OnRibbonFaxDocuments(object sender, EventArgs e)
		{
			using (OpenFileDialog Dialog = new OpenFileDialog())
			{
				Dialog.Filter = Resources.FileDescriptionTiff + "|" + Resources.FileExtensionTiff;
				Dialog.Multiselect = true;
				if (Dialog.ShowDialog(this) != DialogResult.OK)
					return;
				AddFaxDocuments(Dialog.FileNames);
			}
		}
		private void AddFaxDocuments(string[] FileNames)
		{
			foreach (string FileName in FileNames)
			{
				byte[] Data = File.ReadAllBytes(FileName);
				try
				{
					// The list shows each document's resolution; a file that is no image is left out.
					using (System.Drawing.Image Page = System.Drawing.Image.FromStream(new MemoryStream(Data)))
						m_FaxDocuments.Add(Path.GetFileName(FileName), string.Format(Resources.FaxResolutionFormat, Page.HorizontalResolution, Page.VerticalResolution), Data);
				}
				catch (ArgumentException)
				{
				}
			}
			foreach (CallDialog Dialog in CallDialogs)
				Dialog.Documents = m_FaxDocuments.Documents;
		}
		/// <summary>
		/// Writes the report of the finished calls, puts its stylesheet beside it and opens it.
		/// </summary>
		private void OnRibbonReport(object sender, EventArgs e)
		{
			string FileName = WriteReport();
			if (FileName != null)
			{
				try
				{
					// The report opens with the shell's associated program, and failures are
					// ignored, as for a received fax.
					Process.Start(FileName);
				}
				catch
				{
				}
			}
		}
		private string WriteReport()
		{
			Report Report = new Report();
			if (!Report.CreateXmlFile())
				return null;
			Report.OpenXmlDocument();
			Report.WriteFileVersionInformation(Application.CompanyName);
			Report.OpenXmlTag("Summary");
			foreach (ReportItem Item in m_Reports)
				Report.WriteXmlData(Item.GetSummaryTag(Report.Indent));
			Report.CloseXmlTag();
			Report.OpenXmlTag("Details");
			foreach (ReportItem Item in m_Reports)
				Report.WriteXmlData(Item.GetDetailsTag(Report.Indent));
			Report.CloseXmlTag();
			Report.CloseXmlDocument();
			File.Copy(Path.Combine(Path.GetDirectoryName(typeof(Report).Assembly.Location), "report.xsl"), Path.Combine(Path.GetDirectoryName(Report.XmlFilename), "report.xsl"), true);
			return Report.XmlFilename;
		}
		#endregion

		#region ICommInstanceEvents Members
		/// <summary>
		/// Hands an offered call to an idle call dialog, or to a new one, on the UI thread. A call
		/// that no dialog takes is rejected.
		/// </summary>
		public void OnIncomingCall(IntPtr hSdkCall, ref CallInfo info)
		{
			BeginInvoke(new Action<IntPtr>(IncomingCall), hSdkCall);
		}
		private void IncomingCall(IntPtr hSdkCall)
		{
			CallDialog Target = null;
			foreach (CallDialog Dialog in CallDialogs)
				if (Dialog.Idle)
				{
					Target = Dialog;
					break;
				}
			if (Target == null)
				Target = AddCallDialog(CallDialog.ControlButtonType.Close);
			CommCall Call = new CommCall(Target, hSdkCall);
			Target.IncomingCall = Call;
			if (Target.Idle)
			{
				Call.Reject(false);
				Call.Close();
			}
		}
		public void OnMwiCompleted(uint Handle, uint Reason)
		{
			BeginInvoke(new MethodInvoker(delegate
			{
				foreach (CallDialog Dialog in CallDialogs)
					if (Dialog.MwiHandle == Handle)
						Dialog.MwiResult = Reason;
			}));
		}
		public void OnReInitializeNotify()
		{
			BeginInvoke(new MethodInvoker(delegate
			{
				m_CommInstance.Stop();
				m_CommInstance.Start();
				m_CommInstance.SetOptions(Settings.Default);
				foreach (CallDialog Dialog in CallDialogs)
					ApplyOptions(Dialog);
			}));
		}
		#endregion

		#region ICallInformation Members
		public List<CallInformation> GetActiveCalls(object Exclude)
		{
			List<CallInformation> Calls = new List<CallInformation>();
			foreach (CallDialog Dialog in CallDialogs)
				if (Dialog != Exclude && Dialog.CurrentCallInfo != null)
					Calls.Add(Dialog.CurrentCallInfo);
			return Calls;
		}
		#endregion
	}
}
