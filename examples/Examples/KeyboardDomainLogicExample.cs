using System;
using System.IO;
using System.Text;
using KeyboardDomainLogic;
using KeyboardModel;

namespace Examples
{
    /// <summary>
    /// 021: `KeyboardDomainLogic` works in a fresh folder (the language files copied in): loads the strings,
    /// saves a macro and lists the macros, writes the key matrix and the macro to the keyboard (the hidapi
    /// stand-in) and reads them back, and saves, applies and exports a lighting profile.
    /// </summary>
    public static class KeyboardDomainLogicExample
    {
        public static int Run(string[] args)
        {
            // A fixed folder under temp, wiped each run so macro and profile IDs start from an
            // empty folder.
            string folder = Path.Combine(Path.GetTempPath(), "KeyboardDomainLogicExample");
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            Directory.CreateDirectory(folder);
            // The language .ini files beside the executable are copied before the current folder
            // changes to the new one.
            foreach (string ini in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.ini"))
                File.Copy(ini, Path.Combine(folder, Path.GetFileName(ini)));
            // Every relative path from here on, Evening.xml included, resolves inside this folder.
            Directory.SetCurrentDirectory(folder);
            Console.WriteLine("working folder: " + folder);

            Helpers.InitStrings();
            Console.WriteLine("strings (culture \"{0}\"): list[0] \"{1}\", mouse[0] \"{2}\", hint \"{3}\"", Native.osLanguage, Native.BasicListStr[0], Native.MouseString[0], Native.already);

            int macroId = Helpers.GetNewMacroIndex();
            string content = Native.MouseString[0] + "||" + FusionMacroService.addDelayTime("100") + "||" + Native.MouseString[1] + "||";
            Helpers.WriteMacroXmlWithMode(content, macroId, "Click", 1, false);
            // GetNewMacroIndex is asked again after the save to show that the next free ID has
            // moved on.
            Console.WriteLine("saved macro \"Click\" as ID {0}; next free ID {1}", macroId, Helpers.GetNewMacroIndex());
            for (int id = 1; id <= 10; id++)
            {
                string details = Helpers.LoadMacroDetails(id);
                // An empty detail string means no macro is saved under that ID.
                if (details.Length > 0)
                    Console.WriteLine("macro {0}: mode {1}, content {2}", id, Helpers.LoadModeFromXml(id), details);
            }

            // The matrix is loaded before the two edits so they change the keyboard's current
            // bytes.
            FusionMacroService.LoadKeyMatrixValue();
            FusionMacroService.Macrokey2GroupMatrixWithMode(macroId, 1, 5);
            FusionMacroService.BasicHotkey2Matrix(10, 0, 6);
            FusionMacroService.SetKeyMatrixValue();
            FusionMacroService.setMacroContentToFW(macroId);

            FusionMacroService.LoadKeyMatrixValue();
            var matrix = new StringBuilder();
            for (int i = 20; i < 28; i++)
                matrix.AppendFormat("{0:X2} ", FusionMacroService.GetByteInKeyMatrix(i));
            Console.WriteLine("key matrix bytes 20..27 read back: " + matrix.ToString().Trim());

            // The firmware slot is one below the macro ID.
            FusionMacroService.ReadMacroContentFromFW(macroId - 1);
            var firmware = new StringBuilder();
            // The slot's bytes are read as characters up to the first zero byte.
            for (int i = 0; FusionMacroService.GetByteInMacroContent(i) != 0; i++)
                firmware.Append((char)FusionMacroService.GetByteInMacroContent(i));
            Console.WriteLine("macro slot {0} read back: {1}", macroId - 1, firmware);

            string profileId = Helpers.WriteProfileXml("Evening");
            FusionLightService.myLightType = FusionLightEffect.Wave;
            Helpers.saveCurrentProfileLightEffect(string.Empty, 3, 40, 5, 1, Convert.ToInt32(profileId));
            // The effect is set to Static before loading, so the printed Wave shows that the load
            // restored it.
            FusionLightService.myLightType = FusionLightEffect.Static;
            Helpers.LoadProfileLightEffect(Convert.ToInt32(profileId));
            Console.WriteLine("profile \"Evening\" saved as ID {0}, loaded: effect {1}", profileId, FusionLightService.myLightType);

            Helpers.ExportProfileXml("Evening", "WAVE", 3, 40, 5, 1, string.Empty);
            Console.WriteLine("exported Evening.xml:");
            Console.WriteLine(File.ReadAllText("Evening.xml"));
            return 0;
        }
    }
}
