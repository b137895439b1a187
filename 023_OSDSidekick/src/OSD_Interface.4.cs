using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using System.Reflection;
using System.Threading;

namespace OSDSidekick
{
    public partial class OSD_Interface
    {

        /// <summary>
        /// Fills in the chip model, product ID, picture mode and handle for one monitor, tags it
        /// with the number value, and returns the updated copy.
        /// </summary>
        public All_Monitor Set_soc_num(All_Monitor A_MonitorDev, Byte value)
        {
            byte[] Socmodel = new byte[50];
            // via_or_realtek selects the chip family: 0 VIA, 1 Realtek, 2 Genesys, 3 MTK. Any
            // other value, or an unset handle, returns the device unchanged apart from the model
            // fallback at the end.
            if (A_MonitorDev.via_or_realtek == 0)
            {
                if (A_MonitorDev.via_dev_handle != IntPtr.Zero)
                {
                    DDC.Monitor_Handle Test1 = default(DDC.Monitor_Handle);
                    Test1.index = 0;
                    Test1.VIA = A_MonitorDev.via_dev_handle;
                    try
                    {
                        DDC.GetSocModel_VIA(Test1, Socmodel);
                        byte[] temp = new byte[50];
                        int index = 0;
                        // Copies bytes only while they are printable ASCII (0x20 to 0x7F), so the
                        // model string ends at the first control or high byte. Garbage after the
                        // terminator is never included.
                        while (Socmodel[index] >= 0x20 && Socmodel[index] <= 0x7f)
                        {
                            temp[index] = Socmodel[index];
                            index++;
                        }
                        // The explicit zero after the copied run is not needed by GetString, which
                        // is given the exact length in index.
                        temp[index] = 0x0;
                        A_MonitorDev.Soc_model = Encoding.ASCII.GetString(temp, 0, index);

                        // The shared buffer is cleared before the second driver call so bytes left
                        // from the model string cannot run on past a shorter product ID.
                        Array.Clear(Socmodel, 0x0, Socmodel.Length);
                        DDC.GetSocProductID_VIA(Test1, Socmodel);
                        Array.Clear(temp, 0x0, temp.Length);
                        index = 0;
                        while (Socmodel[index] >= 0x20 && Socmodel[index] <= 0x7f)
                        {
                            temp[index] = Socmodel[index];
                            index++;
                        }
                        temp[index] = 0x0;
                        A_MonitorDev.Soc_ProductID = Encoding.ASCII.GetString(temp, 0, index);

                        A_MonitorDev.current_picture_mode = DDC.GetPictureMode(Test1);
                    }
                    catch
                    {

                    }

                    // Firmware is read outside the try block, so an exception from this call
                    // reaches the caller.
                    ushort temp_fw = DDC.GetFirmwareVer(Test1);
                    A_MonitorDev.Soc_num = value;
                    // Copies the driver handle into the monitor's own Monitor_Handle type so later
                    // calls can rebuild a DDC handle for this chip family.
                    A_MonitorDev.m_handle = new Monitor_Handle() { index = Test1.index, VIA = Test1.VIA, Realtek = Test1.Realtek, Genesys = Test1.Genesys };
                    A_MonitorDev.fw_version = temp_fw.ToString();

                    // SetNumber is called last, after every read, so the number is assigned only
                    // once the identity fields are filled in.
                    DDC.SetNumber(Test1, value);
                }
            }
            else if (A_MonitorDev.via_or_realtek == 1)
            {
                if (A_MonitorDev.realtek_handle != -1)
                {
                    DDC.Monitor_Handle Test1 = default(DDC.Monitor_Handle);
                    Test1.index = 1;
                    Test1.Realtek = A_MonitorDev.realtek_handle;

                    // The Realtek HID path is opened before any query. The first model read may
                    // still come back unready, which is why the retry loop below follows.
                    DDC.RTK_Open_mutiHID(A_MonitorDev.realtek_handle);
                    DDC.GetSocModel_Realtek(Test1, Socmodel);

                    byte[] temp = new byte[50];
                    int index = 0;
                    while (Socmodel[index] >= 0x20 && Socmodel[index] <= 0x7f)
                    {
                        temp[index] = Socmodel[index];
                        index++;
                    }
                    temp[index] = 0x0;

                    // Polls for up to ten more reads, one second apart, until the first character
                    // of the model string falls in a fixed set of accepted leading bytes. If none
                    // match in time, the last string read is stored as it is, so this can block
                    // the caller for about ten seconds.
                    int count = 10;
                    while (count > 0)
                    {
                        if(temp[0] == 0x46 || temp[0] == 0x47 || temp[0] == 0x4d || temp[0] == 0x41 || temp[0] == 0x4b || temp[0] == 0x43)
                        {
                            break;
                        }
                        System.Threading.Thread.Sleep(1000);
                        DDC.GetSocModel_Realtek(Test1, Socmodel);
                        Array.Clear(temp, 0x0, temp.Length);
                        index = 0;
                        while (Socmodel[index] >= 0x20 && Socmodel[index] <= 0x7f)
                        {
                            temp[index] = Socmodel[index];
                            index++;
                        }
                        temp[index] = 0x0;
                        count--;
                    }

                    A_MonitorDev.Soc_model = Encoding.ASCII.GetString(temp, 0, index);

                    Array.Clear(Socmodel, 0x0, Socmodel.Length);
                    DDC.GetSocProductID_Realtek(Test1, Socmodel);
                    Array.Clear(temp, 0x0, temp.Length);
                    index = 0;
                    while (Socmodel[index] >= 0x20 && Socmodel[index] <= 0x7f)
                    {
                        temp[index] = Socmodel[index];
                        index++;
                    }
                    temp[index] = 0x0;
                    A_MonitorDev.Soc_ProductID = Encoding.ASCII.GetString(temp, 0, index);
                    A_MonitorDev.current_picture_mode = DDC.GetPictureMode(Test1);
                    // Only the Realtek branch records the model in the shared Soc_Model field.
                    Soc_Model = A_MonitorDev.Soc_model;
                    // Reassigning the index and handle here leaves Test1 unchanged, since both
                    // were already set above.
                    Test1.index = 1;
                    Test1.Realtek = A_MonitorDev.realtek_handle;
                    A_MonitorDev.Soc_num = value;
                    A_MonitorDev.m_handle = new Monitor_Handle() { index = Test1.index, VIA = Test1.VIA, Realtek = Test1.Realtek, Genesys = Test1.Genesys };
                    DDC.SetNumber(Test1, value);
                }
            }
            else if (A_MonitorDev.via_or_realtek == 2)
            {
                if (A_MonitorDev.genesys_handle != -1)
                {
                    DDC.Monitor_Handle Test1 = default(DDC.Monitor_Handle);
                    Test1.index = 2;
                    Test1.Genesys = A_MonitorDev.genesys_handle;
                    DDC.GetSocModel_Gen(Test1, Socmodel);

                    byte[] temp = new byte[50];

                    int index = 0;
                    while (Socmodel[index] >= 0x20 && Socmodel[index] <= 0x7f)
                    {
                        temp[index] = Socmodel[index];
                        index++;
                    }
                    temp[index] = 0x0;

                    // This decodes from Socmodel rather than temp. Both hold the same bytes for
                    // the first index positions, so the result is the same.
                    A_MonitorDev.Soc_model = Encoding.ASCII.GetString(Socmodel, 0, index);

                    try
                    {
                        Array.Clear(Socmodel, 0x0, Socmodel.Length);
                        DDC.GetSocProductID_Gen(Test1, Socmodel);
                        Array.Clear(temp, 0x0, temp.Length);
                        index = 0;
                        while (Socmodel[index] >= 0x20 && Socmodel[index] <= 0x7f)
                        {
                            temp[index] = Socmodel[index];
                            index++;
                        }
                        temp[index] = 0x0;

                        A_MonitorDev.Soc_ProductID = Encoding.ASCII.GetString(Socmodel, 0, index);
                    }
                    catch
                    {

                    }

                    A_MonitorDev.current_picture_mode = DDC.GetPictureMode(Test1);
                    A_MonitorDev.Soc_num = value;

                    A_MonitorDev.m_handle = new Monitor_Handle() { index = Test1.index, VIA = Test1.VIA, Realtek = Test1.Realtek, Genesys = Test1.Genesys };

                    DDC.SetNumber(Test1, value);
                }
            }
            else if (A_MonitorDev.via_or_realtek == 3)
            {
                if(A_MonitorDev.mtk_dev_handle != IntPtr.Zero)
                {
                    DDC.Monitor_Handle Test1 = default(DDC.Monitor_Handle);
                    Test1.index = 3;
                    Test1.MTK = A_MonitorDev.mtk_dev_handle;
                    try
                    {
                        DDC.GetSocModel_MTK(Test1, Socmodel);
                        byte[] temp = new byte[50];
                        int index = 0;
                        while (Socmodel[index] >= 0x20 && Socmodel[index] <= 0x7f)
                        {
                            temp[index] = Socmodel[index];
                            index++;
                        }
                        temp[index] = 0x0;
                        A_MonitorDev.Soc_model = Encoding.ASCII.GetString(temp, 0, index);

                        Array.Clear(Socmodel, 0x0, Socmodel.Length);
                        DDC.GetSocProductID_MTK(Test1, Socmodel);
                        Array.Clear(temp, 0x0, temp.Length);
                        index = 0;
                        while (Socmodel[index] >= 0x20 && Socmodel[index] <= 0x7f)
                        {
                            temp[index] = Socmodel[index];
                            index++;
                        }
                        temp[index] = 0x0;
                        A_MonitorDev.Soc_ProductID = Encoding.ASCII.GetString(temp, 0, index);

                        A_MonitorDev.current_picture_mode = DDC.GetPictureMode(Test1);
                    }
                    catch
                    {

                    }

                    ushort temp_fw = DDC.GetFirmwareVer(Test1);
                    A_MonitorDev.Soc_num = value;
                    A_MonitorDev.m_handle = new Monitor_Handle() { index = Test1.index, VIA = Test1.VIA, Realtek = Test1.Realtek, Genesys = Test1.Genesys, MTK = Test1.MTK };
                    A_MonitorDev.fw_version = temp_fw.ToString();

                    DDC.SetNumber(Test1, value);
                }
            }

            // Falls back to the model name mapped from the Windows ID only when the chip returned
            // neither a model nor a product ID. A monitor that reports only a product ID keeps an
            // empty model.
            if (A_MonitorDev.Soc_model == "" && A_MonitorDev.Soc_ProductID == "" && A_MonitorDev.Win_ID_Map_model != "")
            {
                A_MonitorDev.Soc_model = A_MonitorDev.Win_ID_Map_model;
            }

            return A_MonitorDev;
        }

