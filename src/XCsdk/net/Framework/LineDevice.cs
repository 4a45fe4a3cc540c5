using System;

namespace XCsdk.net.Framework
{
	/// <summary>
	/// A line device of an XC-API instance.
	/// </summary>
	public class LineDevice
	{
		private uint							m_LineDevice;
		private InstanceBase					m_Instance;
		private XCwrapper.LineDeviceInfo		m_Info;
		private string							m_Name;
		internal LineDevice(uint DeviceIndex, InstanceBase Instance)
		{
			m_LineDevice = DeviceIndex;
			m_Instance = Instance;
			m_Info = new XCwrapper.LineDeviceInfo();
			// Size must be filled in before the query so the SDK can check the struct layout.
			m_Info.Size = (UInt32)System.Runtime.InteropServices.Marshal.SizeOf(typeof(XCwrapper.LineDeviceInfo));
			XCwrapper.ReturnCode rc = XCwrapper.GetLineDeviceInfo(m_LineDevice, ref m_Info);
			if(XCwrapper.ReturnCode.Success != rc)
				throw(new XCsdkException("GetLineDeviceInfo", rc));
			// The name buffer has room for 256 characters.
			System.Text.StringBuilder		Name = new System.Text.StringBuilder(256);
			// The return code is ignored, so a failed name lookup leaves the name empty instead of
			// throwing.
			XCwrapper.GetDeviceName(m_LineDevice, Name, (uint)Name.Capacity);
			m_Name = Name.ToString();
		}
		/// <summary>
		/// This method defines the incomming call types that should be accpted. 
		/// If there is a call offer, this call will be bypassed to all instances which have a call state monitoring 
		/// for this line device or which owns this line device.
		/// </summary>
    
		public void Listen()
		{
			// The default accepts every service type, with no called-number filter.
			Listen(XCwrapper.ListenType.All, null);
		}
		/// <summary>
		/// This method defines the incomming call types that should be accpted. 
		/// If there is a call offer, this call will be bypassed to all instances which have a call state monitoring 
		/// for this line device or which owns this line device.
		/// </summary>
		/// <param name="ServiceType">Listen setup including fax and data.</param>
    
		public void Listen(XCwrapper.ListenType ServiceType)
		{
			Listen(ServiceType, null);
		}
		/// <summary>
		/// This method defines the incomming call types that should be accpted. 
		/// If there is a call offer, this call will be bypassed to all instances which have a call state monitoring 
		/// for this line device or which owns this line device.
		/// </summary>
		/// <param name="ServiceType">Listen setup including fax and data.</param>
		/// <param name="CalledNumber">The CalledNumber that should trigger OnNewCall, null to ignore.</param>
    
		public void Listen(XCwrapper.ListenType ServiceType, string CalledNumber)
		{
			// A null CalledNumber means any called number on this device triggers the call.
			XCwrapper.ReturnCode rc = XCwrapper.Listen(m_Instance.hApp, ServiceType, m_LineDevice, CalledNumber);
			if(XCwrapper.ReturnCode.Success != rc)
				throw(new XCsdkException("Listen", rc));
		}
		/// <summary>
		/// Setup fax parameters for device line.
		/// </summary>
    
