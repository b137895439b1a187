using System.Collections.Generic;
using System.Management;
using System.ServiceProcess;
using System.Net.Sockets;
using GBT_Comm_Fun;
using Monitor_Comm_Lib;
using System.Diagnostics.Eventing;
using System.Diagnostics.Eventing.Reader;

namespace OSDSidekick
{
    public partial class OSD : IGBT_UWP_Capability_interface
    {
		/// <summary>
		/// Builds the picture-setting entries for the monitor at Monitor_Index and appends them to
		/// allItem in a fixed order. Each entry's ItemValue is read from a fixed slot of
		/// monitor_ddc, and the slot differs from the ItemID, for example 0x8 reads slot 9 and 0x6e
		/// reads slot 57. ItemDateOrTemplate holds the JSON of the temp list at the moment it is
		/// serialized. Soc_model is compared with ==, so the match is exact and case-sensitive.
		/// </summary>
		public void A0_6E(ref List<MonitorItem> allItem) {
			// temp is one scratch list shared by every item. Each item serializes whatever temp
			// holds at that moment, so every block that needs its own range must Clear and refill
			// it before its Serialize call.
			List<GBT_Item_Name> temp = new List<GBT_Item_Name>();
			temp.Clear();
			temp.Add( new GBT_Item_Name(){Name = "Low", Id =  0 });
			temp.Add(new GBT_Item_Name(){Name = "High", Id =  100 });
			// The result of this call is discarded; the brightness item below serializes temp
			// again.
			JsonFunc.Serialize(temp);
			MonitorItem temp2 = new MonitorItem(){ItemID =  0xa0, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[0].current, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled = event_sw.Standard_Brightness};
			allItem.Add(temp2);
			temp.Clear();
			temp.Add( new GBT_Item_Name(){Name = "Low", Id =  0 });
			temp.Add(new GBT_Item_Name(){Name = "High", Id =  100 });
			// Only the exact string "FI27Q-X" ties contrast to event_sw.Standard_Contrast; every
			// other model uses event_sw.sRGB_Not.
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
			MonitorItem temp4 = new MonitorItem(){ItemID =  0xa2, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[2].current, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled = event_sw.sRGB_Not };
			allItem.Add(temp4);
			
			temp.Clear();
			// Only CV27Q gets the 0..3 range for item 0x2; every other model gets 0..20, still
			// read from slot 3.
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
			MonitorItem temp6 = new MonitorItem(){ItemID =  0x8, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[9].current, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled = event_sw.sRGB_ColorVib };
			allItem.Add(temp6);
			//fo42u do not have 0x0A(hue)
			if(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FO42U")
			{
				MonitorItem temp7 = new MonitorItem(){ItemEnabled = event_sw.sRGB_Not, ItemID = 0xa, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[11].current};
			allItem.Add(temp7);
			}
						
			temp.Clear();
			temp.Add(new GBT_Item_Name(){ Name = "Low",  Id =  0 });
			if(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "FO48U")
			temp.Add( new GBT_Item_Name(){Name = "High",   Id = 0});
			else
			temp.Add( new GBT_Item_Name(){Name = "High",   Id = 10});
			// For these models item 0xb is sent with value 0 and disabled, and slot 12 is not
			// read.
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
			MonitorItem temp9 = new MonitorItem(){ItemID =  0xd, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[14].current, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled = event_sw.sRGB_Not };
			allItem.Add(temp9);
			
			temp.Clear();
			temp.Add(new GBT_Item_Name(){ Name = "OFF",  Id =  0 });
			// The GS family gets labels "Gamma 1".."Gamma 5", the models in the next branch get
			// "1".."5", and all others get "1.8".."2.6". The Ids 0..5 are the same in every
			// branch; only the text differs. Id 0 is always "OFF".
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
			MonitorItem temp10 = new MonitorItem(){ItemID =  0x7, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[8].current, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled =event_sw.sRGB_Not };
			allItem.Add(temp10);
			
			temp.Clear();
			// Item 0x9 (slot 10) gets a model-specific option list, and the value is clamped to
			// that list's span. Any reading outside the span is shown as 0.
			if(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS27F" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS27Q" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS27FC"
			   || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS27QC" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS32Q" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS32QC" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS34WQC")
			{
				temp.Add( new GBT_Item_Name(){Name = LangArray[1],   Id = 0});
			    temp.Add( new GBT_Item_Name(){Name = LangArray[0],   Id = 1});
				//初始数据可能会存在较大的范围值，因此做一个判断
				int temp11 = 0;
				// The GS family has two options, Ids 0 and 1, so any reading above 1 or below 0
				// becomes 0.
				if(OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[10].current > 1 || OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[10].current < 0)
					temp11 = 0;
				else
					temp11 = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[10].current;
			    MonitorItem temp12 = new MonitorItem(){ItemID =  0x9, ItemValue = temp11,  ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled =event_sw.sRGB_Not };
				allItem.Add(temp12);
			}
			else if(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "FO48U" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "FO42U")
			{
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
			    // Unlike the other branches, FO48U and FO42U always get item 0x9 disabled,
			    // whatever the value of event_sw.
			    MonitorItem temp12 = new MonitorItem(){ItemID =  0x9, ItemValue = temp11,  ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled =0 };
				allItem.Add(temp12);				
			}
			else if(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "G32QC A" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "G32QC A_1" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "G32QC A_2")
			{
				// The Ids here are not in list order: the first label carries Id 3 and the others
				// carry 0..2. The clamp below accepts 0..3 to match.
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
				temp.Add(new GBT_Item_Name(){Name = LangArray[35],   Id = 0});
			    temp.Add( new GBT_Item_Name(){Name = LangArray[36],   Id = 1});
			    temp.Add( new GBT_Item_Name(){Name = LangArray[37],   Id = 2});
				//初始数据可能会存在较大的范围值，因此做一个判断
				int temp11 = 0;
				// FI27Q-X appears in this list, but the GS-style chain above is checked first.
				// Because no earlier branch matches that exact string, FI27Q-X lands here.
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
				// M27F lists an "Auto" option with Id 3, but the clamp below only allows 0..2. A
				// reading of 3 is therefore shown as 0.
				temp.Add(new GBT_Item_Name(){Name = "Auto",   Id = 3});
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
			else
			{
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
			if(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS27F" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS27Q" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS27FC"
			   || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS27QC" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS32Q" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS32QC" || OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model == "GS34WQC")
			{
				temp.Add( new GBT_Item_Name(){Name = "Cool",   Id = 0});
			    temp.Add( new GBT_Item_Name(){Name = "Natural",   Id = 1});
			    temp.Add( new GBT_Item_Name(){Name = "Normal",   Id = 2});
			    temp.Add( new GBT_Item_Name(){Name = "Warm",   Id = 3});
				// Colour temperature (0x3) reads slot 4. A value above the last Id falls back to
				// 1, not 0. For example, a GS reading of 5 becomes 1. A negative reading is passed
				// through unchanged.
				int temp14 = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[4].current;
				// The GS list stops at Id 3, yet a value of 4 is still accepted here.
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
				// The default list has Ids 0..2, yet a value of 3 is still accepted here.
				if(temp14 > 3)
					temp14 = 1;
				MonitorItem temp15 = new MonitorItem(){ItemID =  0x3, ItemValue = temp14, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled =event_sw.sRGB_Not };
				allItem.Add(temp15);
			}
			
			// This only sets sRGB_FreeSync to 1 when slot 55 equals the model's trigger value. It
			// never clears the flag, so a value set on an earlier call stays set. Models not
			// listed here keep whatever value the field already had.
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
		
		
		 case "G24F 2":  
		case "G24F 2_1":
		case "M32UC":
		    case "M27Q X":
		    case "M27Q X_1":
		    case "G32QC A":
		    case "G32QC A_1":
		    case "G32QC A_2":
				 // These models use 5 as the trigger value in slot 55, while FO48U, FI27Q-X and
				 // FI25F use 6.
				 if(OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[55].current == 5)
					 event_sw.sRGB_FreeSync = 1;
             break;
		}
		    
			
			// Item 0xc has no option template. Whether it is enabled depends on sRGB_FreeSync as
			// left by the switch above.
			MonitorItem temp16 = new MonitorItem(){ItemID =  0xc, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[13].current, ItemEnabled = event_sw.sRGB_FreeSync};
			allItem.Add(temp16);
			
			temp.Clear();
			temp.Add(new GBT_Item_Name(){Name = LangArray[18],   Id = 0});
			temp.Add( new GBT_Item_Name(){Name = LangArray[17],   Id = 1});
			temp.Add( new GBT_Item_Name(){Name = LangArray[16],   Id = 2});
			// Items 0x14 and 0x15 are only enabled when slot 15 equals 1, and then only if init_en
			// allows it. Any other value in slot 15 disables them.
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
			
			// For every model listed here, item 0x6e is sent as value 0 and disabled, and slot 57
			// is not read. M27Q appears twice in this list, which has no effect.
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
			// Items 0x73 to 0x7E use the same excluded-model list, except that FI27Q-P is excluded
			// only for 0x73, 0x74 and 0x7D. For 0x76 to 0x7C and 0x7E, FI27Q-P does get the entry.
			// Changing one condition without the others breaks that pattern.
			if(OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI27Q"  && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "AD27QD" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "KD25F"
			    && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI27Q-P" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "CV27Q" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI25F"
			      &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "FI27Q-X" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "CV27F"
			  &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A_1" &&OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC A_2"
			   && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "M27F" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G32QC"
			  && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "M27Q" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G27Q" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G24F 2"
			      && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G24F 2_1" && OSD_DDCCI.MonitorDev[Monitor_Index].Soc_model != "G27F")
			{
				// The odd items 0x73, 0x75, 0x77, 0x79, 0x7B and 0x7D refill temp with 0..100. The
				// even items that follow serialize temp without refilling it.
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
				// 0x74 relies on temp still holding 0..100 from the 0x73 block. The two blocks
				// have identical conditions, so this holds today. Any change to either condition
				// that lets 0x74 run without 0x73 would give it the colour-temperature options
				// instead.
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
				// For FI27Q-P, 0x75 is skipped but this block runs. temp then still holds the
				// options from item 0x15 (LangArray[12] to LangArray[15]), not 0..100.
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
				// This block runs when 0x77 does, so temp holds 0..100 from that block.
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
				// This block runs when 0x79 does, so temp holds 0..100 from that block.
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
				// This block runs when 0x7B does, so temp holds 0..100 from that block.
				MonitorItem temp29 = new MonitorItem(){ItemID =  0x7C, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[71].current,  ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled = event_sw.init_en};
			    allItem.Add(temp29);
			}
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
				// For FI27Q-P, 0x7D is skipped, so temp still holds 0..100 from the 0x7B block
				// rather than a fresh list.
				MonitorItem temp31 = new MonitorItem(){ItemID =  0x7E, ItemValue = OSD_DDCCI.MonitorDev[Monitor_Index].monitor_ddc[73].current, ItemDateOrTemplate = JsonFunc.Serialize(temp), ItemEnabled = event_sw.init_en};
			    allItem.Add(temp31);
			}			
		}
    }
}
