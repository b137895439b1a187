/*
 * Plain record of one disk's model, size, index and interface, each stored as a string.
 */
using System.Runtime.InteropServices;

namespace ComHeader
{
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct DiskInfo
    {
        public string ModelName;
        public string DiskSize;
        public string DiskIndex;
        public string DiskInterface;
    }
}
