using System;
using System.Collections.Generic;

namespace GBT_Comm_Fun
{
    /// <summary>
    /// Raised by a plug-in with the descriptions of the devices or results it reports.
    /// </summary>
    public delegate void GBT_Capability_Event_delegate(List<Device_Capability_Desp> lstDCD);

    /// <summary>
    /// A capability plug-in as the host loads it: the host asks IsSupport() and Support_Flag,
    /// sends JSON commands to Get_SetCapability and listens to Capability_Event.
    /// </summary>
    public interface IGBT_UWP_Capability_interface
    {
        int Support_Flag { get; }

        event GBT_Capability_Event_delegate Capability_Event;

        bool IsSupport();

        bool Get_SetCapability(string Command, out Device_Capability_Desp retDesc);
    }

    /// <summary>
    /// A plug-in user control as the host shows it: the host hands it the page to show, the
    /// devices to keep in sync, the colour to sync, plug events, the UI culture and window messages.
    /// </summary>
    public interface IGBT_Usercontrol_Interface
    {
        event GBT_Capability_Event_delegate device_Plug_Event;

        event GBT_Capability_Event_delegate UI_Event;

        List<Device_Capability_Desp> lstEventArgs { get; set; }

        void SyncUI(UI_Ini_Device_Args_Class DevInfo);

        void SyncDevice(List<Device_Sync_Info> lsDevInfo);

        void SyncRGB(uint uiColor);

        bool CheckUSBDeviceOwner(out Device_Capability_Desp devInfo, string devpath);

        void UICulture(string CurrentUICulture);

        void Message_handler(int message, IntPtr wParam, IntPtr lParam);

        System.Windows.Controls.Page Get_Setting_Page();
    }
}
