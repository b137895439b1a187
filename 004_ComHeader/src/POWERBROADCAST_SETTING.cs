/*
 * Sequential struct: setting GUID, payload length, then only the payload's first byte.
 */
using System;
using System.Runtime.InteropServices;

namespace ComHeader
{
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct POWERBROADCAST_SETTING
    {
        public Guid PowerSetting;
        public uint DataLength;
        public byte Data;
    }
}
