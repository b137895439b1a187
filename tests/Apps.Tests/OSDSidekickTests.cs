/*
 * Drives one OSD plug-in through its two JSON command entry points, Get_SetCapability_wpf and
 * Get_SetCapability, and checks the results three ways: against the lines the hub libraries append
 * to the log named by MONITOR_HUB_LOG, against DDC readbacks, and against files written in the
 * working directory. The class fixture builds that single plug-in once, inside a fresh temporary
 * folder, and records every UI update list it raises. Every test shares this plug-in and its
 * state, so most tests put back the settings they change in finally blocks. The helpers do five
 * jobs. Set and Get build the commands. Logged keeps only the log lines one action added. Pump
 * runs the dispatcher so timers tick. AsModel and FoundMonitor reach private fields by reflection.
 * StartFirmwareServer runs python3's http.server as the firmware source.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Threading;
using System.Xml.Linq;
using GBT_Comm_Fun;
using Monitor_Comm_Lib;
using OSDSidekick;
using Xunit;

namespace Apps.Tests
{
    /// <summary>
    /// One plug-in for the whole class (finding the monitor takes about 16 s): created in a temporary working
    /// folder, where it keeps its HOTKEY.xml, CrosshairIndex.xml and version.xml, with the hub stand-ins
    /// logging what they are sent to MONITOR_HUB_LOG.
    /// </summary>
    public class OSDSidekickFixture : IDisposable
    {
        /// <summary>
        /// Working directory from before the fixture switched into its temporary folder; Dispose
        /// restores it so later test classes do not keep running in a deleted folder.
        /// </summary>
        private readonly string m_oldDirectory;

        public string Folder { get; }

        public string Log { get; }

        public OSD Osd { get; }

        /// <summary>
        /// Every list the plug-in passes to the update callback, in arrival order; firmware tests
        /// clear it before an action and inspect what arrived afterwards.
        /// </summary>
        public List<List<Device_Capability_Desp>> UiEvents { get; } = new List<List<Device_Capability_Desp>>();

        public OSDSidekickFixture()
        {
            // A GUID in "N" format (32 hex digits, no hyphens) keeps the folder unique per run, so
            // leftover HOTKEY.xml or FW.bin files from another run are never read.
            Folder = Path.Combine(Path.GetTempPath(), "osdsidekick-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            m_oldDirectory = Directory.GetCurrentDirectory();
            // Switched before the OSD is built, so its relative-path files (HOTKEY.xml, FW.bin,
            // which tests load by bare name) land in this folder.
            Directory.SetCurrentDirectory(Folder);
            Log = Path.Combine(Folder, "hub.log");
            // Set before the plug-in is created, so hub calls made from construction onward can
            // already be written to this log.
            Environment.SetEnvironmentVariable("MONITOR_HUB_LOG", Log);
            Osd = new OSD();
            // Registered right after construction; anything the plug-in reports later is appended
            // to UiEvents on whichever thread raises it.
            Osd.SetNewEventForUpdate(list => UiEvents.Add(list));
        }

        public void Dispose()
        {
            // Clearing the variable first means no further hub calls write into the folder that is
            // about to be deleted.
            Environment.SetEnvironmentVariable("MONITOR_HUB_LOG", null);
            // The process must leave the folder before deleting it, since a current directory
            // cannot be removed on Windows.
            Directory.SetCurrentDirectory(m_oldDirectory);
            // Deletion is best effort: an IOException, for example from a file still held open, is
            // swallowed so teardown does not fail the whole class.
            try
            {
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }
    }

    /// <summary>023: the OSDSidekick plug-in's jobs through its command set and the hub stand-ins.</summary>
    public class OSDSidekickTests : IClassFixture<OSDSidekickFixture>
    {
        /// <summary>
        /// Index 2 reaches the GenLib_x64 library, as HandleDispatch shows, so every GenLib_x64 log
        /// line and DDC readback in these tests goes through this handle.
        /// </summary>
        private static readonly DDC.Monitor_Handle Genesys = new DDC.Monitor_Handle { index = 2, Genesys = 0 };

        private readonly OSDSidekickFixture m_fixture;

        public OSDSidekickTests(OSDSidekickFixture fixture)
        {
            m_fixture = fixture;
        }

        private OSD Osd => m_fixture.Osd;

        /// <summary>
        /// Sends a command through the WPF entry point and fails the test, with the command text as
        /// the message, if it reports false; returns the reply string.
        /// </summary>
        private string Wpf(string command)
        {
            Assert.True(Osd.Get_SetCapability_wpf(command, out string retStr), command);
            return retStr;
        }

        /// <summary>
        /// Action is taken as a plain int and cast, so hotkey tests can pass 1, 2 and 3 for add,
        /// edit and remove without naming enum members.
        /// </summary>
        private static string Set(int id, int value, string data = null, int action = 0)
        {
            return JsonFunc.Serialize(new MonitorCmd { Cmd = CMD_Order.SET, ItemID = id, ItemValue = value, ItemDataOrTemp = data, Action = (CMD_Action)action });
        }

        private static string Get(int id, int value = 0)
        {
            return JsonFunc.Serialize(new MonitorCmd { Cmd = CMD_Order.GET, ItemID = id, ItemValue = value });
        }

        private Dictionary<int, MonitorItem> GetAll()
        {
            // Get of item 0 answers the full item list; grouping by ItemID and keeping the first
            // entry stops ToDictionary throwing if an ID appears twice.
            return JsonFunc.Deserialize<List<MonitorItem>>(Wpf(Get(0))).GroupBy(i => i.ItemID).ToDictionary(g => g.Key, g => g.First());
        }

        /// <summary>The lines the hub stand-ins log while the action runs.</summary>
        private List<string> Logged(Action action)
        {
            // The log's byte length before the action is the offset to read from, so only lines
            // appended by this action are returned; with no file yet it starts at 0.
            long start = File.Exists(m_fixture.Log) ? new FileInfo(m_fixture.Log).Length : 0;
            action();
            // If nothing was ever logged the file may not exist at all, and the answer is an empty
            // list rather than an exception.
            if (!File.Exists(m_fixture.Log))
            {
                return new List<string>();
            }
            // FileShare.ReadWrite allows opening the log while a hub library may still hold it
            // open for writing.
            using (var stream = new FileStream(m_fixture.Log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                stream.Seek(start, SeekOrigin.Begin);
                // Splitting on '\n' with empty entries removed drops the empty piece after the
                // final newline, so each element is one logged call.
                return new StreamReader(stream).ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            }
        }

        /// <summary>Runs this thread's dispatcher for a while, as the host's UI thread does, so timers tick.</summary>
        private static void Pump(double seconds)
        {
            // A nested DispatcherFrame keeps this thread's dispatcher processing until the
            // one-shot timer clears Continue, so DispatcherTimers created on this thread get to
            // tick meanwhile.
            var frame = new DispatcherFrame();
            var stop = new DispatcherTimer { Interval = TimeSpan.FromSeconds(seconds) };
            stop.Tick += (sender, e) => { stop.Stop(); frame.Continue = false; };
            stop.Start();
            Dispatcher.PushFrame(frame);
        }

        [Fact]
        public void Creation_FindsTheStandInMonitor_AndTheHostContractAnswers()
        {
            // Support_Flag 1024 and item 1 answering 1 are the values the host reads to decide
            // whether the plug-in applies.
            Assert.True(Osd.IsSupport());
            Assert.Equal(1024, Osd.Support_Flag);
            Assert.Equal(1, JsonFunc.Deserialize<MonitorItem>(Wpf(Get(1))).ItemValue);

            // The non-WPF entry point returns false here yet still fills the description, with the
            // whole item list as JSON under "GDATA"; item 94 carries the model name.
            Assert.False(Osd.Get_SetCapability(Get(0), out Device_Capability_Desp all));
            List<MonitorItem> items = JsonFunc.Deserialize<List<MonitorItem>>(all.Ext_Desp["GDATA"]);
            Assert.Equal("FI32Q", items.Single(i => i.ItemID == 94).ItemName);
            Assert.Contains(items, i => i.ItemID == 0xA0);
        }

        [Fact]
        public void CommandParsing_BothSpellingsAndNumbersReachTheSameOrder_AndAMalformedCommandFails()
        {
            // GBT_SET and SET compare equal, as do GBT_GET and GET, so both spellings name the
            // same enum value.
            Assert.Equal(CMD_Order.SET, CMD_Order.GBT_SET);
            Assert.Equal(CMD_Order.GET, CMD_Order.GBT_GET);
            Assert.True(MonitorCmd.TryPhase("{\"Cmd\":\"GBT_SET\",\"ItemID\":55,\"ItemValue\":2,\"Action\":4}", out MonitorCmd byName));
            Assert.True(MonitorCmd.TryPhase("{\"Cmd\":1,\"ItemID\":55,\"ItemValue\":2,\"Action\":\"CMD_FROM_DLL\"}", out MonitorCmd byNumber));
            // Comparing the two serialisations shows Cmd 1 with Action "CMD_FROM_DLL" parses to
            // the same command as "GBT_SET" with Action 4.
            Assert.Equal(JsonFunc.Serialize(byName), JsonFunc.Serialize(byNumber));

            // Plain text, truncated JSON and the JSON literal null each make the entry points
            // report false; the WPF one leaves an empty string, the other a null description.
            Assert.False(Osd.Get_SetCapability_wpf("SET 160 70", out string retStr));
            Assert.Equal(string.Empty, retStr);
            Assert.False(Osd.Get_SetCapability("{\"Cmd\":", out Device_Capability_Desp retDesc));
            Assert.Null(retDesc);
            Assert.False(Osd.Get_SetCapability_wpf("null", out retStr));
            // A get of an item the plug-in does not know is still answered, with nothing.
            Assert.Equal(string.Empty, Wpf(Get(77)));
        }

        [Fact]
        public void Settings_AreSentToTheMonitor_AndReadBackWhenItIsFoundAgain()
        {
            // Snapshot taken first so the finally block can write back the brightness and contrast
            // found before the test.
            Dictionary<int, MonitorItem> before = GetAll();
            try
            {
                List<string> sent = Logged(() =>
                {
                    Wpf(Set(0xA0, 70));
                    Wpf(Set(0xA1, 55));
                });
                // Item 0xA0 maps to SetBrightness and 0xA1 to SetContrast on GenLib_x64, logged in
                // the order the sets were sent.
                Assert.Equal(new[] { "GenLib_x64 SetBrightness 70", "GenLib_x64 SetContrast 55" }, sent);

                // A device path of another hub finds nothing; the hub's own path finds the monitor again and
                // its settings are read back from it.
                Assert.Equal("FAIL", Wpf(Set(177, 0, "USB\\VID_1234&PID_8883\\1")));
                Assert.Equal("OK", Wpf(Set(177, 0, "USB\\VID_2109&PID_8883\\1")));
                // Values read after the monitor is found again come from the hub, showing the
                // earlier sets reached it rather than only the plug-in's cache.
                Dictionary<int, MonitorItem> after = GetAll();
                Assert.Equal(70, after[0xA0].ItemValue);
                Assert.Equal(55, after[0xA1].ItemValue);
            }
            finally
            {
                Wpf(Set(0xA0, before[0xA0].ItemValue));
                Wpf(Set(0xA1, before[0xA1].ItemValue));
            }
        }

        [Fact]
        public void InputsAndPictureModes_AreListedForTheModel()
        {
            // Item 45's template holds the input names as a JSON list of GBT_Item_Name; their
            // order is the numbering that DDC.GetInput reports, e.g. TYPE C is 3.
            MonitorItem inputs = JsonFunc.Deserialize<MonitorItem>(Wpf(Get(45)));
            Assert.Equal(new[] { "HDMI1", "HDMI2", "DP", "TYPE C" },
                JsonFunc.Deserialize<List<GBT_Item_Name>>(inputs.ItemDateOrTemplate).Select(i => i.Name));

            // Get of item 196 answers a MonitorModel; picture mode Ids must run 0, 1, 2 … in list
            // order, with Standard first.
            MonitorModel model = JsonFunc.Deserialize<MonitorModel>(Wpf(Get(196, 0)));
            Assert.Equal("FI32Q", model.ModelName);
            Assert.Equal(MonitorType.HDIM, model.Type);
            Assert.Equal("Standard", model.PictureModeList[0].Name);
            Assert.Equal(Enumerable.Range(0, model.PictureModeList.Count), model.PictureModeList.Select(p => p.Id));
        }

        [Fact]
        public void Language_SwitchesTheLabels()
        {
            try
            {
                // Item 194 takes a culture name in the data field and relabels the items; item
                // 49's first three labels then match OSD.Cht.
                Wpf(Set(194, 0, "zh-TW"));
                List<GBT_Item_Name> labels = JsonFunc.Deserialize<List<GBT_Item_Name>>(GetAll()[49].ItemDateOrTemplate);
                Assert.Equal(OSD.Cht.Take(3), labels.Select(l => l.Name));
            }
            finally
            {
                // English is restored in finally because the plug-in is shared and later tests
                // compare English labels; the check after it confirms the switch back.
                Wpf(Set(194, 0, "en-US"));
            }
            Assert.Equal(OSD.Eng.Take(3), JsonFunc.Deserialize<List<GBT_Item_Name>>(GetAll()[49].ItemDateOrTemplate).Select(l => l.Name));
        }

        [Fact]
        public void Crosshair_IsSelected_AndADrawnOneIsSentAsTwentyFourRowsOfItsPixels()
        {
            try
            {
                // Value alone with no drawing data selects a stored crosshair; the monitor and the
                // plug-in's lastCrosshair both report 3.
                Wpf(Set(55, 3));
                Assert.Equal(3, DDC.GetCrosshair(Genesys));
                Assert.Equal(3, Osd.lastCrosshair);

                // Every pixel set: slot 0 (crosshair 2) gets 24 rows of 27 bytes, all bits set.
                byte[] full = Enumerable.Repeat((byte)1, 72 * 72).ToArray();
                List<string> rows = Logged(() => Wpf(Set(55, 2, JsonFunc.Serialize(new CrossFile { color = 1, bArray = full }), (int)CMD_Action.CMD_FROM_DLL)))
                    .Where(l => l.StartsWith("GenLib_x64 preview_crosshair")).ToList();
                // Each line reads "GenLib_x64 preview_crosshair <slot> <row>" followed by 27 hex
                // bytes; crosshair 2 uses slot 0 here and crosshair 3 slot 1 below.
                Assert.Equal(Enumerable.Range(0, 24).Select(r => "GenLib_x64 preview_crosshair 0 " + r + string.Concat(Enumerable.Repeat(" ff", 27))), rows);
                Assert.Equal(2, DDC.GetCrosshair(Genesys));

                // One pixel, row 20 column 30: band 1, block 2, so only segment 8 carries it, as one bit.
                byte[] one = new byte[72 * 72];
                // Pixel index is row × 72 + column, so 20 × 72 + 30 = 1470.
                one[20 * 72 + 30] = 1;
                rows = Logged(() => Wpf(Set(55, 3, JsonFunc.Serialize(new CrossFile { color = 2, bArray = one }), (int)CMD_Action.CMD_FROM_DLL)))
                    .Where(l => l.StartsWith("GenLib_x64 preview_crosshair 1 ")).ToList();
                Assert.Equal(24, rows.Count);
                // Skipping four tokens drops the library, command, slot and row, leaving the 27
                // hex bytes whose set bits are counted per row.
                var bits = rows.Select(l => l.Split(' ').Skip(4).Sum(b => CountBits(Convert.ToByte(b, 16)))).ToList();
                Assert.Equal(1, bits[8]);
                // One bit across all 24 rows, and it is in row 8, so no other pixel leaked into
                // the upload.
                Assert.Equal(1, bits.Sum());
                Assert.Equal(3, DDC.GetCrosshair(Genesys));
            }
            finally
            {
                // Crosshair 0 is selected again in finally so the shared monitor does not keep
                // crosshair 3.
                Wpf(Set(55, 0));
            }
        }

        /// <summary>
        /// Adds the low bit and shifts right until no bits remain: 0xff gives 8, 0x05 gives 2.
        /// </summary>
        private static int CountBits(byte b)
        {
            int n = 0;
            for (; b != 0; b >>= 1)
            {
                n += b & 1;
            }
            return n;
        }

        [Fact]
        public void Hotkeys_AreEditedInTheProfile_AndRunFromTheTable()
        {
            string hotkey = JsonFunc.Serialize(new HotKeyItem { Id = 0, Name = "Brightness +", Combo1Select = 1, Combo2Select = 10 });
            // Brightness is read before the hotkey runs so the +1 and -1 steps can be checked
            // against it and restored afterwards.
            ushort brightness = DDC.GetBrightness(Genesys);
            try
            {
                // Enable with CTRL (combo 1 -> 2) + A (combo 10 -> 0x41), then change the keys to SHIFT + B.
                Wpf(Set(145, 0, hotkey, 1));
                XElement h0 = XDocument.Load("HOTKEY.xml").Root.Element("h0");
                // The h0 entry's second and third values are the mapped keys: combo 1 becomes 2
                // and combo 10 becomes 65 (0x41).
                Assert.Equal(new[] { "0", "2", "65", "1" }, h0.Elements().Select(e => e.Value));
                // Action 2 edits the entry in place: combo 2 maps to 4 and combo 11 to 66, while
                // the first and last values stay as they were.
                Wpf(Set(146, 0, JsonFunc.Serialize(new HotKeyItem { Id = 0, Combo1Select = 2, Combo2Select = 11 }), 2));
                h0 = XDocument.Load("HOTKEY.xml").Root.Element("h0");
                Assert.Equal(new[] { "0", "4", "66", "1" }, h0.Elements().Select(e => e.Value));

                // Running a hotkey goes by its registration number: 8000 is "Brightness +" (DDC 160, +1), 8001 "-".
                HotKeyItem ran = JsonFunc.Deserialize<HotKeyItem>(Wpf(Set(179, 0, "{\"Id\":786,\"Combo1Select\":8000}")));
                Assert.Equal(160, ran.Id);
                Assert.Equal(brightness + 1, ran.Combo1Select);
                Assert.Equal(brightness + 1, DDC.GetBrightness(Genesys));
                Wpf(Set(179, 0, "{\"Id\":786,\"Combo1Select\":8001}"));
                Assert.Equal(brightness, DDC.GetBrightness(Genesys));
                // An unknown registration (9999), or an Id other than 786, is answered with an
                // empty string and changes nothing.
                Assert.Equal(string.Empty, Wpf(Set(179, 0, "{\"Id\":786,\"Combo1Select\":9999}")));
                Assert.Equal(string.Empty, Wpf(Set(179, 0, "{\"Id\":5,\"Combo1Select\":8000}")));

                Wpf(Set(145, 0, hotkey, 3));
                // Action 3 removes the hotkey, leaving the profile's root element empty.
                Assert.Empty(XDocument.Load("HOTKEY.xml").Root.Elements());
            }
            finally
            {
                // Brightness is restored directly through DDC, bypassing the plug-in, in case a
                // step above stopped midway.
                DDC.SetBrightness(Genesys, (byte)brightness);
            }
        }

        [Fact]
        public void Dashboard_SendsReadingsWhileOn_FromTheSettingAndFromItsHotkey()
        {
            // Item 30 is the GPU temperature.
            Assert.Equal(new[] { "GenLib_x64 SetGPU_Temp 55" }, Logged(() => Wpf(Set(30, 55))));

            // The readings come from the dumps msiv.exe writes beside the assembly; these hold the test's own values.
            string folder = Path.GetDirectoryName(typeof(OSD).Assembly.Location);
            // The dumps go beside the plug-in's assembly, not in the working folder, because that
            // is where the readings are taken from.
            Directory.CreateDirectory(Path.Combine(folder, "GPU"));
            File.WriteAllText(Path.Combine(folder, "GPU", "CPU_Dump.XML"), "<CPU><Freq>4700</Freq></CPU>");
            File.WriteAllText(Path.Combine(folder, "all_hwm.xml"), "<HWM><Item><Title>CPU Temperature</Title><Value>41</Value></Item>"
                + "<Item><Title>GPU Temperature</Title><Value>63</Value></Item><Item><Title>GPU Clock</Title><Value>2100</Value><Unit>MHz</Unit></Item></HWM>");
            List<string> sent;
            try
            {
                sent = Logged(() =>
                {
                    // Item 24 set to 1 turns the dashboard on; pumping 2.5 s lets its dispatcher
                    // timer send readings at least once.
                    Wpf(Set(24, 1));
                    Pump(2.5);
                });
            }
            finally
            {
                // Dumps are removed before the asserts run, so a failing assert cannot leave them
                // behind for other tests.
                Directory.Delete(Path.Combine(folder, "GPU"), true);
                File.Delete(Path.Combine(folder, "all_hwm.xml"));
            }
            Assert.Contains("GenLib_x64 SetDASHON", sent);
            // Each value traces to the files above: 41 and 63 from all_hwm.xml titles, 4700 from
            // CPU_Dump.XML, 2100 from the GPU Clock item; the usage line only needs to exist.
            Assert.Contains("GenLib_x64 SetCPU_Temp 41", sent);
            Assert.Contains("GenLib_x64 SetCPU_Freq 4700", sent);
            Assert.Contains("GenLib_x64 SetGPU_Temp 63", sent);
            Assert.Contains("GenLib_x64 SetGPU_Freq 2100", sent);
            Assert.Contains(sent, l => l.StartsWith("GenLib_x64 SetGPU_Usage"));
            Assert.Contains("GenLib_x64 SetMouse_DPI 800", sent);
            // Turning item 24 off must stop the timer; 1.5 s of pumping afterwards logs no CPU
            // temperature and the monitor reports the dashboard off.
            Wpf(Set(24, 0));
            // Each pass reads the dump afresh: the list holds its three items, not those of every pass.
            var readings = (System.Collections.IList)typeof(OSD_Interface).GetField("hw_siv", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(FoundMonitor(out _));
            Assert.Equal(3, readings.Count);
            Assert.DoesNotContain(Logged(() => Pump(1.5)), l => l.Contains("SetCPU_Temp"));
            Assert.Equal(0, DDC.GetDASHOn(Genesys));

            // The "Dashboard (ON/OFF)" hotkey (registration 8015) turns it on and off the same way.
            try
            {
                sent = Logged(() =>
                {
                    // Registration 8015 toggles the dashboard, so the same call in finally turns
                    // it back off even if an assert fails.
                    Wpf(Set(179, 0, "{\"Id\":786,\"Combo1Select\":8015}"));
                    Pump(2.5);
                });
                Assert.Equal(1, DDC.GetDASHOn(Genesys));
                Assert.Contains(sent, l => l.StartsWith("GenLib_x64 SetCPU_Temp"));
            }
            finally
            {
                Wpf(Set(179, 0, "{\"Id\":786,\"Combo1Select\":8015}"));
            }
            Assert.Equal(0, DDC.GetDASHOn(Genesys));
            Assert.DoesNotContain(Logged(() => Pump(1.5)), l => l.Contains("SetCPU_Temp"));
        }

        /// <summary>
        /// Runs the action while the found monitor reports itself as another model with the given readings, as
        /// the plug-in keeps them after finding it (the stand-in hub only offers an FI32Q).
        /// </summary>
        private void AsModel(string model, Dictionary<int, int> readings, Action action)
        {
            // Private fields are reached by reflection: OSD_DDCCI holds the monitor list and
            // Monitor_Index the found monitor's position in it.
            var osdInterface = (OSD_Interface)typeof(OSD).GetField("OSD_DDCCI", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Osd);
            int index = (int)typeof(OSD).GetField("Monitor_Index", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Osd);
            OSD_Interface.All_Monitor found = osdInterface.MonitorDev[index];
            OSD.Event_Switch switches = Osd.event_sw;
            OSD_Interface.All_Monitor other = found;
            other.Soc_model = model;
            // The readings list is replaced by a new list before slots are changed, so edits below
            // go into that list, not the one the saved entry holds.
            other.monitor_ddc = new List<OSD_Interface.DDCCI>(found.monitor_ddc);
            // Keys are positions in monitor_ddc, not item IDs: slot 55 feeds item 44 (picture
            // mode) and slot 10 feeds item 0x9.
            foreach (KeyValuePair<int, int> reading in readings)
            {
                // Each slot is read out, its current value changed, and written back by index into
                // the new list.
                OSD_Interface.DDCCI slot = other.monitor_ddc[reading.Key];
                slot.current = reading.Value;
                other.monitor_ddc[reading.Key] = slot;
            }
            osdInterface.MonitorDev[index] = other;
            try
            {
                action();
            }
            finally
            {
                // The saved entry and event_sw are put back in finally, so later tests see the
                // FI32Q again even when the action throws.
                osdInterface.MonitorDev[index] = found;
                Osd.event_sw = switches;
            }
        }

        [Fact]
        public void SettingsList_KeepsAModelsLastPictureMode_AndItsAutoOption_AndGivesEveryLevelItsRange()
        {
            // FO42U lists picture modes 0..9: mode 9 is reported as it is, and the monitor is not set back to 0.
            AsModel("FO42U", new Dictionary<int, int> { { 55, 9 } }, () =>
            {
                // Listing the items must report mode 9 as it is, and must not log a SetStandard
                // call that would reset the monitor.
                List<string> sent = Logged(() => Assert.Equal(9, GetAll()[44].ItemValue));
                Assert.DoesNotContain(sent, l => l.Contains("SetStandard"));
            });

            // M27F lists Auto with Id 3 for item 0x9 (slot 10).
            AsModel("M27F", new Dictionary<int, int> { { 10, 3 } }, () => Assert.Equal(3, GetAll()[0x9].ItemValue));

            // FI27Q-P gets item 0x76 without 0x75: its range is still Low 0 .. High 100.
            AsModel("FI27Q-P", new Dictionary<int, int>(), () =>
            {
                Dictionary<int, MonitorItem> items = GetAll();
                // FI27Q-P has no item 0x75, yet item 0x76's template still lists Low with Id 0 and
                // High with Id 100.
                Assert.False(items.ContainsKey(0x75));
                Assert.Equal(new[] { "Low:0", "High:100" },
                    JsonFunc.Deserialize<List<GBT_Item_Name>>(items[0x76].ItemDateOrTemplate).Select(i => i.Name + ":" + i.Id));
            });
        }

        [Fact]
        public void NoiseCancelling_IsToggledOnTheChip()
        {
            int before = DDC.IGO_ANC_OnOff_Get();
            // Set of item 133 toggles noise cancelling whatever value is sent, so 1 - before is
            // expected for a 0/1 state; the second toggle restores it.
            Wpf(Set(133, 0));
            Assert.Equal(1 - before, DDC.IGO_ANC_OnOff_Get());
            Assert.Equal(1 - before, GetAll()[133].ItemValue);
            Wpf(Set(133, 0));
            Assert.Equal(before, DDC.IGO_ANC_OnOff_Get());
        }

        [Fact]
        public void HandleDispatch_ReachesTheHubLibraryOfTheHandlesFamily()
        {
            ushort brightness = DDC.GetBrightness(Genesys);
            try
            {
                var reached = new List<string>();
                // Indexes 0 to 5 each get one brightness set, and only the first token of each
                // logged line, the library name, is recorded.
                foreach (int index in new[] { 0, 1, 2, 3, 4, 5 })
                {
                    List<string> sent = Logged(() => DDC.SetBrightness(new DDC.Monitor_Handle { index = index }, 33));
                    reached.Add(index + ":" + string.Join(",", sent.Select(l => l.Split(' ')[0])));
                }
                // Index 4 logs nothing, and 0 and 3 both reach VIALib_x64.
                Assert.Equal(new[] { "0:VIALib_x64", "1:RTKLib_x64", "2:GenLib_x64", "3:VIALib_x64", "4:", "5:MSLib_x64" }, reached);
                Assert.Equal(33, DDC.GetBrightness(Genesys));
                // Reading through index 1 gives 0 even though 33 was sent through it, while the
                // GenLib handle reads back 33.
                Assert.Equal(0, DDC.GetBrightness(new DDC.Monitor_Handle { index = 1 }));
            }
            finally
            {
                DDC.SetBrightness(Genesys, (byte)brightness);
            }
        }

        /// <summary>
        /// Serves the folder over HTTP on a free local port, points MONITOR_FW_SERVER_ADDR at it and
        /// waits until it answers.
        /// </summary>
        private static Process StartFirmwareServer(string root)
        {
            // Binding to port 0 lets the OS pick a free port; the listener is stopped at once so
            // python3 can bind that number.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var server = Process.Start(new ProcessStartInfo("python3", "-m http.server --bind 127.0.0.1 " + port + " --directory " + root)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            });
            // Empty handlers with asynchronous reads keep draining the redirected output and error
            // pipes, so the server cannot stall on a full pipe buffer.
            server.OutputDataReceived += (s, e) => { };
            server.ErrorDataReceived += (s, e) => { };
            server.BeginOutputReadLine();
            server.BeginErrorReadLine();
            // The trailing slash matters to whatever appends paths such as "monitor/version.xml"
            // to this address.
            Environment.SetEnvironmentVariable("MONITOR_FW_SERVER_ADDR", "http://127.0.0.1:" + port + "/");
            // Polls up to 100 times, 100 ms apart (about 10 s), until a TCP connect succeeds;
            // after that it returns the process either way.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                    {
                        break;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            return server;
        }

        private static void StopFirmwareServer(Process server)
        {
            // Clearing the address first means nothing started later reaches a server that is
            // going away.
            Environment.SetEnvironmentVariable("MONITOR_FW_SERVER_ADDR", null);
            if (!server.HasExited)
            {
                server.Kill();
            }
            // Waiting for exit, whether or not Kill was needed, frees the port and the process
            // before the next test starts its own server.
            server.WaitForExit();
        }

        [Fact]
        public void Firmware_IsOfferedWhenTheServersVersionIsNewer_AndDownloadedAndFlashed()
        {
            string root = Path.Combine(m_fixture.Folder, "server");
            Directory.CreateDirectory(Path.Combine(root, "monitor"));
            Directory.CreateDirectory(Path.Combine(root, "base3", "GCCDB", "monitor"));
            // Byte i is i × 3 truncated to a byte (e.g. 100 gives 44), so a mismatch anywhere in
            // FW.bin is detected.
            byte[] firmware = Enumerable.Range(0, 512).Select(i => (byte)(i * 3)).ToArray();
            // The file name is model, version and date joined (FI32Q + 12 + 20240501), matching
            // the entry version.xml announces for version 12.
            File.WriteAllBytes(Path.Combine(root, "base3", "GCCDB", "monitor", "FI32Q1220240501.bin"), firmware);
            Action<string> serve = version => File.WriteAllText(Path.Combine(root, "monitor", "version.xml"),
                "<monitor><fw><model>FI32Q</model><version>" + version + "</version><date>20240501</date><size>512</size></fw></monitor>");

            Process server = StartFirmwareServer(root);
            try
            {
                // The monitor reports version 0: the same version on the server is up to date.
                serve("0");
                // Item 192 checks for updates; with the server at version 0 exactly one event
                // arrives, holding one description with an empty Update_List.
                m_fixture.UiEvents.Clear();
                Wpf(Set(192, 0));
                Assert.Equal(string.Empty, Assert.Single(Assert.Single(m_fixture.UiEvents)).Ext_Desp["Update_List"]);

                serve("12");
                m_fixture.UiEvents.Clear();
                Wpf(Set(192, 0));
                Device_Capability_Desp offer = Assert.Single(Assert.Single(m_fixture.UiEvents));
                Assert.Equal("Update_List", offer.Ext_Desp["Cap_Update"]);
                List<UpdateItemInfo> items = JsonFunc.Deserialize<List<UpdateItemInfo>>(offer.Ext_Desp["Update_List"]);
                UpdateItemInfo item = Assert.Single(items);
                // Versions are shown as F followed by two digits: the monitor's 0 becomes F00 and
                // the server's 12 becomes F12.
                Assert.Equal("F00", item.Version);
                Assert.Equal("F12", item.NewVersion);

                // Not selected: nothing starts. Selected: downloaded, reported, flashed.
                m_fixture.UiEvents.Clear();
                // With no item selected, sending the list to item 193 raises no events.
                Wpf(Set(193, 0, JsonFunc.Serialize(items)));
                Assert.Empty(m_fixture.UiEvents);
                item.isSelected = true;
                List<string> sent = Logged(() =>
                {
                    Wpf(Set(193, 0, JsonFunc.Serialize(items)));
                    // Polls up to 200 × 100 ms (20 s) for global_timer_cnt to reach 100, the value
                    // the flash leaves it at once done.
                    for (int i = 0; i < 200 && Osd.global_timer_cnt != 100; i++)
                    {
                        Thread.Sleep(100);
                    }
                });
                Assert.Equal("DOWNLOADING,Started", string.Join(",",
                    m_fixture.UiEvents.Select(e => JsonFunc.Deserialize<List<UpdateItemInfo>>(e[0].Ext_Desp["Update_List"])[0].Status.StatusMsg)));
                Assert.Equal(100, Osd.global_timer_cnt);
                // The downloaded file is written as FW.bin in the working folder and must equal
                // the served bytes; the FI32Q is then flashed through RTKLib_x64.
                Assert.Equal(firmware, File.ReadAllBytes("FW.bin"));
                Assert.Contains("RTKLib_x64 fnNewFlashBIOS", sent);
            }
            finally
            {
                StopFirmwareServer(server);
            }
        }

        // Hotkeys of the FO42U layout, French labels, and a firmware flash that fails.

        /// <summary>The plug-in's monitor list and the index of the found monitor in it.</summary>
        private OSD_Interface FoundMonitor(out int index)
        {
            // Same private fields as AsModel, returned for tests that need to change the found
            // monitor's hotkeys or quick switches in place.
            index = (int)typeof(OSD).GetField("Monitor_Index", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Osd);
            return (OSD_Interface)typeof(OSD).GetField("OSD_DDCCI", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Osd);
        }

        [Fact]
        public void Hotkeys_OfAnFO42U_MobaAndRacingEachSetTheirOwnPictureMode()
        {
            ushort mode = DDC.GetPictureMode(Genesys);
            AsModel("FO42U", new Dictionary<int, int>(), () =>
            {
                OSD_Interface osdInterface = FoundMonitor(out int index);
                OSD_Interface.All_Monitor monitor = osdInterface.MonitorDev[index];
                // HOTKEY_TMP(1) supplies the FO42U hotkey layout; the edited entry is written back
                // so the plug-in's list sees it.
                monitor.monitor_hotkey = osdInterface.HOTKEY_TMP(1);
                osdInterface.MonitorDev[index] = monitor;
                try
                {
                    foreach (var press in new[] { new { Title = "Picture Mode (MOBA)", Mode = 2 }, new { Title = "Picture Mode (Racing)", Mode = 4 } })
                    {
                        // The registration number is taken from the layout by title, so the test
                        // needs no fixed number for each hotkey.
                        int reg = monitor.monitor_hotkey.Single(h => h.title == press.Title).reg;
                        HotKeyItem ran = JsonFunc.Deserialize<HotKeyItem>(Wpf(Set(179, 0, "{\"Id\":786,\"Combo1Select\":" + reg + "}")));
                        Assert.Equal(press.Mode, ran.Combo1Select);
                        Assert.Equal(press.Mode, DDC.GetPictureMode(Genesys));
                    }
                }
                finally
                {
                    // Picture_Command restores the mode read before the test, directly through the
                    // interface.
                    osdInterface.Picture_Command(mode, Genesys);
                }
            });
        }

        [Fact]
        public void French_LabelsTheLowBlueLightQuickSwitchAsItself()
        {
            AsModel("FI32Q", new Dictionary<int, int>(), () =>
            {
                OSD_Interface osdInterface = FoundMonitor(out int index);
                OSD_Interface.All_Monitor monitor = osdInterface.MonitorDev[index];
                // QuickSWTMP(0) fills the quick switch list whose labels item 50 reports, taken in
                // order.
                monitor.quick_sw = osdInterface.QuickSWTMP(0);
                osdInterface.MonitorDev[index] = monitor;
                try
                {
                    Wpf(Set(194, 0, "fr-FR"));
                    List<GBT_Item_Name> labels = JsonFunc.Deserialize<List<GBT_Item_Name>>(GetAll()[50].ItemDateOrTemplate);
                    Assert.Equal(new[] { "Stabilisateur de visée", "Egaliseur de noir", "Faible lumière bleue" }, labels.Take(3).Select(l => l.Name));
                }
                finally
                {
                    // English is restored in finally since later tests compare English labels.
                    Wpf(Set(194, 0, "en-US"));
                }
            });
        }

        [Fact]
        public void Firmware_WhoseFlashFails_IsNotReportedCompleted()
        {
            // GS27Q is a model that UpdateMonitorFW has no flasher for: it answers 99, nothing flashed.
            string root = Path.Combine(m_fixture.Folder, "server-failing");
            Directory.CreateDirectory(Path.Combine(root, "monitor"));
            Directory.CreateDirectory(Path.Combine(root, "base3", "GCCDB", "monitor"));
            File.WriteAllBytes(Path.Combine(root, "base3", "GCCDB", "monitor", "GS27Q1220240501.bin"), new byte[512]);
            File.WriteAllText(Path.Combine(root, "monitor", "version.xml"),
                "<monitor><fw><model>GS27Q</model><version>12</version><date>20240501</date><size>512</size></fw></monitor>");

            Process server = StartFirmwareServer(root);
            try
            {
                AsModel("GS27Q", new Dictionary<int, int>(), () =>
                {
                    // update_1_only is cleared before the check and again in finally, so its value
                    // from elsewhere does not alter this run.
                    Osd.update_1_only = 0;
                    m_fixture.UiEvents.Clear();
                    Wpf(Set(192, 0));
                    List<UpdateItemInfo> items = JsonFunc.Deserialize<List<UpdateItemInfo>>(Assert.Single(Assert.Single(m_fixture.UiEvents)).Ext_Desp["Update_List"]);
                    Assert.Single(items).isSelected = true;

                    m_fixture.UiEvents.Clear();
                    // The previous firmware test leaves global_timer_cnt at 100; resetting it to 0
                    // makes the wait loop below wait for this flash.
                    Osd.global_timer_cnt = 0;
                    Wpf(Set(193, 0, JsonFunc.Serialize(items)));
                    for (int i = 0; i < 200 && Osd.global_timer_cnt != 100; i++)
                    {
                        Thread.Sleep(100);
                    }
                    // Eight seconds of dispatcher pumping let the failure be reported through the
                    // UI callback after the wait.
                    Pump(8);
                });
                List<string> reported = m_fixture.UiEvents.Select(e => JsonFunc.Deserialize<List<UpdateItemInfo>>(e[0].Ext_Desp["Update_List"])[0].Status.StatusMsg.ToString()).ToList();
                // The first two reports match a successful start, then no report says Completed
                // and one says DOWNLOAD_FAIL.
                Assert.Equal("DOWNLOADING,Started", string.Join(",", reported.Take(2)));
                Assert.DoesNotContain("Completed", reported);
                Assert.Contains("DOWNLOAD_FAIL", reported);
            }
            finally
            {
                Osd.update_1_only = 0;
                StopFirmwareServer(server);
            }
        }

        // Input hotkey cycling, the FO42U picture-mode range when a monitor is found, and firmware flashing of
        // a G27FC V2.

        [Fact]
        public void InputHotkey_CyclesThroughTheInputsTheModelLists()
        {
            // Registration 8023 is the "Input" hotkey, sent to item 179 like the other hotkeys.
            string input = "{\"Id\":786,\"Combo1Select\":8023}";
            ushort before = DDC.GetInput(Genesys);
            try
            {
                // An M model lists TYPE C (3): from DP the "Input" hotkey (registration 8023) goes there, then to HDMI1.
                AsModel("M27F", new Dictionary<int, int>(), () =>
                {
                    DDC.SetInput_DP(Genesys);
                    // From DP (2) an M27F steps to TYPE C, logged as SetInput_TYPEC; one more
                    // press wraps round to HDMI1 (0).
                    Assert.Equal(new[] { "GenLib_x64 SetInput_TYPEC" }, Logged(() => Wpf(Set(179, 0, input))));
                    Assert.Equal(3, DDC.GetInput(Genesys));
                    Wpf(Set(179, 0, input));
                    Assert.Equal(0, DDC.GetInput(Genesys));
                });

                // FI27Q lists no TYPE C: from DP it goes back to HDMI1.
                AsModel("FI27Q", new Dictionary<int, int>(), () =>
                {
                    DDC.SetInput_DP(Genesys);
                    Assert.Equal(new[] { "GenLib_x64 SetInput_HDMI1" }, Logged(() => Wpf(Set(179, 0, input))));
                });
            }
            finally
            {
                // The input read before the test is restored through item 45, the plug-in's input
                // setting.
                Wpf(Set(45, before));
            }
        }

        [Fact]
        public void FindingAnFO42U_KeepsItsLastPictureMode()
        {
            var osdInterface = (OSD_Interface)typeof(OSD).GetField("OSD_DDCCI", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Osd);
            int index = (int)typeof(OSD).GetField("Monitor_Index", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Osd);
            // The found monitor as an FO42U, filled by an interface of its own so the plug-in's stays as it is.
            var other = new OSD_Interface();
            OSD_Interface.All_Monitor fo42u = osdInterface.MonitorDev[index];
            fo42u.Soc_model = "FO42U";
            other.MonitorDev.Add(fo42u);
            ushort before = DDC.GetPictureMode(Genesys);
            try
            {
                // ECO, the last of FO42U's picture modes 0..9.
                other.Picture_Command(9, Genesys);
                // FillDDCBase refills the entry by ref from the monitor; it must keep mode 9
                // rather than logging a SetStandard reset.
                List<string> sent = Logged(() => other.FillDDCBase(ref fo42u));
                Assert.DoesNotContain(sent, l => l.Contains("SetStandard"));
                Assert.Equal(9, DDC.GetPictureMode(Genesys));
                // Slot 55 of monitor_ddc holds the picture mode read back, the same slot AsModel
                // sets for the FO42U.
                Assert.Equal(9, fo42u.monitor_ddc[55].current);
            }
            finally
            {
                other.Picture_Command(before, Genesys);
            }
        }

        [Fact]
        public void FirmwareOfAG27FCV2_IsFlashedThroughTheVIAHub()
        {
            // ModelMapFlash gives the G27FC V2 its NovaFlash parameters, which the VIA hub's flash takes.
            var other = new OSD_Interface();
            var monitor = new OSD_Interface.All_Monitor();
            // ModelMapFlash fills the entry by ref with the G27FC V2's flash parameters, which
            // UpdateMonitorFW then uses.
            other.ModelMapFlash("G27FC V2", ref monitor);
            string file = Path.Combine(m_fixture.Folder, "G27FCV2.bin");
            File.WriteAllBytes(file, new byte[64]);
            // Starts at -1 so the 0 checked below proves UpdateMonitorFW ran and assigned its
            // result.
            int result = -1;
            // The only logged call is VIALib_x64 VIA_NovaFlash, so this model's flash goes through
            // the VIA library alone.
            Assert.Equal(new[] { "VIALib_x64 VIA_NovaFlash" }, Logged(() => result = other.UpdateMonitorFW(monitor, "G27FC V2", file)));
            Assert.Equal(0, result);
        }
    }
}