        public bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk)
        {
            // The driver's return value is ignored, so this always reports true even if the
            // shortcut could not be registered.
            DDC.RegisterHotKey(hWnd, id, fsModifiers, vk);
            return true;
        }

        public bool UnregisterHotKey(IntPtr hWnd, int id)
        {
            DDC.UnregisterHotKey(hWnd, id);
            return true;
        }

        /*id return CTRL ID */
        public int MapCtrl2ID(int ctrl)
        {

            int ret = 0;
            for (int i = 0; i < CTRL_ALL.Count; i++)
            {
                CTRL temp = new CTRL();
                temp = CTRL_ALL[i];
                // Returns the id of the first entry whose key value matches. An unknown value maps
                // to 0, the same as a real id of 0.
                if (ctrl == temp.key_value)
                {
                    return temp.id;
                }
            }

            return ret;
        }

        /*return Ctrl Value*/
        public int MapID2Ctrl(int ctrl)
        {

            int ret = 0;
            for (int i = 0; i < CTRL_ALL.Count; i++)
            {
                CTRL temp = new CTRL();
                temp = CTRL_ALL[i];
                // Reverse lookup by id. An unknown id gives a key value of 0.
                if (ctrl == temp.id)
                {
                    return temp.key_value;
                }
            }

            return ret;
        }

