using System;

namespace XTest
{
    /// <summary>
    /// Maps numeric call-clearing, fax-status and disconnect codes to display text; each table is
    /// indexed directly by the code value, so entry order is the mapping.
    /// </summary>
    internal static class ResultCodes
    {
        /// <summary>
        /// Position equals the Q.850 cause value (entry 16 is cause 16), so unused values need a
        /// CauseUnknown placeholder; 128 entries cover 0 to 127, and inserting or removing one
        /// shifts every later cause.
        /// </summary>
        private static string[] s_CauseCodes = {	// ITU-T Recommendation Q.850
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.Cause001,			// Unallocated (unassigned) number
            Properties.Resources.Cause002,			// Network specified route is not to be used for this call
            Properties.Resources.Cause003,			// Network cannot reach destination
            Properties.Resources.Cause004,			// ISDN - send special dial tone
            Properties.Resources.Cause005,			// Misdialed routing prefix
            Properties.Resources.Cause006,			// ISDN - channel is unacceptable
            Properties.Resources.Cause007,			// ISDN - call awarded and being delivered in established channel
            Properties.Resources.Cause008,			// Preemption
            Properties.Resources.Cause009,			// Preemption - circuit reserved for reuse
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.Cause016,			// Normal call clearing
            Properties.Resources.Cause017,			// User busy
            Properties.Resources.Cause018,			// No user responding
            Properties.Resources.Cause019,			// No answer from user (user alerted)
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.Cause021,			// Call rejected
            Properties.Resources.Cause022,			// Number changed
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.Cause026,			// Non-selected user clearing
            Properties.Resources.Cause027,			// Destination out of order
            Properties.Resources.Cause028,			// Invalid number format (address incomplete)
            Properties.Resources.Cause029,			// Facility rejected
            Properties.Resources.Cause030,			// Response to status enquiry
            Properties.Resources.Cause031,			// Normal - unspecified
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.Cause034,			// No circuit/channel available
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.Cause038,			// Network out of order
            Properties.Resources.Cause039,			// Permanent frame mode connection out of service
            Properties.Resources.Cause040,			// Permanent frame mode connection operational
            Properties.Resources.Cause041,			// Temporary failure
            Properties.Resources.Cause042,			// Switching equipment congestion
            Properties.Resources.Cause043,			// Access information discarded
            Properties.Resources.Cause044,			// Requested circuit/channel not available
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.Cause046,			// Precedence call blocked
            Properties.Resources.Cause047,			// Resource unavailable - unspecified
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.Cause049,			// Quality of service unavailable
            Properties.Resources.Cause050,			// Requested facility not subscribed
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.Cause053,			// Outgoing calls barred within CUG
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.Cause055,			// Incoming calls barred within CUG
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.Cause057,			// Bearer capability not authorized
            Properties.Resources.Cause058,			// Bearer capability not presently available
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.Cause063,			// Service or option not available, unspecified
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.Cause065,			// Bearer capability not implemented
            Properties.Resources.Cause066,			// Channel type not implemented
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.Cause069,			// Requested facility not implemented
            Properties.Resources.Cause070,			// Only restricted digital bearer capability is available
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.Cause079,			// Service or option not implemented, unspecified
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.Cause081,			// Invalid call reference value
            Properties.Resources.Cause082,			// Identified channel does not exist
            Properties.Resources.Cause083,			// A suspended call exists, but this call identity does not
            Properties.Resources.Cause084,			// Call identity in use
            Properties.Resources.Cause085,			// No call suspended
            Properties.Resources.Cause086,			// Call having the requested call identity has been cleared
            Properties.Resources.Cause087,			// User not a member of CUG
            Properties.Resources.Cause088,			// Incompatible destination
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.Cause090,			// Non-existent CUG
            Properties.Resources.Cause091,			// Invalid transit network selection
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.Cause095,			// Invalid message, unspecified
            Properties.Resources.Cause096,			// Mandatory information element is missing
            Properties.Resources.Cause097,			// Message type non-existent or not implemented
            Properties.Resources.Cause098,			// Message not compatible with call state or message type non-existent or not implemented
            Properties.Resources.Cause099,			// Information element /parameter non-existent or not implemented
            Properties.Resources.Cause100,			// Invalid information element contents
            Properties.Resources.Cause101,			// Message not compatible with call state
            Properties.Resources.Cause102,			// Recovery on timer expired
            Properties.Resources.Cause103,			// Parameter non-existent or not implemented - passed on
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.Cause111,			// Protocol error, unspecified
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.CauseUnknown,		// Cause value undefined
            Properties.Resources.Cause127,			// Interworking, unspecified
        };

