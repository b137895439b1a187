using System;
using System.Collections.Generic;
using GBT_Comm_Fun;
using Xunit;

namespace Apps.Tests
{
    /// <summary>GBT_Comm_Fun: the JSON that the host and the plug-ins exchange through Json_Fun.</summary>
    public class GBTCommFunTests
    {
        [Fact]
        public void DeviceCapabilityDesp_RoundTripsThroughJsonFun_WithItsExtDesp()
        {
            // Support_Flag is set above bit 31 to check that the long survives the round trip.
            var desp = new Device_Capability_Desp
            {
                Support_Flag = 0x100000010L,
                Device_Category_ID = (long)Category_ID_Enum.MONITOR,
                Device_ID = 3,
                Device_Desp_Name = "Monitor",
                Ext_Desp = new Dictionary<string, string> { { "moninfos", "[{\"iDevId\":1}]" }, { "model", "X" } },
            };

            string json = Json_Fun.Get_Json_String(desp, typeof(Device_Capability_Desp));
            var back = (Device_Capability_Desp)Json_Fun.From_Json_String(json, typeof(Device_Capability_Desp));

            Assert.Equal(0x100000010L, back.Support_Flag);
            // MONITOR comes back as the number 11.
            Assert.Equal(11L, back.Device_Category_ID);
            Assert.Equal(3, back.Device_ID);
            Assert.Equal("Monitor", back.Device_Desp_Name);
            // Ext_Desp values that contain JSON text come back as the same strings, not as parsed
            // objects.
            Assert.Equal(desp.Ext_Desp, back.Ext_Desp);
        }

        [Fact]
        public void UpdateList_AndHostCommand_ParseBack_AndBadJsonThrows()
        {
            var items = new List<UpdateItemInfo>
            {
                new UpdateItemInfo
                {
                    Name = "BIOS", Version = "F1", NewVersion = "F2", Product = Category_ID_Enum.MB, ItemType = UpdateType.BIOS,
                    GroupName = UpdateGroup.Highest, RequireRestart = true,
                    ItemDescription = new DetailInformation { Category = UpdateType.BIOS, Descriptions = "board", FileSize = "1MB" },
                    Status = new StatusInfo { StatusMsg = SetupStatus.NotStarted, ProgressValue = 5 },
                },
            };
            // A typed list round-trips with its enums and nested objects intact.
            string json = Json_Fun.Get_Json_String(items, typeof(List<UpdateItemInfo>));
            var back = (List<UpdateItemInfo>)Json_Fun.From_Json_String(json, typeof(List<UpdateItemInfo>));
            UpdateItemInfo item = Assert.Single(back);
            Assert.Equal(UpdateType.BIOS, item.ItemType);
            Assert.Equal(Category_ID_Enum.MB, item.Product);
            Assert.True(item.RequireRestart);
            Assert.Equal("board", item.ItemDescription.Descriptions);
            Assert.Equal(5, item.Status.ProgressValue);

            // UI_ID arrives as the number 1. Ext_Args keeps the value as raw text.
            var command = (UI_Args_Class)Json_Fun.From_Json_String(
                "{\"UI_ID\":1,\"Ext_Args\":{\"StorageArguments\":\"{}\"}}", typeof(UI_Args_Class));
            Assert.Equal(UI_Ids.SET, (UI_Ids)command.UI_ID);
            Assert.Equal("{}", command.Ext_Args["StorageArguments"]);

            // Text that is not JSON throws. The test does not care which exception type.
            Assert.ThrowsAny<Exception>(() => Json_Fun.From_Json_String("szCmd=init", typeof(UI_Args_Class)));
        }
    }
}
