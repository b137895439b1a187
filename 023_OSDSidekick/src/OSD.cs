/*
 * Builds the per-monitor settings list that the UI shows. It also flips the enable switches that
 * grey items out for some picture modes, reports firmware-update progress and loads the localized
 * option labels. A0_6E reads the cached DDC values of the monitor at Monitor_Index and turns each
 * one into a MonitorItem. Each item carries a JSON option template and an enable flag taken from
 * event_sw. GetNewPictureMode runs Change_Event_Switch before A0_6E, so a mode change updates
 * event_sw first and the rebuilt list then reflects it. For firmware updates, UpdateProgress
 * starts Update_timer, report_event raises UI_Event on each tick, and After_UpdateProgress sets
 * global_timer_cnt to 100 so the next tick finishes the report. LangArrayFill must run before any
 * list is built, because the option names are read from LangArray by index.
 */
using System.Collections.Generic;
using System.Management;
using System.ServiceProcess;
using System.Net.Sockets;
using GBT_Comm_Fun;
using Monitor_Comm_Lib;
using System.Diagnostics.Eventing;
using System.Diagnostics.Eventing.Reader;
using System;
using System.ComponentModel;
using Newtonsoft.Json;
using System.IO.Ports;
using System.Reflection.Emit;
using System.Runtime.Remoting.Messaging;
using System.Security.Policy;
using System.Security.Principal;
using System.Threading;
using static OSDSidekick.OSD;

