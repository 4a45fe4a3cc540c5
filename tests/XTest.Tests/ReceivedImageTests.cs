using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

namespace XTest.Tests
{
    public class ReceivedImageTests
    {
        [Fact]
        public void DecodesTiffOnceAllPiecesAreWritten()
        {
            byte[] tiff;
            using (Bitmap page = new Bitmap(64, 32))
            using (MemoryStream stream = new MemoryStream())
            {
                page.Save(stream, ImageFormat.Tiff);
                tiff = stream.ToArray();
            }
            ReceivedImage received = new ReceivedImage();
            received.Reset();
            int half = tiff.Length / 2;
            received.WriteData(tiff, half);
            Assert.False(received.Decode());

            byte[] rest = new byte[tiff.Length - half];
            System.Array.Copy(tiff, half, rest, 0, rest.Length);
            received.WriteData(rest, rest.Length);
            Assert.True(received.Decode());
            Assert.Equal(new Size(64, 32), received.Image.Size);
        }
    }
}
