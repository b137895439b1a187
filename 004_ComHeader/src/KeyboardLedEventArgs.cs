/*
 * Event payload carrying one brightness value; the setter enforces no range.
 */
using System;

namespace ComHeader
{
    public class KeyboardLedEventArgs : EventArgs
    {
        public double Brightness { get; set; }
    }
}