        /*map Virtual Key to ID*/
        public int MapVK2ID(int vk_value)
        {

            int ret = 0;
            for (int i = 0; i < VK_ALL.Count; i++)
            {
                VK temp = new VK();
                temp = VK_ALL[i];
                // Linear scan over VK_ALL. The first match wins if key values repeat, and a miss
                // returns 0.
                if (vk_value == temp.key_value)
                {
                    return temp.id;
                }
            }

            return ret;
        }

        /*map id to Virtual Key*/
        public int MapID2VK(int vk_value)
        {

            int ret = 0;
            for (int i = 0; i < VK_ALL.Count; i++)
            {
                VK temp = new VK();
                temp = VK_ALL[i];
                if (vk_value == temp.id)
                {
                    return temp.key_value;
                }
            }

            return ret;
        }

        /* read xml hotkey node*/
        private void DisplayHotKeyNodes_Sub(XmlNode node, ref HOTKEY hk)
        {

            foreach (XmlNode childNode in node.ChildNodes)
            {
                string tag_name;
                tag_name = childNode.Name;
                // Tag names are matched case-insensitively. Unknown tags are skipped, and a
                // non-numeric or out-of-range value throws a FormatException or an
                // OverflowException.
                switch (tag_name.ToLower())
                {
                    case "id":
                        hk.id = Convert.ToUInt16(childNode.InnerText);
                        break;

                    case "title":
                        hk.title = childNode.InnerText;
                        break;

                    case "ctrl":
                        hk.ctrl = Convert.ToUInt16(childNode.InnerText);
                        // The combo index is derived here, at load time, from the stored modifier
                        // value, so the profile only needs to keep the raw value.
                        hk.ctrl_combo_id = MapCtrl2ID(hk.ctrl);
                        break;

                    case "vk_key":
                        hk.vk_key = Convert.ToUInt16(childNode.InnerText);
                        hk.vk_key_combo_id = MapVK2ID(hk.vk_key);
                        break;

                    case "select":
                        hk.selected = Convert.ToUInt16(childNode.InnerText);
                        break;


                    default:
                        break;
                }
            }


        }