        // .Net/CAS error codes (FCR_STATUS_*)
        private static string[] s_FaxErrorCodes = { // The status/error code from the fax negotiation
            Properties.Resources.FaxStatusSuccess,			// Ok - no error
            Properties.Resources.FaxStatusNoEnergyDetected,	// No energy detected
            Properties.Resources.FaxStatusTimeoutNoResponse,// Timeout - no response
            Properties.Resources.FaxStatusRetryNoResponse,	// Retry - no response
            Properties.Resources.FaxStatusRepeatsExceeded,	// Response repeats exceeded
            Properties.Resources.FaxStatusUnexpectedMessage,// Unexpected message
            Properties.Resources.FaxStatusUnexpectedEnd,	// Unexpected end
            Properties.Resources.FaxStatusUnsupported,		// Unsupported modulation
            Properties.Resources.FaxStatusTrainingError,	// Error on trainging
            Properties.Resources.FaxStatusTrainingError,	// 2nd error on trainging
            Properties.Resources.FaxStatusReceiveCorruptedData,	// Received corrupted data
            Properties.Resources.FaxStatusUnexpectedDisconnect,	// Unexpected disconnect
            Properties.Resources.FaxStatusActiveDisconnect,	// Active disconnect
            Properties.Resources.FaxStatusIncompatibleFeatures,	// Incompatible page features 
            Properties.Resources.FaxStatusIncompatibleFeatures,	// Incompatible page formats 
            Properties.Resources.FaxStatusTimeoutOnCommand,	// Timeout on command 
            Properties.Resources.FaxStatusRetryOnCommand,	// Retry on command 
            Properties.Resources.FaxStatusTimeoutOnCommand,	// 2nd timeout on command 
            Properties.Resources.FaxStatusRetryOnCommand,	// 2nd retry on command
            Properties.Resources.FaxStatusNoFaxDetected,	// Unable to detect T-30 preamble 
            Properties.Resources.FaxStatusSupervisoryTimeout,	// Supervisory operation timeout 
            Properties.Resources.FaxStatusIllegalData,		// Illegal data encountered 
            Properties.Resources.FaxStatusTooManyRetries,	// 1 Too many Repeats 
            Properties.Resources.FaxStatusTooManyRetries,	// 2 Too many Repeats 
            Properties.Resources.FaxStatusTooManyRetries,	// 3 Too many Repeats 
            Properties.Resources.FaxStatusTooManyRetries,	// 4 Too many Repeats 
            Properties.Resources.FaxStatusTooManyRetries,	// 5 Too many Repeats 
            Properties.Resources.FaxStatusTooManyRetries,	// 6 Too many Repeats 
            Properties.Resources.FaxStatusTooManyRetries,	// 7 Too many Repeats 
            Properties.Resources.FaxStatusTooManyRetries,	// 8 Too many Repeats 
            Properties.Resources.FaxStatusTooManyRetries,	// 9 Too many Repeats 
            Properties.Resources.FaxStatusTooManyRetries,	// 10 Too many Repeats 
            Properties.Resources.FaxStatusTooManyRetries,	// 11 Too many Repeats 
            Properties.Resources.FaxStatusUnsupported,		// Failure to resolve Meta Message request 
            Properties.Resources.FaxStatusUnsupported,		// Renegotiation request 
            Properties.Resources.FaxStatusUnsupported,		// Message contains unsupported capabilities 
            Properties.Resources.FaxStatusReceiveCorruptedData,	// Receive CRC violation of HDLC frame 
            Properties.Resources.FaxStatusUnsupportedCoding,// Unsupported data encoding (T.4)			
            Properties.Resources.FaxStatusInvalidCoding,	// Invalid data encoding (T.4) 
            Properties.Resources.FaxStatusIncompatibleData,	// Incompatible data format 
            Properties.Resources.FaxStatusApplicationTimeout,	// Unattended (CAS) Application data timeout 
            Properties.Resources.FaxStatusUnspecified,		// Unspecified error
            Properties.Resources.FaxStatusSpeedTooLow,		// Minimum TCF speed too low for local environment.
            Properties.Resources.FaxStatusExceedOverhead,	// Throughput is exceeded overhead
            Properties.Resources.FaxStatusTimeoutNoData };	// Transmit timeout no data
        /// <summary>
        /// Indexed by the disconnect reason number, so gaps hold CauseUnknown to keep later entries
        /// aligned; several entries reuse Q.850 or fax-status text for the same meaning.
        /// </summary>
        private static string[] s_DisconnectReasonCodes = { // Retail disconnect reason codes from WinFax
            Properties.Resources.Cause016,					// Normal disconnect
            Properties.Resources.FaxStatusActiveDisconnect,	// User disconnect
            Properties.Resources.Cause017,					// Remote busy
            Properties.Resources.Cause021,					// Call rejected
            Properties.Resources.Cause018,					// No response
            Properties.Resources.Cause019,
            Properties.Resources.Cause003,					// Cannot reach number
            Properties.Resources.Cause028,					// Invalid number
            Properties.Resources.Cause022,					// Number has changed
            Properties.Resources.Cause034,					// No circuit available
            Properties.Resources.DisconnectReasonCableError,	// Cable error
            Properties.Resources.DisconnectReasonProtocolError,	// Protocol error
            Properties.Resources.CauseUnknown,
            Properties.Resources.Cause001,					// Non-assigned number
            Properties.Resources.DisconnectReasonOtherApp,	// Other application disconnect
            Properties.Resources.DisconnectReasonDataChannel,	// Data channel disconnect
            Properties.Resources.FaxStatusNoFaxDetected,	// No voice detected
            Properties.Resources.FaxStatusTrainingError,	// Training failure
            Properties.Resources.DisconnectReasonFaxRemoteAbort,// Remote abort
            Properties.Resources.DisconnectReasonFaxLocalAbort,	// Local abort
            Properties.Resources.CauseUnknown,				// Incompatible features
            Properties.Resources.CauseUnknown,				// Minimum transmission speed
            Properties.Resources.CauseUnknown,
            Properties.Resources.CauseUnknown,
            Properties.Resources.CauseUnknown,
            Properties.Resources.CauseUnknown,
            Properties.Resources.CauseUnknown,
            Properties.Resources.DisconnectReasonConnectTimeout,	// Secure connect timeout
            Properties.Resources.DisconnectReasonNoSecureFax,	// No secure fax
            Properties.Resources.DisconnectReasonPartialErrors,	// Partially received page (too many errors)
            Properties.Resources.DisconnectReasonSITDetected,	// SIT tone detected
            Properties.Resources.DisconnectReasonFaxOnlyVoice,	// Voice on fax only line
        };

