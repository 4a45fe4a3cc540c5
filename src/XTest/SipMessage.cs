/*
 * Parses one SIP message text into read-only properties in a single pass inside the constructor.
 * The text is split into CRLF lines. The first line decides whether the message is a response or
 * an INVITE. Header lines fill From, To, Contact and User-Agent. After the first empty line the
 * body is scanned for SDP connection and media lines, but only if an earlier Content-Type header
 * named SDP. CallingName and CalledName derive display names from From and To through GetName on
 * every read.
 */
using System;

namespace XTest
{
    internal class SipMessage
    {
		// INVITE     = REGINV_INVITE_METHOD
		// ACK        = REGINV_ACK_METHOD
		// re-INVITE  = REGINV_REINVITE_METHOD
		// BYE        = REGINV_BYE_METHOD 
        // CANCEL     = REGINV_CANCEL_METHOD
        //
        // SIP/2.0			(REGINV_SIP2_PROTOCOL)
        // SIP-Error		(REGINV_REQUEST_ERROR on message)
        // From:			(REGINV_FROM_HDR)
        // To:				(REGINV_TO_HDR)
        // Call-Id:			(REGINV_CALL_ID_HDR)
        // CSeq:			(REGINV_CSEQUENCE_HDR)
        // Contact:			(REGINV_CONTACT_HDR)
        // Reason:			(REGINV_REASON_HDR)
        // Content-Length:	(REGINV_CONTENT_LEN_HDR)
        // Content-Type:	(REGINV_CONTENT_TYPE_HDR)
        //	application/sdp	(REGINV_C_TPYE_SDP)
        //
		private const string	SipInviteMarker = "INVITE";
		/// <summary>
		/// Responses are recognised by this prefix on the first line; the rest of that line is the
		/// status code and reason phrase.
		/// </summary>
		private const string	SipResponseMarker = "SIP/2.0";
        private const string    HeaderReason = "Reason:";
        /// <summary>
        /// Only a Reason header whose first ';'-separated field starts with this value is copied
        /// into ReasonQ850.
        /// </summary>
        private const string    HeaderReasonQ850 = "Q.850";
        private const string    HeaderContentType = "Content-Type:";
        private const string    HeaderContact = "Contact:";
        private const string    HeaderUserAgent = "User-Agent:";
        private const string    HeaderFrom = "From:";
        private const string    HeaderTo = "To:";
        private const string    ContentTypeSdp = "application/sdp";
        private const string    SdpTypeConnection = "c=";
        private const string    SdpTypeMedia = "m=";
        internal SipMessage(DateTime Timestamp, string Message, bool bReceived, string Transport) {
			// Messages are separated by CRLF
			string	MessageSeparator = '\r' + "\n";
			// Set only by a Content-Type value equal to application/sdp after leading spaces; a
			// value with parameters appended does not match, and the body is then left unparsed.
			bool	bContentTypeSdp = false;
            // Becomes true at the first empty line and stays true, so every later line, even
            // another empty one, is treated as body.
            bool    bBlank = false;

			// Save the current timestamp
			this.Timestamp = Timestamp;

			// Record the direction
			Received = bReceived;

			// Separate the headers
			Headers = Message.Split(new string[] {MessageSeparator}, StringSplitOptions.None);

            // Prepare defaults
            UserAgent = "";
            // Empty strings rather than null, so these can be read when the header or SDP line is
            // absent; ResponseText and ReasonQ850 get no such default and stay null unless found.
            Contact = "";
            MediaIpAddress = "";
            MediaPort = "";
            From = "";
            To = "";

            // See if we got at least one line
            if (Headers.Length > 0) {
                // See if the first header is valid for a response
                Response = Headers[0].StartsWith(SipResponseMarker);
                if (Response) {

                    // See if the response was an error
                    String StatusCode = Headers[0].Substring(SipResponseMarker.Length).TrimStart(new char[]{' '});

                    // Only a status starting above '2' (3xx to 6xx) is kept, so ResponseText stays
                    // null for provisional and success replies; a first line of SIP/2.0 486 Busy
                    // Here gives 486 Busy Here.
                    if (StatusCode[0] > '2') {
                        ResponseText = StatusCode;
                    }
                }

                // See if the first header is valid for an invite
                Invite = Headers[0].StartsWith(SipInviteMarker);
            }

			// Parse interesting information
			foreach (string Header in Headers) {
                // The Reason header is read only for error responses, and this test is not limited
                // to the header section.
                if (Response && Header.StartsWith(HeaderReason) && !String.IsNullOrEmpty(ResponseText)) {
                    string[] fields = Header.Substring(HeaderReason.Length).TrimStart(new char[]{' '}).Split(new char[]{';'});

                    if (fields[0].StartsWith(HeaderReasonQ850)) {
                        ReasonQ850 = "";

                        // The remaining fields are joined with no separator:
                        // Q.850;cause=17;text="User busy" yields cause=17text="User busy".
                        for (int n = 1; n < fields.Length; n++) {
                            ReasonQ850 += fields[n];
                        }
                    }
                }

                if (Header.Length == 0) {
                    // Empty line means the rest is content
                    bBlank = true;
                }

                if (bBlank == false) {
                    // Headers
                    if (Header.StartsWith(HeaderContact)) {
                        // Header names are matched case-sensitively at the start of the line, and
                        // a repeated header overwrites the earlier value.
                        Contact = Header.Substring(HeaderContact.Length).TrimStart(new char[]{' '});
                    }
                    else if (Header.StartsWith(HeaderContentType)) {
                        if (Header.Substring(HeaderContentType.Length).TrimStart(new char[] {' '}).Equals(ContentTypeSdp)) {
                            bContentTypeSdp = true;
					    }
                    }
                    else if (Header.StartsWith(HeaderUserAgent)) {
                        UserAgent = Header.Substring(HeaderUserAgent.Length).TrimStart(new char[]{' '});
                    }
                    else if (Header.StartsWith(HeaderFrom)) {
                        From = Header.Substring(HeaderFrom.Length).TrimStart(new char[]{' '});
                    }
                    else if (Header.StartsWith(HeaderTo)) {
                        To = Header.Substring(HeaderTo.Length).TrimStart(new char[]{' '});
                    }
                }
                else {
                    // Content
                    if (bContentTypeSdp) {
                        if (Header.StartsWith(SdpTypeConnection)) {
                            // Extract the media IP address
                            string[]  ConnectionValues = Header.Substring(SdpTypeConnection.Length).Split(new char[] {' '});
                            // A connection line has the form c=<nettype> <addrtype> <address>, so
                            // the third field is the address; shorter lines are ignored and a
                            // later c= line replaces an earlier one.
                            if (ConnectionValues.Length >= 3) {
                                MediaIpAddress = ConnectionValues[2];
                            }
                        }
                        else if (Header.StartsWith(SdpTypeMedia)) {
                            // Extract the media port
                            string[]  MediaValues = Header.Substring(SdpTypeMedia.Length).Split(new char[] {' '});
                            // An SDP media line is "m=<media> <port> ...", so the second field is
                            // the port.
                            if (MediaValues.Length >= 2) {
                                MediaPort = MediaValues[1];
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the text before '&lt;' with trailing spaces and enclosing double quotes removed,
        /// so "Front Desk" &lt;sip:100@host&gt; gives Front Desk. The result is empty when the
        /// value is null, has no '&lt;', or starts with '&lt;'.
        /// </summary>
        private string GetName(string Uri) {
            string Name = "";

            if (Uri != null) {
                int     n = Uri.IndexOf('<');

                if (n > 0) {
                    Name = Uri.Substring(0, n);
                    Name = Name.TrimEnd(new char[]{' '});
                    Name = Name.TrimStart(new char[]{'\"'});
                    Name = Name.TrimEnd(new char[]{'\"'});
                }

            }
            return Name;
        }

        internal DateTime Timestamp { get; private set; }
        internal bool Received { get; private set; }
        internal bool Response { get; private set; }
        internal bool Invite { get; private set; }
        internal string ResponseText { get; private set; }
        internal string ReasonQ850 { get; private set; }
        internal string[] Headers { get; private set; }
        internal string UserAgent { get; private set; }
        internal string Contact { get; private set; }
        internal string From { get; private set; }
        internal string To { get; private set; }
        internal string MediaIpAddress { get; private set; }
        internal string MediaPort { get; private set; }
        internal string CallingName { get { return(GetName(From)); } }
        internal string CalledName { get { return(GetName(To)); } }
    }
}