		public void SetLineDeviceParamsFax(ref XCwrapper.LineDeviceParamsFax Params)
		{
			// Size is overwritten here, so the caller does not need to set it.
			Params.Size = (UInt32)System.Runtime.InteropServices.Marshal.SizeOf(typeof(XCwrapper.LineDeviceParamsFax));
			XCwrapper.ReturnCode rc = XCwrapper.SetLineDeviceParamsFax(m_Instance.hApp, m_LineDevice, ref Params);
			if(XCwrapper.ReturnCode.Success != rc)
				throw(new XCsdkException("SetLineDeviceParamsFax", rc));
		}
		/// <summary>
		/// Setup fax parameters for device line.
		/// </summary>
    /// <param name="LocalNumber">The local number.</param>
    /// <param name="LocalFaxId">The local fax id.</param>
    /// <param name="Headline">The fax headline.</param>
    /// <param name="MaxSpeed">The maximum speed, 0 for automatic.</param>
    /// <param name="DisableECM">Disable ECM.</param>
    /// <param name="DisableMMR">Disable MMR.</param>
    /// <param name="DisableMR">Disable MR.</param>
    public void SetLineDeviceParamsFax(string LocalNumber, string LocalFaxId, string Headline, uint MaxSpeed, bool DisableECM, bool DisableMMR, bool DisableMR)
		{
			XCwrapper.LineDeviceParamsFax		Params = new XCwrapper.LineDeviceParamsFax();

			Params.Size = (UInt32)System.Runtime.InteropServices.Marshal.SizeOf(typeof(XCwrapper.LineDeviceParamsFax));
			Params.LocalNumber = LocalNumber;
			// The sub-address is always sent as empty from this overload.
			Params.LocalSubAddress = "";
			Params.FaxHeadLine = Headline;
			// Speeds are rounded up to the next supported step. For example, 5000 selects
			// Max4800's neighbour Max7200, and anything above 28800 selects Max33460. Zero means
			// automatic.
			if(0 == MaxSpeed)
				Params.DefaultMaxSpeed = XCwrapper.FaxMaxSpeed.Automatic;
			else if(MaxSpeed <= 2400)
				Params.DefaultMaxSpeed = XCwrapper.FaxMaxSpeed.Max2400;
			else if(MaxSpeed <= 4800)
				Params.DefaultMaxSpeed = XCwrapper.FaxMaxSpeed.Max4800;
			else if(MaxSpeed <= 7200)
				Params.DefaultMaxSpeed = XCwrapper.FaxMaxSpeed.Max7200;
			else if(MaxSpeed <= 9600)
				Params.DefaultMaxSpeed = XCwrapper.FaxMaxSpeed.Max9600;
			else if(MaxSpeed <= 14400)
				Params.DefaultMaxSpeed = XCwrapper.FaxMaxSpeed.Max14400;
			else if(MaxSpeed <= 28800)
				Params.DefaultMaxSpeed = XCwrapper.FaxMaxSpeed.Max28800;
			else 
				Params.DefaultMaxSpeed = XCwrapper.FaxMaxSpeed.Max33460;
			Params.LocalFaxId = LocalFaxId;
			// The options start from the default, and each disable flag is ORed on top of it.
			Params.FaxOptions = XCwrapper.FaxOptions.Default;
			if(true == DisableECM)
				Params.FaxOptions |= XCwrapper.FaxOptions.DisableECM;
			if(true == DisableMMR)
				Params.FaxOptions |= XCwrapper.FaxOptions.DisableMMR;
			if(true == DisableMR)
				Params.FaxOptions |= XCwrapper.FaxOptions.DisableMR;
			XCwrapper.ReturnCode rc = XCwrapper.SetLineDeviceParamsFax(m_Instance.hApp, m_LineDevice, ref Params);
			if(XCwrapper.ReturnCode.Success != rc)
				throw(new XCsdkException("SetLineDeviceParamsFax", rc));
		}
		/// <summary>
		/// Setup voice parameter for device line.
		/// </summary>
    
		public void SetLineDeviceParamsVoice(ref XCwrapper.LineDeviceParamsVoice Params)
		{
			Params.Size = (UInt32)System.Runtime.InteropServices.Marshal.SizeOf(typeof(XCwrapper.LineDeviceParamsVoice));
			XCwrapper.ReturnCode rc = XCwrapper.SetLineDeviceParamsVoice(m_Instance.hApp, m_LineDevice, ref Params);
			if(XCwrapper.ReturnCode.Success != rc)
				throw(new XCsdkException("SetLineDeviceParamsVoice", rc));
		}
		/// <summary>
		/// Setup voice parameter for device line.
		/// </summary>
		/// <param name="LocalNumber">The line device number.</param>
		/// <param name="EarlyDataChannel">Negotiate a data channel with the far end before connecting the call.</param>
    
		public void SetLineDeviceParamsVoice(string LocalNumber, bool EarlyDataChannel)
		{
			XCwrapper.LineDeviceParamsVoice	Params = new XCwrapper.LineDeviceParamsVoice();

			Params.Size = (UInt32)System.Runtime.InteropServices.Marshal.SizeOf(typeof(XCwrapper.LineDeviceParamsVoice));
			Params.LocalNumber = LocalNumber;
			Params.LocalSubAddress = "";
			// The voice options start from the default. The early data channel is the only extra
			// flag this overload can add.
			Params.VoiceOptions = XCwrapper.VoiceOption.Default;
			if(true == EarlyDataChannel)
				Params.VoiceOptions |= XCwrapper.VoiceOption.EarlyDataChannel;
			XCwrapper.ReturnCode rc = XCwrapper.SetLineDeviceParamsVoice(m_Instance.hApp, m_LineDevice, ref Params);
			if(XCwrapper.ReturnCode.Success != rc)
				throw(new XCsdkException("SetLineDeviceParamsVoice", rc));
		}
		/// <summary>
		/// Message Waiting Activate.
		/// </summary>
    
