/*
 * Checks that the announcement resource parses as valid 16-bit PCM with 16000 data bytes, and that
 * a failed WaveOut open does not stop a later open of device 0.
 */
using System;
using System.IO;
using XTest.Properties;
using Xunit;

namespace XTest.Tests
{
    public class WaveAudioTests
    {
        [Fact]
        public void ReadsTheAnnouncementResource()
        {
            WaveAudio audio = new WaveAudio(Resources.Announcement);
            Assert.True(audio.Valid);
            Assert.True(audio.IsPCM16);
            Assert.Equal(16000, audio.DataLength);
        }

        [Fact]
        public void SpeakerOpensAgainAfterAFailedOpen()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            // The variable points at a new empty folder, which the test deletes at the end.
            Environment.SetEnvironmentVariable("XTEST_WAVEOUT_DIR", folder);
            using (WaveOut speaker = new WaveOut(8, 1600))
            {
                // With zero-based device indexes, Length is one past the last valid index.
                Assert.False(speaker.Open(WaveOut.GetDevices().Length));
                Assert.True(speaker.Open(0));
            }
            Directory.Delete(folder, true);
        }
    }
}