namespace OSDSidekick
{
    public partial class OSD : IGBT_UWP_Capability_interface
    {
		/// <summary>
		/// Appends items to allItem in a fixed ItemID order; it never clears or replaces the list,
		/// so calling it twice on one list duplicates every item. Every value comes from
		/// OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc at a hard-coded index. Every enable flag
		/// comes from event_sw as it stands at call time, so Change_Event_Switch must run first if
		/// a mode change should be reflected. The branches test Soc_model with exact,
		/// case-sensitive string comparisons, so a model string that differs in spacing or hyphen
		/// falls into the else or default path.
		/// </summary>
		public void A0_6E(ref List<MonitorItem> allItem) {
			// One scratch list is reused for every template. JsonFunc.Serialize turns it into a
			// string when each item is created, so the later Clear and Add calls do not change
			// templates already stored. Any item built without Clear first inherits whatever
			// options the previous block left behind.
			List<GBT_Item_Name> temp = new List<GBT_Item_Name>();
			temp.Clear();
			temp.Add( new GBT_Item_Name(){Name = "Low", Id =  0 });
			temp.Add(new GBT_Item_Name(){Name = "High", Id =  100 });
			JsonFunc.Serialize(temp);
			// Item 0xa0 offers a 0 to 100 range, Low to High, over monitor_ddc[0]. It is the only
			// item gated by Standard_Brightness, which Change_Event_Switch sets back to 1 on every
			// first-pass branch and clears only for Value 0 on two models.
			MonitorItem temp2 = new MonitorItem(){ItemID =  0xa0, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[0].current, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled = event_sw.Standard_Brightness};
			allItem.Add(temp2);
			temp.Clear();
			temp.Add( new GBT_Item_Name(){Name = "Low", Id =  0 });
			temp.Add(new GBT_Item_Name(){Name = "High", Id =  100 });
			// Only the model tested here gates item 0xa1 with Standard_Contrast. That is the same
			// model whose Change_Event_Switch case writes Standard_Contrast, so for it, contrast
			// is disabled exactly when Value is 6. Every other model gates 0xa1 with sRGB_Not,
			// like most of the items below.
			if(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "FI27Q-X")
			{
				MonitorItem temp3 = new MonitorItem(){ItemID =  0xa1, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[1].current, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled = event_sw.Standard_Contrast};
			allItem.Add(temp3);
			}
			else
			{
				MonitorItem temp3 = new MonitorItem(){ItemID =  0xa1, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[1].current, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled = event_sw.sRGB_Not};
			allItem.Add(temp3);
			}
			temp.Clear();
			temp.Add(new GBT_Item_Name(){ Name = "Low",  Id =  0 });
			temp.Add( new GBT_Item_Name(){Name = "High",   Id = 10});
			// Item 0xa2 has a 0 to 10 range over monitor_ddc[2]. The reading is passed through
			// unclamped, so a cached value above 10 reaches the UI as it is.
			MonitorItem temp4 = new MonitorItem(){ItemID =  0xa2, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[2].current, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled = event_sw.sRGB_Not };
			allItem.Add(temp4);
			
			temp.Clear();
			// Item 0x2 allows 0 to 3 for the one model tested here and 0 to 20 for all others.
			// Both paths read monitor_ddc[3], so only the template's upper bound differs.
			if(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "CV27Q") 
			{
				temp.Add(new GBT_Item_Name(){Name = "Low", Id =  0 });
			    temp.Add(new GBT_Item_Name(){Name = "High",   Id = 3});
			}
			else
			{
				temp.Add(new GBT_Item_Name(){Name = "Low", Id =  0 });
			    temp.Add(new GBT_Item_Name(){Name = "High",   Id = 20});
			}
			MonitorItem temp5 = new MonitorItem(){ItemID =  0x2, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[3].current, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled = event_sw.sRGB_Not };
			allItem.Add(temp5);
			
			temp.Clear();
			temp.Add(new GBT_Item_Name(){ Name = "Low",  Id =  0 });
			temp.Add( new GBT_Item_Name(){Name = "High",   Id = 20});
			// Item 0x8 over monitor_ddc[9], range 0 to 20, is the only item gated by
			// sRGB_ColorVib. Change_Event_Switch clears that flag in the first pass and, for one
			// model, sets it back in the second.
			MonitorItem temp6 = new MonitorItem(){ItemID =  0x8, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[9].current, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled = event_sw.sRGB_ColorVib };
			allItem.Add(temp6);
			//fo42u do not have 0x0A(hue)
			if(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FO42U")
			{
				// This item sets no ItemDateOrTemplate, so the UI gets the value from
				// monitor_ddc[11] without any range or option list.
				MonitorItem temp7 = new MonitorItem(){ItemEnabled = event_sw.sRGB_Not, ItemID = 0xa, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[11].current};
			allItem.Add(temp7);
			}
						
			temp.Clear();
			temp.Add(new GBT_Item_Name(){ Name = "Low",  Id =  0 });
			// For the one model tested here, the template's High bound is 0, which collapses the
			// range to the single value 0. Every other model gets 0 to 10.
			if(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "FO48U")
			temp.Add( new GBT_Item_Name(){Name = "High",   Id = 0});
			else
			temp.Add( new GBT_Item_Name(){Name = "High",   Id = 10});
			// For these four models, item 0xb is still listed but always disabled with value 0,
			// and monitor_ddc[12] is not read. Other models get the live reading gated by
			// sRGB_Not.
			if(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "M32Q" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "FO48U" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "G24F 2" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "G24F 2_1")
			{
				MonitorItem temp8 = new MonitorItem(){ItemID =  0xb, ItemValue = 0, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled =0 };
			    allItem.Add(temp8);
			}
			else
			{
				MonitorItem temp8 = new MonitorItem(){ItemID =  0xb, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[12].current, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled = event_sw.sRGB_Not};
			    allItem.Add(temp8);
			}
			
			temp.Clear();
			temp.Add(new GBT_Item_Name(){ Name = "Low",  Id =  0 });
			temp.Add( new GBT_Item_Name(){Name = "High",   Id = 4});
			// Item 0xd has a 0 to 4 range over monitor_ddc[14] and, like 0xa2, is not clamped.
			MonitorItem temp9 = new MonitorItem(){ItemID =  0xd, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[14].current, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled = event_sw.sRGB_Not };
			allItem.Add(temp9);
			
			temp.Clear();
			temp.Add(new GBT_Item_Name(){ Name = "OFF",  Id =  0 });
			// Item 0x7 always has six options: OFF as Id 0, then Ids 1 to 5. Only the labels
			// change by model group. The seven-model group sees "Gamma 1" to "Gamma 5", the
			// five-model group bare digits, and the rest gamma figures. These labels are literal
			// strings, not LangArray entries, so they are not translated.
			if(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS27F" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS27Q" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS27FC"
			   || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS27QC" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS32Q" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS32QC" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS34WQC")
			{
				temp.Add( new GBT_Item_Name(){Name = "Gamma 1",   Id = 1});
			    temp.Add( new GBT_Item_Name(){Name = "Gamma 2",   Id = 2});
			    temp.Add( new GBT_Item_Name(){Name = "Gamma 3",   Id = 3});
			    temp.Add( new GBT_Item_Name(){Name = "Gamma 4",   Id = 4});
			    temp.Add( new GBT_Item_Name(){Name = "Gamma 5",   Id = 5});
			}
			else if(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "FI25F" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "G32QC" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "FI27Q X" 
			      || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "G27Q" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "G27F")
			{
			    temp.Add( new GBT_Item_Name(){Name = "1",   Id = 1});
			    temp.Add( new GBT_Item_Name(){Name = "2",   Id = 2});
			    temp.Add( new GBT_Item_Name(){Name = "3",   Id = 3});
			    temp.Add( new GBT_Item_Name(){Name = "4",   Id = 4});
			    temp.Add( new GBT_Item_Name(){Name = "5",   Id = 5});
			}
			else
			{
				temp.Add( new GBT_Item_Name(){Name = "1.8",   Id = 1});
			    temp.Add( new GBT_Item_Name(){Name = "2.0",   Id = 2});
			    temp.Add( new GBT_Item_Name(){Name = "2.2",   Id = 3});
			    temp.Add( new GBT_Item_Name(){Name = "2.4",   Id = 4});
			    temp.Add( new GBT_Item_Name(){Name = "2.6",   Id = 5});
			}
			// The value comes from monitor_ddc[8] with no clamp, so a reading outside 0 to 5
			// matches no option in the template.
			MonitorItem temp10 = new MonitorItem(){ItemID =  0x7, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[8].current, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled =event_sw.sRGB_Not };
			allItem.Add(temp10);
			
			temp.Clear();
			// Item 0x9 gets a different option list per model group. In each group,
			// monitor_ddc[10] is clamped to that list's Id range, and any reading below 0 or above
			// the largest Id becomes 0. For example, with the three-option list (Ids 0 to 2), a
			// reading of 2 is kept and a reading of 7 becomes 0. When adding a model, the clamp
			// bound must match the highest Id added to temp.
			if(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS27F" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS27Q" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS27FC"
			   || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS27QC" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS32Q" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS32QC" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS34WQC")
			{
				// With the English table, LangArray[1] is "OFF" and LangArray[0] is "ON", so this
				// group shows a two-way OFF/ON choice as Ids 0 and 1.
				temp.Add( new GBT_Item_Name(){Name = LangArray[1],   Id = 0});
			    temp.Add( new GBT_Item_Name(){Name = LangArray[0],   Id = 1});
				//初始数据可能会存在较大的范围值，因此做一个判断
				int temp11 = 0;
				// The bound is 1 here because this group's list has only Ids 0 and 1.
				if(OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[10].current > 1 || OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[10].current < 0)
					temp11 = 0;
				else
					temp11 = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[10].current;
			    MonitorItem temp12 = new MonitorItem(){ItemID =  0x9, ItemValue = temp11,  ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled =event_sw.sRGB_Not };
				allItem.Add(temp12);
			}
			else if(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "FO48U" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "FO42U")
			{
				// This list has five entries, LangArray[33] to [37], as Ids 0 to 4. The item is
				// always reported disabled, whatever event_sw holds.
				temp.Add(new GBT_Item_Name(){Name = LangArray[33],   Id = 0});
			    temp.Add( new GBT_Item_Name(){Name = LangArray[34],   Id = 1});
			    temp.Add( new GBT_Item_Name(){Name = LangArray[35],   Id = 2});
			    temp.Add( new GBT_Item_Name(){Name = LangArray[36],   Id = 3});
			    temp.Add( new GBT_Item_Name(){Name = LangArray[37],   Id = 4});
				//初始数据可能会存在较大的范围值，因此做一个判断
				int temp11 = 0;
				if(OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[10].current > 4 || OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[10].current < 0)
					temp11 = 0;
				else
					temp11 = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[10].current;
			    MonitorItem temp12 = new MonitorItem(){ItemID =  0x9, ItemValue = temp11,  ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled =0 };
				allItem.Add(temp12);				
			}
			else if(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "G32QC A" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "G32QC A_1" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "G32QC A_2")
			{
				// Entries are added out of Id order: LangArray[34] carries Id 3, and [35] to [37]
				// carry Ids 0 to 2. The UI therefore receives the options in this listed order,
				// not sorted by Id. The clamp allows 0 to 3.
				temp.Add(new GBT_Item_Name(){Name = LangArray[34],   Id = 3});
			    temp.Add( new GBT_Item_Name(){Name = LangArray[35],   Id = 0});
			    temp.Add( new GBT_Item_Name(){Name = LangArray[36],   Id = 1});
			    temp.Add( new GBT_Item_Name(){Name = LangArray[37],   Id = 2});
				//初始数据可能会存在较大的范围值，因此做一个判断
				int temp11 = 0;
				if(OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[10].current > 3 || OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[10].current < 0)
					temp11 = 0;
				else
					temp11 = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[10].current;
			    MonitorItem temp12 = new MonitorItem(){ItemID =  0x9, ItemValue = temp11,  ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled =event_sw.sRGB_Not };
				allItem.Add(temp12);				
			}
			else if(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "FI27Q"|| OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "AD27QD" ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "KD25F"
			        ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "CV27Q" ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "FI25F" ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "FI27Q-X"
			        ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "G32QC" ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "G27Q" ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "G27F"
			         ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "CV27F")
			{
				// In the ten-model group only LangArray[35] to [37] are offered, as Ids 0 to 2. In
				// the English table these are "Picture Quality", "Balanced" and "Speed".
				temp.Add(new GBT_Item_Name(){Name = LangArray[35],   Id = 0});
			    temp.Add( new GBT_Item_Name(){Name = LangArray[36],   Id = 1});
			    temp.Add( new GBT_Item_Name(){Name = LangArray[37],   Id = 2});
				//初始数据可能会存在较大的范围值，因此做一个判断
				int temp11 = 0;
				if(OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[10].current > 2 || OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[10].current < 0)
					temp11 = 0;
				else
					temp11 = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[10].current;
			    MonitorItem temp12 = new MonitorItem(){ItemID =  0x9, ItemValue = temp11, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled =event_sw.sRGB_Not };
				allItem.Add(temp12);
			}
			//M27F4种值，0，1，2,3
			else if(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "M27F")
			{
				// M27F lists an "Auto" option with Id 3, so the clamp below allows 0..3.
				temp.Add(new GBT_Item_Name(){Name = "Auto",   Id = 3});
				temp.Add(new GBT_Item_Name(){Name = LangArray[35],   Id = 0});
			    temp.Add( new GBT_Item_Name(){Name = LangArray[36],   Id = 1});
			    temp.Add( new GBT_Item_Name(){Name = LangArray[37],   Id = 2});
				//初始数据可能会存在较大的范围值，因此做一个判断
				int temp11 = 0;
				if(OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[10].current > 3 || OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[10].current < 0)
					temp11 = 0;
				else
					temp11 = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[10].current;
			    MonitorItem temp12 = new MonitorItem(){ItemID =  0x9, ItemValue = temp11, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled =event_sw.sRGB_Not };
				allItem.Add(temp12);
			}
			else
			{
				// The default list matches the five-option list above, LangArray[33] to [37] as
				// Ids 0 to 4, but it is gated by sRGB_Not rather than forced off.
				temp.Add(new GBT_Item_Name(){Name = LangArray[33],   Id = 0});
			    temp.Add( new GBT_Item_Name(){Name = LangArray[34],   Id = 1});
			    temp.Add( new GBT_Item_Name(){Name = LangArray[35],   Id = 2});
			    temp.Add( new GBT_Item_Name(){Name = LangArray[36],   Id = 3});
			    temp.Add( new GBT_Item_Name(){Name = LangArray[37],   Id = 4});
				//初始数据可能会存在较大的范围值，因此做一个判断
				int temp11 = 0;
				if(OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[10].current > 4 || OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[10].current < 0)
					temp11 = 0;
				else
					temp11 = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[10].current;
			    MonitorItem temp12 = new MonitorItem(){ItemID =  0x9, ItemValue = temp11, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled =event_sw.sRGB_Not };
				allItem.Add(temp12);
			}
			
			
			temp.Clear();
			// Item 0x3 reads monitor_ddc[4]. The seven-model group gets four literal labels as Ids
			// 0 to 3. Every other model gets three localized labels from LangArray[38] to [40],
			// which are "Cool", "Normal" and "Warm" in English.
			if(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS27F" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS27Q" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS27FC"
			   || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS27QC" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS32Q" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS32QC" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS34WQC")
			{
				temp.Add( new GBT_Item_Name(){Name = "Cool",   Id = 0});
			    temp.Add( new GBT_Item_Name(){Name = "Natural",   Id = 1});
			    temp.Add( new GBT_Item_Name(){Name = "Normal",   Id = 2});
			    temp.Add( new GBT_Item_Name(){Name = "Warm",   Id = 3});
				int temp14 = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[4].current;
				// A reading above 4 is replaced by 1 rather than 0. For example, 9 becomes 1. A
				// reading of exactly 4 is kept.
				if(temp14 > 4)
					temp14 = 1;
				MonitorItem temp15 = new MonitorItem(){ItemID =  0x3, ItemValue = temp14, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled =event_sw.sRGB_Not };
				allItem.Add(temp15);
			}
			else
			{
				temp.Add( new GBT_Item_Name(){Name = LangArray[38],   Id = 0});
			    temp.Add( new GBT_Item_Name(){Name = LangArray[39],   Id = 1});
			    temp.Add( new GBT_Item_Name(){Name = LangArray[40],   Id = 2});
				int temp14 = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[4].current;
				// For the three-option list the cutoff is 3, so 3 or more maps to 1 and 0 to 2
				// pass through.
				if(temp14 > 3)
					temp14 = 1;
				MonitorItem temp15 = new MonitorItem(){ItemID =  0x3, ItemValue = temp14, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled =event_sw.sRGB_Not };
				allItem.Add(temp15);
			}
			
			// Sets sRGB_FreeSync to 1 when monitor_ddc[55] holds the listed value: 6 for three
			// models, 5 for eight. It only ever sets the flag to 1. When the reading does not
			// match, or the model is unlisted, the flag keeps whatever Change_Event_Switch or an
			// earlier call left in it.
			switch(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model) {
         case "FO48U":
				 if(OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[55].current == 6)
					 event_sw.sRGB_FreeSync = 1;
             break;
		
		 case "FI27Q-X":
				 if(OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[55].current == 6)
					 event_sw.sRGB_FreeSync = 1;
             break;
		
		
		 case "FI25F":
				 if(OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[55].current == 6)
					 event_sw.sRGB_FreeSync = 1;
             break;
		
		
		 // These eight labels share one body and compare with 5 instead of the 6 used by the three
		 // cases above.
		 case "G24F 2":  
		case "G24F 2_1":
		case "M32UC":
		    case "M27Q X":
		    case "M27Q X_1":
		    case "G32QC A":
		    case "G32QC A_1":
		    case "G32QC A_2":
				 if(OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[55].current == 5)
					 event_sw.sRGB_FreeSync = 1;
             break;
		}
		    
			
			// Item 0xc has no template; it is the only item gated by sRGB_FreeSync, so the switch
			// above must run before it is built.
			MonitorItem temp16 = new MonitorItem(){ItemID =  0xc, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[13].current, ItemEnabled = event_sw.sRGB_FreeSync};
			allItem.Add(temp16);
			
			temp.Clear();
			temp.Add(new GBT_Item_Name(){Name = LangArray[18],   Id = 0});
			temp.Add( new GBT_Item_Name(){Name = LangArray[17],   Id = 1});
			temp.Add( new GBT_Item_Name(){Name = LangArray[16],   Id = 2});
			// Items 0x14 and 0x15 are enabled only when monitor_ddc[15] is exactly 1, and then
			// they follow init_en. Any other reading forces them off. GetNewPictureMode repeats
			// this same test for vcp_id 14, so the two must be kept in step.
			if(OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[15].current == 1)
			{
				MonitorItem temp17 = new MonitorItem(){ItemID =  0x14, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[19].current, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled = event_sw.init_en};
				allItem.Add(temp17);
			}
			else
			{
				MonitorItem temp17 = new MonitorItem(){ItemID =  0x14, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[19].current, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled = 0};
				allItem.Add(temp17);
			}
			
			// In the English table, Ids 0 to 3 map to "Left-Top", "Right-Top", "Left-Bottom" and
			// "Right-Bottom" (LangArray[12] to [15]) for item 0x15 over monitor_ddc[20].
			temp.Clear();
			temp.Add(new GBT_Item_Name(){ Name = LangArray[12],  Id =  0 });
			temp.Add( new GBT_Item_Name(){Name = LangArray[13],   Id= 1 });
			temp.Add(new GBT_Item_Name(){ Name = LangArray[14],  Id =  2 });
			temp.Add( new GBT_Item_Name(){Name = LangArray[15],   Id = 3});
			if(OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[15].current == 1)
			{
				MonitorItem temp18 = new MonitorItem(){ItemID =  0x15, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[20].current, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled = event_sw.init_en};
				allItem.Add(temp18);
			}
			else
			{
				MonitorItem temp18 = new MonitorItem(){ItemID =  0x15, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[20].current, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled = 0};
				allItem.Add(temp18);
			}
			
			// Every model in this long list gets item 0x6e as disabled with value 0. Models not
			// listed read monitor_ddc[57] under sRGB_Not. Neither path attaches a template.
			if(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "FI27Q" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "AD27QD" ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "KD25F"
			        ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "FI27Q-P" ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "CV27Q" ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "FI25F"
			        ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "FI27Q-X" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "CV27F" ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "FO48U"
			        ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "FO42U"||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "M32QC" ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "M27Q"
			        ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "G32QC A" ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "G32QC A_1" ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "G32QC A_2"
			         ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "M32Q" ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "M34WQ"
			         ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "G27F 2" ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "G27F 2_1"
			         ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "G24F 2" ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "G24F 2_1" ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "M27Q"
			         ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "M32UC"||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "M27Q X" ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "M27Q X_1"
			         ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "M27F" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "G32QC"
			        ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "M27Q P"
			        ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "M27F A" ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "G27Q" ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "G27F"
			      ||OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS27F" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS27Q" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS27FC"
			   || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS27QC" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS32Q" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS32QC" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS34WQC")					
			{
							
				MonitorItem temp19 = new MonitorItem(){ItemID =  0x6e, ItemValue = 0, ItemEnabled = 0};
			    allItem.Add(temp19);
			}		
			else
			{
				MonitorItem temp19 = new MonitorItem(){ItemID =  0x6e, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[57].current,ItemEnabled = event_sw.sRGB_Not};
			    allItem.Add(temp19);
			}
			// Items 0x73 to 0x7E read twelve consecutive DDC slots, monitor_ddc[62] to [73]. The
			// index is ItemID minus 0x73 plus 62; for example, 0x78 reads [67]. All are gated by
			// init_en. Each item has its own copy of the exclusion list, so a model can get some
			// of these items and not others.
			if(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI27Q"  && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "AD27QD" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "KD25F"
			    && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI27Q-P" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "CV27Q" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI25F"
			      &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI27Q-X" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "CV27F"
			  &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A_1" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A_2"
			   && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "M27F" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC"
			  && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "M27Q" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G27Q" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G24F 2"
			      && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G24F 2_1" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G27F")
			{
				// The odd items 0x73, 0x75, 0x77, 0x79, 0x7B and 0x7D refill temp with 0..100. Apart
				// from 0x76, the even items that follow serialize temp without refilling it.
				temp.Clear();
				   temp.Add( new GBT_Item_Name(){Name = "Low",   Id = 0});
			    temp.Add( new GBT_Item_Name(){Name = "High",   Id = 100});			
				MonitorItem temp20 = new MonitorItem(){ItemID =  0x73, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[62].current, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled = event_sw.init_en};
			    allItem.Add(temp20);
			}
			if(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI27Q"  && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "AD27QD" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "KD25F"
			    && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI27Q-P" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "CV27Q" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI25F"
			     && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI27Q-X" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "CV27F"
			     &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A_1" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A_2"
			   && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "M27F" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC"
			 && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "M27Q" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G27Q" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G24F 2"
			   && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G24F 2_1" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G27F")
			{
				// This block's model list is the same as the one for 0x73, so they always run
				// together, and 0x74 serializes the 0 to 100 template that 0x73 just built.
				MonitorItem temp21 = new MonitorItem(){ItemID =  0x74, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[63].current, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled = event_sw.init_en};
			    allItem.Add(temp21);
			}
			if(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI27Q"  && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "AD27QD" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "KD25F"
			    && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI27Q-P" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "CV27Q" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI25F"
			    && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI27Q-X" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "CV27F"
			     &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A_1" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A_2"
			   && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "M27F" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC"
			 && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "M27Q" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G27Q" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G24F 2"
			       && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G24F 2_1" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G27F")
			{
				temp.Clear();
				   temp.Add( new GBT_Item_Name(){Name = "Low",   Id = 0});
			    temp.Add( new GBT_Item_Name(){Name = "High",   Id = 100});
				MonitorItem temp22 = new MonitorItem(){ItemID =  0x75, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[64].current, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled = event_sw.init_en};
			    allItem.Add(temp22);
			}
			if(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI27Q"  && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "AD27QD" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "KD25F"
			    &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "CV27Q" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI25F"
			     && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI27Q-X" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "CV27F"
			   &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A_1" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A_2"
			   &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "M27F" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC"
			   && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "M27Q" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G27Q" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G24F 2"
			     && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G24F 2_1" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G27F")
			{
				// For FI27Q-P, 0x75 is skipped but this block runs, so temp is refilled with
				// 0..100 here.
				temp.Clear();
				temp.Add( new GBT_Item_Name(){Name = "Low",   Id = 0});
				temp.Add( new GBT_Item_Name(){Name = "High",   Id = 100});
				MonitorItem temp23 = new MonitorItem(){ItemID =  0x76, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[65].current, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled = event_sw.init_en};
			    allItem.Add(temp23);
			}
			if(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI27Q"  && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "AD27QD" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "KD25F"
			    &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "CV27Q" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI25F"
			     && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI27Q-X" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "CV27F"
			   &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A_1" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A_2"
			   && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "M27F" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC"
			 && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "M27Q" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G27Q" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G24F 2"
			    && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G24F 2_1" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G27F")
			{
				temp.Clear();
				   temp.Add( new GBT_Item_Name(){Name = "Low",   Id = 0});
			    temp.Add( new GBT_Item_Name(){Name = "High",   Id = 100});
				MonitorItem temp24 = new MonitorItem(){ItemID =  0x77, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[66].current, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled = event_sw.init_en};
			    allItem.Add(temp24);
			}
			if(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI27Q"  && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "AD27QD" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "KD25F"
			   &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "CV27Q" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI25F"
			     && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI27Q-X" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "CV27F"
			   &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A_1" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A_2"
			   && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "M27F" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC"
			   && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "M27Q" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G27Q" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G24F 2"
			   && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G24F 2_1" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G27F")
			{
				// The list matches the one for 0x77, so 0x78 always reuses the 0 to 100 template
				// built just before it.
				MonitorItem temp32 = new MonitorItem(){ItemID =  0x78, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[67].current, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled = event_sw.init_en};
				allItem.Add(temp32);
			}
			if(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI27Q"  && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "AD27QD" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "KD25F"
			    &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "CV27Q" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI25F"
			  && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI27Q-X" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "CV27F"
			   &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A_1" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A_2"
			  && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "M27F" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC"
			   && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "M27Q" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G27Q" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G24F 2"
			   && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G24F 2_1" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G27F")
			{
				temp.Clear();
				   temp.Add( new GBT_Item_Name(){Name = "Low",   Id = 0});
			    temp.Add( new GBT_Item_Name(){Name = "High",   Id = 100});
				MonitorItem temp26 = new MonitorItem(){ItemID =  0x79, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[68].current,  ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled = event_sw.init_en};
			    allItem.Add(temp26);
			}
			if(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI27Q"  && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "AD27QD" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "KD25F"
			    &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "CV27Q" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI25F"
			      && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI27Q-X" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "CV27F"
			   &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A_1" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A_2"
			   && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "M27F" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC"
			   && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "M27Q" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G27Q" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G24F 2"
			    && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G24F 2_1" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G27F")
			{
				// Runs under the same list as 0x79 and reuses its template.
				MonitorItem temp27 = new MonitorItem(){ItemID =  0x7A, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[69].current, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled = event_sw.init_en};
			    allItem.Add(temp27);
			}
			if(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI27Q"  && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "AD27QD" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "KD25F"
			     &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "CV27Q" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI25F"
			     && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI27Q-X" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "CV27F"
			   &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A_1" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A_2"
			   && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "M27F" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC"
			   && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "M27Q" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G27Q" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G24F 2"
			    && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G24F 2_1" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G27F")
			{
				temp.Clear();
				   temp.Add( new GBT_Item_Name(){Name = "Low",   Id = 0});
			    temp.Add( new GBT_Item_Name(){Name = "High",   Id = 100});
				MonitorItem temp28 = new MonitorItem(){ItemID =  0x7B, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[70].current,  ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled = event_sw.init_en};
			    allItem.Add(temp28);
			}
			if(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI27Q"  && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "AD27QD" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "KD25F"
			    &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "CV27Q" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI25F"
			    && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI27Q-X" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "CV27F"
			   &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A_1" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A_2"
			    && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "M27F" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC"
			   && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "M27Q" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G27Q" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G24F 2"
			     && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G24F 2_1" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G27F")
			{
				// Runs under the same list as 0x7B and reuses its template.
				MonitorItem temp29 = new MonitorItem(){ItemID =  0x7C, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[71].current,  ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled = event_sw.init_en};
			    allItem.Add(temp29);
			}
			// Like the lists for 0x73 to 0x75, this one excludes one more model than the lists for
			// 0x76 to 0x7C and 0x7E. For that model, 0x7E's template is the one last refilled by
			// 0x7B.
			if(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI27Q"  && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "AD27QD" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "KD25F"
			    && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI27Q-P" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "CV27Q" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI25F"
			    && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI27Q-X" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "CV27F"
			     && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A_1" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A_2"
			   && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "M27F" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC"
			    && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "M27Q" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G27Q" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G24F 2"
			    && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G24F 2_1" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G27F")
			{
				temp.Clear();
				   temp.Add( new GBT_Item_Name(){Name = "Low",   Id = 0});
			    temp.Add( new GBT_Item_Name(){Name = "High",   Id = 100});	
				MonitorItem temp30 = new MonitorItem(){ItemID =  0x7D, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[72].current,  ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled = event_sw.init_en};
			    allItem.Add(temp30);
			}
			if(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI27Q"  && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "AD27QD" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "KD25F"
			    &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "CV27Q" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI25F"
			    && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI27Q-X" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "CV27F"
			   &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A_1" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A_2"
			   && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "M27F" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC"
			   && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "M27Q" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G27Q" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G24F 2"
			    && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G24F 2_1" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G27F")
			{
				// 0x7E is the last item appended, so the list always ends with it when this block
				// runs.
				MonitorItem temp31 = new MonitorItem(){ItemID =  0x7E, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[73].current, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled = event_sw.init_en};
			    allItem.Add(temp31);
			}			
		}

		/// <summary>
		/// Sets the event_sw enable flags from a picture-mode Value in two passes. The first pass
		/// resets all four flags to a baseline, using the model or AOR_GBT_flag and, for flag 1,
		/// HDIM_USB. The second pass overrides individual flags per model. Because the second pass
		/// runs after the first, its writes win. If AOR_GBT_flag is neither 0 nor 1 and the first
		/// test fails, no flag changes. init_en is never touched here.
		/// </summary>
		public void Change_Event_Switch(int vcp_id, int Value)
		{
			// This model is tested before AOR_GBT_flag, so its trigger value is 7 whichever flag
			// it carries. Any other Value switches all items back on.
			if (OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "FO42U")
			{
				if (Value == 7)
				{
					event_sw.sRGB_Not = 0;
					event_sw.sRGB_FreeSync = 0;
					event_sw.sRGB_ColorVib = 0;
					event_sw.Standard_Brightness = 1;
				}
				else
				{
					event_sw.sRGB_Not = 1;
					event_sw.sRGB_FreeSync = 1;
					event_sw.sRGB_ColorVib = 1;
					event_sw.Standard_Brightness = 1;
				}
			}
			else if (OSD_DDCCI.MonitorDev[Monitor_Index].AOR_GBT_flag == 0)
			{
				if (Value == 6)
				{
					event_sw.sRGB_Not = 0;
					event_sw.sRGB_FreeSync = 0;
					event_sw.sRGB_ColorVib = 0;
					event_sw.Standard_Brightness = 1;
				}
				else
				{
					event_sw.sRGB_Not = 1;
					event_sw.sRGB_FreeSync = 1;
					event_sw.sRGB_ColorVib = 1;
					event_sw.Standard_Brightness = 1;
				}
			}
			else if (OSD_DDCCI.MonitorDev[Monitor_Index].AOR_GBT_flag == 1)
			{
				// For AOR_GBT_flag 1, the trigger depends on HDIM_USB: it is Value 4 when HDIM_USB
				// is 0 and Value 5 when HDIM_USB is 1. For example, HDIM_USB 1 with Value 4 falls
				// to the else branch and turns everything on.
				if (OSD_DDCCI.MonitorDev[Monitor_Index].HDIM_USB == 0 && Value == 4)
				{
					event_sw.sRGB_Not = 0;
					event_sw.sRGB_FreeSync = 0;
					event_sw.sRGB_ColorVib = 0;
					event_sw.Standard_Brightness = 1;
				}
				else if (OSD_DDCCI.MonitorDev[Monitor_Index].HDIM_USB == 1 && Value == 5)
				{
					event_sw.sRGB_Not = 0;
					event_sw.sRGB_FreeSync = 0;
					event_sw.sRGB_ColorVib = 0;
					event_sw.Standard_Brightness = 1;
				}
				else
				{
					event_sw.sRGB_Not = 1;
					event_sw.sRGB_FreeSync = 1;
					event_sw.sRGB_ColorVib = 1;
					event_sw.Standard_Brightness = 1;
				}
			}
			string model;
			// The second pass reads AOR_GBT_flag again and uses its own switch. A model listed
			// here changes only the flags its case writes, on top of the first-pass baseline.
			if (OSD_DDCCI.MonitorDev[Monitor_Index].AOR_GBT_flag == 0)
			{
				model = OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model;
				switch (model)
				{
				// The first pass with Value 6 cleared sRGB_ColorVib. This case sets it back to 1,
				// so for this model, item 0x8 stays enabled while the sRGB_Not items are greyed
				// out.
				case "FI27Q":
					if (Value == 6)
					{
						event_sw.sRGB_Not = 0;
						event_sw.sRGB_FreeSync = 0;
						event_sw.Standard_Brightness = 1;
						event_sw.sRGB_ColorVib = 1;
					}
					break;
				// This case is reached only when the model also carries AOR_GBT_flag 0. It repeats
				// the first pass's result for Value 7.
				case "FO42U":
					if (Value == 7)
					{
						event_sw.sRGB_Not = 0;
						event_sw.sRGB_FreeSync = 0;
					}
					break;
				// Value 0 clears Standard_Brightness, which disables item 0xa0. Only this model
				// and the next one do that.
				case "FV43U":
					if (Value == 0)
					{
						event_sw.Standard_Brightness = 0;
					}
					else if (Value == 6)
					{
						event_sw.sRGB_Not = 0;
						event_sw.sRGB_FreeSync = 0;
					}
					break;
				// With Value 6, the first pass cleared sRGB_FreeSync. This case turns it back on,
				// so item 0xc stays enabled while the other sRGB_Not items are off.
				case "FO48U":
					if (Value == 0)
					{
						event_sw.Standard_Brightness = 0;
					}
					else if (Value == 6)
					{
						event_sw.sRGB_Not = 0;
						event_sw.sRGB_FreeSync = 1;
					}
					break;
				// Both labels share the override that keeps sRGB_FreeSync at 1 for Value 6.
				case "FI32Q X":
				case "FI32U":
					if (Value == 6)
					{
						event_sw.sRGB_Not = 0;
						event_sw.sRGB_FreeSync = 1;
					}
					break;
				// This is the only branch of the method that writes Standard_Contrast. It is 0 for
				// Value 6 and 1 for anything else, and A0_6E uses it to gate item 0xa1 for this
				// model alone.
				case "FI27Q-X":
					if (Value == 6)
					{
						event_sw.Standard_Contrast = 0;
					}
					else
					{
						event_sw.Standard_Contrast = 1;
					}
					break;
				default:
					if (Value == 6)
					{
						event_sw.sRGB_Not = 0;
						event_sw.sRGB_FreeSync = 0;
					}
					break;
				}
			}
			else if (OSD_DDCCI.MonitorDev[Monitor_Index].AOR_GBT_flag == 1)
			{
				model = OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model;
				switch (model)
				{
				// For these models, Value 5 clears sRGB_Not and sets sRGB_FreeSync back to 1,
				// whatever HDIM_USB holds. For example, with HDIM_USB 0 and Value 5, the first
				// pass turned everything on. This case then clears only sRGB_Not, leaving
				// sRGB_ColorVib at 1.
				case "M32U":
				case "M32U_1":
				case "M28U":
				case "M34WQ":
				case "G27F 2":
				case "G27F 2_1":
				case "M27Q P":
				case "G32QC A":
				case "M27F":
				case "G32QC":
				case "M27F A":
				case "G27Q":
				case "G27F":
					if (Value == 5)
					{
						event_sw.sRGB_Not = 0;
						event_sw.sRGB_FreeSync = 1;
					}
					break;
				// For models not listed, the result matches the first pass when HDIM_USB is 1 and
				// Value is 5.
				default:
					if (Value == 5 && OSD_DDCCI.MonitorDev[Monitor_Index].HDIM_USB == 1)
					{
						event_sw.sRGB_Not = 0;
						event_sw.sRGB_FreeSync = 0;
					}
					break;
				}
				// Runs after the switch for every AOR_GBT_flag 1 model. With HDIM_USB 0 and Value
				// 4, sRGB_FreeSync is set back to 1 after the first pass cleared it.
				if (OSD_DDCCI.MonitorDev[Monitor_Index].HDIM_USB == 0 && Value == 4)
				{
					event_sw.sRGB_Not = 0;
					event_sw.sRGB_FreeSync = 1;
				}
			}
		}

		/// <summary>
		/// Builds the list of items to refresh after a setting change, raises DDC_Event with it and
		/// returns it as JSON. vcp_id 44 rebuilds the full list through Change_Event_Switch and
		/// A0_6E. vcp_id 14 rebuilds only items 20 and 21, plus 105 for two models. Any other
		/// vcp_id yields an empty list, which is still raised and serialized.
		/// </summary>
		private string GetNewPictureMode(int vcp_id, int Value)
		{
			List<MonitorItem> list = new List<MonitorItem>();
			list.Clear();
			if (vcp_id != 14)
			{
				if (vcp_id == 44)
				{
					// Change_Event_Switch must run before A0_6E, because A0_6E copies the event_sw
					// flags into each item's ItemEnabled.
					Change_Event_Switch(44, Value);
					A0_6E(ref list);
				}
			}
			else
			{
				// Items 20 and 21 are 0x14 and 0x15 in A0_6E. They are built here with the same
				// LangArray labels and the same monitor_ddc[15] == 1 test, so the UI can update
				// them in place.
				List<GBT_Item_Name> optionNames = new List<GBT_Item_Name>();
				optionNames.Clear();
				optionNames.Add(new GBT_Item_Name
				{
					Name = LangArray[18],
					Id = 0
				});
				optionNames.Add(new GBT_Item_Name
				{
					Name = LangArray[17],
					Id = 1
				});
				optionNames.Add(new GBT_Item_Name
				{
					Name = LangArray[16],
					Id = 2
				});
				if (OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[15].current == 1)
				{
					MonitorItem item = new MonitorItem
					{
						ItemID = 20,
						ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[19].current,
						ItemDateOrTemplate = JsonFunc.Serialize(optionNames),
						ItemEnabled = event_sw.init_en
					};
					list.Add(item);
				}
				else
				{
					MonitorItem item2 = new MonitorItem
					{
						ItemID = 20,
						ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[19].current,
						ItemDateOrTemplate = JsonFunc.Serialize(optionNames),
						ItemEnabled = 0
					};
					list.Add(item2);
				}
				// optionNames is reused; it is cleared only after the first list has been serialized, so
				// the two option lists stay separate.
				optionNames.Clear();
				optionNames.Add(new GBT_Item_Name
				{
					Name = LangArray[12],
					Id = 0
				});
				optionNames.Add(new GBT_Item_Name
				{
					Name = LangArray[13],
					Id = 1
				});
				optionNames.Add(new GBT_Item_Name
				{
					Name = LangArray[14],
					Id = 2
				});
				optionNames.Add(new GBT_Item_Name
				{
					Name = LangArray[15],
					Id = 3
				});
				if (OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[15].current == 1)
				{
					MonitorItem item3 = new MonitorItem
					{
						ItemID = 21,
						ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[20].current,
						ItemDateOrTemplate = JsonFunc.Serialize(optionNames),
						ItemEnabled = event_sw.init_en
					};
					list.Add(item3);
				}
				else
				{
					MonitorItem item4 = new MonitorItem
					{
						ItemID = 21,
						ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[20].current,
						ItemDateOrTemplate = JsonFunc.Serialize(optionNames),
						ItemEnabled = 0
					};
					list.Add(item4);
				}
				string soc_model = OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model;
				if (soc_model == "FO48U" || soc_model == "FV43U")
				{
					// Item 105 carries no template. Its enable flag comes straight from
					// KVM_Enable_Flag and its value is KVM_BC cast to int, rather than a
					// monitor_ddc slot.
					MonitorItem item5 = new MonitorItem
					{
						ItemID = 105,
						ItemEnabled = OSD_DDCCI.MonitorDev[Monitor_Index].KVM_Enable_Flag,
						ItemValue = (int)OSD_DDCCI.MonitorDev[Monitor_Index].KVM_BC
					};
					list.Add(item5);
				}
			}
			// The empty catch swallows any exception thrown by a DDC_Event handler, so the JSON
			// below is still returned even if a subscriber fails.
			try
			{
				if (list != null)
				{
					// With no subscribers, the null-conditional call does nothing and only the
					// returned JSON carries the result.
					DDC_Event?.Invoke(list);
				}
			}
			catch
			{
			}
			return JsonFunc.Serialize(list);
		}
		/// <summary>
		/// Raises UI_Event once with a single firmware-update status. j indexes MonitorDev for the
		/// installed model and version, and i indexes WebFW_Info for the new version, date and
		/// size. Both indexes are used unchecked, so an out-of-range value throws before anything
		/// is raised. report_event builds the same payload shape, so key names and fields must
		/// change in both places together.
		/// </summary>
		public void report_downloading_event(int j, int i, SetupStatus st)
		{
			List<Device_Capability_Desp> list = new List<Device_Capability_Desp>();
			Device_Capability_Desp device_Capability_Desp = new Device_Capability_Desp();
			device_Capability_Desp.Support_Flag = 64;
			device_Capability_Desp.Device_Category_ID = 11;
			device_Capability_Desp.Device_ID = 1;
			device_Capability_Desp.Device_Desp_Name = OSD_DDCCI.MonitorDev[j].Soc_model;
			// The dictionary is new on each call, so each of the three Add calls puts in a
			// distinct key and cannot hit a duplicate-key exception.
			device_Capability_Desp.Ext_Desp = new Dictionary<string, string>();
			device_Capability_Desp.Ext_Desp.Add("Cap_Update", "Update_Status");
			List<UpdateItemInfo> updateItems = new List<UpdateItemInfo>();
			UpdateItemInfo updateItemInfo = new UpdateItemInfo();
			updateItemInfo.isSelected = false;
			updateItemInfo.Name = OSD_DDCCI.MonitorDev[j].Soc_model;
			updateItemInfo.ItemType = UpdateType.FirmwareUpdate;
			updateItemInfo.Product = Category_ID_Enum.Display;
			updateItemInfo.Version = OSD_DDCCI.MonitorDev[j].fw_version;
			updateItemInfo.NewVersion = OSD_DDCCI.WebFW_Info[i].FW_Ver;
			DetailInformation detailInformation = new DetailInformation
			{
				Version = OSD_DDCCI.WebFW_Info[i].FW_Ver,
				Category = UpdateType.FirmwareUpdate,
				ProductType = Category_ID_Enum.Display,
				ReleasedDate = OSD_DDCCI.WebFW_Info[i].Date,
				FileSize = OSD_DDCCI.WebFW_Info[i].size.ToString(),
				Descriptions = OSD_DDCCI.MonitorDev[j].Soc_model
			};
			updateItemInfo.ItemDescription = detailInformation;
			updateItemInfo.FileSize = OSD_DDCCI.WebFW_Info[i].size.ToString();
			updateItemInfo.RequireRestart = false;
			StatusInfo statusInfo = new StatusInfo();
			statusInfo.StatusMsg = st;
			// The progress shown here is coarse: 100 only for Completed, and 50 for any other
			// SetupStatus, including failures.
			if (st == SetupStatus.Completed)
			{
				statusInfo.ProgressValue = 100;
			}
			else
			{
				statusInfo.ProgressValue = 50;
			}
			updateItemInfo.Status = statusInfo;
			updateItemInfo.GroupName = UpdateGroup.Others;
			updateItems.Add(updateItemInfo);
			// Update_List holds a one-element JSON array made by Newtonsoft. Update_List_UpToDate
			// is always the serialization of an empty list.
			string updateListJson = JsonConvert.SerializeObject(updateItems);
			device_Capability_Desp.Ext_Desp.Add("Update_List", updateListJson);
			List<UpdateItemInfo> upToDateItems = new List<UpdateItemInfo>();
			string upToDateListJson = JsonConvert.SerializeObject(upToDateItems);
			device_Capability_Desp.Ext_Desp.Add("Update_List_UpToDate", upToDateListJson);
			if (device_Capability_Desp != null)
			{
				list.Add(device_Capability_Desp);
			}
			if (list != null)
			{
				UI_Event?.Invoke(list);
			}
		}

		/// <summary>
		/// Timer handler that reports firmware-update progress on each tick of Update_timer. It
		/// reads its Update_args from the timer's Tag, advances global_timer_cnt as a progress
		/// percentage and raises UI_Event with the same payload shape as report_downloading_event.
		/// The run ends on the first tick after global_timer_cnt reaches exactly 100, which
		/// After_UpdateProgress sets.
		/// </summary>
		private void report_event(object sneder, System.EventArgs e)
		{
			// Tag holds a boxed Update_args set by UpdateProgress, so the unboxing cast throws if
			// the timer is started with any other Tag.
			Update_args update_args = (Update_args)(Update_timer.Tag);
			List<Device_Capability_Desp> list = new List<Device_Capability_Desp>();
			int update_index = update_args.update_index;
			int mapWeb_ID = update_args.MapWeb_ID;
			SetupStatus st = SetupStatus.Started;
			// If update_index is past the end of MonitorDev, the tick returns before indexing and
			// reports nothing. The timer is not stopped on this path.
			if (update_index >= OSD_DDCCI.MonitorDev.Count)
			{
				return;
			}
			// Completion handling resets the counter, stops the timer and detaches this handler.
			// It then clears the device's update flag through Change_Update_Flag and picks the
			// final status from global_result.
			if (global_timer_cnt == 100)
			{
				global_timer_cnt = 0;
				Update_timer.Stop();
				// Detaching is needed because UpdateProgress attaches report_event again on every
				// run. Without it, a second update would raise two reports per tick.
				Update_timer.Tick -= report_event;
				OSD_DDCCI.Change_Update_Flag(update_index, 0);
				// UpdateMonitorFW's 99 means nothing was flashed, which is reported as a failure.
				st = (global_result == 99) ? SetupStatus.DOWNLOAD_FAIL : SetupStatus.Completed;
			}
			else
			{
				// Progress rises by one per tick and holds at 90 until completion. With the
				// 7-second interval, 90 is reached after 630 seconds, and a 70-second flash shows
				// 10.
				global_timer_cnt++;
				if (global_timer_cnt > 90)
				{
					global_timer_cnt = 90;
				}
			}
			Device_Capability_Desp device_Capability_Desp = new Device_Capability_Desp();
			device_Capability_Desp.Support_Flag = 64;
			device_Capability_Desp.Device_Category_ID = 11;
			device_Capability_Desp.Device_ID = 1;
			device_Capability_Desp.Device_Desp_Name = OSD_DDCCI.MonitorDev[update_index].Soc_model;
			device_Capability_Desp.Ext_Desp = new Dictionary<string, string>();
			device_Capability_Desp.Ext_Desp.Add("Cap_Update", "Update_Status");
			List<UpdateItemInfo> updateItems = new List<UpdateItemInfo>();
			UpdateItemInfo updateItemInfo = new UpdateItemInfo();
			updateItemInfo.isSelected = false;
			updateItemInfo.Name = OSD_DDCCI.MonitorDev[update_index].Soc_model;
			updateItemInfo.ItemType = UpdateType.FirmwareUpdate;
			updateItemInfo.Product = Category_ID_Enum.Display;
			updateItemInfo.Version = OSD_DDCCI.MonitorDev[update_index].fw_version;
			updateItemInfo.NewVersion = OSD_DDCCI.WebFW_Info[mapWeb_ID].FW_Ver;
			DetailInformation detailInformation = new DetailInformation();
			detailInformation.Version = OSD_DDCCI.WebFW_Info[mapWeb_ID].FW_Ver;
			detailInformation.Category = UpdateType.FirmwareUpdate;
			detailInformation.ProductType = Category_ID_Enum.Display;
			detailInformation.ReleasedDate = OSD_DDCCI.WebFW_Info[mapWeb_ID].Date;
			detailInformation.FileSize = OSD_DDCCI.WebFW_Info[mapWeb_ID].size.ToString();
			detailInformation.Descriptions = OSD_DDCCI.MonitorDev[update_index].Soc_model;
			updateItemInfo.ItemDescription = detailInformation;
			updateItemInfo.FileSize = OSD_DDCCI.WebFW_Info[mapWeb_ID].size.ToString();
			updateItemInfo.RequireRestart = false;
			StatusInfo statusInfo = new StatusInfo();
			statusInfo.StatusMsg = st;
			// ProgressValue is the raw counter, so the UI reads it as a percentage.
			statusInfo.ProgressValue = global_timer_cnt;
			updateItemInfo.Status = statusInfo;
			updateItemInfo.GroupName = UpdateGroup.Others;
			updateItems.Add(updateItemInfo);
			string updateListJson = JsonConvert.SerializeObject(updateItems);
			device_Capability_Desp.Ext_Desp.Add("Update_List", updateListJson);
			List<UpdateItemInfo> upToDateItems = new List<UpdateItemInfo>();
			string upToDateListJson = JsonConvert.SerializeObject(upToDateItems);
			device_Capability_Desp.Ext_Desp.Add("Update_List_UpToDate", upToDateListJson);
			if (device_Capability_Desp != null)
			{
				list.Add(device_Capability_Desp);
			}
			if (list != null)
			{
				UI_Event?.Invoke(list);
			}
		}

		/// <summary>
		/// DoWork handler for the update worker. It resets the progress counter, arms Update_timer
		/// with the update's arguments and then blocks on UpdateMonitorFW. The result is left in
		/// global_result for the completion tick of report_event to read.
		/// </summary>
		public void UpdateProgress(object sender, DoWorkEventArgs e)
		{
			Update_args update_args = default(Update_args);
			update_args = (Update_args)e.Argument;
			global_timer_cnt = 0;
			Update_args tag = default(Update_args);
			tag = update_args;
			// The Tag must be set before Start, because the first tick unboxes it. Update_args is
			// a struct, so the Tag holds its own boxed copy.
			Update_timer.Tag = tag;
			Update_timer.Tick += report_event;
			// One tick every 7 seconds is what paces the percentage steps in report_event.
			Update_timer.Interval = TimeSpan.FromSeconds(7.0);
			Update_timer.Start();
			// This call runs on the worker thread and returns only when flashing ends. Meanwhile,
			// progress comes solely from the timer ticks.
			global_result = OSD_DDCCI.UpdateMonitorFW(OSD_DDCCI.MonitorDev[update_args.update_index], update_args.Update_model, update_args.Update_file_name);
		}

		/// <summary>
		/// Progress shown to the UI comes from report_event's timer ticks, so this handler has
		/// nothing to forward.
		/// </summary>
		public void During_UpdateProgress(object sender, ProgressChangedEventArgs e)
		{
		}

		public void After_UpdateProgress(object sender, RunWorkerCompletedEventArgs e)
		{
			// Setting exactly 100 is what the next report_event tick treats as completion; any
			// other value would leave the timer ticking. A worker that threw stored no result, so
			// it gets UpdateMonitorFW's 99 (nothing flashed).
			if (e.Error != null)
			{
				global_result = 99;
			}
			global_timer_cnt = 100;
		}

		/// <summary>
		/// Replaces LangArray with the first Cht.Length entries of ary_lang, in order. Cht's length
		/// sets the count for every table, so ary_lang must be at least that long or the index
		/// throws partway through, leaving LangArray partly filled.
		/// </summary>
		public void LangFill(string[] ary_lang)
		{
			LangArray.Clear();
			for (int i = 0; i < Cht.Length; i++)
			{
				LangArray.Add(ary_lang[i]);
			}
		}

		/// <summary>
		/// Chooses the label table from a culture name. "ZH-TW" and "ZH-CN" are matched in full,
		/// case-insensitively, and any other name goes by its first two letters. For example,
		/// "ja-JP" gives Jpn, while "zh-HK" matches neither full string, its prefix "ZH" has no
		/// case, so it falls to Eng. lang must be non-null and at least two characters long, or
		/// ToUpper or Substring throws.
		/// </summary>
		public void LangArrayFill(string lang)
		{
			string upperLang = lang.ToUpper();
			if (upperLang == "ZH-TW")
			{
				LangFill(Cht);
			}
			else if (upperLang == "ZH-CN")
			{
				LangFill(Chs);
			}
			else
			{
				// ToUpper uses the current culture, so the comparison depends on it for non-ASCII
				// input.
				switch (lang.Substring(0, 2).ToUpper())
				{
				case "JA":
					LangFill(Jpn);
					break;
				case "DE":
					LangFill(Gemem);
					break;
				case "KO":
					LangFill(Kor);
					break;
				case "RU":
					LangFill(Rus);
					break;
				case "ES":
					LangFill(Spa);
					break;
				case "FR":
					LangFill(Fre);
					break;
				default:
					LangFill(Eng);
					break;
				}
			}
		}

        /// <summary>
        /// The tables are read in parallel by index through LangArray, so an entry must keep its
        /// position in every language. The //n markers give the index of the entry that follows.
        /// For example, A0_6E uses [12] to [18], [33] to [40] and [0] and [1]. Inserting or
        /// removing an entry in one table shifts every later label for that language.
        /// </summary>
        public static string[] Eng= { 
            //0
            "ON",
            "OFF",
            "Friendly",
            "Aim Stabilizer",
            "Black Equalizer",
            "Low Blue Light",
            "Volume",
            "Input",
            "Contrast",
            "Brightness",
            "Picture Mode",
            //11
            "KVM+",
            "Left-Top",
            "Right-Top",
            "Left-Bottom",
            "Right-Bottom",
            //16
            "Small","Medium","Large",
            //19
            "Very High","High","Medium","Low","Very Low",
            //24
            "Standard","FPS","RTS/RPG","Movie","Reader","sRGB",
            //30
            "Custom 1","Custom 2","Custom 3","Off","Smart OD","Picture Quality","Balanced","Speed",
            //38
            "Cool","Normal","Warm",
            //41
            "Brightness +","Brightness -","Contrast +","Contrast -","Black Equalizer +",
            "Black Equalizer -","AIM Stabilizer (ON/OFF)","Crosshair (ON/OFF)",
	        "Refresh Rate (ON/OFF)","Counter (OFF)","Counter (-)","Counter (Start/+)",
	        //52
            "Timer (OFF)","Timer (Pause/Continue)","Timer (Start/Reset)","Dashboard (ON/OFF)",
	        "Picture Mode (FPS)","Picture Mode (RTS/RPG)",
	        "Picture Mode (Movie)","Picture Mode (Reader)","Picture Mode (Standard)",
	        "Picture Mode (sRGB)","ANC (ON/OFF)",
            //63
            "CrossImage 1","CrossImage 2","CrossImage 3","CrossImage 4",
            //67
            "Left-Top","Left-Center","Left-Bottom","Right-Top","Right-Center",
            "Right-Bottom","UP","DOWN",
            //75
            "Picture Mode (MOBA)","Picture Mode (RPG)",
            "Picture Mode (Racing)","MOBA","RPG","Racing","ECO","Custom",
            "Crosshair"
        };

        /// <summary>
        /// Same layout as Eng, so index 35 here is the same option as index 35 in Eng.
        /// </summary>
        public static string[] Fre={
            //0
            "ON",
            "OFF",
            "Automatique",
            "Stabilisateur de visée",
            "Egaliseur de noir",
            "Faible lumière bleue",
            "Volume",
            "Entrée",
            "Contraste",
            "Luminosité",
            "Mode d'image",
            //11
            "KVM+",
            "Haut-gauche",
            "Haut-droite",
            "Bas-gauche",
            "Bas-droite",
            //16
            "Petit","Moyen","Grand",
            //19
            "Très haut","Haut","Moyen","Faible","Très faible",
            //24
            "Standard","FPS","RTS/RPG","Film","Lecture","sRGB",
            //30
            "Personnalisé 1","Personnalisé 2","Personnalisé 3","Off","Smart OD","Qualité d'image",
            "Equilibré","Vitesse",
            //38
            "Froid","Normal","Chaud",
            //41
            "Luminosité +","Luminosité -","Contraste +","Contraste -","Egaliseur noir +",
            "Egaliseur noir -","Stabilisateur de visée (ON/OFF)","Réticule (ON/OFF)",
	        "Taux de rafraîchissement (ON/OFF)","Compteur (OFF)","Compteur (-)",
	        "Compteur (Démarrer/+)",
	        //52
            "Timer (OFF)","Timer (Pause/Continuer)","Timer (Démarrer/Réinitialiser)",
	        "Tableau de bord","Mode image (FPS)","Mode image (RTS/RPG)",
	        "Mode image (Film)","Mode image (Reader)","Mode image (Standard)",
	        "Mode image (sRGB)","ANC (ON/OFF)",
            //63
            "Image réticule 1","Image réticule 2","Image réticule 3","Image réticule 4",
            //67
            "Haut-gauche","Centre-gauche","Bas-gauche","Haut-Droite","Centre-Droite",
            "Bas-Droite","Haut","Bas",
            //75
            "Mode d'image (MOBA)","Mode d'image (RPG)",
            "Mode d'image (Course)","MOBA","RPG","Course","ECO","Personnalisé",
            "Réticule"
        };
        /// <summary>
        /// Same index layout as Eng; entries 16 to 18 feed item 0x14's three options as Ids 2, 1
        /// and 0 in reverse order.
        /// </summary>
        public static string[] Spa={
            //0
            "Encendido",
            "Apagado",
            "Amigable",
            "Aim Stabilizer",
            "Black Equalizer",
            "Luz azul baja",
            "Volumen",
            "Entrada",
            "Contraste",
            "Brillo",
            "Modo de imagen",
            //11
            "KVM+",
            "Parte superior izquierda",
            "Parte superior derecha",
            "Parte inferior izquierda",
            "Parte inferior derecha",
            //16
            "Pequeño","Medio","Largo",
            //19
            "Muy alto","Alto","Medio","Bajo","Muy bajo",
            //24
            "Estándar","FPS","RTS/RPG","Película","Lector","sRGB",
            //30
            "Personalizado 1","Personalizado 2","Personalizado 3","Apagado","Smart OD","Calidad de la imagen",
            "Equilibrado","Velocidad",
            //38
            "Fresco","Normal","Caliente",
            //41
            "Brillo +","Brillo -","Contraste +","Contrate -","Black Equalizer +",
            "Black Equalizer -","AIM Stabilizer (ON/OFF)","Crosshair (ON/OFF)",
	        "Refresh Rate (ON/OFF)","Contador (Off)","Contador (-)","Contador(Iniciar/+)",
	        //52
            "Temporizador (Off)","Temporizador (Pausar/Continuar)","Temporizador (Iniciar/Reiniciar)",
	        "Tablero de mandos (On/Off)","Modo de imagen (FPS)","Modo de imagen (RTS/RGB)",
	        "Modo de imagen (Película)","Modo de imagen (Lector)","Modo de imagen (Estándar)",
	        "Modo de imagen (sRGB)","ANC (ON/OFF)",
            //63
            "Imagen cruzada 1","Imagen cruzada 2","Imagen cruzada 3","Imagen cruzada 4",
            //67
            "Parte superior izquierda","Centro izquierda","Parte inferior izquierda",
            "Parte superior derecha","Centro derecha","Parte inferior derecha",
            "Arriba","Abajo",
            //75
            "Modo de imagen (MOBA)","Modo de imagen (RPG)",
            "Modo de imagen (Racing)","MOBA","RPG","Racing","ECO","Personalizado",
            "Crosshair"
        };
        /// <summary>
        /// Same index layout as Eng; some entries keep leading spaces, and those are passed to the
        /// UI unchanged.
        /// </summary>
        public static string[] Rus={
            //0
            "Вкл.",
            "Выкл.",
            " Автоматически",
            "Стабилизация изображения",
            "Эквалайзер черного",
            "Уровень излучения синего",
            "Громкость",
            "Вход",
            "Контраст",
            "Яркость",
            "Видеорежим",
            //11
            "Настройки KVM",
            "Слева вверху",
            "Справа вверху",
            "Слева внизу",
            "Справа внизу",
            //16
            " Малый"," Средний","Большой",
            //19
            "Очень высокий","Высокий","Средний","Низкий","Очень низкий",
            //24
            "Стандартный","Режим FPS","Режим RTS/RPG","Режим Фильмы","Режим Чтение","Режим sRGB",
            //30
            "Шаблон перекрестия 1","Шаблон перекрестия 2","Шаблон перекрестия 3",
            "Выкл.","Виджет Smart OD","Качество изображения",
            "Баланс","Интенсивность",
            //38
            "Холоднее","Стандартная","Теплее",
            //41
            "Яркость +","Яркость -","Контраст +","Контраст -","Эквалайзер черного +",
            "Эквалайзер черного -","Стабилизация изображения (Вкл./Выкл.)",
            "Перекрестие (Вкл./Выкл.)","Частота обновления (Вкл./Выкл.)","Счетчик (Выкл.)",
	        "Счетчик (-)","Счетчик (Старт/+)",
	        //52
            "Таймер (Выкл.)","Таймер (Пауза/Продолжить)","Таймер   (Старт/Перезапустить)",
	        "Информационная панель (Вкл./Выкл.)","Видеорежим (FPS)","Видеорежим (RTS/RGB)",
	        "Видеорежим (Фильмы)","Видеорежим (Чтение)","Видеорежим (Стандартный)",
	        "Видеорежим (sRGB)","Функция шумоподавления (Вкл./Выкл.)",
            //63
            "Шаблон перекрестия 1","Шаблон перекрестия 2","Шаблон перекрестия 3","Шаблон перекрестия 4",
            //67
            "Слева вверху","Слева в центре","Слева внизу","Справа вверху","Справа в центре",
            "Справа внизу"," Вверх"," Вниз",
            //75
            "Видеорежим (MOBA)","Видеорежим (RPG)",
            "Видеорежим (Гонки)","MOBA","RPG","Гонки","ECO","Шаблон перекрестия",
            "Перекрестие"
        };
        /// <summary>
        /// Same index layout as Eng; some entries stay untranslated but still hold their positions.
        /// </summary>
        public static string[] Kor={
            //0
            "ON",
            "OFF",
            "자동",
            "에임 스테빌라이저",
            "이퀄라이저",
            "낮은 블루 라이트",
            "음량",
            "입력",
            "명암비",
            "밝기",
            "사진모드",
            //11
            "KVM 설정",
            "좌측-상단",
            "우측-상단",
            "좌측-하단",
            "우측-하단",
            //16
            "Small","Medium","Large",
            //19
            "매우 높음","높음","중간","낮음","매우 낮음",
            //24
            "기본모드","FPS모드","RTS/RPG모드","영화모드","읽기모드","sRGB모드",
            //30
            "Custom 1","Custom 2","Custom 3","Off","스마트 OD","화질 우선",
            "밸런스","속도 우선",
            //38
            "Cool","Normal","Warm",
            //41
            "밝기 +","밝기 -","명암비 +","명암비 -","블랙 이퀄라이저 +",
            "블랙 이퀄라이저 -","에임 스테빌라이저 (ON/OFF)","크로스헤어 (ON/OFF)",
	        "주사율 (ON/OFF)","카운터 (OFF)","카운터 (-)","카운터(Start/ +)",
	        //52
            "타이머 (OFF)","타이머 (일시정지/재생)","타이머(시작/리셋)","대쉬보드 (ON/OFF)",
	        "사진 모드 (FPS)","사진 모드 (RTS/RPG)",
	        "사진 모드 (영화)","사진 모드 (리더)","사진 모드 (스탠다드)",
	        "사진 모드 (sRGB)","ANC (ON/OFF)",
            //63
            "CrossImage 1","CrossImage 2","CrossImage 3","CrossImage 4",
            //67
            "좌측-상단","좌측-중앙","좌측-하단","우측-상단","우측-중앙","우측-하단","위","아래",
            //75
            "사진모드(MOBA)","사진모드(RPG)",
            "사진모드(Racing)","MOBA","RPG","Racing","ECO","Custom",
            "크로스헤어"
        };
        /// <summary>
        /// Same index layout as Eng; selected for any culture name starting with "DE".
        /// </summary>
        public static string[] Gemem={
            //0
            "An",
            "Aus",
            "Freundlich",
            "Aim Stabilisator",
            "Black Equalizer",
            "Geringes Blaulicht",
            "Lautstärke",
            "Eingang",
            "Kontrast",
            "Helligkeit",
            "Bildmodus",
            //11
            "KVM+",
            "Links-oben",
            "Rechts-oben",
            "Links-unten",
            "Rechts-unten",
            //16
            "Klein","Mittel","Groß",
            //19
            "Sehr hoch","Hoch","Mittel","Gering","Sehr gering",
            //24
            "Standard","FPS","RTS/RPG","Film","Lesen","sRGB",
            //30
            "Custom 1","Custom 2","Custom 3","Aus","Smart OD","Bildqualität",
            "Ausgewogen","Geschwindigkeit",
            //38
            "Kalt","Normal","Warm",
            //41
            "Helligkeit +","Helligkeit -","Kontrast +","Kontrast -","Black Equalizer +",
            "Black Equalizer -","Aim Stabilisator (An/Aus)","Fadenkreuz (An/Aus)",
	        "Wiederholrate (An/Aus)","Counter (Aus)","Counter (-)","Counter (Start/+)",
	        //52
            "Timer (Aus)","Timer (Pause/Fortsetzen)","Timer (Start/Reset)",
	        "Dashboard (An/Aus)","Bildmodus (FPS)","Bildmodus (RTS/RPG)",
	        "Bildmodus (Film)","Bildmodus (Lesen)","Bildmodus (Standard)",
	        "Bildmodus (sRGB)","ANC (An/Aus)",
            //63
            "CrossImage 1","CrossImage 2","CrossImage 3","CrossImage 4",
            //67
            "Links-oben","Links-Mitte","Links-unten","Rechts-oben","Rechts-Mitte",
            "Rechts-unten","Hoch","Runter",
            //75
            "Bildmodus(MOBA)","Bildmodus(RPG)",
            "Bildmodus(Racing)","MOBA","RPG","Racing","ECO","Custom",
            "Fadenkreuz"
        };

        /// <summary>
        /// Same index layout as Eng; selected for any culture name starting with "JA".
        /// </summary>
        public static string[] Jpn={
            //0
            "ON",
            "OFF",
            "Friendly",
            "エイムスタビライザー",
            "ブラックイコライザー",
            "低ブルーライト",
            "音量",
            "入力",
            "コントラスト",
            "明るさ",
            "画像モード",
            //11
            "KVM 設定",
            "左上",
            "右上",
            "左下",
            "右下",
            //16
            "小","中","大",
            //19
            "最高","高","中","低","最低",
            //24
            "標準","FPS","RTS/RPG","映画","リーダー","sRGB",
            //30
            "カスタム 1","カスタム 2","カスタム 3","Off","自動","画質優先",
            "バランス","速度優先",
            //38
            "冷色","標準","暖色",
            //41
            "明るさ +","明るさ -","コントラスト +","コントラスト -","ブラックイコライザー +",
            "ブラックイコライザー -","エイムスタビライザー (ON/OFF)","クロスヘア (ON/OFF)",
	        "リフレッシュレート (ON/OFF)","カウンター (OFF)","カウンター (-)","カウンター (開始/+)",
	        //52
            "タイマー (OFF)","タイマー (一時停止/続行)","ゲームタイマー(開始/リセット)",
	        "ダッシュボード (ON/OFF)","画像モード (FPS)","画像モード (RTS/RGB)",
	        "画像モード (映画)","画像モード (リーダー)","画像モード (標準)",
	        "画像モード (sRGB)","ANC (ON/OFF)",
            //63
            "クロスイメージ 1","クロスイメージ 2","クロスイメージ 3","クロスイメージ 4",
            //67
            "左上","左中央","左下","右上","右中央","右下","上","下",
            //75
            "画像モード(MOBA)","画像モード(RPG)",
            "画像モード(Racing)","MOBA","RPG","Racing","ECO","カスタム",
            "クロスヘア"
        };

        /// <summary>
        /// Same index layout as Eng; chosen only for the exact name "ZH-TW", ignoring case.
        /// </summary>
        public static string[] Cht={
            //0
            "開",
            "關",
            "自動",
            "穩定瞄準功能",
            "黑平衡",
            "低藍光",
            "音量",
            "輸入",
            "對比",
            "亮度",
            "影像模式",
            //11
            "KVM設定",
            "左上",
            "右上",
            "左下",
            "右下",
            //16
            "小","中","大",
            //19
            "超高","高","中","低","超低",
            //24
            "預設模式","FPS 模式","RTS/RPG 模式","電影模式","閱讀模式","sRGB 模式",
            //30
            "使用者模式 1","使用者模式 2","使用者模式 3","關","自動","畫質優先",
            "平衡優先","速度優先",
            //38
            "冷色調","標準","暖色調",
            //41
            "亮度增加","亮度減少","對比增加","對比減少","黑平衡增加",
            "黑平衡減少","穩定瞄準功能 (開/關)","準心 (開/關)",
	        "更新頻率 (開/關)","計數器 (關)","計數器 (減少)","計數器 (開始/增加)",
	        //52
            "計時器 (關)","計時器 (暫停/繼續)","計時器 (啟動/重置)","系統資訊窗 (開/關)",
            "影像模式 (FPS)","影像模式 (RTS/RGB)",
	        "影像模式 (電影)","影像模式 (閱讀)","影像模式 (標準)",
	        "影像模式 (sRGB)","抗噪功能 (開/關)",
            //63
            "準心圖樣 1","準心圖樣 2","準心圖樣 3","準心圖樣 4",
            //67
            "左上","左","左下","右上","右","右下","上","下",
            //75
            "影像模式 (MOBA)","影像模式 (RPG)",
            "影像模式 (Racing)","MOBA 模式","RPG 模式","競速模式","ECO 模式","使用者模式",
            "準心"
        };
        /// <summary>
        /// Same index layout as Eng; chosen only for the exact name "ZH-CN", ignoring case.
        /// </summary>
        public static string[] Chs={
            //0
            "开",
            "关",
            "自動",
            "稳定瞄准功能",
            "黑平衡",
            "低蓝光",
            "音量",
            "输入",
            "对比",
            "亮度",
            "影像模式",
            //11
            "KVM设定",
            "左上",
            "右上",
            "左下",
            "右下",
            //16
            "小","中","大",
            //19
            "超高","高","中","低","超低",
            //24
            "默认模式","FPS 模式","RTS/RPG 模式","电影模式","阅读模式","sRGB 模式",
            //30
            "用户模式 1","用户模式 2","用户模式 3","关","自动","画质优先",
            "平衡优先","速度优先",
            //38
            "冷色调","标准","暖色调",
            //41
            "亮度增加","亮度减少","对比增加","对比减少","黑平衡增加",
            "黑平衡减少","稳定瞄准功能 (开/关)","准心 (开/关)",
	        "更新频率 (开/关)","计数器 (关)","计数器 (减少)","计数器 (开始/增加)",
	        //52
            "定时器 (关)","定时器 (暂停/继续)","定时器 (启动/重置)","系统信息窗 (开/关)",
            "影像模式 (FPS)","影像模式 (RTS/RGB)",
	        "影像模式 (电影)","影像模式 (阅读)","像模式 (标准)",
	        "影像模式 (sRGB)","抗噪功能 (开/关)",
            //63
            "准心图样 1","准心图样 2","准心图样 3","准心图样 4",
            //67
            "左上","左","左下","右上","右","右下","上","下",
            //75
            "影像模式 (MOBA)","影像模式 (RPG)",
            "影像模式 (Racing)","MOBA 模式","RPG 模式","竞速模式","ECO 模式","用户模式",
            "准心"
        };

        /// <summary>
        /// Handler signature matching the List&lt;MonitorItem&gt; that GetNewPictureMode passes to
        /// DDC_Event.
        /// </summary>
        public delegate void DDC_EventPrototype(List<MonitorItem> ddc_en);

        /// <summary>
        /// Holds the 0/1 enable flags that A0_6E copies into ItemEnabled. Being a struct, its
        /// fields must be written on the event_sw field itself. A change made to a local copy would
        /// never reach the next list.
        /// </summary>
        public struct Event_Switch
        {
            /// <summary>
            /// Gates most items in A0_6E, including 0xa2, 0x2, 0xa, 0xb, 0xd, 0x7, 0x9, 0x3 and
            /// 0x6e. It is cleared by the first pass of Change_Event_Switch on the trigger value.
            /// </summary>
            public int sRGB_Not;
            /// <summary>
            /// Gates only item 0xc. Both passes of Change_Event_Switch and the switch in A0_6E can
            /// set it.
            /// </summary>
            public int sRGB_FreeSync;
            /// <summary>
            /// Gates only item 0x8.
            /// </summary>
            public int sRGB_ColorVib;
            /// <summary>
            /// Gates only item 0xa0.
            /// </summary>
            public int Standard_Brightness;
            /// <summary>
            /// Gates item 0xa1 for one model only.
            /// </summary>
            public int Standard_Contrast;
            /// <summary>
            /// Gates items 0x14 and 0x15 (when monitor_ddc[15] is 1) and 0x73 to 0x7E.
            /// Change_Event_Switch never changes it.
            /// </summary>
            public int init_en;
        }

        /// <summary>
        /// Arguments for one firmware-update run. They are passed to the worker as e.Argument and
        /// stored in Update_timer.Tag.
        /// </summary>
        public struct Update_args
        {
            /// <summary>
            /// Index into MonitorDev for the monitor being flashed; report_event stops reporting if
            /// it is out of range.
            /// </summary>
            public int update_index;
            /// <summary>
            /// Passed as is to UpdateMonitorFW along with Update_file_name.
            /// </summary>
            public string Update_model;
            public string Update_file_name;
            /// <summary>
            /// Index into WebFW_Info that report_event uses for the new version, date and size.
            /// </summary>
            public int MapWeb_ID;
            public int status;
        }

        public delegate void RecivedCommandDelegate(string str);

    }
}