        /*print xml content and update hotkey list*/
        private void DisplayHotKeyNodes(XmlNode node, ref List<HOTKEY> hklist)
        {
            if (node.NodeType == XmlNodeType.Text)
                Console.WriteLine("Type = [" + node.NodeType.ToString() + "] Value = " + node.Value);
            else
                Console.WriteLine("Type = [" + node.NodeType.ToString() + "] Name = " + node.Name);



            if (node.Attributes != null)
            {
                foreach (XmlAttribute attr in node.Attributes)
                {
                    Console.WriteLine("Attribute Name = " + attr.Name +
                                      "; Attribute Value = " + attr.Value);
                }
            }

            // Each child element of the root is one saved shortcut. Its id is used directly as an
            // index into hklist, so the list must already hold an entry for every id in the file.
            foreach (XmlNode childNode in node.ChildNodes)
            {
                HOTKEY temp = new HOTKEY();
                DisplayHotKeyNodes_Sub(childNode, ref temp);

                // HOTKEY is written back by index because it is copied out of the list. The title
                // and reg of the existing entry are kept, and only the selection and key fields
                // come from the file.
                HOTKEY hklist_temp = new HOTKEY();
                hklist_temp = hklist[temp.id];
                hklist_temp.selected = temp.selected;
                hklist_temp.ctrl = temp.ctrl;
                hklist_temp.vk_key = temp.vk_key;
                hklist_temp.ctrl_combo_id = temp.ctrl_combo_id;
                hklist_temp.vk_key_combo_id = temp.vk_key_combo_id;
                hklist[temp.id] = hklist_temp;
            }
        }

