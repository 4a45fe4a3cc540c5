using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using XCsdk.net.Framework;
using static XCsdk.net.XCwrapper;

namespace XTest
{
	/// <summary>
	/// This is the custom control that displays the call dialog.
	/// </summary>
	internal partial class CallDialog : UserControl, ICommCallEvents
	{
		#region Types
		/// <summary>
		/// The media type currently selected.
		/// </summary>
		private enum ActiveMedia
		{
			Voice = 0,
			Fax = 1,
			MWI = 2,
		}
		/// <summary>
		/// The recording state of the audio data.
		/// </summary>
		private enum AudioRecordState
		{
			Idle = 0,
			Recording = 1,
		}
		/// <summary>
		/// The transmit state of the audio data.
		/// </summary>
		private enum AudioTransmitState
		{
			Idle = 0,
			PlayDefault = 1,
			PlayRecorded = 2,
		}
		/// <summary>
		/// The button shown in the close/ribbon button area.
		/// </summary>
		public enum ControlButtonType
		{
			None = 0,
			Close = 1,
			RibbonShow = 2,
			RibbonHide = 3,
		}
		/// <summary>
		/// The dial input mode.
		/// </summary>
		private enum DialMode
		{
			Pad = 0,
			List = 1,
		}
		/// <summary>
		/// The index of the pages of the media tab control.
		/// </summary>
		private enum MediaPageIndex
		{
			Voice = 0,
			VoiceActive = 1,
			Fax = 2,
			FaxActive = 3,
		}
		#endregion
		#region Member and constants

		/// <summary>
		/// MWI instances get an own handle.
		/// </summary>
		private static uint m_NextMwiHandle = 1;

		/// <summary>
		/// Local list of recently called numbers.
		/// </summary>
		private System.Collections.Generic.List<string> m_RecentNumbers = new System.Collections.Generic.List<string>();
		/// <summary>
		/// True, if the device related to this control supports SIP for call control.
		/// </summary>
		private bool m_DeviceSupportsSip = true;
		/// <summary>
		/// The CSTAPro device id to be used for call dialing.
		/// </summary>
		private uint m_LineDeviceId = 1;
		/// <summary>
		/// The calling name used for outgoing calls.
		/// </summary>
		private string m_LocalName = "";
		/// <summary>
		/// The numbers to be used as a blocked presentation number in local mode.
		/// </summary>
		private string m_SecondLocalNumber = "";
		/// <summary>
		/// The codec capabilities to be set on the active call.
		/// </summary>
		private uint m_CodecSampleRate = 8000;
		/// <summary>
		/// The codec packetization intervall to be set on the active call.
		/// </summary>
		private uint m_CodecPacketizationIntervall = 20;
		/// <summary>
		/// The payload type to be forced for senging and sdp offers in local mode.
		/// </summary>
		private int m_CodecPayloadOverwrite = -1;
		/// <summary>
		/// This instance is used for the status overlays.
		/// </summary>
		private IncomingCallDialog m_IncomingCallDialog;
		/// <summary>
		/// This buffer is used for receiving fax data.
		/// </summary>
		private ReceivedImage m_ReceivingImage = new ReceivedImage();
		/// <summary>
		/// The last response text received with a SIP message.
		/// </summary>
		private string m_LastResponseText;
		/// <summary>
		/// The last Q850 cause sent or received with a SIP message.
		/// </summary>
		private string m_LastReasonQ850;
		/// <summary>
		/// The refresh rate to be used for new calls.
		/// </summary>
		private uint m_StatisticUpdateInterval = LowStatisticUpdateInterval;
		/// <summary>
		/// The refresh rate in milliseconds.
		/// </summary>
		private const uint LowStatisticUpdateInterval = 4000;
		/// <summary>
		/// The refresh rate in milliseconds.
		/// </summary>
		private const uint MediumStatisticUpdateInterval = 2000;
		/// <summary>
		/// The refresh rate in milliseconds.
		/// </summary>
		private const uint HighStatisticUpdateInterval = 1000;
		/// <summary>
		/// The initial size of the tab page
		/// </summary>
		private Size m_InitialSelectViewTabSize;
		/// <summary>
		/// The initial size of the control
		/// </summary>
		private Size m_InitialControlSize;
		/// <summary>
		/// Active control button on the close/ribbon button area
		/// </summary>
		private ControlButtonType m_ControlButton = ControlButtonType.None;
		#endregion
		#region DialPad Events
		#endregion
		#region Member (Fax Visibility)
		/// <summary>
		/// Backup location of the fax pages label
		/// </summary>
		private System.Drawing.Point m_LabelFaxPagesLocation;
		/// <summary>
		/// Backup location of the fax pages spin box
		/// </summary>
		private System.Drawing.Point m_NumericSpinFaxPagesLocation;
		#endregion
		#region Member (Active Call)
		/// <summary>
		/// Shadow instance of the primary call that riggers all actions.
		/// </summary>
		private CommCall m_ActiveCall;
		/// <summary>
		/// The current media attached to the call.
		/// </summary>
		private ActiveMedia m_Media;
		/// <summary>
		/// The number determining presentation restrictions for the primary number.
		/// </summary>
		private NumberPresentation m_LocalNumberPresentation;
		/// <summary>
		/// The number determining presentation restrictions for the secondary number.
		/// </summary>
		private NumberPresentation m_SecondLocalNumberPresentation;
		/// <summary>
		/// The mode of sendinding DTMF.
		/// </summary>
		private DtmfMode m_DtmfMode;
		/// <summary>
		/// The codec to be attempted for the active call.
		/// </summary>
		private Codec m_CodecSelector = Codec.PlatformDefined;
		/// <summary>
		/// True, if the activew call object can receive DTMF digits.
		/// </summary>
		private bool m_bDialDtmf;
		/// <summary>
		/// True, if a call direction is outgoing.
		/// </summary>
		private bool m_CallDirectionOutgoing;
		/// <summary>
		/// True, if the call is accepted by the destination.
		/// </summary>
		private bool m_CallAnswered;
		/// <summary>
		/// True, if fax calls should enable polling.
		/// </summary>
		private bool m_FaxAcceptPolling;
		/// <summary>
		/// True, if a fax polling session is active.
		/// </summary>
		private bool m_FaxPollingActive;
		/// <summary>
		/// The device id for MWI instances.
		/// </summary>
		private uint m_MwiHandle;
		/// <summary>
		/// True, if incoming calls should be answered automatically.
		/// </summary>
		private bool m_AutoAnswer;
		/// <summary>
		/// True, if the default action for incoming calls should be a fax call.
		/// </summary>
		private bool m_AnswerFax;
		/// <summary>
		/// True, if voice calls should play the mutually defined audiofile when the call is finished.
		/// </summary>
		private bool m_PlayAnnouncementOnConnect;
		/// <summary>
		/// The state of the call displayed by the control.
		/// </summary>
		private CallState m_CallState;
		/// <summary>
		/// True, if the SIP signaling is available.
		/// </summary>
		private bool m_SignalingConnected;
		/// <summary>
		/// True, if the fax call was successful.
		/// </summary>
		private bool m_FaxSuccess;
		/// <summary>
		/// The result code for the fax call.
		/// </summary>
		private uint m_FaxResult;
		/// <summary>
		/// The number of retransmits per fax call.
		/// </summary>
		private uint m_FaxEcmRetransmits;
		/// <summary>
		/// The current phase to be displayed for fax calls.
		/// </summary>
		private FaxPhase m_FaxPhase;
		/// <summary>
		/// The fax capabilities of the remote fax for use in the report.
		/// </summary>
		private byte[] m_FaxRemoteCapabilities;
		#endregion
		#region Member (Fax Call State Status)
		/// <summary>
		/// The fax media mode of the active call (soft fax or T.38).
		/// </summary>
		private FaxMediaMode m_FaxMediaMode;
		/// <summary>
		/// The fax page reception quality overall evaluation.
		/// </summary>
		private FaxPageQuality m_FaxPageQuality;
		/// <summary>
		/// The photometric resolution in dpi.
		/// </summary>
		private uint m_FaxHorizontalResolution;
		/// <summary>
		/// The line density in lines per meter.
		/// </summary>
		private uint m_FaxVerticalResolution;
		/// <summary>
		/// The quality details over all pages for the report.
		/// </summary>
		private FaxPageQualityDetails m_FaxQualityDetails;
		#endregion
		#region Member (Fax Preview and reception)
		/// <summary>
		/// The number of pages to be sent.
		/// </summary>
		private uint m_FaxSendPageCount = 0;
		/// <summary>
		/// The full image of the preview selected to send.
		/// </summary>
		private System.Drawing.Image m_FaxActiveImage;
		/// <summary>
		/// The current line state of the active fax document.
		/// </summary>
		private uint m_FaxActiveImageCurrentRow;
		/// <summary>
		/// The fax document to be sent.
		/// </summary>
		private string m_FaxSendFileName;
		/// <summary>
		/// The fax document to be received.
		/// </summary>
		private string m_FaxReceiveTempFilename;
		/// <summary>
		/// Timer to update the displayed fax image.
		/// </summary>
		private System.Windows.Forms.Timer m_FaxProgressTimer;
		#endregion
		#region Data Quality
		/// <summary>
		/// The accumulated RTP statistics to be displayed.
		/// </summary>
		private RtpStatistics m_RtpCumulated = new RtpStatistics();
		/// <summary>
		/// The peak values of RTP statistics to be displayed.
		/// </summary>
		private RtpStatistics m_RtpIntervalPeaks = new RtpStatistics();
		/// <summary>
		/// The accumulated T38 statistics to be displayed.
		/// </summary>
		private T38Statistics m_T38Cumulated = new T38Statistics();
		/// <summary>
		/// The peak values of T38 statistics to be displayed.
		/// </summary>
		private T38Statistics m_T38IntervalPeaks = new T38Statistics();
		#endregion
		#region Member and constants (Audio)
		/// <summary>
		/// The audio file to be sent.
		/// </summary>
		private WaveAudio m_TransmitAudio;
		/// <summary>
		/// The recording file of the audio data.
		/// </summary>
		private WaveAudio m_RecordedAudio;
		/// <summary>
		/// The current recording state of the sample application.
		/// </summary>
		private AudioRecordState m_RecordState;
		/// <summary>
		/// The channel state of the sample application.
		/// </summary>
		private AudioTransmitState m_TransmitState;
		/// <summary>
		/// True, if the audio should be audible at the speakers.
		/// </summary>
		private bool m_SpeakerEnabled;
		/// <summary>
		/// Context menu for the call transfer selection
		/// </summary>
		private ContextMenuStrip m_ContextMenu;
		/// <summary>
		/// The reportable data for the active call dialog session.
		/// </summary>
		private ReportItem m_Report;
		/// <summary>
		/// True, if the control has the intenal focus.
		/// </summary>
		private bool m_Focused;
		/// <summary>
		/// The WindowsAPI wrapper instance to access a wave audio device.
		/// </summary>
		private WaveOut m_WaveOutDevice = null;
		#endregion
		#region Construction
		/// <summary>
		/// Creates the call dialog control.
		/// </summary>
		public CallDialog()
		{
			InitializeComponent();
			// The sizes are captured right after the designer layout and before any resize.
			// OnResize uses them as its baseline, so it is attached only here: under Mono, the
			// designer layout already resizes the control when it scales for a missing font. It
			// also runs once here, so that the pages' controls fill the scaled pages.
			m_InitialSelectViewTabSize = SelectViewTab.Size;
			m_InitialControlSize = this.Size;
			Resize += OnResize;
			OnResize(this, EventArgs.Empty);
			m_FaxProgressTimer = new System.Windows.Forms.Timer();
			// The preview timer ticks once per second. It is enabled only when fax phase C begins,
			// and disabled at disconnect.
			m_FaxProgressTimer.Interval = 1000;
			m_FaxProgressTimer.Tick += new EventHandler(OnFaxImageProgress);
			m_FaxProgressTimer.Enabled = false;
		}
		#endregion
		#region Local WinAPI Control methods
		/// <summary>
		/// The community instance this control shall follow
		/// </summary>
		private CommInstance m_CommInstance = null;
		/// <summary>
		/// The call information controller.
		/// </summary>
		private ICallInformation m_CommonCallInfo = null;

