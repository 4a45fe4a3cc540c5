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
		/// Decodes the last complete page of all data written so far. GDI+ gets the data only up
		/// to that page; while not even the first page is complete, false is returned and Image
		/// keeps the previous page.
		/// </summary>
		public bool Decode()
		{
			byte[] Data;
			lock (m_Lock)
			{
				Data = m_Data.ToArray();
			}
			if (!CutToCompletePages(Data))
				return false;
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

		/// <summary>Bytes per value of each TIFF field type.</summary>
		private static readonly int[] s_TypeSizes = { 0, 1, 1, 2, 4, 8, 1, 1, 2, 4, 8, 4, 8 };

		/// <summary>
		/// Follows the image file directories of the TIFF data and ends the chain after the last
		/// page whose directory, values and strips lie inside the data. False where no page is
		/// complete yet.
		/// </summary>
		private static bool CutToCompletePages(byte[] Data)
		{
			bool BigEndian = Data.Length > 0 && Data[0] == 'M';
			if (Data.Length < 8 || Data[0] != Data[1] || (Data[0] != 'I' && !BigEndian) || Field(Data, 2, 2, BigEndian) != 42)
				return false;
			long Link = 4;
			int Pages = 0;
			for (long Directory = Field(Data, Link, 4, BigEndian); Directory != 0 && Pages < 1000 && PageComplete(Data, Directory, BigEndian); Directory = Field(Data, Link, 4, BigEndian))
			{
				Link = Directory + 2 + 12 * Field(Data, Directory, 2, BigEndian);
				Pages++;
			}
			if (Pages == 0)
				return false;
			Array.Clear(Data, (int)Link, 4);
			return true;
		}

		/// <summary>
		/// True where the directory, its values and its strips (or tiles) lie inside the data.
		/// </summary>
		private static bool PageComplete(byte[] Data, long Directory, bool BigEndian)
		{
			if (Directory + 2 > Data.Length)
				return false;
			long Count = Field(Data, Directory, 2, BigEndian);
			if (Directory + 2 + 12 * Count + 4 > Data.Length)
				return false;
			long[] Offsets = null, Sizes = null;
			for (long Entry = Directory + 2; Entry < Directory + 2 + 12 * Count; Entry += 12)
			{
				long Tag = Field(Data, Entry, 2, BigEndian), Type = Field(Data, Entry + 2, 2, BigEndian), Values = Field(Data, Entry + 4, 4, BigEndian);
				if (Type == 0 || Type >= s_TypeSizes.Length)
					continue;
				int Size = s_TypeSizes[Type];
				long At = (Values * Size <= 4) ? Entry + 8 : Field(Data, Entry + 8, 4, BigEndian);
				if (At + Values * Size > Data.Length)
					return false;
				if (Tag == 273 || Tag == 324 || Tag == 279 || Tag == 325)
				{
					long[] Numbers = new long[Values];
					for (int i = 0; i < Values; i++)
						Numbers[i] = Field(Data, At + i * Size, Math.Min(Size, 4), BigEndian);
					if (Tag == 273 || Tag == 324)
						Offsets = Numbers;
					else
						Sizes = Numbers;
				}
			}
			if (Offsets == null || Sizes == null || Offsets.Length != Sizes.Length)
				return false;
			for (int i = 0; i < Offsets.Length; i++)
			{
				if (Offsets[i] + Sizes[i] > Data.Length)
					return false;
			}
			return true;
		}

		/// <summary>An unsigned number of Size bytes at the place, 0 where it lies outside the data.</summary>
		private static long Field(byte[] Data, long At, int Size, bool BigEndian)
		{
			if (At < 0 || At + Size > Data.Length)
				return 0;
			long Value = 0;
			for (int i = 0; i < Size; i++)
				Value |= (long)Data[At + (BigEndian ? Size - 1 - i : i)] << (8 * i);
			return Value;
		}

		private void SetImage(Image NewImage)
		{
			if (m_Image != null)
				m_Image.Dispose();
			m_Image = NewImage;
		}
	}
}