		public void MwiActivate(ref XCwrapper.MWIActivateParams Params) 
		{
			Params.Size = (UInt32)System.Runtime.InteropServices.Marshal.SizeOf(typeof(XCwrapper.MWIActivateParams));
			XCwrapper.ReturnCode rc = XCwrapper.MWIActivate(m_Instance.hApp, m_LineDevice, ref Params);
			if(XCwrapper.ReturnCode.Success != rc)
				throw(new XCsdkException("MWIActivateParams", rc));
		}
		/// <summary>
		/// Message Waiting Deactivate.
		/// </summary>
    
		public void MwiDeactivate(ref XCwrapper.MWIDeactivateParams Params) 
		{
			Params.Size = (UInt32)System.Runtime.InteropServices.Marshal.SizeOf(typeof(XCwrapper.MWIDeactivateParams));
			XCwrapper.ReturnCode rc = XCwrapper.MWIDeactivate(m_Instance.hApp, m_LineDevice, ref Params);
			if(XCwrapper.ReturnCode.Success != rc)
				throw(new XCsdkException("MWIDeactivateParams", rc));
		}
		/// <summary>
		/// Message Waiting Activate.
		/// </summary>
		/// <param name="User">The called number.</param>
		/// <param name="ControllingUser">The user identification number of the message center.</param>
		/// <param name="ControllingUserProvided">PSTN number of a system that provides message services.</param>
		/// <param name="Count">Indicates the number of newly arrived messages since last message waiting information.</param>
		/// <param name="InvokeMode">Controlling mode</param>
		/// <param name="Status">Mailbox state</param>
		/// <param name="Service">The service to be invoked.</param>
		/// <param name="Reference">n/a</param>
		/// <param name="Handle">SIP Call-ID</param>
    
		public void MwiActivate(
			string User, 
			string ControllingUser, 
			string ControllingUserProvided, 
			uint Count, 
			XCwrapper.MessageInvokeMode InvokeMode, 
			XCwrapper.MessageStatus Status, 
			uint Service, 
			uint Reference, 
			uint Handle) 
		{
			XCwrapper.MWIActivateParams		Params = new XCwrapper.MWIActivateParams();

			Params.Size = (UInt32)System.Runtime.InteropServices.Marshal.SizeOf(typeof(XCwrapper.MWIActivateParams));
			Params.ControllingUserNumber = ControllingUser;
			Params.ControllingUserProvidedNumber = ControllingUserProvided;
			Params.Handle = Handle;
			Params.InvokeMode = InvokeMode;
			Params.NumMessages = Count;
			Params.ReceivingUserNumber = User;
			Params.Reference = Reference;
			Params.Service = Service;
			Params.Status = Status;
			// Every time field is zeroed explicitly, so no timestamp is sent with the activation.
			Params.Time.Year = 0;
			Params.Time.Month = 0;
			Params.Time.Day = 0;
			Params.Time.Hour = 0;
			Params.Time.Minute = 0;
			Params.Time.Second = 0;
			Params.Time.Milliseconds = 0;
			XCwrapper.ReturnCode rc = XCwrapper.MWIActivate(m_Instance.hApp, m_LineDevice, ref Params);
			if(XCwrapper.ReturnCode.Success != rc)
				throw(new XCsdkException("MwiActivate", rc));
		}
		/// <summary>
		/// Message Waiting Deactivate.
		/// </summary>
		/// <param name="User">The called number.</param>
		/// <param name="ControllingUser">The user identification number of the message center.</param>
		/// <param name="InvokeMode">Controlling mode</param>
		/// <param name="Service">The service to be invoked.</param>
		/// <param name="Handle">SIP Call-ID</param>
    
		public void MwiDeactivate(string User, string ControllingUser, XCwrapper.MessageInvokeMode InvokeMode, uint Service, uint Handle) 
		{
			XCwrapper.MWIDeactivateParams		Params = new XCwrapper.MWIDeactivateParams();

			Params.Size = (UInt32)System.Runtime.InteropServices.Marshal.SizeOf(typeof(XCwrapper.MWIDeactivateParams));
			Params.ControllingUserNumber = ControllingUser;
			Params.Handle = Handle;
			Params.InvokeMode = InvokeMode;
			Params.ReceivingUserNumber = User;
			Params.Service = Service;
			XCwrapper.ReturnCode rc = XCwrapper.MWIDeactivate(m_Instance.hApp, m_LineDevice, ref Params);
			if(XCwrapper.ReturnCode.Success != rc)
				throw(new XCsdkException("MwiDeactivate", rc));
		}
		/// <summary>
		/// Enabling a extension for a line device.
		/// </summary>
		/// <param name="Type">The extension type.</param>
    