        /*read xml content about hotkeys*/
        public void LoadHotKeyXML(ref List<HOTKEY> hklist, string hotkey_profile)
        {
            // Any failure while loading, including a missing file, bad XML or a bad id, falls into
            // the catch block and replaces the profile with an empty body element.
            try
            {
                string path = Assembly.GetExecutingAssembly().Location;
                int splitIndex = path.LastIndexOf('\\');
                path = path.Substring(0, splitIndex + 1);

                XmlDocument doc = new XmlDocument();
                // With the resolver set to null, no external DTDs or entities are fetched while
                // the profile is parsed.
                doc.XmlResolver = null;
                doc.Load(Path.Combine(path, hotkey_profile));


                XmlNode root = doc.DocumentElement;
                DisplayHotKeyNodes(root, ref hklist);
            }
            catch
            {
                string path = Assembly.GetExecutingAssembly().Location;
                int splitIndex = path.LastIndexOf('\\');
                path = path.Substring(0, splitIndex + 1);

                // A colon is taken to mean an absolute path, which is written as given. Otherwise
                // the name is placed next to the executable.
                if (-1 != hotkey_profile.IndexOf(':'))
                {
                    //empty xml doc
                    using (XmlWriter writer = XmlWriter.Create(hotkey_profile))
                    {
                        writer.WriteStartElement("body");
                        writer.WriteEndElement();
                        writer.Flush();
                    }
                }
                else
                {
                    //empty xml doc
                    using (XmlWriter writer = XmlWriter.Create(path + hotkey_profile))
                    {
                        writer.WriteStartElement("body");
                        writer.WriteEndElement();
                        writer.Flush();
                    }
                }


            }


        }

        /*save xml content while set hotkey function*/
        public void RealtimeSaveHotKey(string hotkey_profile, string tag_num, HOTKEY hotkeytemp)
        {
            string path = Assembly.GetExecutingAssembly().Location;
            int splitIndex = path.LastIndexOf('\\');
            path = path.Substring(0, splitIndex + 1);

            // The file is loaded and saved once for every entry appended. Saving uses plain
            // concatenation while loading uses Path.Combine, and both give the same path because
            // path ends in a backslash.
            XmlDataDocument xmlDoc = new XmlDataDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(Path.Combine(path, hotkey_profile));
            XmlNode root = xmlDoc.DocumentElement;

            /*h0*/
            XmlElement EL_tag = xmlDoc.CreateElement(string.Empty, "h" + tag_num.ToString(), string.Empty);
            XmlElement EL_id = xmlDoc.CreateElement(string.Empty, "id", string.Empty);
            XmlText TL_id = xmlDoc.CreateTextNode(hotkeytemp.id.ToString());
            EL_id.AppendChild(TL_id);
            EL_tag.AppendChild(EL_id);


            XmlElement EL_ctrl = xmlDoc.CreateElement(string.Empty, "ctrl", string.Empty);
            XmlText TL_ctrl = xmlDoc.CreateTextNode(hotkeytemp.ctrl.ToString());
            EL_ctrl.AppendChild(TL_ctrl);
            EL_tag.AppendChild(EL_ctrl);

            XmlElement EL_vk_key = xmlDoc.CreateElement(string.Empty, "vk_key", string.Empty);
            XmlText TL_vk_key = xmlDoc.CreateTextNode(hotkeytemp.vk_key.ToString());
            EL_vk_key.AppendChild(TL_vk_key);
            EL_tag.AppendChild(EL_vk_key);

            XmlElement EL_act = xmlDoc.CreateElement(string.Empty, "select", string.Empty);
            XmlText TL_act = xmlDoc.CreateTextNode(hotkeytemp.selected.ToString());
            EL_act.AppendChild(TL_act);
            EL_tag.AppendChild(EL_act);



            root.AppendChild(EL_tag);

            xmlDoc.Save(path + hotkey_profile);
        }



