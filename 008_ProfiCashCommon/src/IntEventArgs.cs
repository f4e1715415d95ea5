using System;

namespace ProfiCash.Common
{
    /// <summary>
    /// Event data carrying one integer.
    /// </summary>
    public class IntEventArgs : EventArgs
    {
        public IntEventArgs(int value)
        {
            Value = value;
        }

        public int Value { get; }
    }
}
