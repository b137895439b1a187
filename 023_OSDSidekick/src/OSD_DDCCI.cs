/*
 * Builds the JSON snapshot of one monitor's OSD settings. GetAllData walks a fixed sequence of
 * settings and turns each cached value in OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc into a
 * MonitorItem: an ID, the current value, an enabled flag and, for choice settings, a
 * JSON-serialized list of name/id options. It then serializes the whole list. Model strings decide
 * which options appear and which items are disabled; some checks read the model at
 * OSD_DDCCI.Monitor_act_Index and others the one at Monitor_Index. Besides returning the string,
 * it may write picture mode 0 back to the monitor, rebuilds Picture_X, sets dash_on_off, calls
 * Change_Event_Switch, and unregisters or registers hot keys on OSD_DDCCI.Wnd_Handle. The device
 * cache, LangArray (at least 84 entries are indexed), Eng and the window handle must therefore be
 * ready before it runs.
 */
using GBT_Comm_Fun;
using Monitor_Comm_Lib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;


namespace OSDSidekick
{
    public partial class OSD:IGBT_UWP_Capability_interface
    {
        /// <summary>
        /// The order of the Add calls fixes the order of items in the returned JSON array. ListItem
        /// is a scratch list that is serialized as soon as each item is built, so clearing or
        /// refilling it later never changes a template already stored. Every read indexes
        /// MonitorDev and monitor_ddc directly, so an out-of-range Monitor_Index, or a monitor_ddc
        /// with fewer than 56 entries (75 for M28U), throws instead of returning partial data.
        /// </summary>
        private string GetAllData()
        {
            List<MonitorItem> Monitor_collection = new List<MonitorItem>();
            // set data
            List<GBT_Item_Name> ListItem = new List<GBT_Item_Name>();
            // Input source ids 0 to 2 are always offered; id 3 is appended only when the model
            // test below allows it.
            ListItem.Add(new GBT_Item_Name() { Name = "HDMI1", Id = 0 });
            ListItem.Add(new GBT_Item_Name() { Name = "HDMI2", Id = 1 });
            ListItem.Add(new GBT_Item_Name() { Name = "DP", Id = 2 });

            // The model at Monitor_act_Index decides whether TYPE C is offered. A name starting
            // with 'M' always gets it and a name starting with 'G' never does. Any other name gets
            // it unless it is one of the listed exceptions. An empty model string throws
            // IndexOutOfRangeException on the [0] access.
            if (OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].Soc_model[0] == 'M')
            {
                ListItem.Add(new GBT_Item_Name() { Name = "TYPE C", Id = 3 });
            }
            else if ((OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].Soc_model[0] != 'G') &&
                     (OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].Soc_model != "FI27Q") &&
                     (OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].Soc_model != "AD27QD") &&
                     (OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].Soc_model != "FI27Q-P") &&
                     (OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].Soc_model != "FI27Q-X") &&
                     (OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].Soc_model != "CV27F") &&
                     (OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].Soc_model != "CVI27Q") &&
                     (OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].Soc_model != "FI25F") &&
                     (OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].Soc_model != "KD25"))
            {
                ListItem.Add(new GBT_Item_Name() { Name = "TYPE C", Id = 3 });
            }

            // Item 45 takes its value from slot 34 of the Monitor_Index monitor. The option list
            // above was chosen from the Monitor_act_Index model.
            MonitorItem Input_Source = new MonitorItem()
            {
                ItemID = 45,
                ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[34].current,
                ItemDateOrTemplate = JsonFunc.Serialize(ListItem),
                ItemEnabled = event_sw.init_en
            };
            Monitor_collection.Add(Input_Source);
            //End

            // HDMI Audio CODEC
            if ((OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "AD27QD") || (OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "KD25F"))
            {
                // Only AD27QD and KD25F, matched exactly against the Monitor_Index model, get item
                // 46. The list is cleared first because it still holds the input names already
                // serialized for item 45.
                ListItem.Clear();
                ListItem.Add(new GBT_Item_Name(){Name = "HDMI/DP",Id = 0});
                ListItem.Add(new GBT_Item_Name(){Name = "USB Codec",Id = 1});
                ListItem.Add(new GBT_Item_Name(){Name = "Auto Detect",Id = 2});
                int audio_current = 2;
                audio_current = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[35].current;
                // Readings above 2 are clamped to 2, the last option id, so a reading of 5 is
                // reported as 2. Negative readings are not clamped and pass through unchanged.
                if(audio_current > 2)
                {
                    audio_current = 2;
                }

                MonitorItem HDMI_Audio_CODEC = new MonitorItem()
                {
                    ItemID = 46,
                    ItemValue = audio_current,
                    ItemDateOrTemplate = JsonFunc.Serialize(ListItem),
                    ItemEnabled = event_sw.init_en
                };
                Monitor_collection.Add(HDMI_Audio_CODEC);
            }
            // End

            //Game Mode
            if ((OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "M27Q") ||
                (OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "G27F 2") ||
                (OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "G27F 2_1"))
            {
                // For these three models the game mode item is sent with ItemEnabled 0 whatever
                // event_sw.init_en holds. The other branch builds the same three-option list from
                // LangArray[0..2] and the same slot 38 value, differing only in the enabled flag.
                ListItem.Clear();
                ListItem.Add(new GBT_Item_Name() { Name = LangArray[0], Id = 0 });
                ListItem.Add(new GBT_Item_Name() { Name = LangArray[1], Id = 1 });
                ListItem.Add(new GBT_Item_Name() { Name = LangArray[2], Id = 2 });
                MonitorItem Game_Mode = new MonitorItem()
                {
                    ItemID = 49,
                    ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[38].current,
                    ItemDateOrTemplate = JsonFunc.Serialize(ListItem),
                    ItemEnabled = (0)
                };
                Monitor_collection.Add(Game_Mode);
            }
            else
            {
                ListItem.Clear();
                ListItem.Add(new GBT_Item_Name() { Name = LangArray[0], Id = 0 });
                ListItem.Add(new GBT_Item_Name() { Name = LangArray[1], Id = 1 });
                ListItem.Add(new GBT_Item_Name() { Name = LangArray[2], Id = 2 });
                MonitorItem Game_Mode = new MonitorItem()
                {
                    ItemID = 49,
                    ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[38].current,
                    ItemDateOrTemplate = JsonFunc.Serialize(ListItem),
                    ItemEnabled = event_sw.init_en
                };
                Monitor_collection.Add(Game_Mode);
            }
            // End

            //Quick Switch
            ListItem.Clear();
            // Quick switch options come from the monitor's quick_sw table. Each option keeps the
            // entry's own id rather than its position, so option ids need not be 0, 1, 2 and so
            // on.
            for (int i = 0; i < OSD_DDCCI.MonitorDev[Monitor_Index].quick_sw.Count; i++)
            {
                int hotKeyTitleAlphaIdx = OSD_DDCCI.MonitorDev[Monitor_Index].quick_sw[i].alpha_id;
                int hotKeyId = OSD_DDCCI.MonitorDev[Monitor_Index].quick_sw[i].id;

                // An alpha_id of -1 marks an entry whose label is its raw alpha text. Any other
                // value is used as an index into LangArray and must be within its bounds.
                if (hotKeyTitleAlphaIdx == -1)
                {
                    ListItem.Add(new GBT_Item_Name()
                    {
                        Name = OSD_DDCCI.MonitorDev[Monitor_Index].quick_sw[i].alpha,
                        Id = hotKeyId
                    });
                }
                else
                {
                    ListItem.Add(new GBT_Item_Name()
                    {
                        Name = LangArray[hotKeyTitleAlphaIdx],
                        Id = hotKeyId
                    });
                }
            }
            // Item 50 reports slot 39; the UI has to match that value against the quick_sw ids
            // serialized above.
            MonitorItem QuickSwitch = new MonitorItem()
            {
                ItemID = 50,
                ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[39].current,
                ItemDateOrTemplate = JsonFunc.Serialize(ListItem),
                ItemEnabled = event_sw.init_en
            };
            Monitor_collection.Add(QuickSwitch);
            //End

            MonitorItem Item_51 = new MonitorItem()
            {
                ItemID = 51,
                ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[40].current,
                ItemEnabled = event_sw.init_en
            };
            // Items 51, 52 and 53 are plain values from slots 40, 41 and 42 and carry no option
            // template.
            Monitor_collection.Add(Item_51);
            MonitorItem Item_52 = new MonitorItem()
            {
                ItemID = 52,
                ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[41].current,
                ItemEnabled = event_sw.init_en
            };
            Monitor_collection.Add(Item_52);
            MonitorItem Item_53 = new MonitorItem()
            {
                ItemID = 53,
                ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[42].current,
                ItemEnabled = event_sw.init_en
            };
            Monitor_collection.Add(Item_53);

            //Blue Light
            ListItem.Clear();
            // Blue light levels use ids 0 to 4. Item 47 sends the raw slot 36 reading, which lines
            // up with an option only when it falls in that range.
            ListItem.Add(new GBT_Item_Name() { Name = "0%", Id = 0 });
            ListItem.Add(new GBT_Item_Name() { Name = "20%", Id = 1 });
            ListItem.Add(new GBT_Item_Name() { Name = "40%", Id = 2 });
            ListItem.Add(new GBT_Item_Name() { Name = "60%", Id = 3 });
            ListItem.Add(new GBT_Item_Name() { Name = "80%", Id = 4 });
            MonitorItem Blue_Light = new MonitorItem()
            {
                ItemID = 47,
                ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[36].current,
                ItemDateOrTemplate = JsonFunc.Serialize(ListItem),
                ItemEnabled = event_sw.init_en
            };
            Monitor_collection.Add(Blue_Light);
            //End

            //OSD Turn Off
            ListItem.Clear();
            // Six timeout choices with ids 0 to 5 for item 48, read from slot 37.
            ListItem.Add(new GBT_Item_Name() { Name = "5 Sec.", Id = 0 });
            ListItem.Add(new GBT_Item_Name() { Name = "10 Sec.", Id = 1 });
            ListItem.Add(new GBT_Item_Name() { Name = "15 Sec.", Id = 2 });
            ListItem.Add(new GBT_Item_Name() { Name = "20 Sec.", Id = 3 });
            ListItem.Add(new GBT_Item_Name() { Name = "25 Sec.", Id = 4 });
            ListItem.Add(new GBT_Item_Name() { Name = "30 Sec.", Id = 5 });
            MonitorItem OSD_Turn_Off = new MonitorItem()
            {
                ItemID = 48,
                ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[37].current,
                ItemDateOrTemplate = JsonFunc.Serialize(ListItem),
                ItemEnabled = event_sw.init_en
            };
            Monitor_collection.Add(OSD_Turn_Off);
            //End

            string act_model = OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].Soc_model;
            string model = OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model;
            // Model lists are matched with Enumerable.Contains, i.e. exact, case-sensitive string
            // equality, so a suffixed name such as "G27F 2_1" has to be listed separately from
            // "G27F 2".
            string[] gs_models = { "GS27F", "GS27Q", "GS27FC", "GS27QC", "GS32Q", "GS32QC", "GS34WQC" };

            string[] item14_disabled_models = { "G27F 2", "G27F 2_1", "G24F 2", "G24F 2_1", "G27Q", "G27F", "M27F" };
            int item14_enabled = event_sw.init_en;
            // Item 14 is disabled when the act model is in item14_disabled_models or, failing
            // that, when the Monitor_Index model is a GS model. Otherwise it follows
            // event_sw.init_en.
            if (item14_disabled_models.Contains(act_model))
            {
                item14_enabled = 0;
            }
            else if (gs_models.Contains(model))
            {
                item14_enabled = 0;
            }
            // No Clear happens before this item, so the template serialized here is ListItem as it
            // stands: the six timeout entries built for item 48. Moving or inserting code between
            // the two items changes this template.
            MonitorItem Item_14 = new MonitorItem()
            {
                ItemID = 14,
                ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[15].current,
                ItemDateOrTemplate = JsonFunc.Serialize(ListItem),
                ItemEnabled = item14_enabled
            };
            Monitor_collection.Add(Item_14);

            // ListItem is cleared and then replaced by one of the lists built below, so the
            // cleared list object is no longer used after the assignment.
            ListItem.Clear();
            List<GBT_Item_Name> Input_With_TypeC = new List<GBT_Item_Name>();
            Input_With_TypeC.Add(new GBT_Item_Name() { Name = "HDMI1", Id = 0 });
            Input_With_TypeC.Add(new GBT_Item_Name() { Name = "HDMI2", Id = 1 });
            Input_With_TypeC.Add(new GBT_Item_Name() { Name = "DP", Id = 2 });
            Input_With_TypeC.Add(new GBT_Item_Name() { Name = "TYPE C", Id = 3 });
            List<GBT_Item_Name> Input_Without_TypeC = new List<GBT_Item_Name>();
            Input_Without_TypeC.Add(new GBT_Item_Name() { Name = "HDMI1", Id = 0 });
            Input_Without_TypeC.Add(new GBT_Item_Name() { Name = "HDMI2", Id = 1 });
            Input_Without_TypeC.Add(new GBT_Item_Name() { Name = "DP", Id = 2 });
            List<GBT_Item_Name> Input_List = new List<GBT_Item_Name>();
            string[] no_typec_models = { "FI27Q", "AD27QD", "FI27Q-X", "CV27F", "CVI27Q", "FI25F", "KD25" };
            // The input list for item 15 is chosen in one of two ways. When the act monitor's
            // AOR_GBT_flag is 1, the first letter decides: 'M' gets TYPE C and 'G' does not. Any
            // other first letter leaves Input_List as the empty list created above, so the
            // template serializes as an empty array. For any other flag value, models in
            // no_typec_models get three inputs and all others get four.
            if (OSD_DDCCI.MonitorDev[OSD_DDCCI.Monitor_act_Index].AOR_GBT_flag == 1)
            {
                if (act_model[0] == 'M')
                {
                    Input_List = Input_With_TypeC;
                }
                else if (act_model[0] == 'G')
                {
                    Input_List = Input_Without_TypeC;
                }
            }
            else if (no_typec_models.Contains(act_model))
            {
                Input_List = Input_Without_TypeC;
            }
            else
            {
                Input_List = Input_With_TypeC;
            }
            // From here ListItem refers to Input_With_TypeC, Input_Without_TypeC or the empty
            // list, so later Clear calls empty that same object. Because every template is
            // serialized immediately, no earlier item is affected.
            ListItem = Input_List;

            string[] item15_disabled_models = { "G27F 2", "G27F 2_1", "G24F 2", "G24F 2_1", "M27F" };
            // Item 15 reads slot 16 and is disabled for the act models in item15_disabled_models.
            MonitorItem Item_15 = new MonitorItem()
            {
                ItemID = 15,
                ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[16].current,
                ItemDateOrTemplate = JsonFunc.Serialize(ListItem),
                ItemEnabled = item15_disabled_models.Contains(act_model) ? 0 : event_sw.init_en
            };
            Monitor_collection.Add(Item_15);

            //ANC
            string[] anc_models = { "FI27Q", "AD27QD", "FI27Q-P", "FI27Q-X", "CV27F", "CVI27Q", "FI25F", "KD25", "FI32Q", "FI32Q X", "FI32U" };
            // Only an AOR_GBT_flag of 0 on the Monitor_Index monitor, together with an act model
            // in anc_models, yields items 133, 134 and 135, all enabled. Every other case still
            // sends item 133 with its cached ANC_ON_OFF value but with ItemEnabled 0, and omits
            // 134 and 135. These values come from dedicated ANC fields, not from monitor_ddc.
            if (OSD_DDCCI.MonitorDev[Monitor_Index].AOR_GBT_flag == 0)
            {
                if (anc_models.Contains(act_model))
                {
                    MonitorItem ANC_On_Off = new MonitorItem()
                    {
                        ItemID = 133,
                        ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].ANC_ON_OFF,
                        ItemEnabled = event_sw.init_en
                    };
                    Monitor_collection.Add(ANC_On_Off);

                    ListItem.Clear();
                    // The noise cancellation levels use LangArray[19] to LangArray[23] as labels,
                    // with ids 0 to 4.
                    ListItem.Add(new GBT_Item_Name() { Name = LangArray[19], Id = 0 });
                    ListItem.Add(new GBT_Item_Name() { Name = LangArray[20], Id = 1 });
                    ListItem.Add(new GBT_Item_Name() { Name = LangArray[21], Id = 2 });
                    ListItem.Add(new GBT_Item_Name() { Name = LangArray[22], Id = 3 });
                    ListItem.Add(new GBT_Item_Name() { Name = LangArray[23], Id = 4 });
                    MonitorItem ANC_NC_Level = new MonitorItem()
                    {
                        ItemID = 134,
                        ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].ANC_NC_LEVEL,
                        ItemDateOrTemplate = JsonFunc.Serialize(ListItem),
                        ItemEnabled = event_sw.init_en
                    };
                    Monitor_collection.Add(ANC_NC_Level);

                    MonitorItem ANC_MIC_Position = new MonitorItem()
                    {
                        ItemID = 135,
                        ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].ANC_MIC_Position,
                        ItemEnabled = event_sw.init_en
                    };
                    Monitor_collection.Add(ANC_MIC_Position);
                }
                else
                {
                    MonitorItem ANC_On_Off = new MonitorItem()
                    {
                        ItemID = 133,
                        ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].ANC_ON_OFF,
                        ItemEnabled = 0
                    };
                    Monitor_collection.Add(ANC_On_Off);
                }
            }
            else
            {
                MonitorItem ANC_On_Off = new MonitorItem()
                {
                    ItemID = 133,
                    ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].ANC_ON_OFF,
                    ItemEnabled = 0
                };
                Monitor_collection.Add(ANC_On_Off);
            }
            //End

            //Model Name
            string act_name = OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model;
            // Only the part before the first underscore is shown, so "G27F 2_1" becomes "G27F 2"
            // and a name without an underscore is kept whole. Item 94 carries the text in ItemName
            // and sets no ItemValue.
            int underscore_pos = act_name.IndexOf("_");
            if (underscore_pos != -1)
            {
                act_name = act_name.Substring(0, underscore_pos);
            }
            MonitorItem Model_Name = new MonitorItem()
            {
                ItemID = 94,
                ItemName = act_name,
                ItemEnabled = event_sw.init_en
            };
            Monitor_collection.Add(Model_Name);
            //End

            //KVM
            if (OSD_DDCCI.MonitorDev[Monitor_Index].KVM_Support_Flag == 1)
            {
                // Item 176 is present only when KVM_Support_Flag is exactly 1, and then its value
                // is that flag. Item 105 is always sent, with its enabled state taken from
                // KVM_Enable_Flag instead of event_sw.init_en.
                MonitorItem KVM_Support = new MonitorItem()
                {
                    ItemID = 176,
                    ItemEnabled = event_sw.init_en,
                    ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].KVM_Support_Flag
                };
                Monitor_collection.Add(KVM_Support);
            }
            MonitorItem KVM_BC = new MonitorItem()
            {
                ItemID = 105,
                ItemEnabled = OSD_DDCCI.MonitorDev[Monitor_Index].KVM_Enable_Flag,
                ItemValue = (int)OSD_DDCCI.MonitorDev[Monitor_Index].KVM_BC
            };
            Monitor_collection.Add(KVM_BC);

            // Items 107 and 108 each get a freshly built four-input list. Their labels contain a
            // space ("HDMI 1"), unlike the input lists above, and neither list depends on the
            // model.
            ListItem.Clear();
            ListItem.Add(new GBT_Item_Name() { Name = "HDMI 1", Id = 0 });
            ListItem.Add(new GBT_Item_Name() { Name = "HDMI 2", Id = 1 });
            ListItem.Add(new GBT_Item_Name() { Name = "DP", Id = 2 });
            ListItem.Add(new GBT_Item_Name() { Name = "TYPE C", Id = 3 });
            MonitorItem KVMB_Input = new MonitorItem()
            {
                ItemID = 107,
                ItemEnabled = event_sw.init_en,
                ItemValue = (int)OSD_DDCCI.MonitorDev[Monitor_Index].KVMB_Input,
                ItemDateOrTemplate = JsonFunc.Serialize(ListItem)
            };
            Monitor_collection.Add(KVMB_Input);

            ListItem.Clear();
            ListItem.Add(new GBT_Item_Name() { Name = "HDMI 1", Id = 0 });
            ListItem.Add(new GBT_Item_Name() { Name = "HDMI 2", Id = 1 });
            ListItem.Add(new GBT_Item_Name() { Name = "DP", Id = 2 });
            ListItem.Add(new GBT_Item_Name() { Name = "TYPE C", Id = 3 });
            MonitorItem KVMC_Input = new MonitorItem()
            {
                ItemID = 108,
                ItemEnabled = event_sw.init_en,
                ItemValue = (int)OSD_DDCCI.MonitorDev[Monitor_Index].KVMC_Input,
                ItemDateOrTemplate = JsonFunc.Serialize(ListItem)
            };
            Monitor_collection.Add(KVMC_Input);
            //End

            //Dashboard
            if (OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[22].current == 1)
            {
                // dash_on_off becomes 1 only when slot 22 reads exactly 1. Any other reading, 2
                // included, sets it to 0, while item 24 still sends the raw reading.
                dash_on_off = 1;
            }
            else
            {
                dash_on_off = 0;
            }
            MonitorItem Dash_On_Off = new MonitorItem()
            {
                ItemID = 24,
                ItemEnabled = event_sw.init_en,
                ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[22].current
            };
            Monitor_collection.Add(Dash_On_Off);

            ListItem.Clear();
            // Item 25 reads slot 23 and offers LangArray[74] and LangArray[75] as ids 0 and 1.
            ListItem.Add(new GBT_Item_Name() { Name = LangArray[74], Id = 0 });
            ListItem.Add(new GBT_Item_Name() { Name = LangArray[75], Id = 1 });
            MonitorItem Item_25 = new MonitorItem()
            {
                ItemID = 25,
                ItemEnabled = event_sw.init_en,
                ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[23].current,
                ItemDateOrTemplate = JsonFunc.Serialize(ListItem)
            };
            Monitor_collection.Add(Item_25);
            //End

            for (int item_id = 64; item_id <= 72; item_id++)
            {
                // Items 64 through 72 map to slots 46 through 54 by subtracting 18: item 64 reads
                // slot 46 and item 72 reads slot 54, nine items in all.
                MonitorItem Ddc_Item = new MonitorItem()
                {
                    ItemID = item_id,
                    ItemEnabled = event_sw.init_en,
                    ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[item_id - 18].current
                };
                Monitor_collection.Add(Ddc_Item);
            }

            // The FO42U model, taken from Monitor_Index, gets no item 10 at all, so the output has
            // no entry with that ID for it.
            if (model != "FO42U")
            {
                MonitorItem Item_10 = new MonitorItem()
                {
                    ItemEnabled = event_sw.init_en,
                    ItemID = 10,
                    ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[11].current
                };
                Monitor_collection.Add(Item_10);
            }

            // Items 34, 40 and 35 read slots 24, 29 and 25; item 40 alone is disabled for GS
            // models.
            MonitorItem Item_34 = new MonitorItem()
            {
                ItemID = 34,
                ItemEnabled = event_sw.init_en,
                ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[24].current
            };
            Monitor_collection.Add(Item_34);

            MonitorItem Item_40 = new MonitorItem()
            {
                ItemID = 40,
                ItemEnabled = gs_models.Contains(model) ? 0 : event_sw.init_en,
                ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[29].current
            };
            Monitor_collection.Add(Item_40);

            MonitorItem Item_35 = new MonitorItem()
            {
                ItemID = 35,
                ItemEnabled = event_sw.init_en,
                ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[25].current
            };
            Monitor_collection.Add(Item_35);

            ListItem.Clear();
            ListItem.Add(new GBT_Item_Name() { Name = LangArray[68], Id = 0 });
            ListItem.Add(new GBT_Item_Name() { Name = LangArray[69], Id = 1 });
            ListItem.Add(new GBT_Item_Name() { Name = LangArray[70], Id = 2 });
            ListItem.Add(new GBT_Item_Name() { Name = LangArray[71], Id = 3 });
            ListItem.Add(new GBT_Item_Name() { Name = LangArray[72], Id = 4 });
            ListItem.Add(new GBT_Item_Name() { Name = LangArray[73], Id = 5 });
            // Item 43 decodes slot 32. If bits 8 to 15 are all zero, the reading is used
            // unchanged; otherwise the value is the low nibble plus 3. For example, 0x0004 gives
            // 4, while 0x0102 has high byte 1, so its low nibble 2 plus 3 gives 5. Bits above 15
            // are ignored by the test, and bits 4 to 7 are dropped in the second case.
            int ddc32_value = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[32].current;
            int item43_value = 0;
            byte low_nibble = (byte)(ddc32_value & 0x0F);
            if ((byte)((ddc32_value & 0xFF00) >> 8) == 0)
            {
                item43_value = ddc32_value;
            }
            else
            {
                item43_value = low_nibble + 3;
            }
            MonitorItem Item_43 = new MonitorItem()
            {
                ItemID = 43,
                ItemValue = item43_value,
                ItemEnabled = event_sw.init_en,
                ItemDateOrTemplate = JsonFunc.Serialize(ListItem)
            };
            Monitor_collection.Add(Item_43);

            // Item 38 reads slot 26.
            MonitorItem Item_38 = new MonitorItem()
            {
                ItemID = 38,
                ItemEnabled = event_sw.init_en,
                ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[26].current
            };
            Monitor_collection.Add(Item_38);

            // A0_6E receives the collection by reference. Anything it appends therefore sits after
            // item 38 and before the picture mode entry in the output.
            A0_6E(ref Monitor_collection);

            //Picture Mode
            ListItem.Clear();
            int picture_mode = -1;
            // picture_mode starts as the raw slot 55 reading. It is replaced by 0 only when a
            // branch below resets the monitor.
            picture_mode = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[55].current;
            List<HotKeyItem> Picture_List = new List<HotKeyItem>();
            // Entry 0 is LangArray[24] for every model, and the rest depend on the Monitor_Index
            // model. The branches are checked in this order: GS models, FO42U, FO48U, FI25F or
            // FI27Q-X, then AOR_GBT_flag 0, then all remaining monitors. Combo1Select and
            // Combo2Select are -1 except on a few entries, where Combo1Select is 1 or 0.
            Picture_List.Add(new HotKeyItem() { Name = LangArray[24], Id = 0, Combo1Select = -1, Combo2Select = -1 });
            if (gs_models.Contains(model))
            {
                Picture_List.Add(new HotKeyItem() { Name = "Gaming", Id = 1, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[27], Id = 2, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[28], Id = 3, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[29], Id = 4, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[83], Id = 5, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[82], Id = 6, Combo1Select = -1, Combo2Select = -1 });
                // A reading past the last id, 6 here, is treated as out of range. After a 300 ms
                // pause the monitor is told to set function 44 to 0, and the reported value
                // becomes 0; a reading of 8, for example, is sent as 0.
                if (OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[55].current > 6)
                {
                    Thread.Sleep(300);
                    OSD_DDCCI.SetMonitorFunc(44, 0);
                    picture_mode = 0;
                }
            }
            else if (model == "FO42U")
            {
                Picture_List.Add(new HotKeyItem() { Name = LangArray[25], Id = 1, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[79], Id = 2, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[80], Id = 3, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[81], Id = 4, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[27], Id = 5, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[28], Id = 6, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[29], Id = 7, Combo1Select = 1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[30], Id = 8, Combo1Select = 0, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[82], Id = 9, Combo1Select = -1, Combo2Select = -1 });
                // This list runs to id 9, so the reset starts above 9.
                if (OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[55].current > 9)
                {
                    Thread.Sleep(300);
                    OSD_DDCCI.SetMonitorFunc(44, 0);
                    picture_mode = 0;
                }
            }
            else if (model == "FO48U")
            {
                // The FO48U branch has no range check, so any slot 55 reading is passed through as
                // is.
                Picture_List.Add(new HotKeyItem() { Name = "Arcade", Id = 1, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[25], Id = 2, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[26], Id = 3, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[27], Id = 4, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[28], Id = 5, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[29], Id = 6, Combo1Select = 1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = "Vivid", Id = 7, Combo1Select = 0, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[31], Id = 8, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[32], Id = 9, Combo1Select = -1, Combo2Select = -1 });
            }
            else if (model == "FI25F" || model == "FI27Q-X")
            {
                Picture_List.Add(new HotKeyItem() { Name = "Seltevia", Id = 1, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[25], Id = 2, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[26], Id = 3, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[27], Id = 4, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[28], Id = 5, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[29], Id = 6, Combo1Select = 1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[30], Id = 7, Combo1Select = 0, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[31], Id = 8, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[32], Id = 9, Combo1Select = -1, Combo2Select = -1 });
                if (OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[55].current > 9)
                {
                    Thread.Sleep(300);
                    OSD_DDCCI.SetMonitorFunc(44, 0);
                    picture_mode = 0;
                }
            }
            else if (OSD_DDCCI.MonitorDev[Monitor_Index].AOR_GBT_flag == 0)
            {
                // Monitors with AOR_GBT_flag 0 that matched no earlier name use the same ten-entry
                // list and reset rule as the FI25F branch.
                Picture_List.Add(new HotKeyItem() { Name = "Arcade", Id = 1, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[25], Id = 2, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[26], Id = 3, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[27], Id = 4, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[28], Id = 5, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[29], Id = 6, Combo1Select = 1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[30], Id = 7, Combo1Select = 0, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[31], Id = 8, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[32], Id = 9, Combo1Select = -1, Combo2Select = -1 });
                if (OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[55].current > 9)
                {
                    Thread.Sleep(300);
                    OSD_DDCCI.SetMonitorFunc(44, 0);
                    picture_mode = 0;
                }
            }
            else
            {
                // The fallback list stops at id 8, so its reset test is >= 9. A reading of 9 is
                // reset to 0 here, whereas the ten-entry branches keep it.
                Picture_List.Add(new HotKeyItem() { Name = LangArray[25], Id = 1, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[26], Id = 2, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[27], Id = 3, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[28], Id = 4, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[29], Id = 5, Combo1Select = 1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[30], Id = 6, Combo1Select = 0, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[31], Id = 7, Combo1Select = -1, Combo2Select = -1 });
                Picture_List.Add(new HotKeyItem() { Name = LangArray[32], Id = 8, Combo1Select = -1, Combo2Select = -1 });
                if (OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[55].current >= 9)
                {
                    Thread.Sleep(300);
                    OSD_DDCCI.SetMonitorFunc(44, 0);
                    picture_mode = 0;
                }
            }

            // Picture_X is rebuilt from scratch with new HotKeyItem objects whose fields are
            // copied one by one. It holds the same entries as the list sent to the UI but shares
            // no objects with it.
            Picture_X.Clear();
            for (int i = 0; i < Picture_List.Count; i++)
            {
                HotKeyItem picture_item = new HotKeyItem();
                picture_item.Name = Picture_List[i].Name;
                picture_item.Combo1Select = Picture_List[i].Combo1Select;
                picture_item.Combo2Select = Picture_List[i].Combo2Select;
                picture_item.Id = Picture_List[i].Id;
                Picture_X.Add(picture_item);
            }
            MonitorItem Picture_Mode = new MonitorItem()
            {
                ItemID = 44,
                ItemEnabled = event_sw.init_en,
                ItemValue = picture_mode,
                ItemDateOrTemplate = JsonFunc.Serialize(Picture_List)
            };
            Monitor_collection.Add(Picture_Mode);
            // Change_Event_Switch receives the value after any reset, the same one placed in item
            // 44.
            Change_Event_Switch(44, picture_mode);
            //End

            //Orientation
            ListItem.Clear();
            ListItem.Add(new GBT_Item_Name() { Name = "Landscape", Id = 0 });
            ListItem.Add(new GBT_Item_Name() { Name = "Portrait", Id = 1 });
            // Item 132 reads slot 74 only for M28U; every other model gets 99, which matches
            // neither option id.
            MonitorItem Orientation = new MonitorItem()
            {
                ItemID = 132,
                ItemValue = (model == "M28U") ? OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[74].current : 99,
                ItemDateOrTemplate = JsonFunc.Serialize(ListItem),
                ItemEnabled = event_sw.init_en
            };
            Monitor_collection.Add(Orientation);
            //End

            //Hot Key Setting
            ListItem.Clear();
            int title_found = 0;
            // Each hot key's title is compared with every entry of Eng, and the LangArray entry at
            // the matching index becomes its label. Id is the hot key's position in
            // monitor_hotkey, not its id field. The inner loop does not break, so a title equal to
            // several Eng entries adds several options with the same Id.
            for (int i = 0; i < OSD_DDCCI.MonitorDev[Monitor_Index].monitor_hotkey.Count; i++)
            {
                title_found = 0;
                for (int j = 0; j < Eng.Length; j++)
                {
                    if (OSD_DDCCI.MonitorDev[Monitor_Index].monitor_hotkey[i].title == Eng[j])
                    {
                        ListItem.Add(new GBT_Item_Name() { Name = LangArray[j], Id = i });
                        title_found = 1;
                    }
                }
                // Titles with no match in Eng are shown as stored.
                if (title_found == 0)
                {
                    ListItem.Add(new GBT_Item_Name() { Name = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_hotkey[i].title, Id = i });
                }
            }
            // Hot keys with selected 0 are unregistered from Wnd_Handle using their reg number.
            // Those with selected 1 are registered in the loop further down, and any other value
            // gets neither call.
            for (int i = 0; i < OSD_DDCCI.MonitorDev[Monitor_Index].monitor_hotkey.Count; i++)
            {
                if (OSD_DDCCI.MonitorDev[Monitor_Index].monitor_hotkey[i].selected == 0)
                {
                    OSD_DDCCI.UnregisterHotKey(OSD_DDCCI.Wnd_Handle, OSD_DDCCI.MonitorDev[Monitor_Index].monitor_hotkey[i].reg);
                }
            }
            MonitorItem Hotkey_Titles = new MonitorItem()
            {
                ItemID = 144,
                ItemValue = 0,
                ItemDateOrTemplate = JsonFunc.Serialize(ListItem),
                ItemEnabled = event_sw.init_en
            };
            Monitor_collection.Add(Hotkey_Titles);

            List<HotKeyItem> Selected_Hotkeys = new List<HotKeyItem>();
            string hotkey_name = "";
            // Only hot keys with selected 1 are listed. The label uses the first Eng match, thanks
            // to the break, and falls back to the raw title. Unlike the titles list, Id here is
            // the hot key's own id, and the combo selections come from ctrl_combo_id and
            // vk_key_combo_id.
            for (int i = 0; i < OSD_DDCCI.MonitorDev[Monitor_Index].monitor_hotkey.Count; i++)
            {
                if (OSD_DDCCI.MonitorDev[Monitor_Index].monitor_hotkey[i].selected == 1)
                {
                    hotkey_name = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_hotkey[i].title;
                    for (int j = 0; j < Eng.Length; j++)
                    {
                        if (OSD_DDCCI.MonitorDev[Monitor_Index].monitor_hotkey[i].title == Eng[j])
                        {
                            hotkey_name = LangArray[j];
                            break;
                        }
                    }
                    Selected_Hotkeys.Add(new HotKeyItem()
                    {
                        Id = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_hotkey[i].id,
                        Name = hotkey_name,
                        Combo1Select = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_hotkey[i].ctrl_combo_id,
                        Combo2Select = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_hotkey[i].vk_key_combo_id
                    });
                    // Each listed key is registered in the same pass, with its reg number,
                    // modifier value ctrl and virtual key vk_key cast to uint. The selected list
                    // and the registered keys therefore come from the same set of entries.
                    OSD_DDCCI.RegisterHotKey(OSD_DDCCI.Wnd_Handle,
                                             OSD_DDCCI.MonitorDev[Monitor_Index].monitor_hotkey[i].reg,
                                             (uint)OSD_DDCCI.MonitorDev[Monitor_Index].monitor_hotkey[i].ctrl,
                                             (uint)OSD_DDCCI.MonitorDev[Monitor_Index].monitor_hotkey[i].vk_key);
                }
            }
            MonitorItem Hotkey_Selected = new MonitorItem()
            {
                ItemID = 145,
                ItemValue = 0,
                ItemDateOrTemplate = JsonFunc.Serialize(Selected_Hotkeys),
                ItemEnabled = event_sw.init_en
            };
            Monitor_collection.Add(Hotkey_Selected);

            List<GBT_Item_Name> Ctrl_List = new List<GBT_Item_Name>();
            // Items 147 and 148 list every entry of CTRL_ALL and VK_ALL, each with its alpha label
            // and id, in table order.
            for (int i = 0; i < OSD_DDCCI.CTRL_ALL.Count; i++)
            {
                Ctrl_List.Add(new GBT_Item_Name() { Name = OSD_DDCCI.CTRL_ALL[i].alpha, Id = OSD_DDCCI.CTRL_ALL[i].id });
            }
            MonitorItem Hotkey_Ctrl = new MonitorItem()
            {
                ItemID = 147,
                ItemValue = 0,
                ItemDateOrTemplate = JsonFunc.Serialize(Ctrl_List),
                ItemEnabled = event_sw.init_en
            };
            Monitor_collection.Add(Hotkey_Ctrl);

            List<GBT_Item_Name> Vk_List = new List<GBT_Item_Name>();
            for (int i = 0; i < OSD_DDCCI.VK_ALL.Count; i++)
            {
                Vk_List.Add(new GBT_Item_Name() { Name = OSD_DDCCI.VK_ALL[i].alpha, Id = OSD_DDCCI.VK_ALL[i].id });
            }
            MonitorItem Hotkey_Vk = new MonitorItem()
            {
                ItemID = 148,
                ItemValue = 0,
                ItemDateOrTemplate = JsonFunc.Serialize(Vk_List),
                ItemEnabled = event_sw.init_en
            };
            Monitor_collection.Add(Hotkey_Vk);

            // Item 55 pairs the slot 44 value with the same selected hot key list already sent as
            // item 145.
            MonitorItem Hotkey_Setting = new MonitorItem()
            {
                ItemID = 55,
                ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[44].current,
                ItemDateOrTemplate = JsonFunc.Serialize(Selected_Hotkeys),
                ItemEnabled = event_sw.init_en
            };
            Monitor_collection.Add(Hotkey_Setting);
            //End
            return JsonFunc.Serialize(Monitor_collection);
        }
        
    }
}