        /*refersh xml content about hotkey and set to hardware*/
        public void RefreshHOTKEY(string hotkey_profile, int act, int id, string name, int ctrl_id, int vk_id)
        {
            // act 1 enables the shortcut with new keys, act 2 changes the keys and keeps the
            // current selection, and act 3 disables it. Any other act changes no entry, but the
            // profile is still rewritten and the shortcuts re-registered.
            int i = 0;
            int j = 0;

            for (i = 0; i < hotkeylist.Count; i++)
            {
                HOTKEY temp = new HOTKEY();
                temp = hotkeylist[i];
                if (temp.id == id)
                {
                    if (act == 1)
                    {
                        temp.selected = 1;
                        temp.ctrl = MapID2Ctrl(ctrl_id);
                        temp.vk_key = MapID2VK(vk_id);
                        temp.ctrl_combo_id = ctrl_id;
                        temp.vk_key_combo_id = vk_id;
                        hotkeylist[i] = temp;
                    }
                    else if (act == 2)
                    {
                        temp.ctrl = MapID2Ctrl(ctrl_id);
                        temp.vk_key = MapID2VK(vk_id);
                        temp.ctrl_combo_id = ctrl_id;
                        temp.vk_key_combo_id = vk_id;
                        hotkeylist[i] = temp;
                    }
                    else if (act == 3)
                    {
                        temp.selected = 0;
                        hotkeylist[i] = temp;
                    }
                }
            }

            /*refreh hotkey*/
            string path = Assembly.GetExecutingAssembly().Location;
            int splitIndex = path.LastIndexOf('\\');
            path = path.Substring(0, splitIndex + 1);

            //empty xml doc
            using (XmlWriter writer = XmlWriter.Create(path + hotkey_profile))
            {
                writer.WriteStartElement("body");
                writer.WriteEndElement();
                writer.Flush();
            }


            // Every shortcut is unregistered before any is registered again, so a changed key
            // combination cannot clash with its own old registration.
            for (i = 0; i < hotkeylist.Count; i++)
            {
                UnregisterHotKey(Wnd_Handle, hotkeylist[i].reg);
            }

            for (i = 0; i < hotkeylist.Count; i++)
            {
                if (hotkeylist[i].selected == 1)
                {
                    // j counts only the selected entries, so saved tags stay numbered without
                    // gaps.
                    RealtimeSaveHotKey(hotkey_profile, j.ToString(), hotkeylist[i]);
                    RegisterHotKey(Wnd_Handle, hotkeylist[i].reg, (uint)hotkeylist[i].ctrl, (uint)hotkeylist[i].vk_key);
                    j++;
                }
                else
                {
                    UnregisterHotKey(Wnd_Handle, hotkeylist[i].reg);
                }
            }
        }


        /*quick switch col_index, return TMP*/
        public List<Qucik_Switch> QuickSWTMP(int index)
        {
            List<Qucik_Switch> ret = new List<Qucik_Switch>();

            // This array is replaced at once by GetRow. Rows are closed by an entry with id -1,
            // and entries after it are dropped.
            Qucik_Switch[] qstmp = new Qucik_Switch[20];
            qstmp = Quick_Switch_Type.GetRow(index);

            int count = qstmp.Length;
            for (int i = 0; i < count; i++)
            {
                Qucik_Switch tmp = new Qucik_Switch();
                tmp = qstmp[i];
                if (tmp.id == -1)
                    break;
                ret.Add(tmp);
            }

            return ret;
        }


        /*quick switch tmp type, col_index, return TMP*/
        public List<Qucik_Switch> FillQuickSW(ref All_Monitor A_MonitorDev)
        {
            List<Qucik_Switch> ret = new List<Qucik_Switch>();
            ret = QuickSWTMP(A_MonitorDev.Quick_SW_Type);
            A_MonitorDev.quick_sw = ret;
            return ret;
        }

        /*return HOTKEY TMP per index*/
        public List<HOTKEY> HOTKEY_TMP(int index)
        {
            List<HOTKEY> ret = new List<HOTKEY>();

            // Same scan as QuickSWTMP. The list stops at the first id of -1, or at the end of the
            // row if there is no -1.
            HOTKEY[] hktmp = new HOTKEY[32];
            hktmp = hotkey_type.GetRow(index);

            int count = hktmp.Length;
            for (int i = 0; i < count; i++)
            {
                HOTKEY tmp = new HOTKEY();
                tmp = hktmp[i];
                if (tmp.id == -1)
                    break;
                ret.Add(tmp);
            }

            return ret;
        }

        /*HOTKEYTMP type, index*/
        public List<HOTKEY> FillHOTKEYList(ref All_Monitor A_MonitorDev)
        {
            return HOTKEY_TMP(A_MonitorDev.HOTKEY_Type);
        }

