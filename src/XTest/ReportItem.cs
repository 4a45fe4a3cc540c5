using System;
using System.Collections.Generic;

namespace XTest
{
	/// <summary>
	/// Collects data for one call and renders it as a one-line summary element and a multi-line
	/// details element. Both elements share the same generated ID.
	/// </summary>
	internal class ReportItem
	{
        public DateTime StartTime
        {
            get;
            private set;
        }

		private string CalledNumber
        {
            get;
            set;
        }

		private string CallingNumber
        {
            get;
            set;
        }

		private bool Outgoing
        {
            get;
            set;
        }

		private uint Controller
        {
            get;
            set;
        }

		internal string CalledName
        {
            get;
            set;
        }

		internal string CallingName
        {
            get;
            set;
        }

		internal string RemoteUserAgent
        {
            get;
            set;
        }
        
        internal string RemoteContact
        {
            get;
            set;
        }

		internal string FromAddress
        {
            get;
            set;
        }

		internal string ToAddress
        {
            get;
            set;
        }
		
		internal string SipFailureReason
        {
            get;
            set;
        }

		internal string Q850FailureReason
        {
            get;
            set;
        }

		internal bool Success
        {
            get;
            set;
        }

		internal string ResultText
        {
            get;
            set;
        }

		internal DateTime EndTime
        {
            get;
            set;
        }

		internal bool AnswerFax
        {
            get;
            set;
        }

		private string MediaText
        {
            get;
            set;
        }

		private bool MediaFax
        {
            get;
            set;
        }

		private bool StatisticRtp
        {
            get;
            set;
        }

		private bool StatisticT38
        {
            get;
            set;
        }

		private readonly string m_Guid;

		private List<SipMessage> m_SipMessages = new List<SipMessage>();


		internal ReportItem(DateTime StartTime, string CalledNumber, string CallingNumber, bool bOutgoing, uint Controller)
		{
			this.StartTime = StartTime;
			this.CalledNumber = CalledNumber;
			this.CallingNumber = CallingNumber;
			this.Outgoing = bOutgoing;
			this.Controller = Controller;
			// Every call starts as voice. MediaSoftFax or MediaT38 switch the mode later, and the
			// mode decides which statistic groups are rendered.
			this.MediaVoice();
			// "Unknown" and "" are the defaults, so the codec and address lines always have a
			// value to print.
			this.MediaTransmitCodec = "Unknown";
			this.MediaTransmitAddress = "";
			this.MediaReceiveCodec = "Unknown";
			this.MediaReceiveAddress = "";
			// A new GUID per call links a summary Call element to its details Call element.
			this.m_Guid = Guid.NewGuid().ToString();
			// -1 means "not reported". The matching detail lines are then left out, so a real 0
			// can be told apart from no data.
			this.FaxLines = -1;
			this.FaxBytes = -1;
			this.FaxErrorLines = -1;
			this.FaxErrorBytes = -1;
			this.FaxConsecutiveErrorLines = -1;
			this.FaxConsecutiveErrorBytes = -1;
		}

		/// <summary>
		/// Returns a single line without a trailing newline. Indent is put in front unchanged.
		/// </summary>
		internal string GetSummaryTag(string Indent)
		{
			string text = Indent;
			text += string.Format("<Call ID=\"{0}\" Result=\"{1}\" Date=\"{2}\" StartTime=\"{3}\" EndTime=\"{4}\" Duration=\"{5}\" Direction=\"{6}\" Media=\"{7}\" Called=\"{8}\" Calling=\"{9}\"", new object[]
			{
				this.m_Guid,
				this.Success ? "Success" : "Failed",
				this.StartTime.ToShortDateString(),
				this.StartTime.ToString("T"),
				this.EndTime.ToString("T"),
				this.FormatDuration((int)(this.EndTime - this.StartTime).TotalSeconds),
				this.Outgoing ? "Outgoing" : "Incoming",
				this.MediaText,
				Report.ToXml(this.CalledNumber),
				Report.ToXml(this.CallingNumber)
			});
			// Voice calls still get empty FaxSpeed and FaxPages attributes, so every summary
			// element has the same set of attributes.
			if (this.MediaFax)
			{
				text += string.Format(" FaxSpeed=\"{0}\" FaxPages=\"{1}\"", this.FaxSpeed, this.FaxPages);
			}
			else
			{
				text += " FaxSpeed=\"\" FaxPages=\"\"";
			}
			text += "></Call>";
			return text;
		}

