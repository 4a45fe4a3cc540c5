using XCsdk.net.Framework;

namespace XTest
{
    /// <summary>
    /// The class containing information about an ongoing call.
    /// </summary>
    public class CallInformation
    {
        /// <summary>
        /// The constructor for the class
        /// </summary>
        /// <param name="Called">Called party number</param>
        /// <param name="Calling">Calling party number</param>
        /// <param name="Connected">True if the call is connected and false if it is connecting</param>
        /// <param name="Incoming">True if the call is incoming and false if it is outgoing</param>
        /// <param name="Call">The xcsdk call object.</param>
        public CallInformation(string Called, string Calling, bool Connected, bool Incoming, CallBase Call)
        {
            // Every value is fixed at construction and has only a private setter. An instance
            // describes the call at one moment, so a change such as becoming connected needs a new
            // instance.
            this.Called = Called;
            this.Calling = Calling;
            this.Connected = Connected;
            this.Incoming = Incoming;
            this.CallInstance = Call;
        }

        /// <summary>
        /// Gets the Called party number
        /// </summary>
        public string Called { get; private set; }
        /// <summary>
        /// Gets the calling party number
        /// </summary>
        public string Calling { get; private set; }
        /// <summary>
        /// Gets a value indicating if the call is connected
        /// </summary>
        public bool Connected { get; private set; }
        /// <summary>
        /// Gets a value indicating if the call is incoming.
        /// </summary>
        public bool Incoming { get; private set; }
        /// <summary>
        /// Gets the xcsdk object related to this call.
        /// </summary>
        public CallBase CallInstance { get; private set; }
    }
}