        public int quick_switch_func2alphID(ref All_Monitor A_MonitorDev, int fun)
        {
            for (int i = 0; i < A_MonitorDev.quick_sw.Count; i++)
            {
                if (A_MonitorDev.quick_sw[i].command_value == fun)
                {
                    return A_MonitorDev.quick_sw[i].id;
                }
            }

            // If no quick switch has this command value, the value itself is returned, so callers
            // cannot tell an id from an unmatched command.
            return fun;
        }

        public void Fill6Axi(ref All_Monitor A_MonitorDev)
        {
            /* current value*/
            DDC.UI_Value t = default(DDC.UI_Value);
            // All seventeen values are read from the device before the table scan, one driver call
            // each, whether or not DDCBase lists that title.
            DDC.Monitor_Handle device = HandleConvert(A_MonitorDev);
            t.CurrentLocalDimming = DDC.GetLocalDimming(device);
            t.CurrentOverClock = DDC.GetOverClock(device);
            t.CurrentLightEnhance = DDC.GetLightEnhance(device);
            t.CurrentColorEnhance = DDC.GetColorEnhance(device);
            t.CurrentDarkEnhance = DDC.GetDarkEnhance(device);
            t.CurrentRSaturation = DDC.GetRSaturation(device);
            t.CurrentRHue = DDC.GetRHue(device);
            t.CurrentGSaturation = DDC.GetGSaturation(device);
            t.CurrentGHue = DDC.GetGHue(device);
            t.CurrentBSaturation = DDC.GetBSaturation(device);
            t.CurrentBHue = DDC.GetBHue(device);
            t.CurrentCSaturation = DDC.GetCSaturation(device);
            t.CurrentCHue = DDC.GetCHue(device);
            t.CurrentMSaturation = DDC.GetMSaturation(device);
            t.CurrentMHue = DDC.GetMHue(device);
            t.CurrentYSaturation = DDC.GetYSaturation(device);
            t.CurrentYHue = DDC.GetYHue(device);


            // Matching is by exact, case-sensitive title. A DDCBase entry whose title matches none
            // of these leaves monitor_ddc at the same index unchanged, so monitor_ddc must be at
            // least as long as DDCBase.
            for (int i = 0, count = DDCBase.Length; i < count; i++)
            {
                DDCCI tmp = new DDCCI();
                tmp = DDCBase[i];
                if (tmp.title == "Local Dimming")
                {
                    tmp.current = t.CurrentLocalDimming;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
                if (tmp.title == "OverClock")
                {
                    tmp.current = t.CurrentOverClock;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
                if (tmp.title == "Light Enhance")
                {
                    tmp.current = t.CurrentLightEnhance;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
                if (tmp.title == "Color Enhance")
                {
                    tmp.current = t.CurrentColorEnhance;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
                if (tmp.title == "Dark Enhance")
                {
                    tmp.current = t.CurrentDarkEnhance;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
                if (tmp.title == "R Saturation")
                {
                    tmp.current = t.CurrentRSaturation;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
                if (tmp.title == "R Hue")
                {
                    tmp.current = t.CurrentRHue;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
                if (tmp.title == "G Saturation")
                {
                    tmp.current = t.CurrentGSaturation;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
                if (tmp.title == "G Hue")
                {
                    tmp.current = t.CurrentGHue;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
                if (tmp.title == "B Saturation")
                {
                    tmp.current = t.CurrentBSaturation;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
                if (tmp.title == "B Hue")
                {
                    tmp.current = t.CurrentBHue;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
                if (tmp.title == "C Saturation")
                {
                    tmp.current = t.CurrentCSaturation;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
                if (tmp.title == "C Hue")
                {
                    tmp.current = t.CurrentCHue;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
                if (tmp.title == "M Saturation")
                {
                    tmp.current = t.CurrentMSaturation;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
                if (tmp.title == "M Hue")
                {
                    tmp.current = t.CurrentMHue;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
                if (tmp.title == "Y Saturation")
                {
                    tmp.current = t.CurrentYSaturation;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
                if (tmp.title == "Y Hue")
                {
                    tmp.current = t.CurrentYHue;
                    A_MonitorDev.monitor_ddc[i] = tmp;
                }
            }
        }

    }
}
