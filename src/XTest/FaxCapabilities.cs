/*
 * Turns the capability bytes of a received fax DIS signal into a list of readable descriptions.
 * The single static Decode method walks the array one byte at a time, treating each index as one
 * frame of the signal. It tests single bits or small bit groups of each byte with masks. Each
 * matching description goes through Report.ToXml before it is appended, so callers get the
 * converted strings in the same order as the tests in the code. The class holds no state, so calls
 * are independent and need no setup beyond the byte array.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace XTest
{
    /// <summary>
    /// Class used to decode different capabilities of the receiver
    /// </summary>
    internal class FaxCapabilities
    {
      
        /// <summary>
        /// Method used to decode the fax capabilities received.
        /// </summary>
        /// <param name="Capabilities">
        /// Byte array containing the different capabilities received in the DIS signal.
        /// </param>
        /// <returns>
        /// An array of strings describing the capabilities.
        /// </returns>
        internal static string[] Decode(byte[] Capabilities)
        {
            // Results build up here in test order: frame 1 first, then each later frame, and
            // within a frame in the order the masks are written. A caller that displays the array
            // therefore sees related capabilities grouped by frame.
            List<string> return_value = new List<string>();
            // Each frame block is guarded by its own length check, so a short array stops decoding
            // after its last byte instead of reading past the end. An empty array gives an empty
            // result, and a null array throws on this first Length access. Bytes beyond index 15
            // are never read.
            if (Capabilities.Length > 0) // Frame 1
            {
                // The trailing bit numbers follow from byte index i and mask 1<<j as bit 8*i + j +
                // 1. Here index 0 with mask 0x20 (1<<5) gives bit 6. Later, index 1 with mask 0x1
                // gives bit 9, and index 3 with mask 0x40 gives bit 31.
                if ((Capabilities[0] & 0x20) != 0) //bit 6
                    return_value.Add(Report.ToXml("V.8 capabilities"));
                // This test is inverted compared with the flags around it: the description is
                // added when bit 7 is clear. A first byte of 0x00 reports the 256-octet
                // preference, while 0x40 suppresses it.
                if ((Capabilities[0] & 0x40) == 0) //bit 7
                    return_value.Add(Report.ToXml("256 octets preferred"));
            }
            if (Capabilities.Length > 1) // Frame 2
            {
                // Frame 2 mixes independent flags with one four-bit field. Each flag adds its own
                // entry, and the field, decoded by the switch below, adds at most one.
                if ((Capabilities[1] & 0x1) != 0)
                    return_value.Add(Report.ToXml("Ready to transmit a facsimile document (polling)")); //bit 9
                if ((Capabilities[1] & 0x2) != 0)
                    return_value.Add(Report.ToXml("Receiver fax operation")); //bit 10
                // The four bits under 0x3C are compared as one value, not tested one by one. For
                // example, a byte of 0x6C masks to 0x2C, which selects the 14.400 entry. The same
                // byte also has 0x40 set, so the 200 x 200 entry follows from the later test. Only
                // five of the sixteen possible masked values have a case; any other value adds no
                // speed entry.
                switch (Capabilities[1] & 0x3C)
                {
                    case 0x0: return_value.Add(Report.ToXml("Max 2.400 Bits/s (V.27 ter fall-back mode)")); break; // bits 11, 12, 13, 14
                    case 0x8: return_value.Add(Report.ToXml("Max 4.800 Bits/s (V.27 ter)")); break;
                    case 0x4: return_value.Add(Report.ToXml("Max 9.600 Bits/s (V.29)")); break;
                    case 0xC: return_value.Add(Report.ToXml("Max 9.600 Bits/s (V.27 ter and V.29 ")); break;
                    case 0x2C: return_value.Add(Report.ToXml("Max 14.400 Bits/s (V.27 ter, V.29, and V.17)")); break; // V.17: bits 11, 12, 14
                }
                if ((Capabilities[1] & 0x40) != 0)
                    return_value.Add(Report.ToXml("200 DPI x 200 LPI")); //bit 15
                if ((Capabilities[1] & 0x80) != 0)
                    return_value.Add(Report.ToXml("Two-dimensional coding capability")); //bit 16
            }
            // Frame 3 holds only multi-bit fields, each decoded by a switch on its masked value:
            // scan line width (bits 17-18), recording length (bits 19-20) and minimum scan line
            // time (bits 21-23).
            if (Capabilities.Length > 2) // Frame 3
            {
                // A masked value of 0x3 matches no case, so a byte with both low bits set adds no
                // scan line length entry. A value of 0x1 gives the two-length entry.
                switch (Capabilities[2] & 0x3)
                {
                    case 0x0: return_value.Add(Report.ToXml("Scan line length 215 mm")); break; // bits 17, 18
                    case 0x2: return_value.Add(Report.ToXml("Scan line length 215, 255 and 303 mm")); break;
                    case 0x1: return_value.Add(Report.ToXml("Scan line length 215 and 255 mm")); break;
                }
                // As above, a masked value of 0xC falls through with no entry. A byte of 0x08
                // selects the unlimited recording length.
                switch (Capabilities[2] & 0xC)
                {
                    case 0x0: return_value.Add(Report.ToXml("Recording length: A4 (297 mm)")); break; // bits 19, 20
                    case 0x8: return_value.Add(Report.ToXml("Recoding length: Unlimited ")); break;
                    case 0x4: return_value.Add(Report.ToXml("Recording length: A4 (297 mm) and B4 (364 mm")); break;
                }
                // All eight values of this three-bit field have a case, so any third byte yields
                // exactly one scan line time entry. For example, a byte of 0x50 masks to 0x50 and
                // reports 40 ms with T7.7 at half of T3.85.
                switch (Capabilities[2] & 0x70)
                {
                    case 0x0: return_value.Add(Report.ToXml("Minimum scanline time capability: 20 ms at 3.85 l/mm: T7.7 = T3.85")); break; // bits 21, 22, 23
                    case 0x40: return_value.Add(Report.ToXml("Minimum scanline time capability: 40 ms at 3.85 l/mm: T7.7 = T3.85 ")); break;
                    case 0x20: return_value.Add(Report.ToXml("Minimum scanline time capability: 10 ms at 3.85 l/mm: T7.7 = T3.85 ")); break;
                    case 0x10: return_value.Add(Report.ToXml("Minimum scanline time capability: 05 ms at 3.85 l/mm: T7.7 = T3.85")); break;
                    case 0x60: return_value.Add(Report.ToXml("Minimum scanline time capability: 10 ms at 3.85 l/mm: T7.7 = 1/2 T3.85 ")); break;
                    case 0x30: return_value.Add(Report.ToXml("Minimum scanline time capability: 20 ms at 3.85 l/mm: T7.7 = 1/2 T3.85 ")); break;
                    case 0x50: return_value.Add(Report.ToXml("Minimum scanline time capability: 40 ms at 3.85 l/mm: T7.7 = 1/2 T3.85 ")); break;
                    case 0x70: return_value.Add(Report.ToXml("Minimum scanline time capability: 00 ms at 3.85 l/mm: T7.7 = T3.85 ")); break;
                }
            }
            // Frame 4 examines only three single bits. Any other bits set in this byte leave the
            // result unchanged.
            if (Capabilities.Length > 3) // Frame 4
            {
                if ((Capabilities[3] & 0x2) != 0)
                    return_value.Add(Report.ToXml("Uncompressed mode")); //bit 26
                if ((Capabilities[3] & 0x4) != 0)
                    return_value.Add(Report.ToXml("Error correction mode")); // Bit 27
                if ((Capabilities[3] & 0x40) != 0)
                    return_value.Add(Report.ToXml("T.6 coding capability")); // bit 31
            }
            // Frame 5 holds six independent flags. Each adds its own entry, so a byte of 0x3F adds
            // all six descriptions.
            if (Capabilities.Length > 4) // Frame 5
            {
                if ((Capabilities[4] & 0x1) != 0)
                    return_value.Add(Report.ToXml("Field not valid capability")); // bit 33
                if ((Capabilities[4] & 0x2) != 0)
                    return_value.Add(Report.ToXml("Multiple selective polling capability")); // bit 34
                if ((Capabilities[4] & 0x4) != 0)
                    return_value.Add(Report.ToXml("Polled Subaddress")); // bit 35
                if ((Capabilities[4] & 0x8) != 0)
                    return_value.Add(Report.ToXml("T.43 coding")); // bit 36
                if ((Capabilities[4] & 0x10) != 0)
                    return_value.Add(Report.ToXml("Plane interleave")); // bit 37
                if ((Capabilities[4] & 0x20) != 0)
                    return_value.Add(Report.ToXml("Voice coding with 32 kbit/s ADPCM (Rec. G.726)")); // bit 38
            }
            // The resolution flags in frame 6 are independent, so several can appear together. A
            // byte of 0x07 adds the 200 x 400, 300 x 300 and 400 x 400 entries in that order.
            if (Capabilities.Length > 5) // Frame 6
            {
                if ((Capabilities[5] & 0x1) != 0)
                    return_value.Add(Report.ToXml("200 DPI x 400 LPI")); // bit 41
                if ((Capabilities[5] & 0x2) != 0)
                    return_value.Add(Report.ToXml("300 DPI x 300 LPI")); // bit 42
                if ((Capabilities[5] & 0x4) != 0)
                    return_value.Add(Report.ToXml("400 DPI x 400 LPI")); // bit 43
                if ((Capabilities[5] & 0x8) != 0)
                    return_value.Add(Report.ToXml("Inch-based resolution preferred ")); // bit 44
                if ((Capabilities[5] & 0x10) != 0)
                    return_value.Add(Report.ToXml("Metric-based resolution preferred")); // bit 45
                // Unlike the flags around it, bit 46 adds an entry whenever a sixth byte exists:
                // set gives the halved T15.4 text and clear gives the equal one. So a sixth byte
                // of 0x00 still contributes this one entry.
                return_value.Add(Report.ToXml("Minimum scan line time capability for higher resolutions:" + ((Capabilities[5] & 0x20) != 0 ? "T15.4 = 1/2 T7.7" : "T15.4 = T7.7"))); // bit 46
                if ((Capabilities[5] & 0x40) != 0)
                    return_value.Add(Report.ToXml("Selective polling ")); // bit 47
            }
            if (Capabilities.Length > 6) // Frame 7
            {
                if ((Capabilities[6] & 0x1) != 0)
                    return_value.Add(Report.ToXml("Subaddressing capability")); // bit 49
                if ((Capabilities[6] & 0x2) != 0)
                    return_value.Add(Report.ToXml("Password ")); // bit 50
                if ((Capabilities[6] & 0x4) != 0)
                    return_value.Add(Report.ToXml("Ready to transmit a data file (polling)")); // bit 51
                if ((Capabilities[6] & 0x10) != 0)
                    return_value.Add(Report.ToXml("Binary File Transfer (BFT)")); // bit 53
                if ((Capabilities[6] & 0x20) != 0)
                    return_value.Add(Report.ToXml("Document Transfer Mode (DTM)")); // bit 54
                if ((Capabilities[6] & 0x40) != 0)
                    return_value.Add(Report.ToXml("Electronic Data Interchange (EDI)")); // bit 55
            }
            // Frame 8 tests four single bits. Each one that is set adds its own description, and
            // other bits in the byte add nothing.
            if (Capabilities.Length > 7) // Frame 8
            {
                if ((Capabilities[7] & 0x1) != 0)
                    return_value.Add(Report.ToXml("Basic Transfer Mode (BTM)")); // bit 57
                if ((Capabilities[7] & 0x4) != 0)
                    return_value.Add(Report.ToXml("Ready to transmit a character or mixed mode document (polling) ")); // bit 59
                if ((Capabilities[7] & 0x8) != 0)
                    return_value.Add(Report.ToXml("Character mode")); // bit 60
                if ((Capabilities[7] & 0x40) != 0)
                    return_value.Add(Report.ToXml("Mixed mode (Annex E/T.4)")); // bit 63
            }
            // Frame 9 contains a two-way test on bit 67, so any ninth byte contributes a duplex
            // entry, whatever its other flags.
            if (Capabilities.Length > 8) // Frame 9
            {
                if ((Capabilities[8] & 0x1) != 0)
                    return_value.Add(Report.ToXml("Processable mode 26 (Rec. T.505)")); // bit 65
                if ((Capabilities[8] & 0x2) != 0)
                    return_value.Add(Report.ToXml("Digital network capability")); // bit 66
                // Either branch appends exactly one entry. A ninth byte of 0x00 therefore still
                // reports half-duplex operation only, while 0x04 reports duplex and half-duplex.
                if ((Capabilities[8] & 0x4) != 0)
                    return_value.Add(Report.ToXml("Duplex  and half-duplex operation")); // bit 67
                else
                    return_value.Add(Report.ToXml("Half-duplex operation only ")); // bit 67
                if ((Capabilities[8] & 0x8) != 0)
                    return_value.Add(Report.ToXml("JPEG coding")); // bit 68
                if ((Capabilities[8] & 0x10) != 0)
                    return_value.Add(Report.ToXml("Full colour mode")); // bit 69
                if ((Capabilities[8] & 0x40) != 0)
                    return_value.Add(Report.ToXml("12 bits/pel component")); // bit 71
            }
            // Frame 10 holds seven independent flags, masks 0x1 through 0x40. A byte of 0x18 adds
            // both the North American Letter and Legal entries.
            if (Capabilities.Length > 9) // Frame 10
            {
                if ((Capabilities[9] & 0x1) != 0)
                    return_value.Add(Report.ToXml("No subsampling (1:1:1)")); // bit 73
                if ((Capabilities[9] & 0x2) != 0)
                    return_value.Add(Report.ToXml("Custom illuminant")); // bit 74
                if ((Capabilities[9] & 0x4) != 0)
                    return_value.Add(Report.ToXml("Custom gamut range")); // bit 75
                if ((Capabilities[9] & 0x8) != 0)
                    return_value.Add(Report.ToXml("North American Letter (215.9 × 279.4 mm) capability")); // bit 76
                if ((Capabilities[9] & 0x10) != 0)
                    return_value.Add(Report.ToXml("North American Legal (215.9 × 355.6 mm) capability")); // bit 77
                if ((Capabilities[9] & 0x20) != 0)
                    return_value.Add(Report.ToXml("Single-progression sequential coding (Rec. T.85) basic capability")); // bit 78
                if ((Capabilities[9] & 0x40) != 0)
                    return_value.Add(Report.ToXml("Single-progression sequential coding (Rec. T.85) optional L0 capability")); // bit 79
            }
            // Frame 11 is decoded the same way: every mask from 0x1 to 0x40 is a separate flag
            // that adds its own entry.
            if (Capabilities.Length > 10) // Frame 11
            {
                if ((Capabilities[10] & 0x1) != 0)
                    return_value.Add(Report.ToXml("HKM key management capability")); // bit 81
                if ((Capabilities[10] & 0x2) != 0)
                    return_value.Add(Report.ToXml("RSA key management capability")); // bit 82
                if ((Capabilities[10] & 0x4) != 0)
                    return_value.Add(Report.ToXml("Override capability")); // bit 83
                if ((Capabilities[10] & 0x8) != 0)
                    return_value.Add(Report.ToXml("HFX40 cipher capability")); // bit 84
                if ((Capabilities[10] & 0x10) != 0)
                    return_value.Add(Report.ToXml("Alternative cipher number 2 capability")); // bit 85
                if ((Capabilities[10] & 0x20) != 0)
                    return_value.Add(Report.ToXml("Alternative cipher number 3 capability")); // bit 86
                if ((Capabilities[10] & 0x40) != 0)
                    return_value.Add(Report.ToXml("HFX40-I hashing capability")); // bit 87
            }
            if (Capabilities.Length > 11) // Frame 12
            {
                if ((Capabilities[11] & 0x1) != 0)
                    return_value.Add(Report.ToXml("Alternative hashing system number 2 capability")); // bit 89
                if ((Capabilities[11] & 0x2) != 0)
                    return_value.Add(Report.ToXml("Alternative hashing system number 3 capability")); // bit 90
                if ((Capabilities[11] & 0x8) != 0)
                    return_value.Add(Report.ToXml("T.44 (Mixed Raster Content")); // bit 92
                if ((Capabilities[11] & 0x10) != 0)
                    return_value.Add(Report.ToXml("T.44 (Mixed Raster Content")); // bit 93
                if ((Capabilities[11] & 0x20) != 0)
                    return_value.Add(Report.ToXml("T.44 (Mixed Raster Content")); // bit 94
                if ((Capabilities[11] & 0x40) != 0)
                    return_value.Add(Report.ToXml("Page length maximum strip size for T.44 (Mixed Raster Content)")); // bit 95
            }
            // Frame 13 tests six single bits, masks 0x1 to 0x20. Set bits add entries in ascending
            // mask order.
            if (Capabilities.Length > 12) // Frame 13
            {
                if ((Capabilities[12] & 0x1) != 0)
                    return_value.Add(Report.ToXml("Colour/gray-scale 300 DPI x 300 LPI and 400 DPI x 400 LPI")); // bit 97
                if ((Capabilities[12] & 0x2) != 0)
                    return_value.Add(Report.ToXml("Colour/gray scale 100 DPI x 100 LPI")); // bit 98
                if ((Capabilities[12] & 0x4) != 0)
                    return_value.Add(Report.ToXml("Simple Phase C BFT Negotiations capability")); // bit 99
                if ((Capabilities[12] & 0x8) != 0)
                    return_value.Add(Report.ToXml("Extended BFT Negotiation capability")); // bit 100
                if ((Capabilities[12] & 0x10) != 0)
                    return_value.Add(Report.ToXml("Internet Selective Polling Address (ISP)")); // bit 101
                if ((Capabilities[12] & 0x20) != 0)
                    return_value.Add(Report.ToXml("Internet Routing Address (IRA)")); // bit 102
            }
            // The resolution flags in frame 14 are independent, like those in frame 6. A byte of
            // 0x03 adds both the 600 x 600 and 1200 x 1200 entries.
            if (Capabilities.Length > 13) // Frame 14
            {
                if ((Capabilities[13] & 0x1) != 0)
                    return_value.Add(Report.ToXml("600 DPI x 600 LPI")); // bit 105
                if ((Capabilities[13] & 0x2) != 0)
                    return_value.Add(Report.ToXml("1200 DPI x 1200 LPI")); // bit 106
                if ((Capabilities[13] & 0x4) != 0)
                    return_value.Add(Report.ToXml("300 DPI x 600 LPI")); // bit 107
                if ((Capabilities[13] & 0x8) != 0)
                    return_value.Add(Report.ToXml("400 DPI x 800 LPI")); // bit 108
                if ((Capabilities[13] & 0x10) != 0)
                    return_value.Add(Report.ToXml("600 DPI x 1200 LPI")); // bit 109
                if ((Capabilities[13] & 0x20) != 0)
                    return_value.Add(Report.ToXml("Colour/gray scale 600 DPI x 600 LPI")); // bit 110
                if ((Capabilities[13] & 0x40) != 0)
                    return_value.Add(Report.ToXml("Colour/gray scale 1200 DPI x 1200 LPI")); // bit 111
            }
            // Frame 15 mixes single-bit flags with one two-bit field for bits 117 and 118.
            if (Capabilities.Length > 14) // Frame 15
            {
                if ((Capabilities[14] & 0x1) != 0)
                    return_value.Add(Report.ToXml("Double-sided printing capability (alternate mode)")); // bit 113
                if ((Capabilities[14] & 0x2) != 0)
                    return_value.Add(Report.ToXml("Double-sided printing capability (continuous mode) ")); // bit 114
                if ((Capabilities[14] & 0x4) != 0)
                    return_value.Add(Report.ToXml("Black and white mixed raster content profile (MRCbw) ")); // bit 115
                if ((Capabilities[14] & 0x8) != 0)
                    return_value.Add(Report.ToXml("T.45 (run length colour encoding")); // bit 116
                // All four values of this two-bit field have a case, so any fifteenth byte yields
                // exactly one memory capacity entry. A byte of 0x20 reports 1.0 Mbytes and 0x30
                // reports unlimited.
                switch (Capabilities[14] & 0x30)
                {
                    case 0x0: return_value.Add(Report.ToXml("SharedDataMemory capacity: Not available")); break; // bits 117, 118
                    case 0x20: return_value.Add(Report.ToXml("SharedDataMemory capacity: 1.0 Mbytes")); break; // bits 117, 118
                    case 0x10: return_value.Add(Report.ToXml("SharedDataMemory capacity: 2.0 Mbytes")); break; // bits 117, 118
                    case 0x30: return_value.Add(Report.ToXml("SharedDataMemory capacity: Unlimited")); break; // bits 117, 118
                }
                if ((Capabilities[14] & 0x40) != 0)
                    return_value.Add(Report.ToXml("T.44 Colour Space")); // bit 119
            }
            // Frame 16 is the last byte decoded; anything after index 15 in the array is ignored.
            if (Capabilities.Length > 15) // Frame 16
            {
                if ((Capabilities[15] & 0x1) != 0)
                    return_value.Add(Report.ToXml("Flow Control Capability for T.38 communication")); // bit 121
                if ((Capabilities[15] & 0x2) != 0)
                    return_value.Add(Report.ToXml("K>4")); // bit 122
                if ((Capabilities[15] & 0x4) != 0)
                    return_value.Add(Report.ToXml("Internet aware T.38 mode fax device capability")); // bit 123
                // The three bits under 0x38 are compared as one value. Masked values 0x18, 0x28
                // and 0x38 match no case and add no T.89 entry. A byte of 0x30 reports Profile 3.
                switch (Capabilities[15] & 0x38)
                {
                    case 0x0: return_value.Add(Report.ToXml("T.89 (Application profiles for T.88): Not Used")); break; // bits 124, 125, 126
                    case 0x20: return_value.Add(Report.ToXml("T.89 (Application profiles for T.88): Profile 1")); break; // bits 124, 125, 126
                    case 0x10: return_value.Add(Report.ToXml("T.89 (Application profiles for T.88): Profile 2")); break; // bits 124, 125, 126
                    case 0x30: return_value.Add(Report.ToXml("T.89 (Application profiles for T.88): Profile 3")); break; // bits 124, 125, 126
                    case 0x8: return_value.Add(Report.ToXml("T.89 (Application profiles for T.88): Profile 2 and 3")); break; // bits 124, 125, 126
                }
                if ((Capabilities[15] & 0x20) != 0)
                    return_value.Add(Report.ToXml("")); // bit 126
                if ((Capabilities[15] & 0x40) != 0)
                    return_value.Add(Report.ToXml("sYCC-JPEG coding")); // bit 127
            }
            // The list is copied into a new array for the caller. The result is empty only when no
            // test produced an entry. That happens for an empty input, or for a single byte of
            // 0x40, where bit 6 is clear and bit 7 is set.
            return return_value.ToArray();
        }

    }
}
