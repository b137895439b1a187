using System;

namespace OSDwindow.Models
{
    /// <summary>
    /// The form of FloatingOSDWindow.TalkToMe, through which the event watchers hand a device code to the popup
    /// on OSDMain's thread.
    /// </summary>
    public delegate bool TalkDelegate(UInt32 device, UInt32 status, OSDMain osdMain);
}
