// Stand-in for the SDK's native library: the SIP messages of calls on the simulated SIP line,
// written as SIP text from the calls' numbers and names.
using System;
using static XCsdk.net.XCwrapper;

namespace XCsdk.net.Simulation
{
    /// <summary>One SIP message as one end of a call saw it.</summary>
    internal class SipEntry
    {
        internal string Text;
        internal bool Received;
    }

    /// <summary>
    /// The SIP dialog of a call and its far end: From is the inviting end, To the number it
    /// invited.
    /// </summary>
    internal partial class SipDialog
    {
        internal const string Host = "127.0.0.1";
        const string UserAgent = "XTest SDK stand-in";
        // RTP payload type and SDP name per XCwrapper.Codec value (Unknown and PlatformDefined send G.711 A-law).
        static readonly int[] s_Payload = { 8, 8, 8, 0, 3, 96, 9, 18, 97, 98, 14 };
        static readonly string[] s_Name = { "PCMA", "PCMA", "PCMA", "PCMU", "GSM", "L16", "G722", "G729", "iLBC", "speex", "MPA" };
        readonly Call m_Inviter;
        readonly string m_From, m_To, m_CallId;

        internal SipDialog(Call Inviter, string Number)
        {
            m_Inviter = Inviter;
            m_From = Address(Inviter.OwnName, Inviter.OwnNumber) + ";tag=" + Inviter.Handle.ToInt64().ToString("x");
            m_To = Address(Inviter.Text(CallPropertyType.CalledName), Number);
            m_CallId = Guid.NewGuid().ToString("N") + "@" + Host;
        }

        static string Address(string Name, string Number)
        {
            return (string.IsNullOrEmpty(Name) ? "" : "\"" + Name + "\" ") + "<sip:" + Number + "@" + Host + ">";
        }

        /// <summary>
        /// Sends a message from one end to the other (either may be missing: the network answers
        /// a call nobody takes). Each end on the SIP line keeps it, and gets SIPSignaling where the
        /// line reports SIP signalling.
        /// </summary>
        internal static void Send(Call From, Call To, string StartLine, string Method, bool Sdp, uint Cause)
        {
            Call known = From ?? To;
            SipDialog dialog = known.Dialog;
            if (!known.Line.Sip || dialog == null)
                return;
            bool request = !StartLine.StartsWith("SIP/2.0");
            bool reversed = request && From != null && From != dialog.m_Inviter;
            string text = StartLine + "\r\nVia: SIP/2.0/UDP " + Host + ":5060;branch=z9hG4bK" + Guid.NewGuid().ToString("N").Substring(0, 10)
                + "\r\nFrom: " + (reversed ? dialog.m_To : dialog.m_From)
                + "\r\nTo: " + (reversed ? dialog.m_From : dialog.m_To)
                + "\r\nCall-ID: " + dialog.m_CallId
                + "\r\nCSeq: " + ((Method == "BYE") ? 2 : 1) + " " + Method;
            if (From != null)
                text += "\r\nContact: <sip:" + From.OwnNumber + "@" + Host + ":5060>\r\nUser-Agent: " + UserAgent;
            if (Cause != 0)
                text += "\r\nReason: Q.850;cause=" + Cause;
            string body = "";
            if (Sdp)
            {
                CodecInfo codec = From.Codec;
                int n = (int)codec.Codec < s_Payload.Length ? (int)codec.Codec : 0;
                int payload = (int)From.Get(CallPropertyType.CodecPayloadType, (uint)s_Payload[n]);
                body = "v=0\r\no=- " + From.Handle + " 1 IN IP4 " + Host + "\r\ns=-\r\nc=IN IP4 " + Host + "\r\nt=0 0\r\nm=audio "
                    + (20000 + 2 * (From.Handle.ToInt64() & 0xFFF)) + " RTP/AVP " + payload + "\r\na=rtpmap:" + payload + " " + s_Name[n] + "/"
                    + (codec.SampleRate != 0 ? codec.SampleRate : 8000) + "\r\n";
                text += "\r\nContent-Type: application/sdp";
            }
            text += "\r\nContent-Length: " + body.Length + "\r\n\r\n" + body;
            Keep(From, text, false);
            Keep(To, text, true);
        }

        static void Keep(Call Call, string Text, bool Received)
        {
            if (Call == null || !Call.Line.Sip)
                return;
            Call.Sip.Add(new SipEntry { Text = Text, Received = Received });
            if (Call.Line.ReportSip)
                Call.Post(Event.SIPSignaling, (uint)Call.Sip.Count);
        }
    }
}