		/// <summary>
		/// The event handler for the close button clicked event
		/// </summary>
		private EventHandler m_CloseEventHandler;
		/// <summary>
		/// Gets/sets the current control button
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public ControlButtonType ControlButton
		{
			get
			{
				return m_ControlButton;
			}
			set
			{
				// Setting the same button again does nothing, and the image is not reloaded.
				if (value != m_ControlButton)
				{
					m_ControlButton = value;
					switch (m_ControlButton)
					{
						default:
							break;
						case ControlButtonType.None:
							SelectViewTab.ButtonImage = null;
							break;
						case ControlButtonType.Close:
							SelectViewTab.ButtonImage = global::XTest.Properties.Resources.RibbonClose;
							break;
						case ControlButtonType.RibbonShow:
							SelectViewTab.ButtonImage = global::XTest.Properties.Resources.RibbonShow;
							break;
						case ControlButtonType.RibbonHide:
							SelectViewTab.ButtonImage = global::XTest.Properties.Resources.RibbonHide;
							break;
					}
				}
			}
		}
		/// <summary>
		/// Delegate method for the CloseButtonClicked event
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Description("Called when the close button is clicked"), Category("Action")]
		public event EventHandler CloseButtonClicked
		{
			add
			{
				m_CloseEventHandler += value;
			}
			remove
			{
				m_CloseEventHandler -= value;
			}
		}
		/// <summary>
		/// The event handler for the ribbon change button clicked event
		/// </summary>
		private EventHandler m_RibbonChangeEventHandler;
		/// <summary>
		/// Delegate method for the ChangeRibbonButtonClicked event
		/// </summary>
		/// <seealso cref="ControlButton"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Description("Called when the ribbon change button is clicked"), Category("Action")]
		public event EventHandler RibbonButtonClicked
		{
			add
			{
				m_RibbonChangeEventHandler += value;
			}
			remove
			{
				m_RibbonChangeEventHandler -= value;
			}
		}
		/// <summary>
		/// The event handler for the recent numbers changed event
		/// </summary>
		private EventHandler m_RecentNumbersChangedHandler;
		/// <summary>
		/// Sets a new set of recent numbers.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Collections.Generic.List<string> RecentNumbers
		{
			get
			{
				return m_RecentNumbers;
			}
			set
			{
				m_RecentNumbers = value;
				ControlCall.RecentNumbers = value;
			}
		}
		/// <summary>
		/// Delegate method for the RecentNumbersChanged event
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Description("Called when the list of recent numbers has changed"), Category("Action")]
		public event EventHandler RecentNumbersChanged
		{
			add
			{
				m_RecentNumbersChangedHandler += value;
			}
			remove
			{
				m_RecentNumbersChangedHandler -= value;
			}
		}
		/// <summary>
		/// The event handler for the call finished event
		/// </summary>
		private EventHandler m_CallFinishedHandler;
		/// <summary>
		/// Delegate method for the CallFinished event
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Description("Called when the call dialog is finished"), Category("Action")]
		public event EventHandler CallFinished
		{
			add
			{
				m_CallFinishedHandler += value;
			}
			remove
			{
				m_CallFinishedHandler -= value;
			}
		}
		/// <summary>
		/// The event handler for the speaker enabled event
		/// </summary>
		private EventHandler m_SpeakerEnabledHandler;
		/// <summary>
		/// Delegate method for the SpeakerEnabled event
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Description("Called when the speaker is enabled"), Category("Action")]
		public event EventHandler SpeakerEnabled
		{
			add
			{
				m_SpeakerEnabledHandler += value;
			}
			remove
			{
				m_SpeakerEnabledHandler -= value;
			}
		}
		/// <summary>
		/// Gets/sets the refersh interval for quality updates
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ConfigOptions.RefreshInterval QualityRefresh
		{
			get 
			{
				// Any interval other than Low or Medium reads back as High.
				if (m_StatisticUpdateInterval == LowStatisticUpdateInterval)
					return ConfigOptions.RefreshInterval.Low;
				else if (m_StatisticUpdateInterval == MediumStatisticUpdateInterval)
					return ConfigOptions.RefreshInterval.Medium;
				else
					return ConfigOptions.RefreshInterval.High;
			}
			set
			{
				// An unknown enum value leaves the interval unchanged, but it is still pushed to
				// the quality view and the call.
				switch (value)
                {
					case ConfigOptions.RefreshInterval.Low:
				        m_StatisticUpdateInterval = LowStatisticUpdateInterval;
						break;
					case ConfigOptions.RefreshInterval.Medium:
				        m_StatisticUpdateInterval = MediumStatisticUpdateInterval;
						break;
					case ConfigOptions.RefreshInterval.High:
				        m_StatisticUpdateInterval = HighStatisticUpdateInterval;
						break;
				}
                DataQuality.RefreshInterval = m_StatisticUpdateInterval;
				if (m_ActiveCall != null)
				{
					try
					{
						// The new interval is applied to a running call. SDK errors are ignored,
						// and the value still applies to the next call.
						m_ActiveCall.T38ReportStatisticsInterval = m_StatisticUpdateInterval;
						m_ActiveCall.RtpReportStatisticsInterval = m_StatisticUpdateInterval;
					}
					catch (XCsdkException)
					{
					}
				}
			}
		}
		/// <summary>
		/// The fax ECM setting for new calls.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool FaxConfigDisableEcm { get; set; }
		/// <summary>
		/// The current fax speed for new calls.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public uint FaxConfigMaxSpeed { get; set; }
		/// <summary>
		/// Gets the last report generated.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public ReportItem Report
		{
			get
			{
				return m_Report;
			}
		}
		/// <summary>
		/// Returns the size of hts preview area for fax document preview.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Drawing.Size PreviewSize
		{
			get
			{
				return FaxDocumentPreview.Size;
			}
		}
		/// <summary>
		/// Gets/sets the list of documents to be sent by the fax calls.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Collections.Generic.List<ISendFaxDocument> Documents
		{
			get
			{
				return null;
			}
			set
			{
				// Assigning the list replaces all entries. The first document is selected
				// automatically, which updates the preview.
				FaxDocumentList.Items.Clear();
				foreach (ISendFaxDocument Item in value)
				{
					ListViewItem NewItem = new ListViewItem(new String[] { Item.Description, Item.Resolution });
					NewItem.Tag = Item;
					FaxDocumentList.Items.Add(NewItem);
				}

				if (FaxDocumentList.Items.Count > 0)
					FaxDocumentList.SelectedIndices.Add(0);
			}
		}
		/// <summary>
		/// Sets the input focus to the last field used.
		/// </summary>
		public void SetInitialFocus()
		{
			ControlCall.Focus();
		}
		/// <summary>
		/// Gets/sets the community instance used to create calls with.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public CommInstance CommunicationInstance
		{
			get
			{
				return m_CommInstance;
			}
			set
			{
				m_CommInstance = value;
				// The MWI view is refreshed only for a nonzero device id.
				if (m_LineDeviceId != 0)
				{
					SetMwiMode();
				}
			}
		}
		/// <summary>
		/// Gets/sets the call information controller to attach to, if available.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public ICallInformation CommonCallInformation
		{
			get
			{
				return m_CommonCallInfo;
			}
			set
			{
				m_CommonCallInfo = value;
			}
		}
		/// <summary>
		/// Returns whenever the call dialog is ready to process events.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool Idle
		{
			get
			{
				// The dialog is idle exactly while it holds no call.
				if (m_ActiveCall == null)
					return true;
				return false;
			}
		}
		/// <summary>
		/// Gets the active call or sets an incoming call instance as the active call
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public CommCall IncomingCall
		{
			get
			{
				return m_ActiveCall;
			}
			set
			{
				// A new call is accepted only while no call is active. Otherwise the assignment is
				// silently ignored.
				if (m_ActiveCall == null)
				{
					try
					{
						// The incoming view always starts on voice media, so that the answer path
						// and the dial pad start from a known state.
						if (m_Media != ActiveMedia.Voice)
						{
							OnButtonMediaVoice(this.ButtonMediaVoice, EventArgs.Empty);
							ControlCall.HideDialPad = false;
						}

						// Set the current call instance
						m_ActiveCall = value;

						// Mark the dialog state as incoming
						m_CallDirectionOutgoing = false;
						m_CallAnswered = false;
						m_SignalingConnected = false;
						m_FaxSuccess = false;
						m_FaxResult = 0;
						m_FaxEcmRetransmits = 0;
						m_FaxPollingActive = false;

						// Set the test parameters for the connection
						m_CallState = CallState.Offering;
						// Polling is enabled before answering, because it has to be set before the
						// fax session starts.
						if (m_FaxAcceptPolling)
							m_ActiveCall.FaxEnablePolling = true;

						// Create a new report entry
						m_Report = new ReportItem(DateTime.Now, m_ActiveCall.CalledNumber, m_ActiveCall.CallingNumber, false, m_ActiveCall.LineDevice);

						// Title of the call answer panel
						m_IncomingCallDialog.RecentNumbers = m_RecentNumbers;
						// The incoming dialog is created in OnLoad. A call handed over before the
						// control has loaded throws, and the catch below drops it.
						m_IncomingCallDialog.CalledNumber = m_ActiveCall.CalledNumber;
						// Names are shown in parentheses, and an empty name stays empty. An empty
						// calling number shows the "unknown" text instead.
						m_IncomingCallDialog.CalledName = (m_ActiveCall.CalledName.Equals("")) ? "" : "(" + m_ActiveCall.CalledName + ")";
						m_IncomingCallDialog.CallingNumber = (m_ActiveCall.CallingNumber.Equals("")) ? Properties.Resources.NumberUnknown : m_ActiveCall.CallingNumber;
						m_IncomingCallDialog.CallingName = (m_ActiveCall.CallingName.Equals("")) ? "" : "(" + m_ActiveCall.CallingName + ")";
						SelectViewTab.SelectedIndex = 0;

						// Update report
						m_Report.CalledName = m_ActiveCall.CalledName;
						m_Report.CallingName = m_ActiveCall.CallingName;
						m_Report.AnswerFax = m_AnswerFax;

						// Auto answer skips the alerting step and the answer panel entirely.
						if (m_AutoAnswer)
						{
							OnIncomingCallAnswer(m_IncomingCallDialog, EventArgs.Empty);
						}
						else
						{
							ShowIncomingCall(true, false);
							// Alerting is signalled only after the answer panel is visible.
							m_ActiveCall.Alert();
						}

						// Per-call fax totals and statistics are reset after answering.
						// OnDetailedFaxStatus adds each page's quality into these totals.
						m_FaxQualityDetails = new FaxPageQualityDetails();

						// Set updated parameters
						ClearStatistics();
						m_ActiveCall.RtpReportStatisticsInterval = m_StatisticUpdateInterval;
						m_ActiveCall.T38ReportStatisticsInterval = m_StatisticUpdateInterval;
						DataQuality.Clear();
						CallDetails.Clear();
						LabelVoiceFailureReason.Visible = false;
						DataQuality.Mode = CustomControls.QualityDialog.QualityMode.Rtp;
						QualityTabPage.Text = Properties.Resources.TabHeaderRtpQuality;

						// Initial SIP messages
						SIPSignalingDetails MessageDetails = new SIPSignalingDetails();
						// The structure size must be filled in before the call, so the SDK can
						// check the layout it writes into.
						MessageDetails.Size = (uint)System.Runtime.InteropServices.Marshal.SizeOf(typeof(SIPSignalingDetails));
						bool bReceived;
						string MessageContent = m_ActiveCall.GetSIPSignaling(System.IntPtr.Zero, out bReceived, ref MessageDetails);
						if (!string.IsNullOrEmpty(MessageContent))
						{
							// Any SIP message the call already holds is added here. This relies on
							// m_Report having been created above.
							ProcessSipMessage(DateTime.Now, MessageContent, bReceived, MessageDetails.Transport);
						}
					}
					catch (Exception)
					{
						// On any failure the call is dropped and the answer panel hidden, leaving
						// the dialog idle for the next offer.
						m_ActiveCall = null;
						ShowIncomingCall(false, false);
					}
				}
			}
		}
		/// <summary>
		/// Gets current call information.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public CallInformation CurrentCallInfo
		{
			get
			{
				// No call information is returned during or after disconnect, so transfer menus do
				// not list calls that are ending.
				if (m_ActiveCall == null || m_CallState == CallState.Disconnected || m_CallState == CallState.Disconnecting)
					return null;
				return new CallInformation(m_ActiveCall.CalledNumber, m_ActiveCall.CallingNumber, (m_CallState == CallState.Connected), !m_CallDirectionOutgoing, m_ActiveCall);
			}
		}
		/// <summary>
		/// Gets/sets the device id to be used for outgoing calls
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public uint DeviceId
		{
			get
			{
				return m_LineDeviceId;
			}
			set
			{
				m_LineDeviceId = value;
				SetMwiMode();
			}
		}
		/// <summary>
		/// Sets the calling name used for outgoing calls.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public string LocalName
		{
			get
			{
				return m_LocalName;
			}
			set
			{
				m_LocalName = value;
			}
		}
		/// <summary>
		/// Sets the presentation indicator for the calling number
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public NumberPresentation LocalNumberPresentation
		{
			get
			{
				return m_LocalNumberPresentation;
			}
			set
			{
				m_LocalNumberPresentation = value;
			}
		}
		/// <summary>
		/// Sets the numbers to be used as a blocked presentation number in local mode.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public string SecondLocalNumber
		{
			get
			{
				return m_SecondLocalNumber;
			}
			set
			{
				m_SecondLocalNumber = value;
			}
		}
		/// <summary>
		/// Sets the presentation indicator for the second calling number
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public NumberPresentation SecondLocalNumberPresentation
		{
			get
			{
				return m_SecondLocalNumberPresentation;
			}
			set
			{
				m_SecondLocalNumberPresentation = value;
			}
		}
		/// <summary>
		/// Sets the DTMF mode to be used for outgoing calls
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public DtmfMode DtmfMode
		{
			get
			{
				return m_DtmfMode;
			}
			set
			{
				m_DtmfMode = value;
			}
		}
		/// <summary>
		/// Sets the media codec type to use for outgoing calls
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public Codec CodecSelector
		{
			get
			{
				return m_CodecSelector;
			}
			set
			{
				m_CodecSelector = value;
			}
		}
		/// <summary>
		/// Gets/sets the codec sampling rate in case of a linear codec
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public uint CodecSampleRate
		{
			get
			{
				return m_CodecSampleRate;
			}
			set { m_CodecSampleRate = value; }
		}
		/// <summary>
		/// Gets/sets the codec packetization intervall in milliseconds.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public uint CodecPacketizationIntervall
		{
			get
			{
				return m_CodecPacketizationIntervall;
			}
			set { m_CodecPacketizationIntervall = value; }
		}
		/// <summary>
		/// Gets/sets the payload to use for sending and overwriting the offers.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public int CodecPayloadOverwrite
		{
			get
			{
				return m_CodecPayloadOverwrite;
			}
			set { m_CodecPayloadOverwrite = value; }
		}
		/// <summary>
		/// Gets/sets whenever fax calls shall enable polling
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool FaxAcceptPolling
		{
			get
			{
				return m_FaxAcceptPolling;
			}
			set
			{
				m_FaxAcceptPolling = value;
			}
		}
		/// <summary>
		/// Gets/sets whenever incoming calls should be automatically answered
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool AutoAnswer
		{
			get
			{
				return m_AutoAnswer;
			}
			set
			{
				m_AutoAnswer = value;
			}
		}
		/// <summary>
		/// Gets/sets whenever incoming calls should be answered by default as fax
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool AnswerFax
		{
			get
			{
				return m_AnswerFax;
			}
			set
			{
				m_AnswerFax = value;
			}
		}
		/// <summary>
		/// Gets/sets whenever outgoing calls should play the attached audiofile when
		/// connecting and disconnect after playback.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool PlayAnnouncementOnConnect
		{
			get
			{
				return m_PlayAnnouncementOnConnect;
			}
			set
			{
				m_PlayAnnouncementOnConnect = value;
			}
		}
		/// <summary>
		/// Enables/disables control features that require the device to support SIP active call control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool DeviceSupportsSip
		{
			get
			{
				return m_DeviceSupportsSip;
			}
			set
			{
				if (value != m_DeviceSupportsSip)
				{
					m_DeviceSupportsSip = value;
					ManageTabPages();
				}
			}
		}
		/// <summary>
		/// Gets the MWI instance handle
		/// </summary>
		public uint MwiHandle
		{
			get
			{
				return m_MwiHandle;
			}
		}
		/// <summary>
		/// Passes the result of an MWI operation
		/// </summary>
		public uint MwiResult
		{
			get
			{
				return 0;
			}
			set
			{
				// A result of 0 means success. Any other value is an error code and is shown in
				// the error text.
				if (value == 0)
				{
					MessageWaiting.ResultImage = Properties.Resources.MwiResultSuccess;
					if (MessageWaiting.ActivatePending)
					{
						MessageWaiting.ResultText = Properties.Resources.MwiActivateSuccess;
					}
					else
					{
						MessageWaiting.ResultText = Properties.Resources.MwiDeactivateSuccess;
					}
				}
				else
				{
					MessageWaiting.ResultImage = Properties.Resources.MwiResultError;
					if (MessageWaiting.ActivatePending)
					{
						MessageWaiting.ResultText = string.Format(Properties.Resources.MwiActivateError, value);
					}
					else
					{
						MessageWaiting.ResultText = string.Format(Properties.Resources.MwiDeactivateError, value);
					}
				}
				// Setting OperationFinished completes the operation that was started by an
				// activate or deactivate request.
				MessageWaiting.OperationFinished = true;
			}
		}
		/// <summary>
		/// Gets/sets the wave audio device used for recording
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public WaveOut WaveOutDevice
		{
			get
			{
				return m_WaveOutDevice;
			}
			set
			{
				m_WaveOutDevice = value;
				// The speaker button is usable only with a wave device that is open.
				if (m_WaveOutDevice != null && m_WaveOutDevice.IsOpen())
				{
					ButtonSpeakerState.Enabled = true;
				}
				else
				{
					ButtonSpeakerState.Enabled = false;
				}
			}
		}
		/// <summary>
		/// Gets/sets the state of the Speaker button.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool SpeakerState
		{
			get
			{
				return m_SpeakerEnabled;
			}
			set
			{
				// Setting the state only updates the image. SpeakerEnabled is raised only by the
				// button.
				m_SpeakerEnabled = value;
				ButtonSpeakerState.Image = (m_SpeakerEnabled) ? Properties.Resources.SpeakerEnabled : Properties.Resources.SpeakerDisabled;
			}
		}
		#endregion
		#region Member (Incoming Call)
		/// <summary>
		/// The event action for the answer path
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnIncomingCallAnswer(object sender, EventArgs e)
		{
			// This runs before the fax branch because it forces voice media. The fax branch then
			// switches the view to fax again.
			ShowIncomingCall(false, true);
			if (m_ActiveCall != null)
			{
				try
				{
					// Set codec and DTMF modes
					if (m_CodecSelector != Codec.PlatformDefined)
					{
						// The codec and DTMF settings are applied before Answer, so they take
						// effect for the answered call. Platform defaults are left untouched.
						m_ActiveCall.SetCodecCapabilities(m_CodecSelector, m_CodecSampleRate, m_CodecPacketizationIntervall, m_CodecPayloadOverwrite);
					}
					if (m_DtmfMode != DtmfMode.PlatformDefined)
					{
						m_ActiveCall.SetUInt32Property(CallPropertyType.DtmfMode, (uint)m_DtmfMode);
					}

					if (m_AnswerFax == false)
					{
						m_ActiveCall.Answer(CallType.Voice);
						m_CallAnswered = true;
						// Only voice answers enable sending pad digits as DTMF.
						m_bDialDtmf = true;
					}
					else
					{
						m_ActiveCall.Answer(CallType.Fax);
						m_CallAnswered = true;
						// Fax status reporting is enabled right after answering, so phase and page
						// events reach this dialog.
						m_ActiveCall.EnableFaxStatusReporting = true;
						OnButtonMediaFax(null, System.EventArgs.Empty);
						MediaTabControl.SelectedTab = MediaFaxActiveTabPage;
						ControlCall.HideDialPad = true;
						LabelValueStatus.Text = Properties.Resources.FaxStateSwitchToFax;
					}
				}
				catch
				{
				}
			}
		}
		/// <summary>
		/// The event action for the decline path
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnIncomingCallDecline(object sender, EventArgs e)
		{
			ShowIncomingCall(false, false);
			if (m_ActiveCall != null)
			{
				try
				{
					m_ActiveCall.Reject(false);
				}
				catch
				{
				}
			}
		}
		/// <summary>
		/// The event action for the redirect path
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnIncomingCallRedirect(object sender, EventArgs e)
		{
			ShowIncomingCall(false, false);
			try
			{
				// Redirect deflects the offered call to the number entered in the answer panel.
				// Errors are ignored, and the panel is already hidden.
				m_ActiveCall.BlindCallTransfer(((IncomingCallDialog)sender).RedirectNumber, TransferOption.CallDeflection);
			}
			catch (Exception)
			{}
		}
		#endregion
		#region Member (Notify Events)
		/// <summary>
		/// Call state change event handling delegate
		/// </summary>
		/// <param name="State"></param>
		private delegate void CallStateChangedHandler(CallState State);
		/// <summary>
		/// Call state change event handling
		/// </summary>
		/// <param name="State"></param>
		private void CallStateChanged(CallState State)
		{
			// Possibel continous events
			if (m_Media == ActiveMedia.Voice)
			{
				// Only voice and fax update labels. With MWI selected, the state is still recorded
				// below.
				switch (State)
				{
					case CallState.Proceeding:
						LabelVoiceStatus.Text = Properties.Resources.CallStateProceeding;
						break;
					case CallState.Ringing:
						LabelVoiceStatus.Text = Properties.Resources.CallStateRinging;
						break;
					case CallState.Connected:
						m_SignalingConnected = true;
						m_ActiveCall.ReportDTMF(true);	// Depending on hardware support, report DTMF even if handled locally
						LabelVoiceStatus.Text = FormatConnectMessage();
						// Leaving hold restores the original hold button, because it was switched
						// to "retrieve" when the call went on hold.
						if (m_CallState == CallState.OnHold)
						{
							ButtonHoldRetrieve.RestoreLayout();
						}
						// Switching to fax is offered only on outgoing calls.
						ButtonSwitchToFax.Enabled = m_CallDirectionOutgoing;
						ButtonTransferCall.Enabled = true;
						BallsLineVoiceConnecting.Run = false;
						BallsLineVoiceConnecting.Visible = false;
						break;
					case CallState.Disconnecting:
						LabelVoiceStatus.Text = Properties.Resources.CallStateDisconnecting;
						break;
					case CallState.Disconnected:
						LabelVoiceStatus.Text = Properties.Resources.CallStateDisconnected;
						break;
					case CallState.OnHold:
						LabelVoiceStatus.Text = Properties.Resources.CallStateHold;
						// The button is switched to "retrieve" only on the transition into hold,
						// not on repeated hold events.
						if (State != m_CallState)
						{
							ButtonHoldRetrieve.SetLayout(global::XTest.Properties.Resources.RetrieveCall, Properties.Resources.ButtonTextRetrieve);
						}
						break;
				}
			}
			else if (m_Media == ActiveMedia.Fax)
			{
				switch (State)
				{
					case CallState.Proceeding:
						LabelValueStatus.Text = Properties.Resources.CallStateProceeding;
						break;
					case CallState.Ringing:
						LabelValueStatus.Text = Properties.Resources.CallStateRinging;
						break;
					case CallState.Connected:
						m_SignalingConnected = true;
						BallsLineFaxConnecting.Run = false;
						BallsLineFaxConnecting.Visible = false;
						LabelValueStatus.Text = Properties.Resources.FaxStateNegotiate;
						break;
					case CallState.Disconnecting:
						LabelValueStatus.Text = Properties.Resources.CallStateDisconnecting;
						break;
					case CallState.Disconnected:
						LabelValueStatus.Text = Properties.Resources.CallStateDisconnected;
						break;
				}
			}
			// Update the latest state for handling relative state changes
			m_CallState = State;
		}
		/// <summary>
		/// Notification event handling for call hold/retrieve
		/// </summary>
		/// <param name="bHoldNotify"></param>
		private delegate void PassiveHoldRetrieveHandler(bool bHoldNotify);
		/// <summary>
		/// Notification event handling for call hold/retrieve
		/// </summary>
		/// <param name="bHoldNotify"></param>
		private void PassiveHoldRetrieve(bool bHoldNotify)
		{
			// Remote hold notices change only the status text, and only while connected.
			// m_CallState is left unchanged.
			if (m_CallState == CallState.Connected)
			{
				if (bHoldNotify)
					LabelVoiceStatus.Text = Properties.Resources.CallStateHoldNotify;
				else
					LabelVoiceStatus.Text = FormatConnectMessage();
			}
		}
		/// <summary>
		/// Event handling delegate for the call connected event
		/// </summary>
		private delegate void DataChannelUpHandler();
		/// <summary>
		/// Event handling for the call connected event
		/// </summary>
		private void DataChannelUp()
		{
			// Implement connected handling
			if (m_Media == ActiveMedia.Voice)
			{
				ButtonPlayDefault.Enabled = true;
				ButtonRecord.Enabled = true;
				if (m_PlayAnnouncementOnConnect)
				{
					OnButtonPlayDefault(this.ButtonPlayDefault, EventArgs.Empty);
				}
			}
			else if (m_Media == ActiveMedia.Fax)
			{
				try
				{
					CallInfo Info;
					m_ActiveCall.GetCallInfo(out Info);
					// DataChannelUp runs for both the early data channel event and the connected
					// event. Once phase C has been reported, the status is not set back to
					// training.
					if (m_FaxPhase != FaxPhase.C)
					{
						LabelValueStatus.Text = Properties.Resources.FaxStateTraining;
					}

					UpdateFaxStatus(true, false, Info);

					// When an outgoing call turns into a polling session, the remote side sends.
					// The direction flag is flipped so the receive path below runs and the rest of
					// the dialog treats the call as incoming.
					if (m_CallDirectionOutgoing && Info.bPollingActive)
					{
						m_FaxPollingActive = true;
						m_CallDirectionOutgoing = false;
					}
					// An answering call under polling sends the document selected in its list.
					ISendFaxDocument PolledDocument = (!m_CallDirectionOutgoing && !m_FaxPollingActive && Info.bPollingActive && FaxDocumentList.SelectedItems.Count != 0) ? FaxDocumentList.SelectedItems[0].Tag as ISendFaxDocument : null;
					if (PolledDocument != null)
					{
						m_FaxSendFileName = PolledDocument.Filename;
						m_FaxSendPageCount = (uint)FaxDocumentPagesUpDown.Value;
					}

					if (m_CallDirectionOutgoing || PolledDocument != null)
					{
						// Send fax from a file
						if (m_FaxSendPageCount <= 1)
						{
							// A page count of 0 or 1 sends the file once. The page spinner's
							// minimum is 1.
							m_ActiveCall.SendFax(m_FaxSendFileName, FaxFormat.Autodetect);
						}
						else
						{
							// Send multiple pages. In this test we use the page file defined for all.
							String[] Pages = new String[m_FaxSendPageCount];
							// For more pages, the same file is listed once per page. For example,
							// a count of 3 sends three copies of the one document.
							for (int i = 0; i < Pages.Length; i++)
								Pages[i] = m_FaxSendFileName;
							m_ActiveCall.SendMultipleFaxFiles(Pages, FaxFormat.Autodetect);
						}
					}
					else
					{
						// Receive fax to a file
						m_ActiveCall.FaxPassReceiveData = true;
						// Data left from an earlier fax is cleared before receiving starts, so the
						// live preview decodes only this call.
						m_ReceivingImage.Reset();
						// Each reception gets a new GUID-named .tif file in the user's temp
						// folder. CleanReceivedFax deletes it when the dialog or the fax result is
						// closed, or when the next reception starts. The name is kept only once
						// the SDK receives into it: with the early data channel this runs twice,
						// and the second ReceiveFax is refused.
						string FaxReceiveFilename = System.IO.Path.GetTempPath() + System.Guid.NewGuid().ToString() + ".tif";
						m_ActiveCall.ReceiveFax(FaxReceiveFilename, FaxFormat.TIFF_G4);
						CleanReceivedFax();
						m_FaxReceiveTempFilename = FaxReceiveFilename;
					}
				}
				catch (XCsdkException)
				{
				}
			}
		}
		/// <summary>
		/// Event handling delegate for the call disconnected event
		/// </summary>
		private delegate void CallDisconnectedHandler(int Cause, DisconnectReason Reason, CallInfo Info);
		/// <summary>
		/// Event handling for the call disconnected event
		/// </summary>
		/// <param name="Cause"></param>
		/// <param name="Reason"></param>
		/// <param name="Info"></param>
		private void CallDisconnected(int Cause, DisconnectReason Reason, CallInfo Info)
		{
			// Update various SIP address information from detected dialog addresses
			m_Report.FromAddress = CallDetails.FromHeader;
			m_Report.ToAddress = CallDetails.ToHeader;
			m_Report.RemoteContact = CallDetails.RemoteContact;
			m_Report.RemoteUserAgent = CallDetails.RemoteUserAgent;
			m_Report.MediaReceiveAddress = CallDetails.RxMediaEndpoint;
			m_Report.MediaReceiveCodec = CallDetails.RxCodec;
			m_Report.MediaTransmitAddress = CallDetails.TxMediaEndpoint;
			m_Report.MediaTransmitCodec = CallDetails.TxCodec;

			// Update the report with the quality values recorded
			if (m_Media == ActiveMedia.Voice || (m_Media == ActiveMedia.Fax && m_FaxMediaMode == FaxMediaMode.Softfax) || m_RtpCumulated.PacketsTotal > 0)
			{
				// Update RTP statistics to report if active
				m_Report.RtpRxTotal = m_RtpCumulated.PacketsTotal;
				// RTP figures go into the report for voice calls, for softfax, and for any other
				// call that counted RTP packets.
				m_Report.RtpRxPacketLossTotal = m_RtpCumulated.PacketLossConditions;
				m_Report.RtpRxPacketLossPeak = m_RtpIntervalPeaks.PacketLossConditions;
				m_Report.RtpRxPacketEarlyTotal = m_RtpCumulated.PacketsEarly;
				m_Report.RtpRxPacketEarlyPeak = m_RtpIntervalPeaks.PacketsEarly;
				m_Report.RtpRxPacketErrorTotal = m_RtpCumulated.PacketsError;
				m_Report.RtpRxPacketErrorPeak = m_RtpIntervalPeaks.PacketsError;
				m_Report.RtpRxPacketLateTotal = m_RtpCumulated.PacketsLate;
				m_Report.RtpRxPacketLatePeak = m_RtpIntervalPeaks.PacketsLate;
				m_Report.RtpRxPacketOverlapTotal = m_RtpCumulated.PacketsOverlapping;
				m_Report.RtpRxPacketOverlapPeak = m_RtpIntervalPeaks.PacketsOverlapping;
				m_Report.RtpRxJitterAverage = m_RtpCumulated.JitterAvarage;
				m_Report.RtpRxJitterAveragePeak = m_RtpIntervalPeaks.JitterAvarage;
				m_Report.RtpRxJitterMaximum = m_RtpCumulated.JitterMax;
			}
			// T.38 figures are reported only when the fax actually ran over T.38, using the media
			// mode cached last.
			if (m_Media == ActiveMedia.Fax && m_FaxMediaMode == FaxMediaMode.T38)
			{
				// Update T38 statistcis to report if active
				m_Report.T38RxTotal = m_T38Cumulated.PacketsReceived;
				m_Report.T38RxMalformedTotal = m_T38Cumulated.PacketsMalformed;
				m_Report.T38RxMalformedPeak = m_T38IntervalPeaks.PacketsMalformed;
				m_Report.T38RxRecoveredTotal = m_T38Cumulated.PacketsRecovered;
				m_Report.T38RxRecoveredPeak = m_T38IntervalPeaks.PacketsRecovered;
				m_Report.T38RxLostTotal = m_T38Cumulated.PacketsLost;
				m_Report.T38RxLostPeak = m_T38IntervalPeaks.PacketsLost;
			}

			// The call is cleared before the rest of the cleanup, so Idle is already true by the
			// time CallFinished handlers run.
			m_ActiveCall = null;
			if (m_IncomingCallDialog.Visible)
			{
				ShowIncomingCall(false, false);
			}

			// Assign the latest SIP failure response if any
			if (!string.IsNullOrEmpty(m_LastResponseText))
			{
				// The last SIP response text seen during the call becomes the failure reason. It
				// is cleared so the next call starts without it.
				m_Report.SipFailureReason = m_LastResponseText;
				CallDetails.ReasonSip = m_LastResponseText;
				m_LastResponseText = null;
			}

			// Assign the latest SIP failure response if any
			if (!string.IsNullOrEmpty(m_LastReasonQ850))
			{
				// The Q.850 reason follows the same rule: the last one seen wins, and it is then
				// cleared.
				m_Report.Q850FailureReason = m_LastReasonQ850;
				CallDetails.ReasonQ850 = m_LastReasonQ850;
				m_LastReasonQ850 = null;
			}

			// In all cases reset the DTMF enabled state and update the action mode
			m_bDialDtmf = false;
			// Digit mode is always switched off here, so pad digits are not sent as DTMF after the
			// call ends.
			this.ControlCall.DigitMode = false;

			if (m_TransmitState != AudioTransmitState.Idle)
			{
				m_TransmitState = AudioTransmitState.Idle;
			}

			if (m_Media == ActiveMedia.Voice)
			{
				BallsLineVoiceConnecting.Run = false;
				BallsLineVoiceConnecting.Visible = false;
				ControlCall.ActionType = DialPad.ActionMode.Dial;
				MediaTabControl.SelectedTab = MediaVoiceTabPage;
				ButtonMediaVoice.Enabled = true;
				ButtonMediaFax.Enabled = true;
				ButtonMediaMWI.Enabled = true;

				if (!m_SignalingConnected)
				{
					// A negative cause means none was extracted. A cause of 0 comes from the local
					// failure paths in OnButtonCall and OnButtonDisconnect.
					if (Cause >= 0)
					{
						LabelVoiceFailureReason.Visible = true;
						LabelVoiceFailureReason.Text = Properties.Resources.VoiceFailedReason + ResultCodes.GetCauseText((byte)Cause);
						m_Report.ResultText = ResultCodes.GetCauseText((byte)Cause);
					}
					else
					{
						m_Report.ResultText = "Failed";
					}
				}
				else
				{
					m_Report.ResultText = "Success";
					m_Report.Success = true;
				}
				if (m_Focused)
					ControlCall.Focus();
			}
			else if (m_Media == ActiveMedia.Fax)
			{
				BallsLineFaxConnecting.Run = false;
				BallsLineFaxConnecting.Visible = false;
				m_FaxProgressTimer.Enabled = false;
				// A received fax is decoded one last time, so the preview shows the final state of
				// the document.
				if (!m_CallDirectionOutgoing && m_ReceivingImage != null && m_ReceivingImage.Decode() && m_ReceivingImage.Image != null)
				{
					SetFaxImageProgress(new System.Drawing.Bitmap(m_ReceivingImage.Image, FaxDocumentPreview.Size));
				}
				ControlCall.ActionType = DialPad.ActionMode.SendFax;
				// An incoming fax call that was never answered, and was not a polling session,
				// returns to the dial pad. Every other fax call shows the result buttons, and View
				// and Save appear only for received faxes.
				if (!m_CallDirectionOutgoing && !m_CallAnswered && !m_FaxPollingActive)
				{
					ControlCall.Visible = true;
				}
				else
				{
					ControlCall.Visible = false;
					SetFaxResultButtonState(true, !m_CallDirectionOutgoing);
				}

				// Add data to the report
				if (m_FaxMediaMode == FaxMediaMode.Softfax)
				{
					m_Report.MediaSoftFax();
				}
				else
				{
					m_Report.MediaT38();
				}
				m_Report.FaxSpeed = Info.RxSpeed;
				m_Report.FaxPages = Info.dwFaxPages;
				if (!m_SignalingConnected)
				{
					if (Cause >= 0)
					{
						LabelValueStatus.Text = ResultCodes.GetCauseText((byte)Cause);
					}
					else
					{
						LabelValueStatus.Text = ResultCodes.GetDisconnectReasonText((int)Reason);
					}
					m_Report.ResultText = LabelValueStatus.Text;
					m_Report.Success = false;
				}
				else
				{
					// Once signaling had connected, the text comes from the fax result when there
					// was one or when the fax succeeded. Otherwise it comes from the disconnect
					// reason.
					if ((m_FaxResult != 0) || m_FaxSuccess)
					{
						LabelValueStatus.Text = ResultCodes.GetFaxResultText((byte)m_FaxResult);
					}
					else
					{
						LabelValueStatus.Text = ResultCodes.GetDisconnectReasonText((int)Reason);
					}
					m_Report.ResultText = LabelValueStatus.Text;
					m_Report.Success = m_FaxSuccess;
				}
				m_Report.FaxRemoteId = Info.RemoteFaxId;
				if ((m_FaxHorizontalResolution != 0) && (m_FaxVerticalResolution != 0))
					m_Report.FaxResolution = string.Format(Properties.Resources.FaxResolutionFormat, m_FaxHorizontalResolution, m_FaxVerticalResolution);
				m_Report.FaxSpeed = Info.RxSpeed;
				m_Report.FaxPages = Info.dwFaxPages;
				// ECM is reported as active, as not active because disabled locally, or as simply
				// not active.
				m_Report.FaxECM = (Info.bECMActive) ? Properties.Resources.FaxECMActive : (FaxConfigDisableEcm) ? Properties.Resources.FaxECMNotActiveDisabled : Properties.Resources.FaxECMNotActive;
				// MMR takes precedence over MR, and plain Huffmann coding is the fallback.
				m_Report.FaxCoding = (Info.bMMRActive) ? Properties.Resources.FaxCodingMMR : (Info.bMRActive) ? Properties.Resources.FaxCodingMR : Properties.Resources.FaxCodingHuffmann;
				m_Report.FaxRetransmits = m_FaxEcmRetransmits;
				switch (m_FaxPageQuality)
				{
					case FaxPageQuality.Perfect:
						m_Report.FaxQuality = Properties.Resources.FaxQualityPerfect;
						break;
					case FaxPageQuality.Good:
						m_Report.FaxQuality = Properties.Resources.FaxQualityGood;
						break;
					case FaxPageQuality.Acceptable:
						m_Report.FaxQuality = Properties.Resources.FaxQualityAcceptable;
						break;
					case FaxPageQuality.Reject:
						m_Report.FaxQuality = Properties.Resources.FaxQualityReject;
						break;
				}
				if (m_FaxRemoteCapabilities != null)
				{
					m_Report.FaxRemoteCapabilities = FaxCapabilities.Decode(m_FaxRemoteCapabilities);
				}
				// Scan line totals are reported only when lines were counted on a connected call.
				// The error counts apply only to received faxes without ECM.
				if (m_SignalingConnected && m_FaxQualityDetails.TotalScanLines > 0)
				{
					m_Report.FaxLines = (int)m_FaxQualityDetails.TotalScanLines;
					m_Report.FaxBytes = (int)m_FaxQualityDetails.TotalBytes;
					if (!m_CallDirectionOutgoing && !Info.bECMActive)
					{
						m_Report.FaxErrorLines = (int)m_FaxQualityDetails.ErrorScanLines;
						m_Report.FaxErrorBytes = (int)m_FaxQualityDetails.ErrorBytes;
						m_Report.FaxConsecutiveErrorLines = (int)m_FaxQualityDetails.ConsecutiveErrors;
						m_Report.FaxConsecutiveErrorBytes = (int)m_FaxQualityDetails.ConsecutiveErrorBytes;
					}
				}
			}
			m_Report.EndTime = DateTime.Now;
			// CallFinished is not raised while the MWI view is selected.
			if (m_CallFinishedHandler != null && m_Media != ActiveMedia.MWI)
				m_CallFinishedHandler(this, EventArgs.Empty);
			// The state is set last, after the handlers have run. The next media selection then
			// sees a disconnected state and shows the idle pages.
			m_CallState = XCsdk.net.XCwrapper.CallState.Disconnected;
		}
		/// <summary>
		/// Event handling delegate for the DTMF received event
		/// </summary>
		private delegate void DtmfDigitReceivedHandler(char Digit);
		/// <summary>
		/// Event handling for the DTMF received event
		/// </summary>
		/// <param name="Digit"></param>
		private void DtmfDigitReceived(char Digit)
		{
			// Handle DTMF in-call commands
			if (Digit == 'X')
			{
				// Digit 'X' switches an active voice call to fax. The voice and MWI buttons are
				// disabled so the media cannot be changed back.
				if (m_Media == ActiveMedia.Voice)
				{
					// Switch the media type of the call to be fax if enabled.
					try
					{
						m_ActiveCall.EnableFaxStatusReporting = true;
						m_ActiveCall.SetCallType(CallType.Fax);
						OnButtonMediaFax(null, System.EventArgs.Empty);
						MediaTabControl.SelectedTab = MediaFaxActiveTabPage;
						ButtonMediaVoice.Enabled = false;
						ButtonMediaMWI.Enabled = false;
						ControlCall.HideDialPad = true;
						LabelValueStatus.Text = Properties.Resources.FaxStateSwitchToFax;
					}
					catch
					{
					}
				}
			}
			// Digit 'Y' opens the document selection, as the switch-to-fax button does.
			if (Digit == 'Y')
			{
				if (m_Media == ActiveMedia.Voice)
				{
					// Show the fax document selection for the active call.
					OnButtonSwitchToFax(null, System.EventArgs.Empty);
				}
			}
			// Animate a key stroke on the dialpad
			if ((Digit >= '0' && Digit <= '9') || Digit == '*' || Digit == '#')
			{
				// Only keypad digits are animated, each for 100 ms. The command letters have no
				// button.
				this.ControlCall.AnimateDialButton(Digit, 100);
			}
		}
		/// <summary>
		/// Event handling delegate for the audio playback event
		/// </summary>
		private delegate void SendVoiceEndedHandler();
		/// <summary>
		/// Event handling for the audio playback event
		/// </summary>
		private void SendVoiceEnded()
		{
			// Ended and canceled playback both arrive here. Nothing happens while no playback is
			// running.
			if (m_TransmitState != AudioTransmitState.Idle)
			{
				if (m_TransmitState == AudioTransmitState.PlayDefault)
				{
					ButtonPlayDefault.RestoreLayout();
					ButtonPlayRecorded.Enabled = (m_RecordedAudio != null);
					ButtonRecord.Enabled = true;
					// The playback buffer is freed only once the SDK reports that sending has
					// stopped.
					m_TransmitAudio.FreeBuffer();
				}
				else if (m_TransmitState == AudioTransmitState.PlayRecorded)
				{
					ButtonPlayRecorded.RestoreLayout();
					ButtonPlayDefault.Enabled = true;
					ButtonRecord.Enabled = true;
					// After playing back a recording, the recording is kept and can be played
					// again.
					m_RecordedAudio.FreeBuffer();
				}
				m_TransmitState = AudioTransmitState.Idle;
			}
		}
		/// <summary>
		/// Event handling delegate for the audio data received event
		/// </summary>
		private delegate void AudioDataPCM16ReceivedHandler(byte[] Data);
		/// <summary>
		/// Event handling for the audio data received event
		/// </summary>
		/// <param name="Data"></param>
		private void AudioDataPCM16Received(byte[] Data)
		{
			// Store the data if the call is in record mode
			if (m_RecordedAudio != null)
			{
				if (m_RecordState == AudioRecordState.Recording)
				{
					m_RecordedAudio.Record(Data);
				}
			}
			// Display data
			short MaxSample;
			// The peak starts at the smallest short, so the first sample always replaces it. Only
			// the largest signed value counts, not the largest magnitude.
			MaxSample = short.MinValue;
			for (int j = 0; j < Data.Length; j += 2)
			{
				short Value = System.BitConverter.ToInt16(Data, j);
				if (Value > MaxSample)
					MaxSample = Value;
			}
			// Negative peaks are clamped to 0 because the meter range is 0 to 32767 (set in
			// OnLoad). For example, a block whose highest sample is -120 shows 0.
			RxVoiceMeter.Value = (MaxSample >= 0) ? MaxSample : 0;

			if (m_TransmitState == AudioTransmitState.PlayDefault && m_TransmitAudio != null)
			{
				// The transmit meter is advanced by the number of samples just received: 320 bytes
				// gives 160 samples. This keeps the transmit and receive meters in step without a
				// timer of their own.
				TxVoiceMeter.Value = m_TransmitAudio.VolumePeak(Data.Length / 2);
			}
			else if (m_TransmitState == AudioTransmitState.PlayRecorded && m_RecordedAudio != null)
			{
				TxVoiceMeter.Value = m_RecordedAudio.VolumePeak(Data.Length / 2);
			}
			else
			{
				TxVoiceMeter.Value = 0;
			}
			// Playback
			if (m_SpeakerEnabled && m_WaveOutDevice != null)
			{
				// Received audio goes to the speaker only when the speaker is switched on and a
				// wave device was supplied.
				m_WaveOutDevice.Write(Data);
			}
		}
		/// <summary>
		/// Event handling delegate for the fax send progress event
		/// </summary>
		private delegate void FaxSendProgressHandler(bool bLast, CallInfo Info);
		/// <summary>
		/// Event handling for fax send progress event
		/// </summary>
		/// <param name="bLast"></param>
		/// <param name="Info"></param>
		private void FaxSendProgress(bool bLast, CallInfo Info)
		{
			// Update status info
			if (bLast)
				m_FaxSuccess = true;
			// The final page event has already marked the fax as successful. The disconnect
			// handling uses that flag.
			UpdateFaxStatus(false, bLast, Info);
		}
		/// <summary>
		/// Event handling delegate for the fax receive progress event
		/// </summary>
		private delegate void FaxReceiveProgressHandler(bool bLast, CallInfo Info);
		/// <summary>
		/// Event handling for fax receive progress event
		/// </summary>
		/// <param name="bLast"></param>
		/// <param name="Info"></param>
		private void FaxReceiveProgress(bool bLast, CallInfo Info)
		{
			// Update status info
			if (bLast)
				m_FaxSuccess = true;
			UpdateFaxStatus(false, bLast, Info);
		}
		/// <summary>
		/// Event handling delegate for the detailed fax status event
		/// </summary>
		private delegate void FaxDetailedStatusUpdateHandler(FaxStatusType Type, FaxPhase Phase, CallInfo Info);
		/// <summary>
		/// Event handling for the detailed fax status event
		/// </summary>
		/// <param name="Type"></param>
		/// <param name="Phase"></param>
		/// <param name="Info"></param>
		void FaxDetailedStatusUpdate(FaxStatusType Type, FaxPhase Phase, CallInfo Info)
		{
			// Divide detailed status handling by current status
			try
			{
				// The status flags can be combined. Each report type is handled independently.
				if ((Type & FaxStatusType.PhaseReport) == FaxStatusType.PhaseReport)
				{
					m_FaxPhase = Phase;
					if (Phase == FaxPhase.B)
					{
						LabelValueStatus.Text = Properties.Resources.FaxStateNegotiate;
					}
					else if (Phase == FaxPhase.C)
					{
						LabelValueStatus.Text = (m_CallDirectionOutgoing) ? Properties.Resources.FaxStateTransmit : Properties.Resources.FaxStateReceiving;
						// At the start of phase C the send preview restarts from row 0, and the
						// preview timer starts. The last page's preview is released.
						m_FaxActiveImageCurrentRow = 0;
						SetFaxImageProgress(null);
						m_FaxProgressTimer.Enabled = true;
					}
					else if (Phase == FaxPhase.D)
					{
						LabelValueStatus.Text = Properties.Resources.FaxStateConfirmPage;
					}
				}
				if ((Type & FaxStatusType.PartialPageReport) == FaxStatusType.PartialPageReport)
				{
					LabelValueRetransmits.Text = m_FaxEcmRetransmits.ToString();
				}
				if ((Type & FaxStatusType.DCSReport) == FaxStatusType.DCSReport)
				{
					// The DCS report carries new session parameters, so the cached values are
					// refreshed before the status is redrawn.
					FaxCacheParameter();
					UpdateFaxStatus(false, false, Info);
				}
			}
			catch (XCsdkException)
			{
			}
		}
		/// <summary>
		/// Event handling delegate for the RTP quality data event
		/// </summary>
		private delegate void RtpQualityUpdateHandler(RtpStatistics Interval, RtpStatistics Cumulated, bool bT38Active);
		/// <summary>
		/// Event handling for the RTP quality data event
		/// </summary>
		/// <param name="Interval"></param>
		/// <param name="Cumulated"></param>
		void RtpQualityUpdate(RtpStatistics Interval, RtpStatistics Cumulated, bool bT38Active)
		{ 
			// Provide interval reception statistics
			DataQuality.SetRtpData(
				Cumulated.JitterAvarage, 
				Cumulated.JitterMax, 
				Cumulated.PacketsEarly + Cumulated.PacketsError + Cumulated.PacketsLate + Cumulated.PacketsOverlapping,
				Cumulated.PacketLossConditions,
				Interval.JitterAvarage, 
				Interval.JitterMax, 
				Interval.PacketsEarly + Interval.PacketsError + Interval.PacketsLate + Interval.PacketsOverlapping,
				Interval.PacketLossConditions
			);

			// While T.38 carries the fax, the codec fields show the T.38 label instead of the
			// voice codecs reported in the interval.
			if (!bT38Active)
			{
				// Update call codec
				CallDetails.TxCodec = GetCodecText(Interval.TxActiveCodec.Codec, Interval.TxActiveCodec.SampleRate);
				CallDetails.RxCodec = GetCodecText(Interval.RxActiveCodec.Codec, Interval.RxActiveCodec.SampleRate);
			}
			else
			{
				CallDetails.TxCodec = Properties.Resources.CodecT38;
				CallDetails.RxCodec = Properties.Resources.CodecT38;
			}

			// Cumulate with cache
			m_RtpCumulated.PacketsTotal = Cumulated.PacketsTotal + Interval.PacketsTotal;
			m_RtpCumulated.PacketsEarly = Cumulated.PacketsEarly + Interval.PacketsEarly;
			m_RtpCumulated.PacketsError = Cumulated.PacketsError + Interval.PacketsError;
			m_RtpCumulated.PacketsLate = Cumulated.PacketsLate + Interval.PacketsLate;
			m_RtpCumulated.PacketsOverlapping = Cumulated.PacketsOverlapping + Interval.PacketsOverlapping;
			m_RtpCumulated.PacketLossConditions = Cumulated.PacketLossConditions + Interval.PacketLossConditions;
			// Peaks keep the largest value seen in any single interval since ClearStatistics. For
			// example, interval losses 2, 7, 3 leave a peak of 7.
			if (m_RtpIntervalPeaks.PacketLossConditions < Interval.PacketLossConditions)
				m_RtpIntervalPeaks.PacketLossConditions = Interval.PacketLossConditions;
			if (m_RtpIntervalPeaks.PacketsEarly < Interval.PacketsEarly)
				m_RtpIntervalPeaks.PacketsEarly = Interval.PacketsEarly;
			if (m_RtpIntervalPeaks.PacketsError < Interval.PacketsError)
				m_RtpIntervalPeaks.PacketsError = Interval.PacketsError;
			if (m_RtpIntervalPeaks.PacketsLate < Interval.PacketsLate)
				m_RtpIntervalPeaks.PacketsLate = Interval.PacketsLate;
			if (m_RtpIntervalPeaks.PacketsOverlapping < Interval.PacketsOverlapping)
				m_RtpIntervalPeaks.PacketsOverlapping = Interval.PacketsOverlapping;
			// The average and maximum jitter are copied from the SDK's cumulated figures. Only the
			// interval average jitter has a peak of its own.
			m_RtpCumulated.JitterAvarage = Cumulated.JitterAvarage;
			if (m_RtpIntervalPeaks.JitterAvarage < Interval.JitterAvarage)
				m_RtpIntervalPeaks.JitterAvarage = Interval.JitterAvarage;
			m_RtpCumulated.JitterMax = Cumulated.JitterMax;
		}
		/// <summary>
		/// Event handling delegate for the T38 quality data event
		/// </summary>
		private delegate void T38QualityUpdateHandler(T38Statistics Interval, T38Statistics Cumulated);
		/// <summary>
		/// Event handling for the T38 quality data event
		/// </summary>
		/// <param name="Interval"></param>
		/// <param name="Cumulated"></param>
		void T38QualityUpdate(T38Statistics Interval, T38Statistics Cumulated)
		{
			// Update interval reception statistics
			DataQuality.SetT38Data(
				Cumulated.PacketsLost,
				Cumulated.PacketsMalformed,
				Cumulated.PacketsRecovered,
				Cumulated.PacketsReceived,
				Interval.PacketsLost,
				Interval.PacketsMalformed,
				Interval.PacketsRecovered,
				Interval.PacketsReceived
			);
			// Update cumulated reception statistics
			m_T38Cumulated.PacketsReceived = Cumulated.PacketsReceived + Interval.PacketsReceived;
			m_T38Cumulated.PacketsLost = Cumulated.PacketsLost + Interval.PacketsLost;
			m_T38Cumulated.PacketsMalformed = Cumulated.PacketsMalformed + Interval.PacketsMalformed;
			m_T38Cumulated.PacketsRecovered = Cumulated.PacketsRecovered + Interval.PacketsRecovered;
			// T.38 peaks follow the same rule as the RTP peaks: they keep the largest value of any
			// single interval.
			if (m_T38IntervalPeaks.PacketsLost < Interval.PacketsLost)
				m_T38IntervalPeaks.PacketsLost = Interval.PacketsLost;
			if (m_T38IntervalPeaks.PacketsMalformed < Interval.PacketsMalformed)
				m_T38IntervalPeaks.PacketsMalformed = Interval.PacketsMalformed;
			if (m_T38IntervalPeaks.PacketsRecovered < Interval.PacketsRecovered)
				m_T38IntervalPeaks.PacketsRecovered = Interval.PacketsRecovered;
		}
		/// <summary>
		/// Event handling delegate for the SIP message event
		/// </summary>
		private delegate void ProcessSipMessageHandler(DateTime Timestamp, string Message, bool bReceived, TransportProtocol Transport);
		/// <summary>
		/// Event handling for the SIP message event
		/// </summary>
		/// <param name="Timestamp"></param>
		/// <param name="Message"></param>
		/// <param name="bReceived"></param>
		private void ProcessSipMessage(DateTime Timestamp, string Message, bool bReceived, TransportProtocol Transport)
		{
			// Any transport other than TCP is labelled UDP.
			SipMessage NewEntry = new SipMessage(Timestamp, Message, bReceived, (Transport == TransportProtocol.TCP) ? "TCP" : "UDP");
			if (NewEntry.Received)
			{
				// Use the SIP messages to retrieve party information nobody else will supply
				if (m_IncomingCallDialog != null)
				{
					// Names from SIP are used only when the answer panel has none yet. The first
					// name found is kept.
					if (string.IsNullOrEmpty(m_IncomingCallDialog.CallingName) && !string.IsNullOrEmpty(NewEntry.CallingName))
					{
						m_IncomingCallDialog.CallingName = "(" + NewEntry.CallingName + ")";
						m_Report.CallingName = NewEntry.CallingName;
					}
					if (string.IsNullOrEmpty(m_IncomingCallDialog.CalledName) && !string.IsNullOrEmpty(NewEntry.CalledName))
					{
						m_IncomingCallDialog.CalledName = "(" + NewEntry.CalledName + ")";
						m_Report.CalledName = NewEntry.CalledName;
					}
				}
				if (!string.IsNullOrEmpty(NewEntry.Contact))
				{
					CallDetails.RemoteContact = NewEntry.Contact;
				}
				if (!string.IsNullOrEmpty(NewEntry.UserAgent))
				{
					CallDetails.RemoteUserAgent = NewEntry.UserAgent;
				}
				// A media address from a received message goes to the receive endpoint field, and
				// one from a sent message to the transmit field. With a port the two are joined as
				// "address:port".
				if (!string.IsNullOrEmpty(NewEntry.MediaIpAddress))
				{
					if (!string.IsNullOrEmpty(NewEntry.MediaPort))
					{
						CallDetails.RxMediaEndpoint = NewEntry.MediaIpAddress + ":" + NewEntry.MediaPort;
					}
					else
					{
						CallDetails.RxMediaEndpoint = NewEntry.MediaIpAddress;
					}
				}
				// Only responses update the failure text and Q.850 reason. A later response
				// overwrites an earlier one.
				if (NewEntry.Response)
				{
					// Monitor incoming SIP failures
					if (!string.IsNullOrEmpty(NewEntry.ResponseText))
					{
						m_LastResponseText = NewEntry.ResponseText;
					}
					if (!string.IsNullOrEmpty(NewEntry.ReasonQ850))
					{
						m_LastReasonQ850 = NewEntry.ReasonQ850;
					}
				}
			}
			else
			{
				// Note remot destination location
				if (!string.IsNullOrEmpty(NewEntry.MediaIpAddress))
				{
					if (!string.IsNullOrEmpty(NewEntry.MediaPort))
					{
						CallDetails.TxMediaEndpoint = NewEntry.MediaIpAddress + ":" + NewEntry.MediaPort;
					}
					else
					{
						CallDetails.TxMediaEndpoint = NewEntry.MediaIpAddress;
					}
				}
			}
			// Deduct dialog addresses
			if (NewEntry.Invite)
			{
				// From and To are taken only from the INVITE that matches the call's direction:
				// the sent INVITE for outgoing calls, the received one for incoming calls.
				if ((m_CallDirectionOutgoing && !bReceived) || (m_CallDirectionOutgoing == false && bReceived))
				{
					// Search localized or original FROM header
					if (!string.IsNullOrEmpty(NewEntry.From))
					{
						CallDetails.FromHeader = NewEntry.From;
					}
					if (!string.IsNullOrEmpty(NewEntry.To))
					{
						CallDetails.ToHeader = NewEntry.To;
					}
				}
			}
			// Add to the current report
			m_Report.AddSipMessage(NewEntry);
		}
		#endregion
		#region Member (UI Events)
		/// <summary>
		/// Event handling delegate for the load event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnLoad(object sender, System.EventArgs e)
		{
			// Reload various resources based on display resolution
			float BasicDpi = 120;
			// At 120 dpi (the 125 % Windows scaling step), these buttons are widened or heightened
			// so their captions fit.
			if (this.CreateGraphics().DpiX == BasicDpi)
			{
				ButtonPlayRecorded.Size = new System.Drawing.Size(ButtonPlayRecorded.Width + 10, ButtonPlayRecorded.Height);
				ButtonSwitchToFax.Size = new System.Drawing.Size(ButtonSwitchToFax.Width + 13, ButtonSwitchToFax.Height);
				ButtonHoldRetrieve.Size = new System.Drawing.Size(ButtonHoldRetrieve.Width + 8, ButtonHoldRetrieve.Height);
				ButtonTransferCall.Size = new System.Drawing.Size(ButtonTransferCall.Width + 8, ButtonTransferCall.Height);
				ButtonSpeakerState.Size = new System.Drawing.Size(ButtonSpeakerState.Width + 5, ButtonSpeakerState.Height);

				ButtonViewFax.Size = new System.Drawing.Size(ButtonViewFax.Width, ButtonViewFax.Height + 5);
				ButtonSaveFax.Size = new System.Drawing.Size(ButtonSaveFax.Width, ButtonSaveFax.Height + 5);
				ButtonCloseFax.Size = new System.Drawing.Size(ButtonCloseFax.Width, ButtonCloseFax.Height + 5);
			}

			#region Member (Fax Visibility)
			// The designer positions of the page label and spinner are saved here.
			// FaxMediaPageLayout restores them after moving them during a call.
			m_LabelFaxPagesLocation = LabelFaxDocumentPages.Location;
			m_NumericSpinFaxPagesLocation = FaxDocumentPagesUpDown.Location;
			#endregion
			#region Initialize UI
			ButtonSendFax.Visible = false;

			ControlCall.ActionType = DialPad.ActionMode.Dial;
			OnButtonMediaVoice(this.ButtonMediaVoice, EventArgs.Empty);

			// The answer panel is created here, not in the designer, and hosted on the
			// communication page. Everything that uses it depends on Load having run.
			m_IncomingCallDialog = new IncomingCallDialog();
			m_IncomingCallDialog.Visible = false;
			m_IncomingCallDialog.AnswerButtonClicked += new EventHandler(OnIncomingCallAnswer);
			m_IncomingCallDialog.DeclineButtonClicked += new EventHandler(OnIncomingCallDecline);
			m_IncomingCallDialog.RedirectButtonClicked += new EventHandler(OnIncomingCallRedirect);
			this.CommunicationTabPage.Controls.Add(m_IncomingCallDialog);

			SetFaxResultButtonState(false, false);

			TxVoiceMeter.Minimum = 0;
			// Both meters use the positive range of a 16-bit sample, matching the peak computed in
			// AudioDataPCM16Received.
			TxVoiceMeter.Maximum = short.MaxValue;
			TxVoiceMeter.ForeColor = System.Drawing.Color.LightBlue;
			RxVoiceMeter.Minimum = 0;
			RxVoiceMeter.Maximum = short.MaxValue;
			RxVoiceMeter.ForeColor = System.Drawing.Color.LightBlue;

			BallsLineVoiceConnecting.Run = false;
			BallsLineVoiceConnecting.Visible = false;
			BallsLineFaxConnecting.Run = false;
			BallsLineFaxConnecting.Visible = false;

			LabelVoiceFailureReason.Visible = false;
			#endregion
			#region not-shown Tab Pages
			// This page of the MediaTabControl is not shown but exists to host audio control elements.
			this.SelectViewTab.TabPages.Remove(this.MediaTabPage);
			#endregion
		}
		/// <summary>
		/// Event handling delegate for the resizing event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnResize(object sender, EventArgs e)
		{
			// The tab control grows by the same amount as the control. Starting from the designer
			// widths 766 and 770, a control 900 wide gives a tab 896 wide.
			SelectViewTab.Size = new System.Drawing.Size(m_InitialSelectViewTabSize.Width + Size.Width - m_InitialControlSize.Width, SelectViewTab.Size.Height);
			// All other pages take the size of the first page, so switching tabs does not change
			// the layout.
			for (int i = 1; i < SelectViewTab.TabPages.Count; i++)
				SelectViewTab.TabPages[i].Size = new System.Drawing.Size(SelectViewTab.TabPages[0].Width, SelectViewTab.TabPages[0].Height);
			DataQuality.Size = new System.Drawing.Size(QualityTabPage.Width, QualityTabPage.Height);
			CallDetails.Size = new System.Drawing.Size(CallDetailsTabPage.Width, CallDetailsTabPage.Height);
			// The MWI panel fills the page width to the right of its own left edge.
			MessageWaiting.Size = new System.Drawing.Size(CommunicationTabPage.Width - MessageWaiting.Location.X, CommunicationTabPage.Height);
		}
		/// <summary>
		/// Event handling delegate for the focus enter event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnFocusEnter(object sender, System.EventArgs e)
		{
			m_Focused = true;
		}
		/// <summary>
		/// Event handling delegate for the focus leave event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnFocusLeave(object sender, System.EventArgs e)
		{
			m_Focused = false;
		}
		/// <summary>
		/// Handles event on mouse move for the close button.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnMouseMove(object sender, MouseEventArgs e)
		{
			SelectViewTab.SetMousePosition(e.X, e.Y);
		}
		/// <summary>
		/// Handles event on user click for the close button.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnMouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Left && SelectViewTab.IsMouseOnButton)
			{
				// Closing disconnects the call and clears it before the temp fax is deleted and
				// the owner is notified.
				if (m_ControlButton == ControlButtonType.Close)
				{
					if (m_ActiveCall != null)
					{
						// Abort all calls.
						m_ActiveCall.Disconnect();
						m_ActiveCall = null;
					}
					// Remove any remaining temporary files and return.
					CleanReceivedFax();
					if (m_CloseEventHandler != null) 
						m_CloseEventHandler(this, System.EventArgs.Empty);
				}
				// Ribbon show and hide both raise the same event. The owner sets the next button
				// type.
				if (m_ControlButton == ControlButtonType.RibbonShow || m_ControlButton == ControlButtonType.RibbonHide)
				{
					if (m_RibbonChangeEventHandler != null) 
						m_RibbonChangeEventHandler(this, System.EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Handles event on mouse leaving for the close button.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnMouseLeave(object sender, EventArgs e)
		{
			// A position of -1,-1 lies outside every button, so no button stays highlighted after
			// the mouse leaves.
			SelectViewTab.SetMousePosition(-1, -1);
		}
		/// <summary>
		/// Event handling delegate for the media voice select button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnButtonMediaVoice(object sender, EventArgs e)
		{
			m_Media = ActiveMedia.Voice;
			ButtonMediaVoice.Selected = true;
			ButtonMediaFax.Selected = false;
			ButtonMediaMWI.Selected = false;
			ManageTabPages();
			MessageWaiting.Visible = false;
			ControlCall.Visible = true;
			MediaTabControl.Visible = true;
			// The idle voice page is shown only without a call. During a call the active page
			// stays.
			if (m_CallState == XCsdk.net.XCwrapper.CallState.Null || m_CallState == XCsdk.net.XCwrapper.CallState.Disconnected)
			{
				MediaTabControl.SelectedTab = MediaVoiceTabPage;
				ControlCall.ActionType = global::XTest.DialPad.ActionMode.Dial;
			}
			else 
			{
				MediaTabControl.SelectedTab = MediaVoiceActiveTabPage;
			}
			LabelVoiceFailureReason.Visible = false;
			ControlCall.Focus();
		}
		/// <summary>
		/// Event handling delegate for the media fax select button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnButtonMediaFax(object sender, EventArgs e)
		{
			m_Media = ActiveMedia.Fax;
			ButtonMediaVoice.Selected = false;
			ButtonMediaFax.Selected = true;
			ButtonMediaMWI.Selected = false;
			ManageTabPages();
			MessageWaiting.Visible = false;
			ControlCall.Visible = true;
			MediaTabControl.Visible = true;
			// During a call the active fax page is kept, and the send layout is not reset.
			if (m_CallState == XCsdk.net.XCwrapper.CallState.Null || m_CallState == XCsdk.net.XCwrapper.CallState.Disconnected)
			{
				MediaTabControl.SelectedTab = MediaFaxTabPage;
				FaxMediaPageLayout(false);
				ControlCall.ActionType = global::XTest.DialPad.ActionMode.SendFax;
			}
			LabelVoiceFailureReason.Visible = false;
			ControlCall.Focus();
		}
		/// <summary>
		/// Event handling delegate for the media MWI select button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnButtonMediaMWI(object sender, EventArgs e)
		{
			m_Media = ActiveMedia.MWI;
			ButtonMediaVoice.Selected = false;
			ButtonMediaFax.Selected = false;
			ButtonMediaMWI.Selected = true;
			ManageTabPages();
			// The MWI view hides the dial pad and the media pages, and ManageTabPages hides the
			// quality and details tabs.
			ControlCall.Visible = false;
			MediaTabControl.Visible = false;
			MessageWaiting.Visible = true;
			LabelVoiceFailureReason.Visible = false;
		}
		/// <summary>
		/// Event handling delegate for the dial pad digit event handling
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnDialPadDigit(object sender, DialPadDigitEventArgs e)
		{
			// Digits are sent only after a voice call has been dialled or answered. Send failures
			// are ignored.
			if (m_bDialDtmf)
			{
				try
				{
					m_ActiveCall.SendDTMF(e.Digit.ToString());
				}
				catch
				{
				}
			}
		}
		/// <summary>
		/// Call action
		/// </summary>
		/// <remarks>Refines call routing addresses before the call starts</remarks>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnButtonCall(object sender, EventArgs e)
		{
			// get the destination address
			string CalledNumber = ControlCall.Number;
			// An empty number does nothing: no call is made and the recent list is unchanged.
			if (!string.Empty.Equals(CalledNumber))
			{
				// manage the list of numbers
				if (m_RecentNumbers.Contains(CalledNumber)) // delete it from the list
					m_RecentNumbers.Remove(CalledNumber);
				// The recent list is kept most recent first, without duplicates. Dialling B with
				// [A, B, C] gives [B, A, C].
				m_RecentNumbers.Insert(0, CalledNumber); // add the new number
				ControlCall.RecentNumbers = m_RecentNumbers;
				// call the event handler for the updated recent numbers list
				if (m_RecentNumbersChangedHandler != null) 
					m_RecentNumbersChangedHandler(this, EventArgs.Empty);

				// The pad is put into digit and disconnect mode before dialling. The catch below
				// turns digit mode back off.
				this.ControlCall.DigitMode = true;
				this.ControlCall.ActionType = DialPad.ActionMode.Disconnect;
				// A report for this call exists before anything can fail, so a failed setup
				// finishes its own report.
				m_Report = new ReportItem(DateTime.Now, CalledNumber, string.Empty, true, m_LineDeviceId);
				try
				{
					// create a new call instance
					m_ActiveCall = new CommCall(this, m_CommInstance);

					// Mark the dialog state as outgoing
					m_CallDirectionOutgoing = true;
					m_CallAnswered = false;
					m_SignalingConnected = false;
					m_FaxSuccess = false;
					m_FaxResult = 0;
					m_FaxEcmRetransmits = 0;

					// prepare parameters for the call creation
					m_ActiveCall.LineDevice = m_LineDeviceId;

					// Voice and fax each prepare their own active page. The other media buttons
					// are disabled until the call ends.
					if (m_Media == ActiveMedia.Voice)
					{
						MediaTabControl.SelectedTab = MediaVoiceActiveTabPage;
						BallsLineVoiceConnecting.Run = true;
						BallsLineVoiceConnecting.Visible = true;
						m_ActiveCall.CallType = CallType.Voice;
						InitializeMediaControls();
						LabelVoiceStatus.Text = string.Format(Properties.Resources.CallStateDialing, CalledNumber);
						ButtonMediaFax.Enabled = false;
						ButtonMediaMWI.Enabled = false;
						DataQuality.Mode = CustomControls.QualityDialog.QualityMode.Rtp;
						QualityTabPage.Text = Properties.Resources.TabHeaderRtpQuality;
					}
					else if (m_Media == ActiveMedia.Fax)
					{
						// Without a selected document, the fax preparation is skipped and the call
						// is still dialled.
						if (FaxDocumentList.SelectedItems != null && FaxDocumentList.SelectedItems.Count != 0)
						{
							ISendFaxDocument Document = FaxDocumentList.SelectedItems[0].Tag as ISendFaxDocument;
							if (Document != null)
							{
								m_FaxSendFileName = Document.Filename;
								// A private copy of the full image is kept for drawing the send
								// progress, independent of the document list.
								m_FaxActiveImage = (System.Drawing.Image)Document.FullImage.Clone();
								// The spinner's minimum is 1, so at least one page is sent.
								m_FaxSendPageCount = (uint)FaxDocumentPagesUpDown.Value;
								MediaTabControl.SelectedTab = MediaFaxActiveTabPage;
								m_FaxActiveImageCurrentRow = 0;
								FaxImageProgress.Image = null;
								BallsLineFaxConnecting.Run = true;
								BallsLineFaxConnecting.Visible = true;
								m_FaxPollingActive = false;
								m_ActiveCall.CallType = CallType.Fax;
								m_ActiveCall.EnableFaxStatusReporting = true;
								InitializeMediaControls();
								LabelValueStatus.Text = string.Format(Properties.Resources.CallStateDialing, CalledNumber);
								ButtonMediaVoice.Enabled = false;
								ButtonMediaFax.Enabled = false;
								ButtonMediaMWI.Enabled = false;
                                ControlCall.HideDialPad = true;
							}
						}
					}
					// Reset quality data
					DataQuality.Clear();
					CallDetails.Clear();
					LabelVoiceFailureReason.Visible = false;
					m_FaxQualityDetails = new FaxPageQualityDetails();
					// Statistics and quality totals are reset for each new call, so peaks do not
					// carry over from earlier calls.
					ClearStatistics();
					m_ActiveCall.RtpReportStatisticsInterval = m_StatisticUpdateInterval;
					m_ActiveCall.T38ReportStatisticsInterval = m_StatisticUpdateInterval;
					// Reset reporting
					m_Report = new ReportItem(DateTime.Now, CalledNumber, m_ActiveCall.CallingNumber, true, m_LineDeviceId);
					m_Report.CallingName = m_LocalName;
					m_ActiveCall.CallingName = m_LocalName;
					NumberInformation CallingNumberParameters = m_ActiveCall.CallingNumberParams;
					CallingNumberParameters.Presentation = m_LocalNumberPresentation;
					m_ActiveCall.CallingNumberParams = CallingNumberParameters;
					// A second calling number, with its own presentation, is set only when one is
					// configured.
					if (!string.IsNullOrEmpty(m_SecondLocalNumber))
					{
						m_ActiveCall.SecondCallingNumber = m_SecondLocalNumber;
						CallingNumberParameters = m_ActiveCall.SecondCallingNumberParams;
						CallingNumberParameters.Presentation = m_SecondLocalNumberPresentation;
						m_ActiveCall.SecondCallingNumberParams = CallingNumberParameters;
					}
					// Set codec and DTMF modes
					if (m_CodecSelector != Codec.PlatformDefined)
					{
						m_ActiveCall.SetCodecCapabilities(m_CodecSelector, m_CodecSampleRate, m_CodecPacketizationIntervall, m_CodecPayloadOverwrite);
					}
					if (m_DtmfMode != DtmfMode.PlatformDefined)
					{
						m_ActiveCall.SetUInt32Property(CallPropertyType.DtmfMode, (uint)m_DtmfMode);
					}
					// start the call
					m_ActiveCall.Dial(CalledNumber);
					// DTMF from the pad is enabled only after Dial returns, so digits typed while
					// setting up are not sent.
					m_bDialDtmf = true;
				}
				catch (XCsdkException)
				{
					this.ControlCall.DigitMode = false;
					// A failure while setting up runs the normal disconnect handling with cause 0.
					// This restores the pad, the report and the media buttons.
					CallDisconnected(0, DisconnectReason.UnspecifiedError, new CallInfo());
				}
			}
		}
		/// <summary>
		/// Event handling delegate for the disconnect event handling
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnButtonDisconnect(object sender, EventArgs e)
		{
			try
			{
				// If Disconnect throws, including when no call exists, the local disconnect
				// handling runs directly so the dialog still returns to idle.
				m_ActiveCall.Disconnect();
			}
			catch
			{
				CallDisconnected(0, DisconnectReason.ActiveDisconnect, new CallInfo());
			}
		}
		/// <summary>
		/// Event handling delegate for the play default button event handling
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnButtonPlayDefault(object sender, EventArgs e)
		{
			if (m_TransmitState == AudioTransmitState.Idle)
			{
				// The announcement is loaded again for each playback. Its buffer is freed in
				// SendVoiceEnded.
				m_TransmitAudio = new WaveAudio(Properties.Resources.Announcement);
				if (m_TransmitAudio.Valid)
				{
					m_TransmitState = AudioTransmitState.PlayDefault;
					// The transmit state is set before StartPlay, so the meter and end handling
					// already see the playback. It is reset if StartPlay fails.
					if (StartPlay(m_TransmitAudio))
					{
						ButtonPlayDefault.SetLayout(global::XTest.Properties.Resources.PlayStop, Properties.Resources.ButtonTextStopPlay);
						ButtonPlayRecorded.Enabled = false;
						ButtonRecord.Enabled = false;
					}
					else
						m_TransmitState = AudioTransmitState.Idle;
				}
			}
			else if (m_TransmitState == AudioTransmitState.PlayDefault)
			{ 
				// Abort the playback audio operation
				m_ActiveCall.StopSending();
			}
		}
		/// <summary>
		/// Event handling delegate for the record button event handling
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnButtonRecord(object sender, EventArgs e)
		{
			// determine the action to be executed
			if (m_RecordState == AudioRecordState.Idle)
			{
				// Starting a new recording discards the previous one.
				m_RecordedAudio = new WaveAudio(WaveAudio.AudioFormat.PCM16);
				if (m_RecordedAudio.Valid)
				{
					m_RecordState = AudioRecordState.Recording;
					ButtonPlayDefault.Enabled = false;
					ButtonPlayRecorded.Enabled = false;
					ButtonRecord.SetLayout(global::XTest.Properties.Resources.PlayStop, Properties.Resources.ButtonTextRecordStop);
				}
			}
			else
			{
				// Playing back the recording becomes available only if StopRecording reports
				// success.
				m_RecordState = AudioRecordState.Idle;
				ButtonRecord.RestoreLayout();
				ButtonPlayDefault.Enabled = true;
				// Stop recording and notify about the result
				if (m_RecordedAudio != null && m_RecordedAudio.StopRecording())
				{
					ButtonPlayRecorded.Enabled = true;
				}
			}
		}
		/// <summary>
		/// Event handling delegate for the play recorded button event handling
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnButtonPlayRecorded(object sender, EventArgs e)
		{
			if (m_TransmitState == AudioTransmitState.Idle)
			{
				if (m_RecordedAudio != null)
				{
					if (m_RecordedAudio.Valid)
					{
						// Pressing again while the recording plays stops sending. SendVoiceEnded
						// then restores the buttons.
						m_TransmitState = AudioTransmitState.PlayRecorded;
						if (StartPlay(m_RecordedAudio))
						{
							ButtonPlayRecorded.SetLayout(global::XTest.Properties.Resources.PlayStop, Properties.Resources.ButtonTextStopPlayRecorded);
							ButtonPlayDefault.Enabled = false;
							ButtonRecord.Enabled = false;
						}
						else
							m_TransmitState = AudioTransmitState.Idle;
					}
				}
			}
			else if (m_TransmitState == AudioTransmitState.PlayRecorded)
			{ 
				// Abort the playback audio operation
				m_ActiveCall.StopSending();
			}
		}
		/// <summary>
		/// Event handling delegate for the switch to fax button event handling
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnButtonSwitchToFax(object sender, EventArgs e)
		{
			MediaTabControl.SelectedTab = MediaFaxTabPage;
			// The document list is shown with the send button, and the page spinner moves beside
			// it.
			FaxMediaPageLayout(true);
		}
		/// <summary>
		/// Event handling delegate for the send fax button event handling
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnButtonSendFax(object sender, EventArgs e)
		{
			if (FaxDocumentList.SelectedItems != null && FaxDocumentList.SelectedItems.Count != 0)
			{
				ISendFaxDocument Document = FaxDocumentList.SelectedItems[0].Tag as ISendFaxDocument;
				if (Document != null)
				{
					// This switches the active voice call to fax. It relies on a call being
					// active.
					m_Media = ActiveMedia.Fax;
					m_FaxSendFileName = Document.Filename;
					m_FaxActiveImage = (System.Drawing.Image)Document.FullImage.Clone();
					m_FaxSendPageCount = (uint)FaxDocumentPagesUpDown.Value;
					MediaTabControl.SelectedTab = MediaFaxActiveTabPage;
					m_FaxActiveImageCurrentRow = 0;
					FaxImageProgress.Image = null;
					m_ActiveCall.EnableFaxStatusReporting = true;
					// Status reporting is enabled before the call type changes, so that the first
					// fax events are not missed.
					m_ActiveCall.SetCallType(CallType.Fax);
					ButtonMediaVoice.Selected = false;
					ButtonMediaFax.Selected = true;
					ButtonMediaMWI.Selected = false;
					ButtonMediaVoice.Enabled = false;
					this.ButtonMediaFax.Enabled = false;
					this.ButtonMediaMWI.Enabled = false;
					this.ControlCall.HideDialPad = true;
					LabelValueStatus.Text = Properties.Resources.FaxStateSwitchToFax;
				}
			}
		}
		/// <summary>
		/// Event handling delegate for the hold/retrieve button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnButtonHold(object sender, EventArgs e)
		{
			try
			{
				// The action follows the last reported state. A call that is not on hold is put on
				// hold.
				if (m_CallState != XCsdk.net.XCwrapper.CallState.OnHold)
				{
					m_ActiveCall.Hold();
				}
				else
				{
					m_ActiveCall.Retrieve();
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Event handling delegate for the transfer button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnButtonTransfer(object sender, EventArgs e)
		{
			System.Collections.Generic.List<CallInformation> ActiveCalls = null;
			// Without a call information controller, only blind transfer is offered.
			if (m_CommonCallInfo != null)
			{
				ActiveCalls = m_CommonCallInfo.GetActiveCalls(this);
			}
			// Create a blind transfer option
			BlindTransferToolStripControl NewBlindTransferToolStripControl = new BlindTransferToolStripControl();
			NewBlindTransferToolStripControl.RecentNumbers = m_RecentNumbers;
			NewBlindTransferToolStripControl.TransferButtonClicked += new NumberEventHandler(OnMenuBlindTransferClicked);
			DisposeContextMenu();
			// Create a context menu
			m_ContextMenu = new ContextMenuStrip();
			// If other calls than the mine are present add a submenu to select from
			if (ActiveCalls != null && ActiveCalls.Count > 0)
			{
				// Add as blind transfer option
				ToolStripItem BlindTransferItem = new ToolStripMenuItem();
				BlindTransferItem.Text = Properties.Resources.MenuTextBlindTransfer;
				m_ContextMenu.Items.Add(BlindTransferItem);
				((ToolStripDropDownItem)BlindTransferItem).DropDownItems.Add(NewBlindTransferToolStripControl);
				// Add attended transfers
				foreach (CallInformation Info in ActiveCalls)
				{
					ToolStripItem NewItem = new ToolStripMenuItem();
					// Attended items are labelled with the other party: the calling number for
					// incoming calls, the called number for outgoing ones.
					NewItem.Text = string.Format(Properties.Resources.MenuTextAttendedTransfer, Info.Incoming ? Info.Calling : Info.Called);
					NewItem.Tag = Info;
					m_ContextMenu.Items.Add(NewItem);
				}
			}
			else
			{
				// With no other calls, the blind transfer control is placed directly in the menu,
				// without a submenu.
				m_ContextMenu.Items.Add(NewBlindTransferToolStripControl);
			}
			{
				Point ButtonLocation = MediaVoiceActiveTabPage.PointToScreen(((Control)sender).Location);
				// Show the context menu
				m_ContextMenu.ItemClicked += OnMenuItemAttendedTransferClicked;
				// The menu is built again on each click and opens just below the button that was
				// pressed.
				m_ContextMenu.Show(new Point(ButtonLocation.X, ButtonLocation.Y + ((Control)sender).Height));
			}
		}
		/// <summary>
		/// Disposes the transfer menu. Mono does not dispose a submenu with its item, so the blind
		/// transfer submenu goes first; left to the finalizer, they crash XTest at exit.
		/// </summary>
		private void DisposeContextMenu()
		{
			if (m_ContextMenu == null)
				return;
			foreach (ToolStripItem Item in m_ContextMenu.Items)
				if (Item is ToolStripMenuItem && ((ToolStripMenuItem)Item).HasDropDownItems)
					((ToolStripMenuItem)Item).DropDown.Dispose();
			m_ContextMenu.Dispose();
		}
		/// <summary>
		/// Event handling delegate for the speaker button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnButtonSpeaker(object sender, EventArgs e)
		{
			m_SpeakerEnabled = !m_SpeakerEnabled;
			ButtonSpeakerState.Image = (m_SpeakerEnabled) ? Properties.Resources.SpeakerEnabled : Properties.Resources.SpeakerDisabled;
			// SpeakerEnabled is raised only when the speaker is switched on, not when it is
			// switched off.
			if (m_SpeakerEnabled && m_SpeakerEnabledHandler != null)
				m_SpeakerEnabledHandler(this, System.EventArgs.Empty);
		}
		/// <summary>
		/// Event handling delegate for the attended transfer menu items
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnMenuItemAttendedTransferClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			// Handle attended transfer items only
			if (e.ClickedItem.Tag != null && e.ClickedItem.Tag is CallInformation)
			{
				// Perform the attended transfer operation
				try
				{
					// Only items tagged with another call start an attended transfer. The blind
					// transfer entry has no tag and is ignored here.
					m_ActiveCall.CompleteCallTransfer(((CallInformation)e.ClickedItem.Tag).CallInstance);
				}
				catch
				{
				}
			}
		}
		/// <summary>
		/// Event handling delegate for the blind transfer menu control
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnMenuBlindTransferClicked(object sender, NumberEventArgs e)
		{
			// The menu is closed first, so it does not stay open while the transfer runs.
			if (m_ContextMenu != null) m_ContextMenu.Close();
			try
			{
				m_ActiveCall.BlindCallTransfer(e.Number, TransferOption.CallDeflection);
			}
			catch
			{
			}
		}
		/// <summary>
		/// Preview the Document Selection
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnFaxDocListSelectionChanged(object sender, EventArgs e)
		{
			if (FaxDocumentList.SelectedItems != null && FaxDocumentList.SelectedItems.Count != 0)
			{
				try
				{
					ISendFaxDocument Document = FaxDocumentList.SelectedItems[0].Tag as ISendFaxDocument;
					if (Document != null)
					{
						// Errors while loading a preview are ignored, and the previous image
						// stays.
						FaxDocumentPreview.Image = Document.Preview;
					}
				}
				catch
				{
				}
			}
			else
			{
				FaxDocumentPreview.Image = null;
			}
		}
		/// <summary>
		/// Event handling delegate for the fax image update event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnFaxImageProgress(object sender, EventArgs e)
		{
			if (m_ActiveCall != null)
			{
				if (m_CallDirectionOutgoing)
				{
					// The preview is redrawn only when the SDK's sent-line count has moved since
					// the last timer tick (once per second).
					if (m_FaxActiveImage != null && m_FaxActiveImageCurrentRow != m_ActiveCall.FaxPageImageLinesSent)
					{
						// If the new row is lower than the last one drawn, a new page has begun
						// and the previous page is shown whole. A row beyond the image height is
						// clamped. For example, with height 2200 and 2300 lines sent, 2200 rows
						// are drawn.
						uint Row = m_ActiveCall.FaxPageImageLinesSent;
						// A new page has started, show the previous page completely
						if (m_FaxActiveImageCurrentRow > Row)
							Row = (uint)m_FaxActiveImage.Height;
						// Avoid out of bounds array operations
						if (Row > m_FaxActiveImage.Height)
							Row = (uint)m_FaxActiveImage.Height;
						// Create a new whote image
						System.Drawing.Bitmap FullSizeImage = new System.Drawing.Bitmap(m_FaxActiveImage.Width, m_FaxActiveImage.Height);
						// Only the rectangle from the top down to Row is copied into the new
						// bitmap, so the rows not yet sent stay blank.
						using (System.Drawing.Graphics imageGraphics = System.Drawing.Graphics.FromImage(FullSizeImage))
						{
							// Draw the latest written area
							System.Drawing.Rectangle SentArea = new System.Drawing.Rectangle(0, 0, m_FaxActiveImage.Width, (int)Row);
							imageGraphics.DrawImage(m_FaxActiveImage, SentArea, SentArea, System.Drawing.GraphicsUnit.Pixel);
						}
						// Create a scaled version for displaying; the full-size copy and the
						// preview it replaces are released.
						SetFaxImageProgress(new System.Drawing.Bitmap(FullSizeImage, FaxDocumentPreview.Size));
						FullSizeImage.Dispose();
						// The sent-line count is read again here rather than reusing Row. Row may
						// have been raised to the image height at a page change.
						m_FaxActiveImageCurrentRow = m_ActiveCall.FaxPageImageLinesSent;
					}
				}
				else
				{
					// A received fax is re-decoded from all data written so far. The preview shows
					// nothing until the first decode succeeds.
					if (m_ReceivingImage.Decode() && m_ReceivingImage.Image != null)
					{
						SetFaxImageProgress(new System.Drawing.Bitmap(m_ReceivingImage.Image, FaxDocumentPreview.Size));
					}
				}
			}
		}
		/// <summary>
		/// Event handling delegate for the fax result checking slide
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnButtonCloseFax(object sender, EventArgs e)
		{
			// The temp fax is deleted when the result is closed, so View and Save no longer have a
			// file to use.
			CleanReceivedFax();
			FaxImageProgress.Image = null;
			SetFaxResultButtonState(false, false);
			ControlCall.Visible = true;
			ControlCall.HideDialPad = false;
			ControlCall.ActionType = DialPad.ActionMode.SendFax;
			MediaTabControl.SelectedTab = MediaFaxTabPage;
			FaxMediaPageLayout(false);
			ButtonMediaVoice.Enabled = true;
			ButtonMediaFax.Enabled = true;
			ButtonMediaMWI.Enabled = true;
			ControlCall.Focus();
		}
		/// <summary>
		/// Event handling delegate for the save fax button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnButtonSaveFax(object sender, EventArgs e)
		{
			System.Windows.Forms.SaveFileDialog SaveDialog = new System.Windows.Forms.SaveFileDialog();
			SaveDialog.Filter = Properties.Resources.FileDescriptionTiff + "|" + Properties.Resources.FileExtensionTiff;
			SaveDialog.Title = Properties.Resources.SaveFaxTitle;
			// An empty file name from the dialog is ignored.
			if (SaveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && SaveDialog.FileName != "")
			{
				bool bSuccess = false;
				try
				{
					// An existing target file is overwritten. A null temp name raises
					// ArgumentNullException, which the ArgumentException handler catches.
					System.IO.File.Copy(m_FaxReceiveTempFilename, SaveDialog.FileName, true);
					bSuccess = true;
				}
				catch (UnauthorizedAccessException)
				{
				}
				catch (ArgumentException)
				{
				}
				catch (System.IO.IOException)
				{
				}
				catch (NotSupportedException)
				{
				}
				// Only the four caught exception types lead to this message. Any other exception
				// propagates.
				if (!bSuccess)
					System.Windows.Forms.MessageBox.Show(Properties.Resources.MessageFailedToSaveFile, Properties.Resources.MessageTitleProductName);
			}
		}
		/// <summary>
		/// Event handling delegate for the view fax button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnButtonViewFax(object sender, EventArgs e)
		{
			if (m_FaxReceiveTempFilename != null)
			{
				try
				{
					// The file opens with the shell's associated program, and failures are
					// ignored.
					System.Diagnostics.Process.Start(m_FaxReceiveTempFilename);
				}
				catch
				{
				}
			}
		}
		/// <summary>
		/// Event handling delegate for the MWI activate button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnMessageWaitingActivate(object sender, EventArgs e)
		{
			CustomControls.MessageWaitingControl MessageWaitingControl = sender as CustomControls.MessageWaitingControl;
			if (MessageWaitingControl != null)
			{
				// activate the MWI
				m_MwiHandle = m_NextMwiHandle++;
				// Each request takes the next handle from a counter shared by all instances. If
				// the request cannot be issued, the error is shown at once; otherwise the result
				// arrives later through MwiResult.
				if (!m_CommInstance.MwiActivate(m_LineDeviceId, MessageWaitingControl.DestinationNumber, MessageWaitingControl.ProvidedNumber, MessageWaitingControl.MessageServerNumber, MessageWaitingControl.MessageCount, m_MwiHandle))
				{
					MessageWaitingControl.OperationFinished = true;
					MessageWaitingControl.ResultImage = Properties.Resources.MwiResultError;
					MessageWaitingControl.ResultText = Properties.Resources.MwiActivateError;
				}
			}
		}
		/// <summary>
		/// Event handling delegate for the MWI deactivate button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnMessageWaitingDeactivate(object sender, EventArgs e)
		{
			CustomControls.MessageWaitingControl MessageWaitingControl = sender as CustomControls.MessageWaitingControl;
			if (MessageWaitingControl != null)
			{
				// deactivate the MWI
				m_MwiHandle = m_NextMwiHandle++;
				// Deactivation takes a new handle as well, so MwiHandle always names the latest
				// request.
				if (!m_CommInstance.MwiDeactivate(m_LineDeviceId, MessageWaitingControl.DestinationNumber, MessageWaitingControl.ProvidedNumber, m_MwiHandle))
				{
					MessageWaitingControl.OperationFinished = true;
					MessageWaitingControl.ResultImage = Properties.Resources.MwiResultError;
					MessageWaitingControl.ResultText = Properties.Resources.MwiDeactivateError;
				}
			}
		}
		#endregion
		#region Local
		/// <summary>
		/// Handle uninitialized UI elements
		/// </summary>
		private void InitializeMediaControls()
		{
			// Playback and recording become available only when the data channel is up. Switch to
			// fax and transfer wait for the connected state.
			ButtonPlayDefault.Enabled = false;
			ButtonPlayDefault.RestoreLayout();
			ButtonPlayRecorded.Enabled = false;
			ButtonPlayRecorded.RestoreLayout();
			ButtonRecord.Enabled = false;
			ButtonRecord.RestoreLayout();
			ButtonSwitchToFax.Enabled = false;
			ButtonTransferCall.Enabled = false;
			TxVoiceMeter.Value = 0;
			RxVoiceMeter.Value = 0;
			LabelValueFaxId.Text = "";
			LabelValueECM.Text = "";
			LabelValueCoding.Text = "";
			LabelValueResolution.Text = "";
			LabelValueBitrate.Text = "";
			LabelValuePages.Text = "";
			LabelValueQuality.Text = "";
			LabelValueRetransmits.Text = "";
		}
		/// <summary>
		/// Show and hide the incoming call 'answer dialog'
		/// </summary>
		/// <param name="bShow">True, 'answer dialog' is visible.</param>
		private void ShowIncomingCall(bool bShow, bool bCallActive)
		{
			// While a call is offered, every control except the answer panel is hidden, including
			// any result buttons from an earlier fax.
			if (bShow) // Incoming offered call
			{
				ControlCall.Visible = false;
				ButtonMediaVoice.Visible = false;
				ButtonMediaFax.Visible = false;
				ButtonMediaMWI.Visible = false;
				GroupBoxSeparatorMedia.Visible = false;
				MediaTabControl.Visible = false;
				m_IncomingCallDialog.Visible = true;
				m_IncomingCallDialog.ExpandRedirect = false;
				SetFaxResultButtonState(false, false);
				FaxImageProgress.Image = null;
			}
			else 
			{
				m_IncomingCallDialog.Visible = false;
				ControlCall.Visible = true;
				ButtonMediaVoice.Visible = true;
				ButtonMediaFax.Visible = true;
				ButtonMediaMWI.Visible = true;
				GroupBoxSeparatorMedia.Visible = true;
				MediaTabControl.Visible = true;
				if (bCallActive) // Connected voice or fax call
				{
					ControlCall.DigitMode = true;
					ControlCall.ActionType = DialPad.ActionMode.Disconnect;
					MediaTabControl.Visible = true;
					// An answered call always starts as voice. The fax answer path switches the
					// media afterwards.
					m_Media = ActiveMedia.Voice;
					ButtonMediaVoice.Enabled = true;
					ButtonMediaVoice.Selected = true;
					ButtonMediaFax.Enabled = false;
					ButtonMediaMWI.Enabled = false;
					MediaTabControl.SelectedTab = MediaVoiceActiveTabPage;
					InitializeMediaControls();
				}
				else // Last call disconnected
				{
					// Without an active call, the idle page for the current media is shown again.
					ControlCall.DigitMode = false;
					if (m_Media == ActiveMedia.Voice)
					{
						MediaTabControl.SelectedTab = MediaVoiceTabPage;
					}
					else if (m_Media == ActiveMedia.Fax)
					{
						MediaTabControl.SelectedTab = MediaFaxTabPage;
					}
				}
			}
		}
		/// <summary>
		/// Manage TAB pages based on the current active window
		/// </summary>
		private void ManageTabPages()
		{
			// The quality and details tabs exist only for calls. Re-added pages are appended at
			// the end of the tab row.
			if (m_Media == ActiveMedia.MWI)
			{
				this.SelectViewTab.TabPages.Remove(this.QualityTabPage);
				this.SelectViewTab.TabPages.Remove(this.CallDetailsTabPage);
			}
			else
			{
				if (!this.SelectViewTab.TabPages.Contains(this.QualityTabPage))
				{
					this.SelectViewTab.TabPages.Add(this.QualityTabPage);
				}
				// Call details need SIP signaling, so the tab is shown only when the device
				// supports it.
				if (m_DeviceSupportsSip)
				{
					if (!this.SelectViewTab.TabPages.Contains(this.CallDetailsTabPage))
					{
						this.SelectViewTab.TabPages.Add(this.CallDetailsTabPage);
					}
				}
				else
				{
					this.SelectViewTab.TabPages.Remove(this.CallDetailsTabPage);
				}
			}
		}
		/// <summary>
		/// Shows or hides the buttons for the fax result.
		/// </summary>
		/// <param name="bShow"></param>
		/// <param name="bReceived"></param>
		private void SetFaxResultButtonState(bool bShow, bool bReceived)
		{
			ButtonCloseFax.Visible = bShow;
			// View and Save apply only to received faxes, and only while the result is shown.
			ButtonViewFax.Visible = (bShow & bReceived);
			ButtonSaveFax.Visible = (bShow & bReceived);
		}
		/// <summary>
		/// Formats and displays the connect message of the active call.
		/// </summary>
		/// <returns></returns>
		private string FormatConnectMessage()
		{
			// Returns an empty text when there is no call. The status label is set as well as
			// returned.
			if (m_ActiveCall == null)
				return "";

			// Format called number if empty
			String CalledNumber = m_ActiveCall.CalledNumber;
			// Empty numbers are shown as the "unknown" text.
			if (CalledNumber.Equals(""))
				CalledNumber = Properties.Resources.NumberUnknown;
			// Format calling number if empty
			String CallingNumber = m_ActiveCall.CallingNumber;
			if (CallingNumber.Equals(""))
				CallingNumber = Properties.Resources.NumberUnknown;
			// Format the message based on direction
			if (m_CallDirectionOutgoing)
				return LabelVoiceStatus.Text = string.Format(Properties.Resources.CallStateOutgoingConnected, CalledNumber, CallingNumber);
			else
				return LabelVoiceStatus.Text = string.Format(Properties.Resources.CallStateIncomingConnected, CallingNumber, CalledNumber);
		}
		/// <summary>
		/// Display fax send overview
		/// </summary>
		/// <param name="bCallActive"></param>
		private void FaxMediaPageLayout(bool bCallActive)
		{
			if (bCallActive)
			{
				// During a call the spinner is right-aligned to the list, and the label keeps its
				// offset. With the designer values the spinner moves to x = 24 + 260 - 50 = 234
				// and the label to 24 + 234 - 72 = 186.
				FaxDocumentPagesUpDown.Location = new System.Drawing.Point(FaxDocumentList.Location.X + FaxDocumentList.Size.Width - FaxDocumentPagesUpDown.Size.Width, m_NumericSpinFaxPagesLocation.Y);
				LabelFaxDocumentPages.Location = new System.Drawing.Point(m_LabelFaxPagesLocation.X + FaxDocumentPagesUpDown.Location.X - m_NumericSpinFaxPagesLocation.X, m_LabelFaxPagesLocation.Y);
				ButtonSendFax.Visible = true;
			}
			else
			{
				// Preview selection
				LabelFaxDocumentPages.Location = m_LabelFaxPagesLocation;
				// Without a call, the original positions are restored and the send button is
				// hidden.
				FaxDocumentPagesUpDown.Location = m_NumericSpinFaxPagesLocation;
				ButtonSendFax.Visible = false;
			}
		}
		/// <summary>
		/// Start playing back audio
		/// </summary>
		/// <returns></returns>
		private bool StartPlay(WaveAudio TxAudio)
		{
			if (TxAudio != null)
			{
				if (TxAudio.Valid)
				{
					AudioFormat Format;
					// Only 8 kHz mono formats are mapped. Any other format fails before a buffer
					// is taken.
					if (TxAudio.IsAlaw)
					{
						Format = AudioFormat.Raw_aLaw8K8BitMono;
					}
					else if (TxAudio.IsUlaw)
					{
						Format = AudioFormat.Raw_uLaw8K8BitMono;
					}
					else if (TxAudio.IsPCM8)
					{
						Format = AudioFormat.Raw_PCM_8K8BitMono;
					}
					else if (TxAudio.IsPCM16)
					{
						Format = AudioFormat.Raw_PCM_8K16BitMono;
					}
					else
					{
						return false;
					}
					// A zero buffer means there is nothing to play.
					IntPtr Buffer = TxAudio.GetBuffer();
					if (Buffer == System.IntPtr.Zero)
					{
						return false;
					}
					try
					{
						// Create an array of voice descriptors
						VoiceDescriptorMemory VoicePlaybackElement = new VoiceDescriptorMemory();
						VoicePlaybackElement.DataFormat = Format;
						VoicePlaybackElement.DataLength = (uint)TxAudio.DataLength;
						VoicePlaybackElement.DataSource = VoiceDataSource.Memory;
						VoicePlaybackElement.Duration = 0;
						VoicePlaybackElement.pBuffer = Buffer;
						VoicePlaybackElement.PositionFormat = VoicePositionFormat.Bytes;
						// The SDK is given the marshalled size of the descriptor, and playback
						// runs over the whole buffer from offset 0.
						VoicePlaybackElement.Size = (uint)System.Runtime.InteropServices.Marshal.SizeOf(typeof(VoiceDescriptorMemory));
						VoicePlaybackElement.StartOffset = 0;
						System.Collections.ArrayList VoicePlaybackElements = new System.Collections.ArrayList();
						VoicePlaybackElements.Add(VoicePlaybackElement);
						// Start playback
						m_ActiveCall.SendVoiceEx(VoicePlaybackElements, false, 0);
					}
					catch
					{
						// The buffer is freed here only when the send fails. A successful send
						// keeps it until SendVoiceEnded.
						TxAudio.FreeBuffer();
						return false;
					}
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Updates the displayed fax status.
		/// </summary>
		/// <param name="bInitial"></param>
		/// <param name="bLast"></param>
		/// <param name="Info"></param>
		private void UpdateFaxStatus(bool bInitial, bool bLast, CallInfo Info)
		{
			try
			{
				LabelValueFaxId.Text = Info.RemoteFaxId;
				if (Info.bECMActive)
				{
					LabelValueECM.Text = Properties.Resources.FaxECMActive;
				}
				else
				{
					// ECM off is reported as disabled when the local setting turned it off.
					LabelValueECM.Text = (FaxConfigDisableEcm) ? Properties.Resources.FaxECMNotActiveDisabled : Properties.Resources.FaxECMNotActive;
				}
				if (Info.bMMRActive)
				{
					LabelValueCoding.Text = Properties.Resources.FaxCodingMMR;
				}
				else if (Info.bMRActive)
				{
					LabelValueCoding.Text = Properties.Resources.FaxCodingMR;
				}
				else
				{
					LabelValueCoding.Text = Properties.Resources.FaxCodingHuffmann;
				}
				// Resolution is shown only when both directions are known. Otherwise the field is
				// blank.
				if (m_FaxHorizontalResolution != 0 && m_FaxVerticalResolution != 0)
					LabelValueResolution.Text = string.Format(Properties.Resources.FaxResolutionFormat, m_FaxHorizontalResolution, m_FaxVerticalResolution);
				else
					LabelValueResolution.Text = "";
				// "N0" adds group separators and no decimals. In en-US culture, 14400 shows as
				// "14,400".
				LabelValueBitrate.Text = Info.RxSpeed.ToString("N0");
				// The quality tab switches between RTP and T.38 mode following the media mode
				// cached from the call.
				if (m_FaxMediaMode == FaxMediaMode.Softfax)
				{
					LabelValueBitrate.Text += " (" + Properties.Resources.FaxModeSoftfax + ")";
					DataQuality.Mode = CustomControls.QualityDialog.QualityMode.Rtp;
					QualityTabPage.Text = Properties.Resources.TabHeaderRtpQuality;
				}
				else if (m_FaxMediaMode == FaxMediaMode.T38)
				{
					LabelValueBitrate.Text += " (" + Properties.Resources.FaxModeT38 + ")";
					DataQuality.Mode = CustomControls.QualityDialog.QualityMode.T38;
					QualityTabPage.Text = Properties.Resources.TabHeaderT38Quality;
				}
				// While a page is in progress the shown page is one past the pages completed. On
				// the last event it is the completed count. With 2 pages done, the label shows 3
				// during the transfer and 2 at the end.
				UInt32 CurrentPage = (bLast) ? Info.dwFaxPages : Info.dwFaxPages + 1;
				if (m_CallDirectionOutgoing)
				{
					LabelValuePages.Text = string.Format(Properties.Resources.FaxPageOfPages, CurrentPage, m_FaxSendPageCount);
				}
				else
				{
					LabelValuePages.Text = CurrentPage.ToString();
				}
				// Quality is shown only once it covers a finished page: on the final event, or
				// after more than one page has completed.
				if (bLast || (Info.dwFaxPages > 1))
				{
					switch (m_FaxPageQuality)
					{
						case FaxPageQuality.Perfect:
							LabelValueQuality.Text = Properties.Resources.FaxQualityPerfect;
							break;
						case FaxPageQuality.Good:
							LabelValueQuality.Text = Properties.Resources.FaxQualityGood;
							break;
						case FaxPageQuality.Acceptable:
							LabelValueQuality.Text = Properties.Resources.FaxQualityAcceptable;
							break;
						case FaxPageQuality.Reject:
							LabelValueQuality.Text = Properties.Resources.FaxQualityReject;
							break;
					}
				}
				LabelValueRetransmits.Text = m_FaxEcmRetransmits.ToString();
			}
			catch (XCsdkException)
			{
			}
		}
		/// <summary>
		/// Shows the image as the fax progress preview and releases the preview it replaces.
		/// </summary>
		/// <param name="Image"></param>
		private void SetFaxImageProgress(System.Drawing.Image Image)
		{
			System.Drawing.Image Previous = FaxImageProgress.Image;
			FaxImageProgress.Image = Image;
			if (Previous != null)
				Previous.Dispose();
		}
		/// <summary>
		/// Clean fax document resources
		/// </summary>
		private void CleanReceivedFax()
		{
			if (m_FaxReceiveTempFilename != null && !m_FaxReceiveTempFilename.Equals(""))
			{
				try
				{
					System.IO.File.Delete(m_FaxReceiveTempFilename);
				}
				catch
				{
				}
				// The name is cleared even when deleting fails, so a later cleanup does not try
				// again.
				m_FaxReceiveTempFilename = null;
			}
		}
		/// <summary>
		/// Translate Codec and Sample Rate into an UI friendly string.
		/// </summary>
		/// <param name="Codec"></param>
		/// <param name="SampleRate"></param>
		/// <returns></returns>
		private string GetCodecText(Codec Codec, uint SampleRate)
		{
			switch (Codec)
			{
				case global::XCsdk.net.XCwrapper.Codec.G711alaw:
					return Properties.Resources.CodecG711alaw;
				case global::XCsdk.net.XCwrapper.Codec.G711ulaw:
					return Properties.Resources.CodecG711ulaw;
				case global::XCsdk.net.XCwrapper.Codec.GSM:
					return Properties.Resources.CodecGSM;
				case global::XCsdk.net.XCwrapper.Codec.Linear:
					// Linear audio is the only codec whose text includes the sample rate. For
					// example, 16000 appears after the codec name.
					return Properties.Resources.CodecLinear + SampleRate.ToString();
				case global::XCsdk.net.XCwrapper.Codec.G722:
					return Properties.Resources.CodecG722;
				case global::XCsdk.net.XCwrapper.Codec.G729:
					return Properties.Resources.CodecG729;
				case global::XCsdk.net.XCwrapper.Codec.iLBC:
					return Properties.Resources.CodeciLBC;
				case global::XCsdk.net.XCwrapper.Codec.Speex:
					return Properties.Resources.CodecSpeex;
				case global::XCsdk.net.XCwrapper.Codec.MPA:
					return Properties.Resources.CodecMPA;
				case global::XCsdk.net.XCwrapper.Codec.Unknown:
					return "";
			}
			// Codecs not listed here show an empty text.
			return "";
		}
		/// <summary>
		/// Sets up the MWI UI appropriately
		/// </summary>
		private void SetMwiMode()
		{
			// Without a communication instance, the MWI view keeps its previous state.
			if (m_CommInstance != null)
			{
				if (m_CommInstance.IsMessageWaitingSupported)
				{
					MessageWaiting.Supported = true;
					MessageWaiting.ResultImage = null;
					MessageWaiting.ResultText = "";
				}
				else
				{
					MessageWaiting.Supported = false;
					MessageWaiting.ResultImage = Properties.Resources.MwiNotSupported;
					MessageWaiting.ResultText = string.Format(Properties.Resources.MwiNotSuportedOnController, m_LineDeviceId);
				}
			}
		}
		#endregion
		#region ICommCallEvents Members
		/// <summary>
		/// Forward the call state change event to the UI thread
		/// </summary>
		/// <param name="NewState"></param>
		public void OnCallProgress(XCsdk.net.XCwrapper.CallState NewState) 
		{ 
			// SDK events arrive off the UI thread and are posted with BeginInvoke, which requires
			// the control handle to exist.
			this.BeginInvoke(new CallStateChangedHandler(this.CallStateChanged), new object[] { NewState }); 
		}
		/// <summary>
		/// Forward the call info event to the UI thread
		/// </summary>
		/// <remarks>
		/// The SIP signaling part of a call can provide some status values that
		/// can be retrieved when calling the GetCallInfo method of the CommCall class.
		/// The local sample does not require this information.
		/// </remarks>
		public void OnCallInfo() { }
		/// <summary>
		/// Forward the call connected event to the UI thread.
		/// </summary>
		public void OnEarlyDataChannelConnected() { BeginInvoke(new DataChannelUpHandler(this.DataChannelUp)); }
		/// <summary>
		/// Forward the call connected event to the UI thread.
		/// </summary>
		public void OnCallConnected() 
		{
			// The fax parameters are cached on the calling thread before DataChannelUp is posted.
			FaxCacheParameter();
			this.BeginInvoke(new DataChannelUpHandler(this.DataChannelUp)); 
		}
		/// <summary>
		/// Forward the call disconnected event to the UI thread.
		/// </summary>
		/// <remarks>
		/// Aside from reporting a disconnect this handler also retrieves some last
		/// minute information about the call.
		/// </remarks>
		public void OnCallDisconnected() 
		{ 
			// -1 means "no cause available". CallDisconnected tests Cause >= 0 before turning it
			// into a byte and looking up its text.
			int CauseCode = -1;
			DisconnectReason Reason = DisconnectReason.NormalCallClearing;
			// The fax parameters are cached before the disconnect is posted, so the report gets
			// the values that held at the end of the call.
			FaxCacheParameter();
			CallInfo CallInfo = new CallInfo();
			try
			{
				m_ActiveCall.GetCallInfo(out CallInfo);
				// A cause code is taken only when the upper byte of dwISDNCause equals the checked
				// value and the call was not ended by a local disconnect. Only the low seven bits
				// are kept, so 0x3411 gives 0x11 = 17. In every other case the code stays -1, and
				// CallDisconnected falls back to the disconnect reason text.
				if (((CallInfo.dwISDNCause & 0xFF00) == 0x3400) && (CallInfo.DisconnectReason != DisconnectReason.ActiveDisconnect))
				{
					CauseCode = (int)(CallInfo.dwISDNCause & 0x7F);
				}
				Reason = CallInfo.DisconnectReason;
			}
			catch (XCsdkException)
			{
			}
			// Info is read above, on the calling thread, while m_ActiveCall is still set.
			// CallDisconnected clears m_ActiveCall on the UI thread, so it could not read the
			// call later. If GetCallInfo throws, the disconnect is still posted, with no cause
			// and empty call info.
			this.BeginInvoke(new CallDisconnectedHandler(this.CallDisconnected), new object[] { CauseCode, Reason, CallInfo });
		}
		/// <summary>
		/// Forward the CallHoldNotify to the UI thread.
		/// </summary>
		public void OnCallHoldNotify() 
		{
			this.BeginInvoke(new PassiveHoldRetrieveHandler(this.PassiveHoldRetrieve), new object[] { true }); 
		}
		/// <summary>
		/// Forward the CallRetrievedNotify to the UI thread.
		/// </summary>
		public void OnCallRetrievedNotify() 
		{
			this.BeginInvoke(new PassiveHoldRetrieveHandler(this.PassiveHoldRetrieve), new object[] { false }); 
		}
		/// <summary>
		/// Forward the SendVoiceEnded to the UI thread.
		/// </summary>
		/// <param name="Reason"></param>
		public void OnSendVoiceEnded(SendVoiceEndReason Reason) 
		{ 
			// Ended and canceled playback share one handler, and the end reason is not used.
			this.BeginInvoke(new SendVoiceEndedHandler(this.SendVoiceEnded)); 
		}
		/// <summary>
		/// Forward the SendVoiceEnded to the UI thread.
		/// </summary>
		public void OnSendVoiceCanceled() 
		{ 
			this.BeginInvoke(new SendVoiceEndedHandler(this.SendVoiceEnded)); 
		}
		/// <summary>
		/// Forward the DTMFReceived event to the UI thread
		/// </summary>
		/// <param name="DTMFDigit"></param> 
		public void OnDTMFReceived(uint DTMFDigit)
		{ 
			// The digit value is passed as a character, so the UI can compare it with the keypad
			// characters and the command letters X and Y.
			this.BeginInvoke(new DtmfDigitReceivedHandler(this.DtmfDigitReceived), new object[] { (char)DTMFDigit }); 
		}
		/// <summary>
		/// Handles incoming voice data
		/// </summary>
		/// <param name="DataAvailable"></param>
		public void OnDataAvailable(uint DataAvailable)
		{
			try
			{
				// The branch follows m_Media at the moment the data arrives. With MWI media
				// selected, the reported data is not read at all.
				if (m_Media == ActiveMedia.Voice)
				{
					// Two bytes are reserved for each unit reported in DataAvailable, to hold
					// 16-bit PCM samples. For example, 160 gives a 320-byte buffer.
					byte[] Data = new byte[DataAvailable * 2];
					uint BytesRead;
					m_ActiveCall.ReceiveAudio(Data, out BytesRead, global::XCsdk.net.XCwrapper.AudioFormat.Raw_PCM_8K16BitMono);
					// A full read is passed on as it is. A short read is trimmed to BytesRead, so
					// the UI handler never scans bytes the SDK did not fill. For example, 300 of
					// 320 bytes gives a 300-byte copy.
					if (Data.Length == BytesRead)
					{
						this.BeginInvoke(new AudioDataPCM16ReceivedHandler(this.AudioDataPCM16Received), new object[] { Data });
					}
					else
					{
						byte[] BufferCopy = new byte[BytesRead];
						Array.Copy(Data, BufferCopy, BytesRead);
						this.BeginInvoke(new AudioDataPCM16ReceivedHandler(this.AudioDataPCM16Received), new object[] { BufferCopy });
					}
				}
				else if (m_Media == ActiveMedia.Fax)
				{
					// Fax data is written into m_ReceivingImage directly on the calling thread,
					// not through BeginInvoke. The UI thread only decodes it in OnFaxImageProgress
					// and CallDisconnected.
					byte[] Data = new byte[DataAvailable];
					uint BytesRead;
					m_ActiveCall.ReceiveData(Data, out BytesRead);
					if (BytesRead != 0)
					{
						m_ReceivingImage.WriteData(Data, (int)BytesRead);
					}
				}
			}
			catch (System.Exception)
			{
			}
		}
		/// <summary>
		/// Forward the FaxPageReceived event to the UI thread.
		/// </summary>
		public void OnFaxPageReceived()
		{
			FaxCacheParameter();
			try
			{
				CallInfo Info;
				m_ActiveCall.GetCallInfo(out Info);
				// A page event passes false, and the final event passes true, which marks the fax
				// as successful.
				BeginInvoke(new FaxReceiveProgressHandler(this.FaxReceiveProgress), new object[] { false, Info });
			}
			catch (XCsdkException)
			{
			}
		}
		/// <summary>
		/// Forward the FaxReceived event to the UI thread.
		/// </summary>
		public void OnFaxReceived()
		{
			FaxCacheParameter();
			try
			{
				CallInfo Info;
				m_ActiveCall.GetCallInfo(out Info);
				BeginInvoke(new FaxReceiveProgressHandler(this.FaxReceiveProgress), new object[] { true, Info });
			}
			catch (XCsdkException)
			{
			}
		}
		/// <summary>
		/// Forward the FaxPageSent event to the UI thread.
		/// </summary>
		public void OnFaxPageSent()
		{
			FaxCacheParameter();
			try
			{
				CallInfo Info;
				m_ActiveCall.GetCallInfo(out Info);
				BeginInvoke(new FaxSendProgressHandler(this.FaxSendProgress), new object[] { false, Info });
			}
			catch (XCsdkException)
			{
			}
		}
		/// <summary>
		/// Forward the FaxSent event to the UI thread.
		/// </summary>
		public void OnFaxSent()
		{
			FaxCacheParameter();
			try
			{
				CallInfo Info;
				m_ActiveCall.GetCallInfo(out Info);
				BeginInvoke(new FaxSendProgressHandler(this.FaxSendProgress), new object[] { true, Info });
			}
			catch (XCsdkException)
			{
			}
		}
		/// <summary>
		/// Handles the FaxDocumentSent event; no action required.
		/// </summary>
		public void OnFaxDocumentSent()
		{
		}
		/// <summary>
		/// Forward the DetailedFaxStatus event to the UI thread.
		/// </summary>
		/// <param name="Type"></param>
		public void OnDetailedFaxStatus(FaxStatusType Type)
		{
			try
			{
				// The result, retransmit count and remote features are read on the calling thread,
				// before the UI update is posted.
				if ((Type & FaxStatusType.ResultReport) == FaxStatusType.ResultReport)
				{
					m_FaxResult = m_ActiveCall.FaxResultReport;
				}
				if ((Type & FaxStatusType.PartialPageReport) == FaxStatusType.PartialPageReport)
				{
					m_FaxEcmRetransmits = m_ActiveCall.FaxEcmRetransmits;
				}
				if ((Type & FaxStatusType.DISReport) == FaxStatusType.DISReport)
				{
					m_FaxRemoteCapabilities = m_ActiveCall.FaxRemoteFeatures;
				}
				if ((Type & FaxStatusType.QualityReport) == FaxStatusType.QualityReport)
				{
					if (!m_FaxQualityDetails.Equals(null))
					{
						FaxPageQualityDetails Current = m_ActiveCall.FaxPageQualityDetails;
						// Page quality figures are added together over all pages for the report.
						m_FaxQualityDetails.TotalScanLines += Current.TotalScanLines;
						m_FaxQualityDetails.TotalBytes += Current.TotalBytes;
						m_FaxQualityDetails.ErrorScanLines += Current.ErrorScanLines;
						m_FaxQualityDetails.ErrorBytes += Current.ErrorBytes;
						m_FaxQualityDetails.ConsecutiveErrors += Current.ConsecutiveErrors;
						m_FaxQualityDetails.ConsecutiveErrorBytes += Current.ConsecutiveErrorBytes;
					}
				}

				CallInfo Info;
				m_ActiveCall.GetCallInfo(out Info);
				// The T.30 phase is read now and passed along, so the UI shows the phase that
				// belongs to this event.
				this.BeginInvoke(new FaxDetailedStatusUpdateHandler(this.FaxDetailedStatusUpdate), new object[] { Type, m_ActiveCall.FaxT30Phase, Info });
			}
			catch (XCsdkException)
			{
			}
		}
		/// <summary>
		/// Forward the RtpStatistics to the UI thread
		/// </summary>
		public void OnRtpStatistics()
		{
			// Get detailed network quality data from statistics API for Voice calls
			RtpStatistics Interval;
			RtpStatistics Cumulated;
			// Nothing is posted when the SDK returns no statistics.
			if (m_ActiveCall.GetRtpStatistics(out Interval, out Cumulated))
			{
				// Whether T.38 is active is decided when the event arrives, not when the UI update
				// runs.
				this.BeginInvoke(new RtpQualityUpdateHandler(this.RtpQualityUpdate), new object[] { Interval, Cumulated, m_ActiveCall.FaxMediaMode == FaxMediaMode.T38 });
			}
		}
		/// <summary>
		/// Forward the SIP Signaling payload to the UI thread
		/// </summary>
		public void OnSIPSignaling(IntPtr MessageHandle)
		{
			// Make sure we return the correct structure size
			SIPSignalingDetails MessageDetails = new SIPSignalingDetails();
			// The size must be set before the call, so the SDK fills a structure of the expected
			// layout.
			MessageDetails.Size = (uint)System.Runtime.InteropServices.Marshal.SizeOf(typeof(SIPSignalingDetails));
			// Get the content on SIP signaling event
			bool bReceived;
			string MessageContent = m_ActiveCall.GetSIPSignaling(MessageHandle, out bReceived, ref MessageDetails);
			// Empty messages are dropped.
			if (!String.IsNullOrEmpty(MessageContent))
			{
				BeginInvoke(new ProcessSipMessageHandler(ProcessSipMessage), new object[] { System.DateTime.Now, MessageContent, bReceived, MessageDetails.Transport });
			}
		}
		/// <summary>
		/// Forward the T38Statistics to the UI thread
		/// </summary>
		public void OnT38Statistics()
		{
			// Get detailed network quality data from statistics API for T38 calls
			T38Statistics Interval;
			T38Statistics Cumulated;
			if (m_ActiveCall.GetT38Statistics(out Interval, out Cumulated))
			{
				this.BeginInvoke(new T38QualityUpdateHandler(this.T38QualityUpdate), new object[] { Interval, Cumulated });
			}
		}
		#endregion
		/// <summary>
		/// Caches the fax parameters of the active call.
		/// </summary>
		private void FaxCacheParameter()
		{
			try
			{
				// If the SDK throws, the values cached earlier are kept.
				m_FaxPageQuality = m_ActiveCall.FaxPageQuality;
				m_FaxMediaMode = m_ActiveCall.FaxMediaMode;
				m_FaxHorizontalResolution = m_ActiveCall.FaxHorizontalResolution;
				m_FaxVerticalResolution = m_ActiveCall.FaxVerticalResolution;
			}
			catch (XCsdkException)
			{
			}
		}

		/// <summary>
		/// Resets the cumulated and peak statistics.
		/// </summary>
		private void ClearStatistics()
		{
			// New instances reset the peaks and totals to zero for the next call.
			m_RtpCumulated = new RtpStatistics();
			m_RtpIntervalPeaks = new RtpStatistics();
			m_T38Cumulated = new T38Statistics();
			m_T38IntervalPeaks = new T38Statistics();
		}
	}
}
