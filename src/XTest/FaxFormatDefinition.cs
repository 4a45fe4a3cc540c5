using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace XTest
{
    /// <summary>
    /// Class containing the definitions of the different structs/constants for the
    /// generation of a TIFF/F document and its internal structures/pages.
    /// </summary>
    internal class FaxFormatDefinition
    {
        #region Line Lengths

        /// <summary>
        /// Constant containing the number of pixels needed for an 
        /// A4 page at 200dpi
        /// </summary>
        public const Int32 LINE_LENGTH_A4_200 = 1728;
        /// <summary>
        /// Constant containing the number of pixels needed for an 
        /// B4 page at 200dpi
        /// </summary>
        public const Int32 LINE_LENGTH_B4_200 = 2048;
        /// <summary>
        /// Constant containing the number of pixels needed for an 
        /// A3 page at 200dpi
        /// </summary>
        public const Int32 LINE_LENGTH_A3_200 = 2432;
        /// <summary>
        /// Constant containing the number of pixels needed for an 
        /// A4 page at 300dpi
        /// </summary>
        public const Int32 LINE_LENGTH_A4_300 = 2592;
        /// <summary>
        /// Constant containing the number of pixels needed for an 
        /// B4 page at 300dpi
        /// </summary>
        public const Int32 LINE_LENGTH_B4_300 = 3072;
        /// <summary>
        /// Constant containing the number of pixels needed for an 
        /// A3 page at 300dpi
        /// </summary>
        public const Int32 LINE_LENGTH_A3_300 = 3648;
        /// <summary>
        /// Constant containing the number of pixels needed for an 
        /// A4 page at 400dpi
        /// </summary>
        public const Int32 LINE_LENGTH_A4_400 = 3456;
        /// <summary>
        /// Constant containing the number of pixels needed for an 
        /// B4 page at 400dpi
        /// </summary>
        public const Int32 LINE_LENGTH_B4_400 = 4096;  
        /// <summary>
        /// Constant containing the number of pixels needed for an 
        /// A3 page at 400dpi
        /// </summary>
        public const Int32 LINE_LENGTH_A3_400 = 4864;
        /// <summary>
        /// Constant containing the number of pixels needed for an 
        /// A4 page at 600dpi
        /// </summary>
        public const Int32 LINE_LENGTH_A4_600 = 5184;
        /// <summary>
        /// Constant containing the number of pixels needed for an 
        /// B4 page at 600dpi
        /// </summary>
        public const Int32 LINE_LENGTH_B4_600 = 6144;
        /// <summary>
        /// Constant containing the number of pixels needed for an 
        /// A3 page at 600dpi
        /// </summary>
        public const Int32 LINE_LENGTH_A3_600 = 7296;
        /// <summary>
        /// Constant containing the number of pixels needed for an 
        /// A4 page at 1200dpi
        /// </summary>
        public const Int32 LINE_LENGTH_A4_1200 = 10368;
        /// <summary>
        /// Constant containing the number of pixels needed for an 
        /// B4 page at 1200dpi
        /// </summary>
        public const Int32 LINE_LENGTH_B4_1200 = 12288;
        /// <summary>
        /// Constant containing the number of pixels needed for an 
        /// A3 page at 1200dpi
        /// </summary>
        public const Int32 LINE_LENGTH_A3_1200 = 14592;
        #endregion
        #region STRUCTURES
        /// <summary>
        /// Structure pointed by the four first bytes of the TIFF/F
        /// document for establishing the main links in the internal page tree.
        /// Each page has its container: page header
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DocumentHeader
        {
            /// <summary>
            /// Unsigned 32 bits indicating the Header ID. It must
            /// be always the constant SFF_DOC_HEADER_ID.
            /// </summary>
            public uint ID;
            /// <summary>
            /// Unsigned 8 bits: Version of the format. If not version
            /// compatible with SFF (=1) then byte order must be swaped
            /// when reading
            /// </summary>
            public Byte Version;
            /// <summary>
            /// Padding reserved for future use
            /// </summary>
            public Byte Reserved;
            /// <summary>
            /// Two bytes for user application purposes.
            /// Can be use for storing an information that can
            /// be understood by an specified user application.
            /// </summary>
            public Int16 UserInformation;
            /// <summary>
            /// 16 bits containing the number of pages of the
            /// document including absent pages
            /// </summary>
            public Int16 PageCount;
            /// <summary>
            /// Offset in bytes starting from this header (first byte
            /// from the file) to the first page header
            /// </summary>
            public Int16 OffsetFirstPageHeader;
            /// <summary>
            /// Offset in bytes starting from this header (first byte
            /// from the file) to the last page header
            /// </summary>
            public UInt32 OffsetLastPageHeader;
            /// <summary>
            /// Offset in bytes starting from this header (first byte
            /// from the file) to the last byte of the document + 1 (end
            /// of document)
            /// </summary>
            public UInt32 OffsetDocumentEnd;
        }
        /// <summary>
        /// Structure pointed by the first bytes of each page in the
        /// TIFF/F document for establishing the main links in the internal page tree.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct PageHeader
        {
            /// <summary>
            /// Unsigned byte containing the Header ID. It must
            /// be always the constant SFF_PAGE_HEADER_ID.
            /// </summary>
            public Byte HeaderId;
            /// <summary>
            /// Unsigned byte containing the Header length.
            /// </summary>
            public Byte HeaderLength;
            /// <summary>
            /// Unsigned byte enumerated containing one of the values SFF_VERT_RES_xx_DPI
            /// defining the vertical page resolution
            /// </summary>
            public Byte VerticalResolution;
            /// <summary>
            /// Unsigned byte enumerated containing one of the values SFF_HORZ_RES_xx_DPI
            /// defining the horizontal page resolution
            /// </summary>
            public Byte HorizontalResolution;
            /// <summary>
            /// Unsigned byte for storing the encoding mode used on
            /// the raster data. 0 indicates MH encoding 1D. Any other value must be
            /// considered as other more advanced modes (MR for example)
            /// </summary>
            public Byte Coding;
            /// <summary>
            /// Byte field reserved for future alignment use.
            /// </summary>
            public Byte Reserved;
            /// <summary>
            /// Image width expressed in pixels.
            /// </summary>
            public Int16 LineLength; // Normally LINE_LENGTH_<paper size>_<spatial resolution>
            /// <summary>
            /// Image height expressed in lines.
            /// </summary>
            public Int16 PageLength;
            /// <summary>
            /// Unsigned 32 bits containing the offset of the previous page
            /// starting from the FIRST byte of the page header. In case
            /// of being the first page, must contain the value 0.
            /// </summary>
            public UInt32 OffsetPreviousPage;
            /// <summary>
            /// Unsigned 32 bits containing the offset of the next page
            /// starting from the FIRST byte of the page header. In case
            /// of being the las page, must contain the value 0.
            /// </summary>
            public UInt32 OffsetNextPage;
        }
        #endregion

        #region Necessary defintions

        /// <summary>
        /// Constant containing the ID for the document header
        /// </summary>
        public const uint SFF_DOC_HEADER_ID = 0x66666653;
        /// <summary>
        /// Constant containing the version of the SFF format
        /// </summary>
        public const Int32 SFF_VERSION = 1;
        /// <summary>
        /// Constant marking a bad line or an extension record
        /// </summary>
        public const Int32 SFF_BAD_LINE_OR_EXTENSION = 255;
        /// <summary>
        /// Constant containing the ID for a valid page header
        /// </summary>
        public const Int32 SFF_PAGE_HEADER_ID = 254;

        // Vertical definitions
        /// <summary>
        /// Constant containing the vertical resolution of 98 dpi of SFF
        /// </summary>
        public const Int32 SFF_VERT_RES_98_DPI = 0;
        /// <summary>
        /// Constant containing the vertical resolution of 196 dpi of SFF
        /// </summary>
        public const Int32 SFF_VERT_RES_196_DPI = 1;
        /// <summary>
        /// Constant containing the vertical resolution of 100 dpi of SFF
        /// </summary>
        public const Int32 SFF_VERT_RES_100_DPI = 129;
        /// <summary>
        /// Constant containing the vertical resolution of 200 dpi of SFF
        /// </summary>
        public const Int32 SFF_VERT_RES_200_DPI = 131;
        /// <summary>
        /// Constant containing the vertical resolution of 300 dpi of SFF
        /// </summary>
        public const Int32 SFF_VERT_RES_300_DPI = 133;
        /// <summary>
        /// Constant containing the vertical resolution of 400 dpi of SFF
        /// </summary>
        public const Int32 SFF_VERT_RES_400_DPI = 135;
        /// <summary>
        /// Constant containing the vertical resolution of 600 dpi of SFF
        /// </summary>
        public const Int32 SFF_VERT_RES_600_DPI = 139;
        /// <summary>
        /// Constant containing the vertical resolution of 800 dpi of SFF
        /// </summary>
        public const Int32 SFF_VERT_RES_800_DPI = 143;
        /// <summary>
        /// Constant containing the vertical resolution of 1200 dpi of SFF
        /// </summary>
        public const Int32 SFF_VERT_RES_1200_DPI = 151;
        // Horizontal definitions
        /// <summary>
        /// Constant containing the horizontal resolution of 204 dpi of SFF
        /// </summary>
        public const Int32 SFF_HORZ_RES_204_DPI = 0;
        /// <summary>
        /// Constant containing the horizontal resolution of 200 dpi of SFF
        /// </summary>
        public const Int32 SFF_HORZ_RES_200_DPI = 131;
        /// <summary>
        /// Constant containing the horizontal resolution of 300 dpi of SFF
        /// </summary>
        public const Int32 SFF_HORZ_RES_300_DPI = 133;
        /// <summary>
        /// Constant containing the horizontal resolution of 400 dpi of SFF
        /// </summary>
        public const Int32 SFF_HORZ_RES_400_DPI = 135;
        /// <summary>
        /// Constant containing the horizontal resolution of 600 dpi of SFF
        /// </summary>
        public const Int32 SFF_HORZ_RES_600_DPI = 139;
        /// <summary>
        /// Constant containing the horizontal resolution of 1200 dpi of SFF
        /// </summary>
        public const Int32 SFF_HORZ_RES_1200_DPI = 151;
        /// <summary>
        /// Constant containing the standard/minumum number of pixel for HorzRes = 200
        /// </summary>
        public const Int32 MAX_STD_HORZ_RES=204;
        /// <summary>
        /// Constant containing the standard/minumum number of pixel for VertRes = 200
        /// </summary>
        public const Int32 MAX_STD_VERT_RES=200;
        /// <summary>
        /// Constant containing the number of bytes for each PEL row
        /// </summary>
        public const Int32 SFF_MAX_ROW_LENGTH = 216; // 1728/8
        #endregion
    }
}
