using System;
using System.Collections.Generic;

namespace XCsdk.net.Framework
{
	/// <summary>
	/// The C# application interface to XC-API Conferences
	/// </summary>
	public class ConferenceBase : CommonAudio
	{
		/// <summary>
		/// Return the conference associated with an application handle.
		/// Use to turn the lpInstance pointer in an OnNewConference callback
		/// into a CCOnferenceBase object
		/// </summary>
		/// <param name="hAppHandle">The application conference handle.</param>
		/// <returns>
		/// The conference object associated with the handle.
		/// </returns>
    public static ConferenceBase FromAppHandle(IntPtr hAppHandle)
		{
			// The handle must be one produced by GCHandle.ToIntPtr on a live GCHandle. A freed or
			// foreign pointer cannot be turned back into an object, and the cast throws.
			System.Runtime.InteropServices.GCHandle gchConference = (System.Runtime.InteropServices.GCHandle)hAppHandle;
			// Target is null once the handle's object has been collected, so the cast then yields
			// null.
			return((ConferenceBase)gchConference.Target);
		}

		/// <summary>
		/// This starts as an empty array, not null, so Members, Talkers and IsMember can run before
		/// the first OnConferenceInfo. The field is only ever replaced whole and never changed in
		/// place.
		/// </summary>
		private MemberInfo[] m_Members = new MemberInfo[0];

