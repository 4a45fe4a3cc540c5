using System;

namespace XCsdk.net.Framework
{
	/// <summary>
	/// Extension of System.Exception will be thrown when API call returns non ReturnCode.Success;
	/// </summary>
	public class XCsdkException : System.ApplicationException
	{
		private XCwrapper.ReturnCode	m_Result;
		private string					m_Function;
		/// <summary>
		/// Construtor for the object.
		/// </summary>
		/// <param name="Function">Name of the XC-API function called.</param>
		/// <param name="Result">The unmanaged API error code</param>
    
		public XCsdkException(string Function, XCwrapper.ReturnCode Result) 
			: base(BuildMessageString(Function, Result))
		{
			m_Function = Function;
			m_Result = Result;
		}
		/// <summary>
		/// The unmanaged C++ API error code 
		/// </summary>
		public XCwrapper.ReturnCode RC
		{
			get { return m_Result; }
		}
		/// <summary>
		/// The name of the called function that raised the error
		/// </summary>
		public string Function
		{
			get	{ return (m_Function); }
		}
		/// <summary>
		/// Private method to create text for the exception
		/// </summary>
		private static string BuildMessageString(string Function, XCwrapper.ReturnCode rc)
		{
			// The message takes the form "<function> failed: <code name>". An undefined code value
			// shows as its number.
			return(string.Format("{0} failed: {1}", Function, rc.ToString()));
		}
	}
}
