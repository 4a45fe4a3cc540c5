using System;

namespace XTest
{
    /// <summary>
    /// Provides the data for the DialPadDigit event.
    /// </summary>
    public class DialPadDigitEventArgs : EventArgs
    {
        /// <summary>
        /// Creates a new instance of the <see cref="DialPadDigitEventArgs"/> class.
        /// </summary>
        public DialPadDigitEventArgs(char Digit)
        {
            // The digit is stored exactly as given; nothing here restricts it to dial pad
            // characters.
            this.Digit = Digit;
        }
        /// <summary>
        /// Gets the digit that was dialed.
        /// </summary>
        public char Digit { get; private set; }
    }
}
