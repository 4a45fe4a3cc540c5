/*
 * Feeds a two-page TIFF to ReceivedImage one byte at a time. After each byte it checks that Decode
 * succeeds only once a whole page is present, and that the image is 32 by 12 until the last byte
 * makes it 32 by 24.
 */
using System;
using System.Drawing;
using Xunit;

namespace XTest.Tests
{
    public class ReceivedImageTests
    {
        [Fact]
        public void DecodesOnlyCompletePagesAtEveryLength()
        {
            // The first page's directory ends the first 222 bytes; the second page ends the file.
            byte[] tiff = Convert.FromBase64String(CallTests.TwoPages);
            ReceivedImage received = new ReceivedImage();
            received.Reset();
            for (int length = 1; length <= tiff.Length; length++)
            {
                received.WriteData(new[] { tiff[length - 1] }, 1);
                Assert.Equal(length >= 222, received.Decode());
                Assert.Equal((length < 222) ? (Size?)null : (length < tiff.Length) ? new Size(32, 12) : new Size(32, 24), received.Image?.Size);
            }
        }
    }
}
