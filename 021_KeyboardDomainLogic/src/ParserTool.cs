using System;
using System.IO;
using System.Windows.Input;
using KeyboardDomain;
using KeyboardModel;

namespace KeyboardDomainLogic
{
    /// <summary>
    /// Turns recorded input into macro entries (the texts FusionMacroService.recordkeys collects and
    /// _MacroDetails lists) and moves a macro between _MacroDetails, MacroDB.xml and a macro file. A macro's
    /// content is its entries' texts, each followed by "||".
    /// </summary>
    public static class ParserTool
    {
        /// <summary>Saves the entries of _MacroDetails as macro index (a MacroDB.xml ID), keeping the slot's mode.</summary>
        public static void Savemacro2xml(string macroName, string macroIndex)
        {
            int mode = Convert.ToInt32(Helpers.GetMacroMode(macroIndex));

            Helpers.WriteMacroXmlWithMode(FusionMacroService.ParseMacroContent(string.Empty), Convert.ToInt32(macroIndex), macroName, mode, FusionMacroService.isEditMode);
        }

        public static void ExportMacroData(string filename)
        {
            File.WriteAllText(filename, FusionMacroService.ParseMacroContent(string.Empty));
        }

        /// <summary>Replaces _MacroDetails with the entries of a macro file written by ExportMacroData.</summary>
        public static void ImportMacroDetails(string filename)
        {
            string[] entries = File.ReadAllText(filename).Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);

            FusionMacroService._MacroDetails.Clear();
            for (int i = 0; i < entries.Length; i++)
                FusionMacroService._MacroDetails.Add(new HotkeyMacro((i + 1).ToString(), entries[i], null, string.Empty, (i + 1).ToString()));
        }

        /// <summary>A delay entry, e.g. "Time 100 ms".</summary>
        public static string addDelayTime(string myTime)
        {
            return Native.TimeStr[0] + " " + myTime + " " + Native.TimeStr[1];
        }

        /// <summary>Records one key report as "&lt;key&gt; Down" or "&lt;key&gt; Up" (RI_KEY_BREAK, flag 1, is a release).</summary>
        public static void KeyboardInputParser(Win32Hid.InputData inputData, bool keyboardonly)
        {
            Key key = KeyInterop.KeyFromVirtualKey(inputData.data.keyboard.VKey);
            string action = (inputData.data.keyboard.Flags & 1) == 1 ? Native.KeyboardString[2] : Native.KeyboardString[1];

            FusionMacroService.Add(key.ToString() + " " + action);
        }

        /// <summary>Records one mouse button flag (left, right, middle; down and up) by its MouseString text.</summary>
        public static void MouseInputParser(int ulButtons)
        {
            int index = 0;
            while (index < 6 && ulButtons != (1 << index))
                index++;

            if (index < 6)
                FusionMacroService.Add(Native.MouseString[index]);
        }
    }
}
