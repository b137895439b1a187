using System.Collections.Generic;
using System;
using System.IO.Ports;
using System.Management;
using System.Security.Cryptography;
using System.ServiceProcess;

namespace OSDSidekick
{
    /// <summary>
    /// Container for the data shapes shared across the tool. Most are structs, so assigning one
    /// copies its fields, but any List field still refers to the same list.
    /// </summary>
    public class OSD_Interface
    {
        public enum ANC
        {
            None,
            Cmedia,
            IGO
        }
        public enum KVM
        {
            None,
            type1
        }

        /// <summary>
        /// One resolution and refresh-rate entry. The default value has every field zero.
        /// </summary>
        public struct Resulution_Freq
        {
            public Int32 width;
            public Int32 height;
            public Int32 freq;
            public Int32 iMode;
            public Int32 bit;

        }

        /// <summary>
        /// Display_Model_Freq.Res_Freq is null in a default instance, so it must be assigned before
        /// items are added.
        /// </summary>
        public struct Display_Model_Freq
        {
            public string ddDeviceName;
            public string DisplayName;
            public Int32 Resolution_Index;
            public List<Resulution_Freq> Res_Freq;
        }

        /// <summary>
        /// Per-monitor state held as a struct. Changing a copy taken from a list does not change
        /// the stored entry, so write it back after editing. A default instance has null lists and
        /// IntPtr.Zero handles.
        /// </summary>
        public struct All_Monitor
        {
            public Int32 Scaler_number;
            public Int32 not_sure_flag;
            public Int32 genesys_handle;
            public Int32 realtek_handle;
            public Int32 HDIM_USB;
            public IntPtr via_dev_handle;
            public IntPtr mtk_dev_handle;

            public string win_name;
            public string ProductIDMapModel;
            public string ModelMapID;
            public int win_num;
            public int via_or_realtek;
            public int monitor_default_number;
            public int Map2Xaml;
            public int Soc_num;
            public string Soc_model;
            public string Soc_ProductID;
            public string Win_ID_Map_model;
            public int Selected;
            public string tagM;
            public int Current_Freq;

            public int Resolution_Index;
            public int KVM_Support_Flag;
            public int KVM_Enable_Flag;
            public ushort KVM_BC;
            public ushort KVMB_Input;
            public ushort KVMC_Input;

            public ANC ANC_Support_Flag;
            public Display_Model_Freq SELTEVIAMonitorFreq;
            /// <summary>
            /// These lists are shared by reference between copies of the same All_Monitor value.
            /// </summary>
            public List<DDCCI> monitor_ddc;
            public Int32 ANC_NC_LEVEL;
            public Int32 ANC_MIC_Position;
            public Int32 ANC_ON_OFF;

            /// <summary>
            /// This nested struct is copied along with All_Monitor, so its handles stay as they
            /// were at the moment of the copy.
            /// </summary>
            public Monitor_Handle m_handle;

            public int current_picture_mode;
            public int AOR_GBT_flag;
            public int Quick_SW_Type;
            public List<Qucik_Switch> quick_sw;

            public int HOTKEY_Type;
            public List<HOTKEY> monitor_hotkey;

            public string fw_version;

            public string File_Name;

            public int Rflash_srcType;
            public int Rflash_id;
            public int Rflash_vid;
            public int Rflash_pid;
            public bool Rflash_BootCode;

            public int NovaFlash_Part;
            public int NovaFlash_Monitor_Model;

            public int update_flag;

            public List<PictureMode> PictureMode_ID;
            public IntPtr MS_Handle;
        }
        /// <summary>
        /// One control entry, with its support flag and max, min and current values kept together.
        /// </summary>
        public struct DDCCI
        {
            public UInt16 ItemID;
            public string title;
            public int support;
            public int max;
            public int min;
            public int current;

            /// <summary>
            /// Arguments map one-to-one onto fields, and the parameter id becomes ItemID.
            /// </summary>
            public DDCCI(ushort id, string title, int support, int max, int min, int current)
            {
                this.ItemID = id;
                this.title = title;
                this.support = support;
                this.max = max;
                this.min = min;
                this.current = current;
            }
        }