	    /// <summary>
	    /// Child lines are indented two spaces deeper than BaseIndent. Every line, including the
	    /// last, ends with Environment.NewLine.
	    /// </summary>
	    internal string GetDetailsTag(string BaseIndent)
		{
			string indent = BaseIndent + new string(' ', 2);
			string text = "";
            text += string.Format(@"{0}<Call ID=""{1}"" Direction=""{2}"" Result=""{3}"" Media=""{4}"" Called=""{5}"" Calling=""{6}"">", new object[]
			{
				BaseIndent,
				this.m_Guid,
				this.Outgoing ? "Outgoing" : "Incoming",
				this.Success ? "Success" : "Failed",
				this.MediaText,
				Report.ToXml(this.CalledNumber),
				Report.ToXml(this.CallingNumber)
			}) + Environment.NewLine;
            text += string.Format(@"{0}<Info Name=""Result"" Value=""{1}""></Info>", indent, this.Success ? "Success" : "Failed") + Environment.NewLine;
            text += string.Format(@"{0}<Info Name=""Start"" Value=""{1}""></Info>", indent, this.StartTime.ToShortDateString() + " " + this.StartTime.ToString("T")) + Environment.NewLine;
            text += string.Format(@"{0}<Info Name=""End"" Value=""{1}""></Info>", indent, this.EndTime.ToShortDateString() + " " + this.EndTime.ToString("T")) + Environment.NewLine;
            text += string.Format(@"{0}<Info Name=""Duration"" Value=""{1}""></Info>", indent, this.FormatDuration((int)(this.EndTime - this.StartTime).TotalSeconds)) + Environment.NewLine;
            text += string.Format(@"{0}<Info Name=""Direction"" Value=""{1}""></Info>", indent, this.Outgoing ? "Outgoing" : "Incoming") + Environment.NewLine;
            text += string.Format(@"{0}<Info Name=""Called Number"" Value=""{1}""></Info>", indent, Report.ToXml(this.CalledNumber)) + Environment.NewLine;
            text += string.Format(@"{0}<Info Name=""Calling Number"" Value=""{1}""></Info>", indent, Report.ToXml(this.CallingNumber)) + Environment.NewLine;
            if (!string.IsNullOrEmpty(this.CalledName))
			{
                text += string.Format(@"{0}<Info Name=""Called Name"" Value=""{1}""></Info>", indent, Report.ToXml(this.CalledName)) + Environment.NewLine;
			}
			if (!string.IsNullOrEmpty(this.CallingName))
			{
                text += string.Format(@"{0}<Info Name=""Calling Name"" Value=""{1}""></Info>", indent, Report.ToXml(this.CallingName)) + Environment.NewLine;
			}
			string media = this.MediaText;
			// The fax-answer note applies only to incoming calls. For outgoing calls AnswerFax is
			// ignored.
			if (!this.Outgoing && this.AnswerFax)
			{
				media += " (Answered in fax mode)";
			}
            // MediaText is not escaped because only the fixed strings set by the Media methods can
            // reach it.
            text += string.Format(@"{0}<Info Name=""Media"" Value=""{1}""></Info>", indent, media) + Environment.NewLine;
			if (!string.IsNullOrEmpty(this.RemoteUserAgent))
			{
                text += string.Format(@"{0}<Info Name=""Remote User Agent"" Value=""{1}""></Info>", indent, Report.ToXml(this.RemoteUserAgent)) + Environment.NewLine;
			}
			if (!string.IsNullOrEmpty(this.RemoteContact))
			{
                text += string.Format(@"{0}<Info Name=""Remote Contact"" Value=""{1}""></Info>", indent, Report.ToXml(this.RemoteContact)) + Environment.NewLine;
			}
            if (!string.IsNullOrEmpty(this.FromAddress))
            {
                text += string.Format(@"{0}<Info Name=""FROM Address"" Value=""{1}""></Info>", indent, Report.ToXml(this.FromAddress)) + Environment.NewLine;
            }
            if (!string.IsNullOrEmpty(this.ToAddress))
            {
                text += string.Format(@"{0}<Info Name=""TO Address"" Value=""{1}""></Info>", indent, Report.ToXml(this.ToAddress)) + Environment.NewLine;
            }
			// Failure details are written only for failed calls. Any ResultText or reasons set on
			// a successful call are not shown.
			if (!this.Success)
			{
				if (!string.IsNullOrEmpty(this.ResultText))
				{
					text += string.Format(@"{0}<Info Name=""Result Description"" Value=""{1}""></Info>", indent, Report.ToXml(this.ResultText)) + Environment.NewLine;
				}
				if (!string.IsNullOrEmpty(this.SipFailureReason))
				{
                    text += string.Format(@"{0}<Info Name=""SIP Reason"" Value=""{1}""></Info>", indent, Report.ToXml(this.SipFailureReason)) + Environment.NewLine;
				}
				if (!string.IsNullOrEmpty(this.Q850FailureReason))
				{
                    text += string.Format(@"{0}<Info Name=""Q.850 Reason"" Value=""{1}""></Info>", indent, Report.ToXml(this.Q850FailureReason)) + Environment.NewLine;
				}
			}
            text += string.Format(@"{0}<Info Name=""Media Transmit Codec"" Value=""{1}""></Info>", indent, Report.ToXml(this.MediaTransmitCodec)) + Environment.NewLine;
            text += string.Format(@"{0}<Info Name=""Media Transmit Address"" Value=""{1}""></Info>", indent, Report.ToXml(this.MediaTransmitAddress)) + Environment.NewLine;
            text += string.Format(@"{0}<Info Name=""Media Receive Codec"" Value=""{1}""></Info>", indent, Report.ToXml(this.MediaReceiveCodec)) + Environment.NewLine;
            text += string.Format(@"{0}<Info Name=""Media Receive Address"" Value=""{1}""></Info>", indent, Report.ToXml(this.MediaReceiveAddress)) + Environment.NewLine;
			// RTP statistics are shown for voice and SoftFax, T.38 statistics only for T.38 mode.
			// The two groups never appear together.
			if (this.StatisticRtp)
			{
                text += string.Format(@"{0}<Info Name=""RTP total received packets"" Value=""{1}""></Info>", indent, this.RtpRxTotal) + Environment.NewLine;
                text += string.Format(@"{0}<Info Name=""RTP total packet loss sitiations"" Value=""{1}""></Info>", indent, this.RtpRxPacketLossTotal) + Environment.NewLine;
                text += string.Format(@"{0}<Info Name=""RTP peak interval packet loss situations"" Value=""{1}""></Info>", indent, this.RtpRxPacketLossPeak) + Environment.NewLine;
                text += string.Format(@"{0}<Info Name=""RTP total packets too early"" Value=""{1}""></Info>", indent, this.RtpRxPacketEarlyTotal) + Environment.NewLine;
                text += string.Format(@"{0}<Info Name=""RTP peak interval packets too early"" Value=""{1}""></Info>", indent, this.RtpRxPacketEarlyPeak) + Environment.NewLine;
                text += string.Format(@"{0}<Info Name=""RTP total error packets"" Value=""{1}""></Info>", indent, this.RtpRxPacketErrorTotal) + Environment.NewLine;
                text += string.Format(@"{0}<Info Name=""RTP interval peak error packets"" Value=""{1}""></Info>", indent, this.RtpRxPacketErrorPeak) + Environment.NewLine;
                text += string.Format(@"{0}<Info Name=""RTP total packets too late"" Value=""{1}""></Info>", indent, this.RtpRxPacketLateTotal) + Environment.NewLine;
                text += string.Format(@"{0}<Info Name=""RTP interval peak packets too late"" Value=""{1}""></Info>", indent, this.RtpRxPacketLatePeak) + Environment.NewLine;
                text += string.Format(@"{0}<Info Name=""RTP total packets overlapping"" Value=""{1}""></Info>", indent, this.RtpRxPacketOverlapTotal) + Environment.NewLine;
                text += string.Format(@"{0}<Info Name=""RTP interval peak packets overlapping"" Value=""{1}""></Info>", indent, this.RtpRxPacketOverlapPeak) + Environment.NewLine;
                text += string.Format(@"{0}<Info Name=""RTP jitter average"" Value=""{1}""></Info>", indent, this.RtpRxJitterAverage) + Environment.NewLine;
                text += string.Format(@"{0}<Info Name=""RTP interval peak jitter average"" Value=""{1}""></Info>", indent, this.RtpRxJitterAveragePeak) + Environment.NewLine;
                text += string.Format(@"{0}<Info Name=""RTP maximum jitter"" Value=""{1}""></Info>", indent, this.RtpRxJitterMaximum) + Environment.NewLine;
			}
			if (this.StatisticT38)
			{
                text += string.Format(@"{0}<Info Name=""T.38 total received packets"" Value=""{1}""></Info>", indent, this.T38RxTotal) + Environment.NewLine;
                text += string.Format(@"{0}<Info Name=""T.38 total malformed packets"" Value=""{1}""></Info>", indent, this.T38RxMalformedTotal) + Environment.NewLine;
                text += string.Format(@"{0}<Info Name=""T.38 interval peak malformed packets"" Value=""{1}""></Info>", indent, this.T38RxMalformedPeak) + Environment.NewLine;
                text += string.Format(@"{0}<Info Name=""T.38 total recovered packets"" Value=""{1}""></Info>", indent, this.T38RxRecoveredTotal) + Environment.NewLine;
                text += string.Format(@"{0}<Info Name=""T.38 interval peak recovered packets"" Value=""{1}""></Info>", indent, this.T38RxRecoveredPeak) + Environment.NewLine;
                text += string.Format(@"{0}<Info Name=""T.38 total lost packets"" Value=""{1}""></Info>", indent, this.T38RxLostTotal) + Environment.NewLine;
                text += string.Format(@"{0}<Info Name=""T.38 interval peak lost packets"" Value=""{1}""></Info>", indent, this.T38RxLostPeak) + Environment.NewLine;
			}
			if (this.MediaFax)
			{
                text += string.Format(@"{0}<Info Name=""Fax Remote Station ID"" Value=""{1}""></Info>", indent, Report.ToXml(this.FaxRemoteId)) + Environment.NewLine;
                text += string.Format(@"{0}<Info Name=""Fax Resolution"" Value=""{1}""></Info>", indent, Report.ToXml(this.FaxResolution)) + Environment.NewLine;
                // "N0" adds the current culture's group separators and no decimals. For example,
                // 14400 becomes "14,400" under en-US.
                text += string.Format(@"{0}<Info Name=""Fax Rate"" Value=""{1}""></Info>", indent, this.FaxSpeed.ToString("N0")) + Environment.NewLine;
                text += string.Format(@"{0}<Info Name=""Fax Pages"" Value=""{1}""></Info>", indent, this.FaxPages) + Environment.NewLine;
                text += string.Format(@"{0}<Info Name=""Fax Coding"" Value=""{1}""></Info>", indent, Report.ToXml(this.FaxCoding)) + Environment.NewLine;
                text += string.Format(@"{0}<Info Name=""Fax ECM Mode"" Value=""{1}""></Info>", indent, Report.ToXml(this.FaxECM)) + Environment.NewLine;
                text += string.Format(@"{0}<Info Name=""Fax Quality"" Value=""{1}""></Info>", indent, Report.ToXml(this.FaxQuality)) + Environment.NewLine;
                text += string.Format(@"{0}<Info Name=""Fax Retransmits"" Value=""{1}""></Info>", indent, this.FaxRetransmits) + Environment.NewLine;
				// The per-line and per-byte totals are shown only when both are known. The error
				// counts below are shown only inside this block, each when it is not -1.
				if (this.FaxLines != -1 && this.FaxBytes != -1)
				{
                    text += string.Format(@"{0}<Info Name=""Fax Total Lines"" Value=""{1}""></Info>", indent, this.FaxLines) + Environment.NewLine;
                    text += string.Format(@"{0}<Info Name=""Fax Total Bytes"" Value=""{1}""></Info>", indent, this.FaxBytes) + Environment.NewLine;
					if (this.FaxErrorLines != -1)
					{
                        text += string.Format(@"{0}<Info Name=""Fax Error Lines"" Value=""{1}""></Info>", indent, this.FaxErrorLines) + Environment.NewLine;
					}
					if (this.FaxErrorBytes != -1)
					{
                        text += string.Format(@"{0}<Info Name=""Fax Error Bytes"" Value=""{1}""></Info>", indent, this.FaxErrorBytes) + Environment.NewLine;
					}
					if (this.FaxConsecutiveErrorLines != -1)
					{
                        text += string.Format(@"{0}<Info Name=""Fax Consecutive Error Lines"" Value=""{1}""></Info>", indent, this.FaxConsecutiveErrorLines) + Environment.NewLine;
					}
					if (this.FaxConsecutiveErrorBytes != -1)
					{
                        text += string.Format(@"{0}<Info Name=""Fax Consecutive Error Bytes"" Value=""{1}""></Info>", indent, this.FaxConsecutiveErrorBytes) + Environment.NewLine;
					}
				}
				// A null or empty array writes no FaxRemoteCapabilities element at all.
				if (this.FaxRemoteCapabilities != null && this.FaxRemoteCapabilities.Length != 0)
				{
                    text += string.Format(@"{0}<FaxRemoteCapabilities>", indent) + Environment.NewLine;
					string capabilityIndent = indent + new string(' ', 2);
					foreach (string capability in this.FaxRemoteCapabilities)
					{
                        text += string.Format(@"{0}<Capability Value=""{1}""></Capability>", capabilityIndent, capability) + Environment.NewLine;
					}
                    text += string.Format(@"{0}</FaxRemoteCapabilities>", indent) + Environment.NewLine;
				}
			}
			// SIP messages are written in the order they were added. Each header line becomes its
			// own Header element.
			if (this.m_SipMessages.Count != 0)
			{
                text += string.Format(@"{0}<SipMessages>", indent) + Environment.NewLine;
				string messageIndent = indent + new string(' ', 2);
				string headerIndent = indent + new string(' ', 4);
				foreach (SipMessage sipMessage in this.m_SipMessages)
				{
                    // Outbound messages are labeled "Send". Anything that reads the report has
                    // to match this exact text.
                    text += string.Format(@"{0}<Message Direction=""{1}"">", messageIndent, sipMessage.Received ? "Received" : "Send") + Environment.NewLine;
					foreach (string header in sipMessage.Headers)
					{
                        text += string.Format(@"{0}<Header Value=""{1}""></Header>", headerIndent, Report.ToXml(header)) + Environment.NewLine;
					}
                    text += string.Format(@"{0}</Message>", messageIndent) + Environment.NewLine;
				}
                text += string.Format(@"{0}</SipMessages>", indent) + Environment.NewLine;
			}
            text += string.Format(@"{0}</Call>", BaseIndent) + Environment.NewLine;
			return text;
		}

