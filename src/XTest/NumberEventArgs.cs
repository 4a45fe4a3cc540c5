using System;

namespace XTest
{
    /// <summary>
    /// Provides the data for events that hand on a dialed number.
    /// </summary>
    public class NumberEventArgs : EventArgs
    {
        /// <summary>
        /// Creates a new instance of the <see cref="NumberEventArgs"/> class.
        /// </summary>
        public NumberEventArgs(string Number)
        {
            this.Number = Number;
        }
        /// <summary>
        /// Gets the number that was entered.
        /// </summary>
        public string Number { get; private set; }
    }
}
