using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.IO;

namespace XTest
{
    /// <summary>
    /// Class for managing the documents to be sent in fax calls
    /// </summary>
    internal class FaxSendFileManager
    {
        #region ISendFaxDocument Implementation
        /// <summary>
        /// Class containing the definition of each line in the list
        /// of documents to be send in the fax calls.
        /// </summary>
        private class SendFaxDocument : ISendFaxDocument
        {
            /// <summary>
            /// Constructor for the document based in some parameters
            /// and in memory data containing the image
            /// </summary>
            public SendFaxDocument(String FileDescription, String ResolutionDescription, byte[] FaxDataStream, Size PreviewSize)
            {
                // Description and Resolution are set before the try, so they hold even when
                // writing or loading the image fails.
                Description = FileDescription;
                Resolution = ResolutionDescription;
                try
                {
                    String path       = Path.GetTempPath();
                    Guid   guid       = System.Guid.NewGuid();
                    // A new GUID per document keeps each document's temporary file apart.
                    // GetTempPath ends with a separator, so plain concatenation gives a valid
                    // path.
                    String filename   = path + guid.ToString() + ".tif";
                    BinaryWriter bw   = new BinaryWriter(File.OpenWrite(filename));

                    bw.Write(FaxDataStream);
                    // The writer must be closed first: File.OpenWrite holds the file exclusively,
                    // and Image.FromFile below opens the same file.
                    bw.Close();
                    // Image.FromFile keeps the file open while FullImage lives, which is why Clean
                    // disposes the image before deleting the file.
                    FullImage = Image.FromFile(filename);
                    Preview   = new Bitmap(FullImage, PreviewSize );
                    // Filename is assigned last, so it stays null if any earlier step throws; Add
                    // relies on this to drop documents that failed to load.
                    Filename  = filename;
                }
                catch {
                }
            }
            /// <summary>
            /// Cleans internal memory for the image stream in
            /// TIFF/F format
            /// </summary>
            public void Clean()
            {
                // Disposing first releases the hold Image.FromFile keeps on the temporary file;
                // deleting before that would fail.
                if (FullImage != null)
                {
                    FullImage.Dispose();
                    FullImage = null;
                }
                if (Filename != null)
                {
                    // A failed delete is ignored and Filename is still cleared, so a second call
                    // to Clean does nothing.
                    try
                    {
                        File.Delete(Filename);
                    }
                    catch { }
                    Filename = null;
                }
            }

            #region ISendFaxDocument Members

            // The full filename of the temporary image file
            public string Filename { get; private set; }
            // The display description
            public string Description { get; private set; }
            // The display format
            public string Resolution { get; private set; }
            // The preview image
            public System.Drawing.Image Preview { get; private set; }
            // The full image loaded from the temporary file
            public System.Drawing.Image FullImage { get; private set; }
            #endregion
        }
        #endregion

        #region FaxSendFileManager Implementation
        /// <summary>
        /// The size of the preview window to be painted as is
        /// expected by the manager
        /// </summary>
        private Size m_PreviewSize;
        /// <summary>
        /// The list of documents to be sent.
        /// </summary>
        private List<ISendFaxDocument> m_Documents;
        /// <summary>
        /// Constructor for the class.
        /// </summary>
        /// <param name="PreviewSize">
        /// The size of the preview window to be painted as is
        /// expected by the manager
        /// </param>
        public FaxSendFileManager(Size PreviewSize)
        {
            m_Documents = new List<ISendFaxDocument>();
            m_PreviewSize = PreviewSize;
        }
        /// <summary>
        /// Adds a new document to be sent, storing in a temporary file its TIF/F
        /// data stream and recovering again a decoded image for the display
        /// preview.
        /// </summary>
        /// <param name="FileDescription">
        /// Description of the file description as will be painted in the
        /// user interface
        /// </param>
        /// <param name="ResolutionDescription">
        /// Description of the file resolution as will be painted in the
        /// user interface. 
        /// </param>
        /// <param name="FaxDataStream">
        /// A reference to the TIFF/F binary stream to be sent.
        /// </param>
        public void Add(String FileDescription, String ResolutionDescription, byte[] FaxDataStream)
        {
            SendFaxDocument doc = new SendFaxDocument(FileDescription, ResolutionDescription, FaxDataStream, m_PreviewSize);
            // Only documents whose temporary file was written and whose image loaded reach the
            // list.
            if (!String.IsNullOrEmpty(doc.Filename))
                m_Documents.Add(doc);
        }
        /// <summary>
        /// Clears the list of documents to be sent
        /// </summary>
        public void Reset()
        {
            // The cast holds for entries added through Add. Each entry is cleaned before Clear so
            // its image is released and its file deleted while the reference is still held.
            foreach (SendFaxDocument doc in m_Documents)
                doc.Clean();
            m_Documents.Clear();
        }

        /// <summary>
        /// Gets the list of the documents to be sent.
        /// </summary>
        public List<ISendFaxDocument> Documents { get { return m_Documents; } }
        #endregion
    }
}