		public void EnableExtension(XCwrapper.Extension Type) 
		{
			XCwrapper.ReturnCode rc = XCwrapper.EnableExtension(m_Instance.hApp, m_LineDevice, Type);
			if(XCwrapper.ReturnCode.Success != rc)
				throw(new XCsdkException("EnableExtensions", rc));
		}
		/// <summary>
		/// Disabling a extension for a line device.
		/// </summary>
		/// <param name="Type">The extension type.</param>
    
		public void DisableExtension(XCwrapper.Extension Type) 
		{
			XCwrapper.ReturnCode rc = XCwrapper.DisableExtension(m_Instance.hApp, m_LineDevice, Type);
			if(XCwrapper.ReturnCode.Success != rc)
				throw(new XCsdkException("DisableExtension", rc));
		}
		/// <summary>
		/// Register a custom header for SIP Parser (in order to support custom SIP headers).
		/// </summary>
		/// <param name="LineDevice">The line device number</param>
		/// <param name="Name">The SIP header name.</param>
    
		public void RegisterSIPHeader(uint LineDevice, string Name)
		{
			// The LineDevice parameter is ignored. The header is always registered on this
			// object's own device.
			XCwrapper.ReturnCode rc = XCwrapper.RegisterSIPHeader(m_LineDevice, Name);
			if(XCwrapper.ReturnCode.Success != rc)
				throw(new XCsdkException("RegisterSIPHeader", rc));
		}
		/// <summary>
		/// Enable/Disable the ability to report SIP signaling messages for a SIP call.
		/// </summary>
    /// <param name="bEnable">Enable or disable the report.</param>
    public void ReportSIPSignaling(bool bEnable)
		{
			// Unlike most calls here, this one is keyed by the device alone, without the
			// application instance.
			XCwrapper.ReturnCode rc = XCwrapper.ReportSIPSignaling(m_LineDevice, bEnable);
			if(XCwrapper.ReturnCode.Success != rc)
				throw(new XCsdkException("ReportSIPSignaling", rc));
		}
		/// <summary>
		/// Enabling Layer1 and Layer2 status report.
		/// </summary>
		/// <param name="Events">The event(s) to trigger OnLineDeviceStatusChanged event.</param>
    