        /// <summary>
        /// One hotkey binding, including the byte ID and byte value stored alongside the key
        /// combination.
        /// </summary>
        public struct HOTKEY
        {
            public Int32 id;
            public string title;
            public Int32 ctrl;
            public Int32 ctrl_combo_id;
            public Int32 vk_key;
            public Int32 vk_key_combo_id;
            public Int32 reg;
            public bool visible;
            public Int32 selected;
            public byte DDC_ID;
            public byte DDC_value;
            /// <summary>
            /// Parameter names differ from field names: CASKey_Value goes to ctrl, Key_Value to
            /// vk_key and RegValue to reg.
            /// </summary>
            public HOTKEY(Int32 id, string title, Int32 CASKey_Value,
                          Int32 ctrl_combo_id, Int32 Key_Value, Int32 vk_key_combo_id,
                          Int32 RegValue, bool visible, Int32 selected, byte DDC_ID, byte DDC_value)
            {
                this.id = id;
                this.title = title;
                this.ctrl = CASKey_Value;
                this.ctrl_combo_id = ctrl_combo_id;
                this.vk_key = Key_Value;
                this.vk_key_combo_id = vk_key_combo_id;
                this.reg = RegValue;
                this.visible = visible;
                this.selected = selected;
                this.DDC_ID = DDC_ID;
                this.DDC_value = DDC_value;
            }
        }

        /// <summary>
        /// Pairs a display string with a key value under its own id.
        /// </summary>
        public struct VK
        {
            public Int32 id;
            public string alpha;
            public int key_value;
            public VK(Int32 id, string alpha, Int32 key_value)
            {
                this.id = id;
                this.alpha = alpha;
                this.key_value = key_value;
            }
        }
        /// <summary>
        /// Same shape as VK. It is kept as a separate type so the two lists cannot be mixed up.
        /// </summary>
        public struct CTRL
        {
            public Int32 id;
            public string alpha;

            public Int32 key_value;
            public CTRL(Int32 id, string alpha, Int32 key_value)
            {
                this.id = id;
                this.alpha = alpha;

                this.key_value = key_value;
            }
        }
        /// <summary>
        /// Quick-switch entry. alpha_id and command_value are stored as given, and nothing here
        /// checks them.
        /// </summary>
        public struct Qucik_Switch
        {
            public Int32 id;
            public string alpha;
            public Int32 alpha_id;
            public Int32 command_value;
            public Qucik_Switch(Int32 id, string alpha, int alpha_id, Int32 command_value)
            {
                this.id = id;
                this.alpha = alpha;
                this.alpha_id = alpha_id;
                this.command_value = command_value;
            }
        }
        /// <summary>
        /// Class with properties rather than a struct, so instances are shared by reference. String
        /// properties stay null until set.
        /// </summary>
        public class SIV
        {
            public string type { get; set; }
            public string Title { get; set; }
            public string Value { get; set; }
            public string Unit { get; set; }
            public SIV()
            {

            }
        }
        /// <summary>
        /// All fields are strings except size, so no date or version parsing happens here.
        /// </summary>
        public struct WebFW
        {
            public string Model;
            public string Date;
            public string FW_Ver;
            public int size;
            public string dw_ok;
        }
        /// <summary>
        /// Reference type like SIV, with an int type where SIV uses a string.
        /// </summary>
        public class ms_data
        {
            public int type { get; set; }
            public string Title { get; set; }
            public string Value { get; set; }

            public ms_data()
            {
            }
        }
        public struct PictureMode
        {
            public string Mode_Name;
            public int Mode_ID;
        }

        /// <summary>
        /// Sensor readings kept as preformatted strings, and null when a reading was not set.
        /// </summary>
        public struct SIV_Array
        {
            public string CPU_usage;
            public string CPU_freq;
            public string CPU_fan;
            public string CPU_temp;
            public string GPU_freq;
            public string GPU_fan;
            public string GPU_temp;
            public string GPU_usage;
            public string Mouse_DPI;
        }

        /// <summary>
        /// Bundles one monitor's handles. Any handle the monitor does not use stays zero.
        /// </summary>
        public struct Monitor_Handle
        {
            public int index;
            public IntPtr VIA;
            public IntPtr MTK;
            public int Realtek;
            public int Genesys;
            public IntPtr MS;
        }
    }
}