		/// <summary>
		/// The stored reference is rendered when GetDetailsTag runs, so later changes to the
		/// message show up in the report.
		/// </summary>
		internal void AddSipMessage(SipMessage Message)
		{
			this.m_SipMessages.Add(Message);
		}

		/// <summary>
		/// Each media method sets all four mode fields together, which keeps the flags consistent
		/// with MediaText.
		/// </summary>
		internal void MediaVoice()
		{
			this.MediaText = "Voice";
			this.MediaFax = false;
			this.StatisticRtp = true;
			this.StatisticT38 = false;
		}

		internal void MediaSoftFax()
		{
			this.MediaText = "SoftFax";
			this.MediaFax = true;
			this.StatisticRtp = true;
			this.StatisticT38 = false;
		}

		internal void MediaT38()
		{
			this.MediaText = "Fax(T.38)";
			this.MediaFax = true;
			this.StatisticRtp = false;
			this.StatisticT38 = true;
		}

		internal string MediaTransmitCodec
        {
            get;
            set;
        }

		internal string MediaTransmitAddress
        {
            get;
            set;
        }

		internal string MediaReceiveCodec
        {
            get;
            set;
        }

		internal string MediaReceiveAddress
        {
            get;
            set;
        }

		internal string FaxRemoteId
        {
            get;
            set;
        }

