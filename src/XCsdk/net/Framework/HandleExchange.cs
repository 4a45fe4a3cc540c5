using System;
using System.Runtime.InteropServices;

namespace XCsdk.net.Framework
{
	/// <summary>
	/// Translates between SDK handles and .NET-friendly references.
	/// </summary>
	public abstract class HandleExchange
	{
		/// <summary>
		/// Instance handle must be pinned, but it is not blittable.
		/// </summary>
		protected GCHandle	m_hHandle;

		/// <summary>
		/// Convert instance handle into .NET reference.
		/// </summary>
		/// <param name="hAppHandle">instance handle</param>
		public static HandleExchange FromAppHandle(IntPtr hAppHandle)
		{
			// The handle must come from AppHandle or AllocHandle on a live instance. The cast
			// throws if the target is not a HandleExchange.
			return (HandleExchange)GCHandle.FromIntPtr(hAppHandle).Target;
		}

		/// <summary>
		/// Create and return instance handle.
		/// </summary>
		protected IntPtr AllocHandle()
		{
			// Only one GCHandle per instance; a second Alloc would leak the first handle and leave
			// a stale pointer with the SDK.
			if (m_hHandle.IsAllocated == true)	throw new InvalidOperationException();

			// A normal (not pinned) GCHandle keeps the object alive and gives a stable IntPtr for
			// native callbacks to pass back.
			m_hHandle = GCHandle.Alloc(this);
			return GCHandle.ToIntPtr(m_hHandle);
		}

		protected void FreeHandle()
		{
			if (m_hHandle.IsAllocated == false)			throw new InvalidOperationException();
			m_hHandle.Free();
		}

		public virtual void Close()
		{
			// Unlike FreeHandle, this never throws, so Close can be called more than once.
			if (this.m_hHandle.IsAllocated == true)		m_hHandle.Free();
		}

		public bool IsAssigned
		{
			get
			{
				// True only once both the callback handle exists and the SDK has supplied its own
				// handle.
				return (this.m_hHandle.IsAllocated == true) && (m_hSdkHandle != IntPtr.Zero);
			}
		}

		/// <summary>
		/// Return instance handle.
		/// </summary>
		public IntPtr AppHandle
		{
			get
			{
				if (this.m_hHandle.IsAllocated == false)			throw new InvalidOperationException();
				return GCHandle.ToIntPtr(m_hHandle);
			}
		}

		/// <summary>
		/// SDK apps are event-driven, so the SDK needs to pass instance handles back and forth.
		/// </summary>
		protected IntPtr m_hSdkHandle = IntPtr.Zero;
		public IntPtr SdkHandle
		{
			get
			{
				if (m_hSdkHandle==IntPtr.Zero)			throw new InvalidOperationException();
				return m_hSdkHandle;
			}
		}
	}
}
