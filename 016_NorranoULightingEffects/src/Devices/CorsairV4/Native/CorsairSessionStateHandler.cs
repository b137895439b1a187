/*
 * Keeps one lazily created shared instance that holds a GCHandle, which callers set through
 * AllocatesHandle, so the handle lives as long as the instance. ReleaseInstance frees the handle
 * if it is allocated and discards the instance. The next read of Instance then creates a fresh
 * instance with an unallocated handle.
 */
using System.Runtime.InteropServices;

namespace Norrano.ULightingEffects.Devices.CorsairV4.Native
{
    internal class CorsairSessionStateHandler
    {

        private static CorsairSessionStateHandler m_instance = null;



        private GCHandle m_gcHandle;



        public static CorsairSessionStateHandler Instance
        {
            get
            {
                return (m_instance != null) ? m_instance : (m_instance = new CorsairSessionStateHandler());
            }
        }

        public static void ReleaseInstance()
        {
            if (m_instance != null) {
                if (m_instance.AllocatesHandle.IsAllocated) {
                    m_instance.AllocatesHandle.Free();
                }

                m_instance = null;
            }

            return;
        }

        public GCHandle AllocatesHandle
        {
            get
            {
                return m_gcHandle;
            }
            set
            {
                m_gcHandle = value;
            }
        }

    }

}
