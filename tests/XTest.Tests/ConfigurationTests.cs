/*
 * Round-trips a full set of option values through the options dialog. Each selectable value gets a
 * list entry before loading, so every value in source has an item to select. LoadOptions copies
 * source into the controls, and StoreOptions writes them into a fresh Settings object that must
 * match source property by property. The DTMF flags are set and checked only on Settings.Default,
 * not on source or stored, so they are compared separately from the other properties.
 */
using System.Configuration;
using System.Windows.Forms;
using XTest.Properties;
using Xunit;

namespace XTest.Tests
{
    public class ConfigurationTests
    {
        [Fact]
        public void OptionsDialogLoadsSettingsAndStoresThemBack()
        {
            Settings source = new Settings();
            source.ControllerNumber = 2; source.LocalPhoneNumber = "100"; source.LocalName = "Desk";
            source.LocalPhoneNumberPresentation = 1; source.AutoAnswerIncomingCalls = true;
            source.IncomingUseAllController = true; source.IncomingAnswerFax = true;
            source.FaxHeadline = "Head"; source.FaxLocalId = "+1 555"; source.FaxRate = 14400;
            source.FaxDisableECM = true; source.FaxEnableHighResolutions = true; source.FaxAcceptPolling = true;
            source.FaxOutgoingMode = 2; source.FaxFallbackOnTimeout = true; source.PlayAnnouncementOnConnect = true;
            source.EarlyDataChannel = true; source.WaveDeviceName = "WAV file"; source.AutoStreamToFirstActive = true;
            source.QualityRefresh = 2; source.SecondLocalPhoneNumber = "200"; source.SecondLocalPhoneNumberPresentation = 1;
            source.CodecOverwrite = (uint)Configuration.CodecCapability.G711_Alaw; source.CodecFrameRate = 16000;
            source.CodecPacketizationInterval = 30; source.CodecPayloadOverwrite = 8;
            Settings.Default.DtmfModeSpecified = true;
            Settings.Default.DtmfModeSignalingEnabled = true;
            Settings.Default.DtmfModeInbandEnabled = true;

            using (Configuration dialog = new Configuration())
            {
                dialog.AddController(1, "1");
                dialog.AddController(2, "2");
                dialog.AddPresentationMode(0, "Allowed");
                dialog.AddPresentationMode(1, "Restricted");
                dialog.AddFaxTransmissionRate(9600, "9600");
                dialog.AddFaxTransmissionRate(14400, "14400");
                // Four outgoing fax modes (0 to 3) give FaxOutgoingMode 2 an entry to select. The
                // three refresh intervals below do the same for QualityRefresh 2.
                for (uint mode = 0; mode < 4; mode++)
                    dialog.AddFaxOutgoingMode(mode, mode.ToString());
                dialog.AddWaveDeviceName(0, "WAV file");
                for (uint refresh = 0; refresh < 3; refresh++)
                    dialog.AddQualityRefreshInterval(refresh, refresh.ToString());
                dialog.AddCodecCapabilityText(Configuration.CodecCapability.Default, "Default");
                dialog.AddCodecCapabilityText(Configuration.CodecCapability.G711_Alaw, "G.711 A-law");
                // The dialog is shown before LoadOptions runs, so the values are set on controls
                // that are already displayed.
                dialog.Show();
                dialog.LoadOptions(source);
                Assert.Equal("Desk", dialog.Controls.Find("TextBoxLocalName", true)[0].Text);

                Settings stored = new Settings();
                Settings.Default.DtmfModeSpecified = false;
                Settings.Default.DtmfModeSignalingEnabled = false;
                Settings.Default.DtmfModeInbandEnabled = false;
                dialog.StoreOptions(stored);
                // Every property whose name does not start with Dtmf must come back equal.
                // Equals(object, object) compares the boxed values. The property name is the
                // failure message, so a mismatch names the option that was lost.
                foreach (SettingsProperty property in source.Properties)
                    if (!property.Name.StartsWith("Dtmf"))
                        Assert.True(Equals(source[property.Name], stored[property.Name]), property.Name);
                // The three flags cleared before storing must be true again. DtmfModeRtpEnabled,
                // which the test never sets, must be false.
                Assert.True(Settings.Default.DtmfModeSpecified && Settings.Default.DtmfModeSignalingEnabled);
                Assert.True(Settings.Default.DtmfModeInbandEnabled && !Settings.Default.DtmfModeRtpEnabled);
            }
        }
    }
}