		internal string FaxResolution
        {
            get;
            set;
        }

		internal uint FaxSpeed
        {
            get;
            set;
        }

		internal uint FaxPages
        {
            get;
            set;
        }

		internal string FaxCoding
        {
            get;
            set;
        }

		internal string FaxECM
        {
            get;
            set;
        }

		internal string FaxQuality
        {
            get;
            set;
        }

		internal uint FaxRetransmits
        {
            get;
            set;
        }

		internal string[] FaxRemoteCapabilities
        {
            get;
            set;
        }

		internal int FaxLines
        {
            get;
            set;
        }

		internal int FaxBytes
        {
            get;
            set;
        }

		internal int FaxErrorLines
        {
            get;
            set;
        }

		internal int FaxErrorBytes
        {
            get;
            set;
        }

		internal int FaxConsecutiveErrorLines
        {
            get;
            set;
        }

		internal int FaxConsecutiveErrorBytes
        {
            get;
            set;
        }
		
		internal uint RtpRxTotal
		{
			get;
			set;
		}

		internal uint RtpRxPacketLossTotal
        {
            get;
            set;
        }

		internal uint RtpRxPacketLossPeak
        {
            get;
            set;
        }

		internal uint RtpRxPacketEarlyTotal
        {
            get;
            set;
        }