		/// <summary>
		/// The struct describing the state of conference members.
		/// </summary>
		public struct MemberInfo
		{
			/// <summary>
			/// Constructor.
			/// </summary>
			public MemberInfo(
				CallBase Member,
				XCwrapper.ConferenceRight Rights,
				bool bTalking)
			{
				// A struct constructor must assign every field before it returns, so all three are
				// set here.
				Call = Member;
				this.Rights = Rights;
				this.bTalking = bTalking;
			}
			/// <summary>
			/// The CC-API call object.
			/// </summary>
      public readonly CallBase Call;
			/// <summary>
			/// The effective permissions of the member.
			/// </summary>
			public readonly XCwrapper.ConferenceRight Rights;
			/// <summary>
			/// Whether the member is currently talking.
			/// </summary>
			public readonly bool bTalking;
		}
		/// <summary>
		/// Constructor. Required to create and join the XC-API conference by calling Create.
		/// <seealso cref="Create"/>
		/// </summary>
		public ConferenceBase()
			: base()
		{}
		/// <summary>
		/// The XC-API instance
		/// </summary>
		/// <param name="hApp"></param>
		public ConferenceBase(IntPtr hApp)
		{
			// AllocHandle runs before the native call, and its result is passed in as the
			// application handle. That is why every failure path must call FreeHandle before
			// throwing.
			XCwrapper.ReturnCode rc = XCwrapper.CreateConference(hApp, IntPtr.Zero, AllocHandle(), out m_hSdkHandle);
			if(XCwrapper.ReturnCode.Success != rc)
			{
				FreeHandle();
				throw(new XCsdkException("CreateConference", rc));
			}
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="hApp"></param>
		/// <param name="FirstMember"></param>
    public ConferenceBase(IntPtr hApp, CallBase FirstMember)
		{
      // FirstMember is dereferenced without a null check, so a null member throws
      // NullReferenceException rather than ArgumentNullException.
      XCwrapper.ReturnCode rc = XCwrapper.CreateConference(hApp, FirstMember.SdkHandle, AllocHandle(), out m_hSdkHandle);
			if(XCwrapper.ReturnCode.Success != rc)
			{
				FreeHandle();
				throw(new XCsdkException("CreateConference", rc));
			}
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="Inst"></param>
    public ConferenceBase(InstanceBase Inst)
		{
      // Inst is dereferenced directly, so a null instance throws NullReferenceException.
      XCwrapper.ReturnCode rc = XCwrapper.CreateConference(Inst.hApp, IntPtr.Zero, AllocHandle(), out m_hSdkHandle);
			if(XCwrapper.ReturnCode.Success != rc)
			{
				FreeHandle();
				throw(new XCsdkException("CreateConference", rc));
			}
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="Inst"></param>
		/// <param name="FirstMember"></param>
    public ConferenceBase(InstanceBase Inst, CallBase FirstMember)
		{
      // Neither Inst nor FirstMember is checked, so either one being null throws
      // NullReferenceException before any native call.
      XCwrapper.ReturnCode rc = XCwrapper.CreateConference(Inst.hApp, FirstMember.SdkHandle, AllocHandle(), out m_hSdkHandle);
			if(XCwrapper.ReturnCode.Success != rc)
			{
				FreeHandle();
				throw(new XCsdkException("CreateConference", rc));
			}
		}
		/// <summary>
		/// Create a confererence sessions for conference related CC-API calls.
		/// </summary>
		/// <param name="hApp">The XC-API instance</param>
		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void Create(IntPtr hApp)
		{
			// A conference object holds at most one native conference. Calling Create a second
			// time while the handle is set throws before a second application handle is allocated.
			if(IntPtr.Zero != m_hSdkHandle)
				throw(new System.InvalidOperationException());
      // m_hSdkHandle is only ever written through the out parameter of CreateConference.
      XCwrapper.ReturnCode rc = XCwrapper.CreateConference(hApp, IntPtr.Zero, AllocHandle(), out m_hSdkHandle);
			if(XCwrapper.ReturnCode.Success != rc)
      {
        // The application handle allocated for this attempt is released here, so a failed Create
        // can be retried.
        FreeHandle();
				throw(new XCsdkException("CreateConference", rc));
      }
		}
		/// <summary>
		/// Create a confererence sessions for conference related CC-API calls with specified first member.
		/// </summary>
    /// <param name="hApp">The XC-API instance</param>
    /// <param name="FirstMember">The first conference member</param>
		[System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void Create(IntPtr hApp, CallBase FirstMember)
		{
			// This is the same single-conference rule as the overload without a first member.
			if(IntPtr.Zero != m_hSdkHandle)
				throw(new System.InvalidOperationException());
			// FirstMember is not null-checked here.
			XCwrapper.ReturnCode rc = XCwrapper.CreateConference(hApp,
        FirstMember.SdkHandle,
				AllocHandle(),
				out m_hSdkHandle);
			if(XCwrapper.ReturnCode.Success != rc)
			{
				// FreeHandle runs before the throw, so a failed attempt keeps no application
				// handle alive.
				FreeHandle();
				throw(new XCsdkException("CreateConference", rc));
			}
		}
		/// <summary>
		/// Destroy conference session and optionally disconnect all calls.
		/// </summary>
		/// <param name="bDisconnectCalls">Disconnect all calls.</param>
		public void Destroy(bool bDisconnectCalls)
		{
			// Destroy on an object with no native conference, or one already destroyed, throws
			// instead of passing a null handle on.
			if(IntPtr.Zero == m_hSdkHandle)
				throw(new InvalidOperationException());
			// If this call fails, both the native handle and the application handle are kept, so
			// Destroy can be called again.
			XCwrapper.ReturnCode rc = XCwrapper.DestroyConference(m_hSdkHandle, bDisconnectCalls);
			if(XCwrapper.ReturnCode.Success != rc)
				throw(new XCsdkException("DestroyConference", rc));
			// The SDK handle is cleared before the application handle is freed. After that, the
			// object can be reused through Create.
			m_hSdkHandle = IntPtr.Zero;
			FreeHandle();
		}
		/// <summary>
		/// Request the status of the conference session.
		/// </summary>
		/// <param name="Info"></param>
		public void GetInfo(out XCwrapper.ConferenceInfo Info)
		{
			Info = new XCwrapper.ConferenceInfo();
			// Size must be set before the call. The native side reads it to know which struct
			// layout the caller passed in.
			Info.Size = (UInt32)System.Runtime.InteropServices.Marshal.SizeOf(typeof(XCwrapper.ConferenceInfo));
			XCwrapper.ReturnCode rc = XCwrapper.GetConferenceInfo(m_hSdkHandle, ref Info);
			if(XCwrapper.ReturnCode.Success != rc)
				throw(new XCsdkException("GetConferenceInfo", rc));
		}
		/// <summary>
		/// Add a call to the conference.
		/// </summary>
    /// <param name="NewMember">Add a call to the conference.</param>
    public void AddMember(CallBase NewMember)
		{
      if(null == NewMember)
				throw(new ArgumentNullException("AddMember"));
      // A call with no SDK handle is reported as a null argument. The exception's parameter name
      // is the method name, not the argument name.
      if(IntPtr.Zero == NewMember.SdkHandle)
				throw(new ArgumentNullException("AddMember"));
			XCwrapper.ReturnCode rc = XCwrapper.AddToConference(m_hSdkHandle, NewMember.SdkHandle);
			if(XCwrapper.ReturnCode.Success != rc)
				throw(new XCsdkException("AddToConference", rc));
		}
		/// <summary>
		/// Remove a call from the conference.
		/// </summary>
    /// <param name="Member">Remove a call from the conference.</param>
    public void RemoveMember(CallBase Member)
		{
			if(null == Member)
				throw(new ArgumentNullException("RemoveMember"));
      if(IntPtr.Zero == Member.SdkHandle)
				throw(new ArgumentNullException("RemoveMember"));
			XCwrapper.ReturnCode rc = XCwrapper.RemoveFromConference(m_hSdkHandle, Member.SdkHandle);
			if(XCwrapper.ReturnCode.Success != rc)
				throw(new XCsdkException("RemoveFromConference", rc));
		}
		/// <summary>
		/// Determine or set the permissions of a call in a conference session.
		/// </summary>
		/// <param name="Member">The call object.</param>
		/// <returns>The conference right.</returns>
    public XCwrapper.ConferenceRight GetMemberRights(CallBase Member)
		{
      if(null == Member || IntPtr.Zero == Member.SdkHandle)
				throw(new ArgumentNullException("GetMemberRights"));
			// Only hdCall is an input here. The native call fills in Rights.
			XCwrapper.ConferenceMemberRights RightsInfo;
			RightsInfo = new XCwrapper.ConferenceMemberRights();
      RightsInfo.hdCall = Member.SdkHandle;
			// The returned byte count is not checked. Rights is read even if fewer bytes came
			// back.
			UInt32			ulReturnedBytes;
			XCwrapper.ReturnCode rc = XCwrapper.ConferenceGetProperties(
				m_hSdkHandle,
				XCwrapper.ConferencePropertyType.MemberRights,
				ref RightsInfo,
				(UInt32)System.Runtime.InteropServices.Marshal.SizeOf(typeof(XCwrapper.ConferenceMemberRights)),
				out ulReturnedBytes);
			if(XCwrapper.ReturnCode.Success != rc)
				throw(new XCsdkException("ConferenceGetProperties", rc));
			return RightsInfo.Rights;
		}
		/// <summary>
		/// Set the permissions of a call in a conference session.
		/// </summary>
    /// <param name="Member">The call object.</param>
    /// <param name="NewRights">The new conference rights.</param>
    public void SetMemberRights(CallBase Member, XCwrapper.ConferenceRight NewRights)
		{
      if(null == Member || IntPtr.Zero == Member.SdkHandle)
				throw(new ArgumentNullException("SetMemberRights"));
			XCwrapper.ConferenceMemberRights RightsInfo;
			RightsInfo = new XCwrapper.ConferenceMemberRights();
      RightsInfo.hdCall = Member.SdkHandle;
			RightsInfo.Rights = NewRights;
			XCwrapper.ReturnCode rc = XCwrapper.ConferenceSetProperties(
				m_hSdkHandle,
				XCwrapper.ConferencePropertyType.MemberRights,
				ref RightsInfo);
			if(XCwrapper.ReturnCode.Success != rc)
				throw(new XCsdkException("ConferenceSetProperties", rc));
		}
		/// <summary>
		/// Set one member as a supervisor and enable/disable his/her functions.
		/// </summary>
    /// <param name="Supervisor">The supervising call.</param>
    /// <param name="TalkTo">The call the supervisor talks to, or null.</param>
    /// <param name="bEnable">Enable or disable the supervisor functions.</param>
    public void SetSupervisor(CallBase Supervisor, CallBase TalkTo, bool bEnable)
		{
			if(null == Supervisor || IntPtr.Zero == Supervisor.SdkHandle)
				throw(new ArgumentNullException("SetSupervisor"));
			// A null TalkTo is passed on as a zero handle.
			XCwrapper.ConferenceSupervisor Super = new XCwrapper.ConferenceSupervisor();
			Super.hdSupervisor = Supervisor.SdkHandle;
			Super.hdTalkTo = (null == TalkTo) ? IntPtr.Zero : TalkTo.SdkHandle;
			Super.bEnable = bEnable;
			XCwrapper.ReturnCode rc = XCwrapper.ConferenceSetProperties(
				m_hSdkHandle,
				XCwrapper.ConferencePropertyType.Supervisor,
				ref Super);
			if(XCwrapper.ReturnCode.Success != rc)
				throw(new XCsdkException("ConferenceSetProperties", rc));
		}
		/// <summary>
		/// Enable or disable receiving conference data.
		/// </summary>
    /// <param name="bEnable">Enable or disable receiving.</param>
    public void EnableRxData(bool bEnable)
		{
			XCwrapper.ReturnCode rc = XCwrapper.ConferenceEnableRxData(m_hSdkHandle, bEnable);
			if(XCwrapper.ReturnCode.Success != rc)
				throw(new XCsdkException("ConferenceEnableRxData", rc));
		}
		/// <summary>
		/// Query if a conference member is the conference master.
		/// </summary>
    /// <param name="Member">The call object.</param>
    /// <returns>Whether the member is the conference master.</returns>
    public bool IsConferenceMaster(CallBase Member)
		{
			if(null == Member)
				throw(new ArgumentNullException("IsConferenceMaster"));
      if(IntPtr.Zero == Member.SdkHandle)
				throw(new ArgumentNullException("IsConferenceMaster"));
			// This returns the native result directly. No return code is checked, so a failure
			// cannot be told apart from false.
			return(XCwrapper.IsConferenceMaster(m_hSdkHandle, Member.SdkHandle));
		}
		/// <summary>
		/// Make a conference member the conference master.
		/// </summary>
    /// <param name="Member">The call object.</param>
    public void SetConferenceMaster(CallBase Member)
		{
			if(null == Member)
				throw(new ArgumentNullException("SetConferenceMaster"));
      if(IntPtr.Zero == Member.SdkHandle)
				throw(new ArgumentNullException("SetConferenceMaster"));
			XCwrapper.ReturnCode rc = XCwrapper.SetConferenceMaster(m_hSdkHandle, Member.SdkHandle);
			if(XCwrapper.ReturnCode.Success != rc)
				throw(new XCsdkException("SetConferenceMaster", rc));
		}
		/// <summary>
		/// Query the value of the specified conference property.
		/// </summary>
		/// <param name="Type">The property to set or query.</param>
    /// <returns>The property value.</returns>
    public UInt32 GetUInt32Property(XCwrapper.ConferencePropertyType Type)
		{
			// The returned byte count is ignored. ulValue is returned as filled in by the native
			// call.
			UInt32			ulValue;
			UInt32 ulReturnedBytes;
			XCwrapper.ReturnCode rc = XCwrapper.ConferenceGetProperties(
				m_hSdkHandle,
				Type,
				out ulValue,
				(UInt32)System.Runtime.InteropServices.Marshal.SizeOf(typeof(UInt32)),
				out ulReturnedBytes);
			if(XCwrapper.ReturnCode.Success != rc)
				throw(new XCsdkException("ConferenceGetProperties", rc));
			return(ulValue);
		}
		/// <summary>
		/// Set the value of the specified conference property.
		/// </summary>
		/// <param name="Type">The property to set or query.</param>
    /// <param name="Value">The new property value.</param>
    public void SetUInt32Property(XCwrapper.ConferencePropertyType Type, UInt32 Value)
		{
			// Value is passed by reference only because the native signature takes a pointer. The
			// caller's own variable is not affected.
			XCwrapper.ReturnCode rc = XCwrapper.ConferenceSetProperties(m_hSdkHandle, Type, ref Value);
			if(XCwrapper.ReturnCode.Success != rc)
				throw(new XCsdkException("ConferenceSetProperties", rc));
		}
		/// <summary>
		/// Maximum number of members the conference can have
		/// </summary>
		public UInt32 MaxMembers
		{
			get
			{
				return(GetUInt32Property(XCwrapper.ConferencePropertyType.MaxMembers));
			}
			set
			{
				SetUInt32Property(XCwrapper.ConferencePropertyType.MaxMembers, value);
			}
		}
		/// <summary>
		/// Conference related bit masked options.
		/// </summary>
		public XCwrapper.ConferenceOption Options
		{
			get
			{
				// The raw 32-bit value is cast to the flags type without checking it, so unknown
				// bits pass through unchanged.
				return((XCwrapper.ConferenceOption)GetUInt32Property(XCwrapper.ConferencePropertyType.Options));
			}
			set
			{
				SetUInt32Property(XCwrapper.ConferencePropertyType.Options, (UInt32)value);
			}
		}
		/// <summary>
		/// The default rights new members are added with.
		/// </summary>
		public XCwrapper.ConferenceRight DefRights
		{
			get
			{
				return((XCwrapper.ConferenceRight)GetUInt32Property(XCwrapper.ConferencePropertyType.DefRights));
			}
			set
			{
				SetUInt32Property(XCwrapper.ConferencePropertyType.DefRights, (UInt32)value);
			}
		}
		/// <summary>
		/// Access method for the internal array of information structures describing call handles and the state of the conference members.
		/// </summary>
		public MemberInfo[] Members
		{
			get
			{
				// The field is read once into a local, so a concurrent swap in OnConferenceInfo
				// cannot mix two snapshots. The copy keeps callers from altering the shared array.
				MemberInfo[]	Snapshot = m_Members;
				MemberInfo[]	Info = new MemberInfo[Snapshot.Length];
				Snapshot.CopyTo(Info, 0);
				return(Info);
			}
		}
		/// <summary>
		/// Delivers an array with informations of all current talkers.
		/// </summary>
		public MemberInfo[] Talkers
		{
			get
			{
				// Both passes below use the same snapshot, so the count and the fill always agree
				// even if m_Members is replaced in between.
				MemberInfo[]	Snapshot = m_Members;
				uint	uiTalkingMembers = 0;

				for(int i = 0; i < Snapshot.Length; ++i)
				{
					if(Snapshot[i].bTalking)
						++uiTalkingMembers;
				}

				// When no member is talking, this yields an empty array, not null.
				MemberInfo[]	Info = new MemberInfo[uiTalkingMembers];

				int	j = 0;
				for(int i = 0; i < Snapshot.Length; ++i)
				{
					if(Snapshot[i].bTalking)
						Info[j++] = Snapshot[i];
				}
				return(Info);
			}
		}
    /// <summary>
    /// returns true if the call is a member of the conference
    /// </summary>
    /// <param name="Member">The object to check</param>
    /// <returns>
    /// Whether the supplied call object is a member of this conference.
    /// </returns>
    public bool IsMember(CallBase Member)
    {
      // Calls are matched by reference, not by SDK handle. A null Member matches only a slot whose
      // Call is null.
      MemberInfo[]  Info = m_Members;
      for(int i = 0; i < Info.Length; ++i)
        if(Info[i].Call == Member)
          return(true);
      return(false);
    }
		#region Overridable Methods
		/// <summary>
		/// Optional implementation of XC-API OnDataAvailable
		/// </summary>
		/// <param name="DataAvailable">The amount of data in the buffer.</param>
    
		public override void OnDataAvailable(UInt32 DataAvailable)
		{
		}
		/// <summary>
		/// Optional implementation of XC-API OnRecordVoiceEnded
		/// </summary>
		/// <param name="reason">The reason the operation ended.</param>
    
		public override void OnRecordVoiceEnded(XCwrapper.RecordEndReason reason)
		{
		}
		/// <summary>
		/// Optional implementation of XC-API OnSendVoiceEnded
		/// </summary>
		/// <param name="reason">Why the operation terminated.</param>
    
		public override void OnSendVoiceEnded(XCwrapper.SendVoiceEndReason reason)
		{
		}
		/// <summary>
		/// Optional implementation of XC-API OnSendVoiceRestarted
		/// </summary>
		public override void OnSendVoiceRestarted()
		{
		}
		/// <summary>
		/// Optional implementation of XC-API OnSendVoiceCanceled
		/// </summary>
		public override void OnSendVoiceCanceled()
		{
		}
		/// <summary>
		/// Optional implementation of XC-API OnConferenceInfo
		/// </summary>
    
		public virtual void OnConferenceInfo()
		{ // Called by XC-API when requested by app
			UInt32						ulCount;
			// The byte size of one native member entry.
			UInt32						ulMemberSize = (UInt32)System.Runtime.InteropServices.Marshal.SizeOf(typeof(XCwrapper.ConferenceMemberInfo));
			XCwrapper.ReturnCode			rc;
			XCwrapper.ConferenceMemberInfo[]	NativeMembers;

			// The member count is read before the array is sized. If it grows before the next
			// call, the native side can only fill what fits.
			ulCount = GetUInt32Property(XCwrapper.ConferencePropertyType.NumMembers);
			if(0 == ulCount)
			{
				// An empty conference replaces the list with an empty array and skips the native
				// fetch.
				m_Members = new MemberInfo[0];
				return;
			}
			NativeMembers = new XCwrapper.ConferenceMemberInfo[ulCount];
			UInt32			ulReturnedBytes;
			rc = XCwrapper.ConferenceGetProperties(
				m_hSdkHandle,
				XCwrapper.ConferencePropertyType.Members,
				NativeMembers,
				ulCount * ulMemberSize,
				out ulReturnedBytes);
			switch(rc)
			{
				case XCwrapper.ReturnCode.Success:
				// An out-of-memory result means the buffer was too small. This is accepted, and
				// only the entries actually returned are used.
				case XCwrapper.ReturnCode.ErrorOutOfMemory:
					// conference info array parameter too small
					ulCount = ulReturnedBytes / ulMemberSize;
					break;
				default:
					throw(new XCsdkException("OnConferenceInfo", rc));
			}
			MemberInfo[]		NewMembers = new MemberInfo[ulCount];
			for(uint i = 0; i < ulCount; ++i)
			{
				// Every member must carry an application call handle. A call that has no managed
				// object aborts the refresh, and m_Members stays as it was.
				if(NativeMembers[i].haCall == XCwrapper.INVALID_APP_CALL_HANDLE)
					throw(new ApplicationException(string.Format("Missing call object for 0x{0:X8}", (uint)(int)NativeMembers[i].hdCall)));
        NewMembers[i] = new MemberInfo(
          CallBase.FromAppHandle(NativeMembers[i].haCall),
					NativeMembers[i].Rights,
					NativeMembers[i].bTalking);
			}
			// The new array is published in one reference assignment only after it is fully built,
			// so readers see either the old list or the new one.
			m_Members = NewMembers;
		}
		#endregion
	}
}
