using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using KeyboardDomainLogic;
using KeyboardModel;
using KeyboardModel.Models;
using Xunit;

namespace Apps.Tests
{
    /// <summary>
    /// 021: the macro, key-matrix and profile jobs in a fresh working folder (with the language files), the
    /// keyboard being the hidapi stand-in. The WPF-bound lists (HotkeyMacro*) are not touched.
    /// </summary>
    public class KeyboardDomainLogicTests : IDisposable
    {
        /// <summary>
        /// The jobs use relative names (MacroDB.xml, ProfileData.xml, the .ini language files), so
        /// each test runs in a fresh copy of the working folder.
        /// </summary>
        private readonly string previousFolder = Directory.GetCurrentDirectory();
        private readonly string folder = Path.Combine(Path.GetTempPath(), "KeyboardDomainLogicTests-" + Guid.NewGuid().ToString("N"));

        public KeyboardDomainLogicTests()
        {
            Directory.CreateDirectory(folder);
            foreach (string ini in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.ini"))
                File.Copy(ini, Path.Combine(folder, Path.GetFileName(ini)));
            Directory.SetCurrentDirectory(folder);
        }

        public void Dispose()
        {
            // Restored before the delete, since a folder that is the current directory may not be
            // removable.
            Directory.SetCurrentDirectory(previousFolder);
            Directory.Delete(folder, true);
        }

        private static string Slot(string file, string id, string child)
        {
            var doc = new XmlDocument();
            doc.Load(file);
            // A missing node makes InnerText throw rather than give an empty string.
            return doc.SelectSingleNode("Company/*[@ID='" + id + "']/" + child).InnerText;
        }

        /// <summary>The report the keyboard keeps for a command (read the way IteKeyBoard reads).</summary>
        private static byte[] DeviceReport(byte command)
        {
            // In hidapi's enumeration a product id of 0 matches any product of the vendor.
            IntPtr keyboard = HidApi.hid_open(IteKeyBoard.VendorId, 0, IntPtr.Zero);
            var report = new byte[65];
            // Byte 0 stays 0 as the report id. The command goes in byte 1 with its top bit set,
            // and the reply comes back in the same 65 bytes.
            report[1] = (byte)(command | 0x80);
            HidApi.hid_send_feature_report(keyboard, report, (UIntPtr)65);
            HidApi.hid_get_feature_report(keyboard, report, (UIntPtr)65);
            return report;
        }

        private static void InitStrings(string culture)
        {
            CultureInfo previous = CultureInfo.CurrentUICulture;
            try
            {
                // Helpers.InitStrings reads the UI culture during the call, so the culture is set
                // only around that call and then restored for the other tests.
                CultureInfo.CurrentUICulture = new CultureInfo(culture);
                Helpers.InitStrings();
            }
            finally
            {
                CultureInfo.CurrentUICulture = previous;
            }
        }

        [Fact]
        public void InitStrings_ReadsTheCulturesFiles_AndFallsBackToTheDefaultOnes()
        {
            InitStrings("fr-FR");
            Assert.Equal("fr-FR", Native.osLanguage);
            Assert.Equal("Clic gauche", Native.BasicListStr[0]);
            Assert.Equal("Aucun", Native.BasicListStr[40]);
            Assert.Equal("enfoncé", Native.KeyboardString[1]);
            Assert.Equal(new[] { "Délai", "ms" }, Native.TimeStr);
            Assert.Equal("Cette touche est déjà attribuée.", Native.already);

            // de-DE has its own list but not every string; the rest come from the default English
            // file.
            InitStrings("de-DE");
            Assert.Equal("Linksklick", Native.BasicListStr[0]);
            Assert.Equal("This key is already assigned.", Native.already);

            // de-AT gets the default strings, not the de-DE ones.
            InitStrings("de-AT");
            Assert.Equal("Left click", Native.BasicListStr[0]);
            Assert.Equal("Left button down", Native.MouseString[0]);
            Assert.Equal("Delay 250 ms", FusionMacroService.addDelayTime("250"));
        }

        [Fact]
        public void MacroDatabase_AddReadAndDelete()
        {
            Assert.Equal(1, Helpers.GetNewMacroIndex());
            // With false, Created gets a fresh stamp; with true it keeps 20170101000000.
            Helpers.WriteMacroXmlWithMode("A Down||A Up||", 1, "Type A", 2, false);
            string created = Slot("MacroDB.xml", "1", "Created");
            Assert.NotEqual("20170101000000", created);

            Assert.Equal(2, Helpers.GetNewMacroIndex());
            Assert.Equal("A Down||A Up||", Helpers.LoadMacroDetails(1));
            Assert.Equal("A Down||A Up||", Helpers.LoadMacroDetailsFromXml(1));
            Assert.Equal("2", Helpers.GetMacroMode("1"));
            Assert.Equal("2", Helpers.LoadModeFromXml(1));
            // For an unknown id, GetMacroMode gives "1" and LoadModeFromXml gives an empty string.
            Assert.Equal("1", Helpers.GetMacroMode("99"));
            Assert.Equal(string.Empty, Helpers.LoadModeFromXml(99));

            Helpers.WriteMacroXmlWithMode("B Down||", 3, "Type B", 3, true);
            Assert.Equal("Type B", Slot("MacroDB.xml", "3", "Name"));
            Assert.Equal("20170101000000", Slot("MacroDB.xml", "3", "Created"));

            // Deleting writes "null" as the name, and that slot is again the lowest free one.
            Assert.True(Helpers.DeleteSelectedMacro("1"));
            Assert.Equal("null", Slot("MacroDB.xml", "1", "Name"));
            Assert.Equal(1, Helpers.GetNewMacroIndex());

            // With all ten slots in use there is no free index: -1.
            for (int id = 1; id <= 10; id++)
                Helpers.WriteMacroXmlWithMode("x||", id, "M" + id, 1, false);
            Assert.Equal(-1, Helpers.GetNewMacroIndex());
        }

        [Fact]
        public void KeyMatrixAndMacroContent_GoToTheKeyboardAndBack()
        {
            FusionMacroService.LoadKeyMatrixValue();
            // Snapshot of all 32 bytes, written back in finally because the matrix stays on the
            // keyboard after the test.
            var before = new byte[32];
            for (int i = 0; i < 32; i++)
                before[i] = FusionMacroService.GetByteInKeyMatrix(i);

            try
            {
                FusionMacroService.Macrokey2GroupMatrixWithMode(7, 3, 5);
                FusionMacroService.BasicHotkey2Matrix(12, 0, 6);
                FusionMacroService.Macrokey2GroupMatrixWithMode(9, 9, 128);
                FusionMacroService.SetKeyMatrixValue();
                // This change comes after SetKeyMatrixValue, so the next LoadKeyMatrixValue
                // discards it.
                FusionMacroService.Macrokey2GroupMatrixWithMode(0, 0, 5);
                FusionMacroService.LoadKeyMatrixValue();

                // Key 5 holds bytes 20-23 and key 6 bytes 24-27, four per key.
                Assert.Equal(new byte[] { 4, 3, 7, 0, 10, 0, 0, 0x25 }, new[] { 20, 21, 22, 23, 24, 25, 26, 27 }.Select(FusionMacroService.GetByteInKeyMatrix));

                // Hotkey 0 puts key 6's four bytes back to what the keyboard held at the start.
                FusionMacroService.BasicHotkey2Matrix(0, 0, 6);
                Assert.Equal(before.Skip(24).Take(4), new[] { 24, 25, 26, 27 }.Select(FusionMacroService.GetByteInKeyMatrix));
            }
            finally
            {
                for (int i = 0; i < 32; i++)
                    FusionController.myIteKeyBoard.updateKeyMatrixOneByte(i, before[i]);
                FusionMacroService.SetKeyMatrixValue();
            }

            Helpers.WriteMacroXmlWithMode("Left button down||Delay 100 ms||", 2, "Click", 1, false);
            FusionMacroService.setMacroContentToFW(2);
            // Written as macro 2, the content is read back with 1, the same number later used to
            // clear it.
            FusionMacroService.ReadMacroContentFromFW(1);
            var content = new StringBuilder();
            // The content ends at the first zero byte.
            for (int i = 0; FusionMacroService.GetByteInMacroContent(i) != 0; i++)
                content.Append((char)FusionMacroService.GetByteInMacroContent(i));
            Assert.Equal("Left button down||Delay 100 ms||", content.ToString());
            FusionController.myIteKeyBoard.SetMacroContentToFW(1, string.Empty);
        }
        [Fact]
        public void LightingProfiles_SaveRenameDeleteAndLoadToTheKeyboard()
        {
            FusionLightEffect previous = FusionLightService.myLightType;
            try
            {
                Assert.Equal("1", Helpers.WriteProfileXml("Day"));
                Assert.Equal("2", Helpers.WriteProfileXml("Night"));
                Assert.NotEqual("20170101000000", Slot("ProfileData.xml", "2", "Created"));
                Helpers.UpdateProfileName("1", "Morning");
                Helpers.DeleteProfileXml("2");
                Assert.Equal("Morning", Slot("ProfileData.xml", "1", "Name"));
                Assert.Equal("2", Helpers.WriteProfileXml("Evening"));
                Assert.Equal("Evening", Slot("ProfileData.xml", "2", "Name"));

                FusionLightService.myLightType = FusionLightEffect.Neon;
                // The stored effect comes from myLightType (Neon, 8), not from the name string.
                Helpers.saveCurrentProfileLightEffect("ignored", 4, 30, 6, 2, 2);
                Assert.Equal("8", Slot("ProfileData.xml", "2", "LightEffect"));
                FusionLightService.myLightType = FusionLightEffect.Static;
                Helpers.LoadProfileLightEffect(2);
                Assert.Equal(FusionLightEffect.Neon, FusionLightService.myLightType);
                // After the command byte, the report holds mode 8, then the third, second and
                // first numbers saved (6, 30, 4), then 2.
                Assert.Equal(new byte[] { 8, 6, 30, 4, 2, 0 }, DeviceReport(0x08).Skip(3).Take(6));

                // This overload takes the effect from its name, so Ripple is stored.
                Helpers.saveCurrentProfileLightEffectByUi("Ripple", 4, 30, 6, 2, 1);
                Helpers.LoadProfileLightEffect(1);
                Assert.Equal(FusionLightEffect.Ripple, FusionLightService.myLightType);

                // Profiles 1 and 2 plus three more fill five slots; a sixth is not written and the
                // call gives "5" again.
                for (int i = 0; i < 3; i++)
                    Helpers.WriteProfileXml("More" + i);
                Assert.Equal("5", Helpers.WriteProfileXml("Full"));
                Assert.Equal("More2", Slot("ProfileData.xml", "5", "Name"));
            }
            finally
            {
                FusionLightService.myLightType = previous;
            }
        }

        [Fact]
        public void LightingProfiles_ExportAndImport()
        {
            FusionLightEffect previous = FusionLightService.myLightType;
            try
            {
                Assert.True(Helpers.ExportProfileXml("shared", "Marquee", 2, 80, 7, 1, string.Empty));
                // A second export under the same name fails and leaves the first file as it was.
                Assert.False(Helpers.ExportProfileXml("shared", "Wave", 2, 80, 7, 1, string.Empty));
                Assert.Equal("Marquee", Slot("shared.xml", "1", "LightEffect"));

                Helpers.ImportProfileLightEffect("shared.xml");
                Assert.Equal(FusionLightEffect.Marquee, FusionLightService.myLightType);
                // The saved 80 arrives as 100.
                Assert.Equal(new byte[] { 5, 7, 100, 2, 1, 0 }, DeviceReport(0x08).Skip(3).Take(6));

                // A keyboard profile file is refused by the lightbar import.
                Assert.False(Helpers.ImportProfileLightEffect_Lightbar("shared.xml"));
                Assert.True(Helpers.ExportProfileXml_Lightbar("bar", "Comet", 3, 30, 4, 2, string.Empty));
                Assert.True(Helpers.ImportProfileLightEffect_Lightbar("bar.xml"));
                Assert.Equal(new byte[] { 13, 4, 60, 3, 2, 0 }, DeviceReport(0x0A).Skip(3).Take(6));
            }
            finally
            {
                FusionLightService.myLightType = previous;
            }
        }

        [Fact]
        public void PictureProfiles_SaveRenameDeleteExportAndImport()
        {
            Assert.Equal("1", Helpers.FindNewAddProfileMatrixXml("Logo"));
            Helpers.UpdateProfileMatrixName("1", "Logo");
            Assert.Equal("2", Helpers.FindNewAddProfileMatrixXml("Arrows"));
            Helpers.UpdateProfileMatrixName("2", "Arrows");
            Helpers.UpdateProfileMatrixName("1", "Big logo");
            Assert.Equal("Big logo", Slot("ProfileMatrixData.xml", "1", "Name"));
            Helpers.DeleteProfileMatrixXml("1");
            Assert.Equal("1", Helpers.FindNewAddProfileMatrixXml("Again"));

            Assert.True(Helpers.ExportProfileMatrixXml("picture", "255,0,0|0,255,0"));
            Assert.False(Helpers.ExportProfileMatrixXml("picture", "0,0,0"));
            Assert.Equal("255,0,0|0,255,0", Helpers.ImportProfileMatrix("picture.xml"));
        }

        [Fact]
        public void Import_MalformedFilesFail()
        {
            // Each malformed file throws its own exception; only the missing file gives false.
            File.WriteAllText("cut.xml", "<Company><Profile ID=\"1\"><Data>1,2");
            Assert.Throws<XmlException>(() => Helpers.ImportProfileMatrix("cut.xml"));

            File.WriteAllText("kb.xml", "<Company><Profile><Name>KbLightbar</Name><LightEffect>STATIC</LightEffect></Profile></Company>");
            Assert.Throws<IndexOutOfRangeException>(() => Helpers.ImportProfileLightEffect_Kb_Lightbar("kb.xml"));

            File.WriteAllText("text.xml", "<Company><Profile><Brightness>bright</Brightness></Profile></Company>");
            Assert.Throws<FormatException>(() => Helpers.ImportProfileLightEffect("text.xml"));

            Assert.False(Helpers.ImportProfileLightEffectZoneRgb_Gen2_Lightbar("missing.xml"));
        }
    }
}
