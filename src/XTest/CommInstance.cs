/*
 * Wraps one SDK instance. Start initializes and registers it, and Stop unregisters and terminates
 * it. SetOptions pushes the stored settings onto every line device, then picks one device whose
 * number, channel count and features are exposed through read-only properties. SDK failures of the
 * two caught exception types are swallowed, either reported as a false return or skipped per
 * device. Incoming calls, message-waiting results and reinitialize notices are forwarded to an
 * ICommInstanceEvents listener when one is set.
 */
using System;
using System.Windows.Forms;
using System.Management;

namespace XTest
{
    internal class CommInstance : XCsdk.net.Framework.InstanceBase
    {
        #region Variables
        /// <summary>
        /// Receiver of the forwarded instance callbacks. Null is allowed and silences them.
        /// </summary>
        private ICommInstanceEvents m_IEvents;
        #endregion

        #region Constructor
        /// <summary>
        /// These defaults hold until SetOptions selects a device: no line device, zero channels,
        /// empty name, SIP assumed. IsMessageWaitingSupported keeps its default of false.
        /// </summary>
        internal CommInstance(ICommInstanceEvents Events)
        {
            m_IEvents = Events;
            IsSipDevice = true;
            Channels = 0;
            LineDevice = 0;
            DeviceName = "";
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns true only when Initialize and Register both succeed. If either throws one of the
        /// caught exceptions, the notification setup is skipped. A failure of
        /// EnableReInitializeNotify is ignored and does not change the result. Started records the
        /// outcome of the latest call.
        /// </summary>
        internal bool Start()
        {
            bool retVal = false;
            try
            {
                Initialize();
                Register(0, 8, 0x00000200);
                retVal = true;
            }
            catch (InvalidOperationException)
            {
            }
            catch (XCsdk.net.Framework.XCsdkException)
            {
            }
            if (retVal)
            {
                try
                {
                    EnableReInitializeNotify();
                }
                catch (XCsdk.net.Framework.XCsdkException)
                {
                }
            }
            Started = retVal;
            return retVal;
        }
        /// <summary>
        /// Unregister runs before Terminate. If Unregister throws, Terminate is not attempted and
        /// false is returned.
        /// </summary>
        internal bool Stop()
        {
            try
            {
                Unregister();
                Terminate();
                return true;
            }
            catch (InvalidOperationException)
            {
            }
            catch (XCsdk.net.Framework.XCsdkException)
            {
            }
            return false;
        }
        /// <summary>
        /// Reads every value from Settings.Default, applies it to each line device, then chooses
        /// the device the rest of the program uses. Does nothing when Devices is null or empty.
        /// </summary>
        internal void SetOptions(XTest.Properties.Settings Options)
        {
            XCsdk.net.Framework.LineDevice LdWithChannel = null;
            XCsdk.net.Framework.LineDevice LdControllerNumber = null;

            if (Devices != null && Devices.Length != 0)
            {
                // ControllerNumber is checked against the device count, not against device
                // numbers. Example: with three devices and a stored value of 5, the setting is
                // rewritten to 1, so the match below looks for LineDev 1.
                if (XTest.Properties.Settings.Default.ControllerNumber > Devices.Length)
                    XTest.Properties.Settings.Default.ControllerNumber = 1;
                // Set line device params and capability extensions for all channels
                foreach (XCsdk.net.Framework.LineDevice Ld in Devices)
                {
                    // The outer catches keep one device's failure from ending the loop. Channel
                    // tracking and listen setup below still run for that device.
                    try
                    {
                        Ld.SetLineDeviceParamsFax(
                            XTest.Properties.Settings.Default.LocalPhoneNumber,
                            XTest.Properties.Settings.Default.FaxLocalId,
                            XTest.Properties.Settings.Default.FaxHeadline,
                            XTest.Properties.Settings.Default.FaxRate,
                            XTest.Properties.Settings.Default.FaxDisableECM,false,false);
                        Ld.SetLineDeviceParamsVoice(
                            XTest.Properties.Settings.Default.LocalPhoneNumber,
                            XTest.Properties.Settings.Default.EarlyDataChannel);
                        // The fax formats extension is set explicitly either way, so turning the
                        // setting off also clears an earlier enable.
                        if (XTest.Properties.Settings.Default.FaxEnableHighResolutions)
                            Ld.EnableExtension(XCsdk.net.XCwrapper.Extension.FaxFormats);
                        else
                            Ld.DisableExtension(XCsdk.net.XCwrapper.Extension.FaxFormats);
                        // The values 0, 2 and 3 match the numbers of ConfigOptions.FaxOutgoingMode
                        // Default, FirstVoiceDriverCng and FirstVoiceNoCng. Any nonzero mode turns
                        // on inband detection. Mode 2 adds driver CNG, mode 3 adds the disable-CNG
                        // extension, and mode 1 enables neither. Fallback follows its own setting.
                        if (XTest.Properties.Settings.Default.FaxOutgoingMode != 0)
                        {
                            Ld.EnableExtension(XCsdk.net.XCwrapper.Extension.InbandDetection);
                            // Failures in these toggles are caught here so the remaining toggles'
                            // block ends without aborting the device. If enabling InbandDetection
                            // itself throws, the outer catch is reached and these are skipped.
                            try
                            {
                                if (XTest.Properties.Settings.Default.FaxOutgoingMode == 2)
                                    Ld.EnableExtension(XCsdk.net.XCwrapper.Extension.InbandDriverCng);
                                else
                                    Ld.DisableExtension(XCsdk.net.XCwrapper.Extension.InbandDriverCng);
                                if (XTest.Properties.Settings.Default.FaxOutgoingMode == 3)
                                    Ld.EnableExtension(XCsdk.net.XCwrapper.Extension.InbandDisableCng);
                                else
                                    Ld.DisableExtension(XCsdk.net.XCwrapper.Extension.InbandDisableCng);
                                if (XTest.Properties.Settings.Default.FaxFallbackOnTimeout)
                                    Ld.EnableExtension(XCsdk.net.XCwrapper.Extension.InbandFallback);
                                else
                                    Ld.DisableExtension(XCsdk.net.XCwrapper.Extension.InbandFallback);
                            }
                            catch (XCsdk.net.Framework.XCsdkException)
                            {
                            }
                        }
                        else
                        {
                            Ld.DisableExtension(XCsdk.net.XCwrapper.Extension.InbandDetection);
                            try
                            {
                                Ld.DisableExtension(XCsdk.net.XCwrapper.Extension.InbandDriverCng);
                                Ld.DisableExtension(XCsdk.net.XCwrapper.Extension.InbandDisableCng);
                                Ld.DisableExtension(XCsdk.net.XCwrapper.Extension.InbandFallback);
                            }
                            catch (XCsdk.net.Framework.XCsdkException)
                            {
                            }
                        }
                    }
                    catch (InvalidOperationException)
                    {
                    }
                    catch (XCsdk.net.Framework.XCsdkException)
                    {
                    }
                    // Remembers the first device, in Devices order, that has any channels. It
                    // serves as the fallback for the selection after the loop.
                    if (LdWithChannel == null && Ld.Channels > 0)
                    {
                        LdWithChannel = Ld;
                    }
                    // A device listens according to SignalIncomingCalls when it is the configured
                    // controller or when IncomingUseAllController is set. Otherwise it gets
                    // ListenType.None, with SIP signaling reports turned off.
                    if (Ld.LineDev == XTest.Properties.Settings.Default.ControllerNumber ||
                        XTest.Properties.Settings.Default.IncomingUseAllController == true)
                    {
                        try
                        {
                            // Only a LineDev match counts as the configured controller. In
                            // all-controller mode the other devices listen but cannot be selected.
                            if (Ld.LineDev == XTest.Properties.Settings.Default.ControllerNumber)
                                LdControllerNumber = Ld;
                            if (XTest.Properties.Settings.Default.SignalIncomingCalls == true)
                                Ld.Listen();
                            else
                                Ld.Listen(XCsdk.net.XCwrapper.ListenType.None);
                            if (Ld.SIPBased)
                                Ld.ReportSIPSignaling(true);
                        }
                        catch (InvalidOperationException)
                        {
                        }
                        catch (XCsdk.net.Framework.XCsdkException)
                        {
                        }
                    }
                    else
                    {
                        try
                        {
                            Ld.Listen(XCsdk.net.XCwrapper.ListenType.None);
                            if (Ld.SIPBased)
                                Ld.ReportSIPSignaling(false);
                        }
                        catch (InvalidOperationException)
                        {
                        }
                        catch (XCsdk.net.Framework.XCsdkException)
                        {
                        }
                    }
                }
                // Select the line device for other actions
                if (LdControllerNumber != null && (LdControllerNumber.Channels > 0 ||
                    LdWithChannel == null))
                {
                    // The configured controller wins if it has channels, or if no device has any.
                    // Example: device 1 has 0 channels and device 2 has 4, with ControllerNumber
                    // 1. Device 1 matches, but device 2 exists, so the fallback picks LineDevice 2
                    // with Channels 4. If nothing matches and no device has channels, the
                    // properties keep their earlier values.
                    LineDevice = LdControllerNumber.LineDev;
                    Channels = LdControllerNumber.Channels;
                    IsSipDevice = LdControllerNumber.SIPBased;
                    IsMessageWaitingSupported = LdControllerNumber.MessageWaitingSupported;
                    DeviceName = LdControllerNumber.Name;
                }
                else if (LdWithChannel != null)
                {
                    LineDevice = LdWithChannel.LineDev;
                    Channels = LdWithChannel.Channels;
                    IsSipDevice = LdWithChannel.SIPBased;
                    IsMessageWaitingSupported = LdWithChannel.MessageWaitingSupported;
                    DeviceName = LdWithChannel.Name;
                    // The fallback device may have been set to ListenType.None in the loop, so
                    // listening and SIP reporting are switched on here. These calls have no try
                    // block, so an SDK exception reaches the caller.
                    if (XTest.Properties.Settings.Default.SignalIncomingCalls == true)
                        LdWithChannel.Listen();
                    else
                        LdWithChannel.Listen(XCsdk.net.XCwrapper.ListenType.None);
                    if (LdWithChannel.SIPBased)
                        LdWithChannel.ReportSIPSignaling(true);
                }

            }
        }
        /// <summary>
        /// The LineDevice argument hides the property of the same name and picks the device. A true
        /// result means only that no caught exception occurred. The caller's Handle goes to the
        /// SDK, and OnMwiCompleted later receives a Handle and a Reason.
        /// </summary>
        internal bool MwiActivate(uint LineDevice, string ReceivingUser, string ControllingUser, string ControllingUserProvided, uint Count, uint Handle)
        {
            try
            {
                GetLineDevice(LineDevice).MwiActivate(ReceivingUser, ControllingUser, ControllingUserProvided, Count, XCsdk.net.XCwrapper.MessageInvokeMode.Combined, XCsdk.net.XCwrapper.MessageStatus.Unknown, 1, 0, Handle);
                return true;
            }
            catch (InvalidOperationException)
            {
            }
            catch (XCsdk.net.Framework.XCsdkException)
            {
            }
            return false;
        }
        /// <summary>
        /// Same pattern as MwiActivate: the argument picks the device, and a caught exception turns
        /// into false.
        /// </summary>
        internal bool MwiDeactivate(uint LineDevice, string ReceivingUser, string ControllingUser, uint Handle)
        {
            try
            {
                GetLineDevice(LineDevice).MwiDeactivate(ReceivingUser, ControllingUser, XCsdk.net.XCwrapper.MessageInvokeMode.Combined, 1, Handle);
                return true;
            }
            catch (InvalidOperationException)
            {
            }
            catch (XCsdk.net.Framework.XCsdkException)
            {
            }
            return false;
        }
        #endregion

        #region Properties
        /// <summary>
        /// All of these have private setters. Apart from the constructor, only SetOptions changes
        /// them, and only Start changes Started.
        /// </summary>
        internal bool IsSipDevice
        {
            get;
            private set;
        }
        internal uint LineDevice
        {
            get;
            private set;
        }
        internal uint Channels
        {
            get;
            private set;
        }
        internal string DeviceName
        {
            get;
            private set;
        }
        internal bool Started
        {
            get;
            private set;
        }
        internal bool IsMessageWaitingSupported
        {
            get;
            private set;
        }
        #endregion

        #region Overrides

        /// <summary>
        /// info is passed by ref, so any change the listener makes is written back to the caller's
        /// variable.
        /// </summary>
        public override void OnIncomingCall(IntPtr hSdkCall, ref XCsdk.net.XCwrapper.CallInfo info)
        {
            if (m_IEvents != null)
            {
                m_IEvents.OnIncomingCall(hSdkCall, ref info);
            }
        }
        public override void OnMwiCompleted(uint Handle, uint Reason)
        {
            if (m_IEvents != null)
            {
                m_IEvents.OnMwiCompleted(Handle, Reason);
            }
        }
        public override void OnReInitializeNotify()
        {
            if (m_IEvents != null)
            {
                m_IEvents.OnReInitializeNotify();
            }
        }
        #endregion
    }
}