        /// <summary>
        /// Returns the cause text, appending the decimal and hex value whenever the text would
        /// otherwise read only as unknown, so the raw code stays visible.
        /// </summary>
        internal static string GetCauseText(byte Cause) {
            string Text;

            // A byte is never negative, so only values 128 to 255 take this branch, for example
            // 200 gives "<unknown text> (200/0xc8)".
            if ((Cause < 0) || (Cause >= s_CauseCodes.Length))
                Text = String.Format("{0} ({1}/0x{2:x2})", Properties.Resources.CauseUnknown,
                    Cause, Cause);
            else if (s_CauseCodes[Cause].Equals(Properties.Resources.CauseUnknown))
                Text = String.Format("{0} ({1}/0x{2:x2})", s_CauseCodes[Cause],
                    Cause, Cause);
            else
                Text = s_CauseCodes[Cause];
            // A placeholder entry compares equal to CauseUnknown, so a defined gap such as cause
            // 10 also prints its number as "(10/0x0a)".
            return Text;
        }

        /// <summary>
        /// Index is the fax status code; out-of-range codes use FaxStatusUnknown with the value,
        /// while in-range entries print plain text even when several codes share a message.
        /// </summary>
        internal static string GetFaxResultText(byte FaxResult) {
            string Text;

            // With 45 entries, codes 45 to 255 are the ones reported as unknown with their number.
            if ((FaxResult < 0) || (FaxResult >= s_FaxErrorCodes.Length))
                Text = String.Format("{0} ({1}/0x{2:x2})", Properties.Resources.FaxStatusUnknown,
                    FaxResult, FaxResult);
            else
                Text = s_FaxErrorCodes[FaxResult];
            return Text;
        }

        /// <summary>
        /// Takes an int, so negative values are possible here and print as unknown with the decimal
        /// value only.
        /// </summary>
        internal static string GetDisconnectReasonText(int Reason) {
            string Text;

            // Both a negative reason and one past the table end fall back to the unknown text, for
            // example 40 gives "<unknown text> (40)".
            if ((Reason < 0) || (Reason >= s_DisconnectReasonCodes.Length))
                Text = String.Format("{0} ({1})", Properties.Resources.DisconnectReasonUnknown,
                    Reason);
            else
                Text = s_DisconnectReasonCodes[Reason];
            return Text;
        }
    }
}
