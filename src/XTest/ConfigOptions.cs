/*
 * Holds two option enums: refresh levels Low, Medium and High numbered from 0, and outgoing fax
 * modes numbered 0 to 3.
 */
using System.Windows.Forms;
using static XCsdk.net.XCwrapper;

namespace XTest
{
    internal class ConfigOptions
    {
        public enum RefreshInterval
        {
            Low = 0,
            Medium,
            High,
        }
        public enum FaxOutgoingMode
        {
            Default = 0,
            FirstVoice,
            FirstVoiceDriverCng,
            FirstVoiceNoCng
        }
    }
}
