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
    }
}
