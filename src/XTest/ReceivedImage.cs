using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace XTest
{
	/// <summary>
	/// Keeps the fax document data that arrives while a fax is received (the TIFF file written by
	/// ReceiveFax) and decodes it for the live preview. WriteData is called on the SDK thread,
	/// Reset and Decode on the UI thread.
	/// </summary>
	internal class ReceivedImage
	{
		private readonly object m_Lock = new object();
		private readonly MemoryStream m_Data = new MemoryStream();
		private Image m_Image = null;

		/// <summary>
		/// The page decoded last, or null before the first successful decode.
		/// </summary>
		public Image Image
		{
			get { return m_Image; }
		}

		/// <summary>
		/// Drops the data and the image of an earlier reception.
		/// </summary>
		public void Reset()
		{
			lock (m_Lock)
			{
				m_Data.SetLength(0);
			}
			SetImage(null);
		}

		/// <summary>
		/// Appends received document data.
		/// </summary>
		public void WriteData(byte[] data, int length)
		{
			lock (m_Lock)
			{
				m_Data.Write(data, 0, length);
			}
		}

		/// <summary>
		/// Decodes the last page of all data written so far. While the data is not yet a readable
		/// document, false is returned and Image keeps the previous page.
		/// </summary>
		public bool Decode()
		{
			byte[] Data;
			lock (m_Lock)
			{
				Data = m_Data.ToArray();
			}
			try
			{
				using (MemoryStream Stream = new MemoryStream(Data))
				using (Image Document = Image.FromStream(Stream))
				{
					Document.SelectActiveFrame(FrameDimension.Page, Document.GetFrameCount(FrameDimension.Page) - 1);
					SetImage(new Bitmap(Document));
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		private void SetImage(Image NewImage)
		{
			if (m_Image != null)
				m_Image.Dispose();
			m_Image = NewImage;
		}
	}
}
