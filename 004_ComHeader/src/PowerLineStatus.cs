/*
 * Power line state as a byte: zero offline, 255 unknown.
 */
using System;

namespace ComHeader
{
    [Flags]
    public enum PowerLineStatus : byte
    {
        Offline = 0,
        Online = 1,
        Unknown = 255,
    }
}