		public void SetLineDeviceStatusEvents(XCwrapper.DeviceStatusEvents Events) 
		{
			XCwrapper.ReturnCode rc = XCwrapper.SetLineDeviceStatusEvents(m_Instance.hApp, m_LineDevice, Events);
			if(XCwrapper.ReturnCode.Success != rc)
				throw(new XCsdkException("SetLineDeviceStatusEvents", rc));
		}
		/// <summary>
		/// Get the line device number.
		/// </summary>
		public uint LineDev
		{
			get { return (m_LineDevice); }
		}
		/// <summary>
		/// Get the name of the line device.
		/// </summary>
		public string Name
		{
			get { return (m_Name); }
		}
		/// <summary>
		/// Get the channels on the line device.
		/// </summary>
		public uint Channels
		{
			// This and the following properties return values cached once at construction. They do
			// not reflect later changes to the device.
			get { return (m_Info.Channels); }
		}
		/// <summary>
		/// Get the CAPI controller id of the line device.
		/// </summary>
		public uint CapiControllerId
		{
			get { return (m_Info.CapiControllerId); }
		}
		/// <summary>
		/// Get the line codec.
		/// </summary>
		public XCwrapper.LineCodec LineCodec
		{
			get { return (m_Info.LineCodec); }
		}
		/// <summary>
		/// Get the hardware SN of the line device.
		/// </summary>
		public uint SerialNumber
		{
			get { return (m_Info.SerialNumber); }
		}
		/// <summary>
		/// Get the hardware line index.
		/// </summary>
		public uint HardwareLineIndex
		{
			get { return (m_Info.HardwareLineIndex); }
		}
		/// <summary>
		/// Return true if device is modem enabled.
		/// </summary>
		public bool IsModemSupported
		{
			get { return (m_Info.bModemSupported); }
		}
		/// <summary>
		/// Return true if the device support fax.
		/// </summary>
		public bool IsFaxSupported
		{
			get { return (m_Info.bFaxSupported); }
		}
		/// <summary>
		/// Return true if the device is VoIP Support.
		/// </summary>
		public bool IsVoIPSupported
		{
			get { return (m_Info.bVoIPSupport); }
		}
		/// <summary>
		/// Return true if the device is LI Support.
		/// </summary>
		public bool IsLISupported
		{
			get { return (m_Info.bLISupported); }
		}
		/// <summary>
		/// Return true if the device is ExtVoice Support.
		/// </summary>
		public bool IsExtVoiceSupported
		{
			get { return (m_Info.bExtVoiceSupported); }
		}
		/// <summary>
		/// Return true if the device is HoldRetrieve Support.
		/// </summary>
		public bool IsHoldRetrieveSupported
		{
			get { return (m_Info.bHoldRetrieveSupported); }
		}
		/// <summary>
		/// Return true if the device is Transfer Support.
		/// </summary>
		public bool IsTransferSupported
		{
			get { return (m_Info.bTransferSupported); }
		}
		/// <summary>
		/// Return true if the device is DeflectWithReason Support. 
		/// </summary>
		public bool IsForwardSupported
		{
			get { return (m_Info.bForwardSupported); }
		}
		/// <summary>
		/// Return true if the device is CallDeflection Support.
		/// </summary>
		public bool IsCallDeflectionSupported
		{
			get { return (m_Info.bCallDeflectionSupported); }
		}
		/// <summary>
		/// Return true if the device is Management Support.
		/// </summary>
		public bool IsManagementSupported
		{
			get { return (m_Info.bManagementSupported); }
		}
		/// <summary>
		/// Returns true if the device is PSTN based, PSTN based device may be interrupted by ISDN HW.
		/// </summary>
		public bool PSTNBased
		{
			// Each capability check queries the SDK live, by a numeric capability code, on every
			// read.
			get { return (XCwrapper.CheckDeviceCapabilities(m_LineDevice, 100)); }
		}
		/// <summary>
		/// Return true if the device is IP based.
		/// </summary>
		public bool IPBased
		{
			get { return (XCwrapper.CheckDeviceCapabilities(m_LineDevice, 101)); }
		}
		/// <summary>
		/// Return true if the device is Analog based.
		/// </summary>
		public bool AnalogBased
		{
			get { return (XCwrapper.CheckDeviceCapabilities(m_LineDevice, 102)); }
		}
		/// <summary>
		/// Return true if the device is SIP based.
		/// </summary>
		public bool SIPBased
		{
			get { return (XCwrapper.CheckDeviceCapabilities(m_LineDevice, 200)); }
		}
		/// <summary>
		/// Return true if the device is H.323 based.
		/// </summary>
		public bool H323Based
		{
			get { return (XCwrapper.CheckDeviceCapabilities(m_LineDevice, 201)); }
		}
		/// <summary>
		/// Return true if the device supports message waiting.
		/// </summary>
		public bool MessageWaitingSupported
		{
			get { return (XCwrapper.CheckDeviceCapabilities(m_LineDevice, 400)); }
		}
		/// <summary>
		/// Return the device layer 1 status.
		/// </summary>
		public XCwrapper.Layer1Status Layer1Status
		{
			// The raw status word is cast to the enum without validation, so unknown values pass
			// through as numbers.
			get	{ return ((XCwrapper.Layer1Status)ReadDeviceStatus(XCwrapper.DeviceStatusType.Layer1Status)); }
		}
		/// <summary>
		/// Return the device layer 2 status.
		/// </summary>
		public XCwrapper.Layer2Status Layer2Status
		{
			get	{ return ((XCwrapper.Layer2Status)ReadDeviceStatus(XCwrapper.DeviceStatusType.Layer2Status)); }
		}
		/// <summary>
		/// Request a status of the PSTN and ISDN L2 status.
		/// Use Layer1Status and Layer2Status.
		/// <seealso cref="Layer1Status"/>
		/// <seealso cref="Layer2Status"/>
		/// </summary>
		/// <param name="StatusType">The status to read.</param>
		/// <returns>Current line device status.</returns>
		private uint ReadDeviceStatus(XCwrapper.DeviceStatusType StatusType)
		{
			// Status is an out parameter, and the buffer size passed in is that of one uint.
			uint			Status;
			XCwrapper.ReturnCode rc = XCwrapper.GetLineDeviceStatus(
				m_LineDevice,
				StatusType,
				out Status,
				(uint)System.Runtime.InteropServices.Marshal.SizeOf(typeof(uint)));
			if(XCwrapper.ReturnCode.Success != rc)
				throw(new XCsdkException("GetLineDeviceStatus", rc));
			return(Status);
		}
	}
}