		internal uint RtpRxPacketEarlyPeak
        {
            get;
            set;
        }

		internal uint RtpRxPacketErrorTotal
        {
            get;
            set;
        }

		internal uint RtpRxPacketErrorPeak
        {
            get;
            set;
        }

		internal uint RtpRxPacketLateTotal
        {
            get;
            set;
        }

		internal uint RtpRxPacketLatePeak
        {
            get;
            set;
        }

		internal uint RtpRxPacketOverlapTotal
        {
            get;
            set;
        }

		internal uint RtpRxPacketOverlapPeak
        {
            get;
            set;
        }

		internal uint RtpRxJitterAverage
        {
            get;
            set;
        }

		internal uint RtpRxJitterAveragePeak
        {
            get;
            set;
        }

		internal uint RtpRxJitterMaximum
        {
            get;
            set;
        }

		internal uint T38RxTotal
        {
            get;
            set;
        }

		internal uint T38RxMalformedTotal
        {
            get;
            set;
        }

		internal uint T38RxMalformedPeak
        {
            get;
            set;
        }

		internal uint T38RxRecoveredTotal
        {
            get;
            set;
        }

		internal uint T38RxRecoveredPeak
        {
            get;
            set;
        }

		internal uint T38RxLostTotal
        {
            get;
            set;
        }

		internal uint T38RxLostPeak
        {
            get;
            set;
        }

		/// <summary>
		/// Formats seconds as [days-]HH:MM:SS. Days appear only from 86400 up. For example, 59
		/// gives 00:00:59, 3725 gives 01:02:05, and 90061 gives 1-01:01:01.
		/// </summary>
		private string FormatDuration(int Duration)
		{
			// A negative value also takes this branch and keeps its sign. For example, -5 gives
			// "00:00:-05".
			if (Duration < 60)
			{
				return string.Format("00:00:{0:D2}", Duration);
			}
			if (Duration < 3600)
			{
				return string.Format("00:{0:D2}:{1:D2}", Duration / 60, Duration % 60);
			}
			if (Duration < 86400)
			{
				return string.Format("{0:D2}:{1:D2}:{2:D2}", Duration / 3600, Duration / 60 % 60, Duration % 60);
			}
			return string.Format("{0}-{1:D2}:{2:D2}:{3:D2}", new object[]
			{
				Duration / 86400,
				Duration / 3600 % 24,
				Duration / 60 % 60,
				Duration % 60
			});
		}
	}
}
