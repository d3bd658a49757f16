/*
 * Pairs a length with a pointer to a block of unmanaged memory.
 */
namespace CoreAudioApi.Interfaces
{
    using System;

    internal struct Blob
    {
        public int Length;
        public IntPtr Data;
    }
}
