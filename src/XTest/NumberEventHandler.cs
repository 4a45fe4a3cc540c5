/*
 * Delegate type for events that pass the sender and a NumberEventArgs.
 */
namespace XTest
{
    public delegate void NumberEventHandler(object sender, NumberEventArgs e);
}
