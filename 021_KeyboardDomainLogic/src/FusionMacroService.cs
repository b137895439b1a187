/*
 * Keeps the macro lists and shared editing state for the keyboard tool, answers lookups that turn
 * a macro title, id or list position into its Groupid, and writes macro and hotkey assignments
 * into the ITE keyboard's key matrix. Matrix and firmware work goes through
 * FusionController.myIteKeyBoard. Each key owns a four-byte entry, so key n starts at byte 4n.
 * Saving, import, export and delay formatting go to ParserTool. The macro number used when saving
 * comes from Helpers.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Threading;
using KeyboardModel.Models;

namespace KeyboardDomainLogic
{
    public static class FusionMacroService
    {
        // The lists are made on first use, not by the type initializer: their item types hold a WPF
        // BitmapImage, and the key-matrix and firmware members below must work without loading it.
        private static ObservableCollection<HotkeyMacro> macroDetails;
        private static ObservableCollection<HotkeyMacroDateTime> macros, macros1;
        /// <summary>
        /// Assigning null makes the next read create a new empty list, and assigning a list makes
        /// reads return that same instance.
        /// </summary>
        public static ObservableCollection<HotkeyMacro> _MacroDetails { get { return macroDetails ?? (macroDetails = new ObservableCollection<HotkeyMacro>()); } set { macroDetails = value; } }
        public static ObservableCollection<HotkeyMacroDateTime> _Macros { get { return macros ?? (macros = new ObservableCollection<HotkeyMacroDateTime>()); } set { macros = value; } }
        public static ObservableCollection<HotkeyMacroDateTime> _Macros1 { get { return macros1 ?? (macros1 = new ObservableCollection<HotkeyMacroDateTime>()); } set { macros1 = value; } }
        public static string newKey = string.Empty;
        /// <summary>
        /// The value -1 means no index has been chosen yet, and SaveNewMacroIntoXmlFile asks
        /// Helpers for a new one only in that case.
        /// </summary>
        public static int newMacroIndex = -1;
        public static string newMacroName = string.Empty;
        public static bool isEditMode = false;
        public static bool isRecording = false;
        /// <summary>
        /// GetList appends titles to numbers, and Add appends to recordkeys.
        /// </summary>
        public static List<string> numbers = new List<string>();
        public static List<string> recordkeys = new List<string>();

        public static void Add(string title)
        {
            recordkeys.Add(title);
        }

        public static void SaveNewMacroIntoXmlFile(string MacroName)
        {
            // Once set, the index is reused by later saves until newMacroIndex is set below zero
            // again.
            if (newMacroIndex < 0)
            {
                newMacroIndex = Helpers.GetNewMacroIndex();
            }

            ParserTool.Savemacro2xml(MacroName, newMacroIndex.ToString());
        }

        /// <summary>
        /// Appends each _Macros title to numbers in list order.
        /// </summary>
        public static void GetList()
        {
            foreach (var item in _Macros)
            {
                numbers.Add(item.Title);
            }
        }       

        /// <summary>
        /// Titles are compared with exact, case-sensitive string equality, and the whole list is
        /// scanned, so with duplicate titles the last match's Groupid is returned; no match gives
        /// an empty string.
        /// </summary>
        public static string GetMacroContent(string myMacroName)
        {
            string myValue = string.Empty;

            foreach (var item in _Macros)
            {
                if (item.Title == myMacroName)
                {
                    myValue = item.Groupid;
                }
            }

            return myValue;
        }


        /// <summary>
        /// Does the same full scan keyed on Id: the last match wins, and no match gives an empty
        /// string.
        /// </summary>
        public static string GetMacroContentById(string myId)
        {
            string myValue = string.Empty;

            foreach (var item in _Macros)
            {
                if (item.Id == myId)
                {
                    myValue = item.Groupid;
                }
            }

            return myValue;
        }

        /// <summary>
        /// Counts positions while walking _Macros, so myIndex 2 returns the third entry's Groupid;
        /// a negative or too-large index returns an empty string.
        /// </summary>
        public static string GetMacroContent(int myIndex)
        {
            string myValue = string.Empty;
            int index = 0;

            foreach (var item in _Macros)
            {
                if (index == myIndex)
                {
                    myValue = item.Groupid;
                }
                index++;
            }

            return myValue;
        }

        /// <summary>
        /// Joins every Title in FusionController._MacroDetails, each followed by "||", so titles A
        /// and B give "A||B||" and an empty list gives an empty string.
        /// </summary>
        public static string ParseMacroContent(string myData)
        {
            string myValue = string.Empty;

            foreach (var item in FusionController._MacroDetails)
            {
                myValue += item.Title + "||";
            }

            return myValue;
        }


        /// <summary>
        /// Both matrix calls do nothing unless the controller's chipset is ITE_.
        /// </summary>
        public static void LoadKeyMatrixValue()
        {
            if (FusionController.myChipSet == FusionController.myChipSetDevice.ITE_)
            {
                FusionController.myIteKeyBoard.LoadKeyMatrixValue();
            }
        }

        public static void SetKeyMatrixValue()
        {
            if (FusionController.myChipSet == FusionController.myChipSetDevice.ITE_)
            {
                FusionController.myIteKeyBoard.SetKeyMatrixValue();
            }
        }


        /// <summary>
        /// For other chipsets it returns 0, which cannot be told apart from a stored zero byte.
        /// </summary>
        public static byte GetByteInKeyMatrix(int index)
        {
            if (FusionController.myChipSet == FusionController.myChipSetDevice.ITE_)
            {
                return FusionController.myIteKeyBoard.GetByteInKeyMatrix(index);
            }

            return 0x00;
        }


        /// <summary>
        /// Writes 4, mode, MacroIndex and 0 into the key's four bytes. For example, MatrixIndex 5,
        /// mode 1 and MacroIndex 3 put 4, 1, 3, 0 into bytes 20 to 23. mode and MacroIndex keep
        /// only their low 8 bits, and the loop covers bytes 0 to 511, so a MatrixIndex outside 0 to
        /// 127 writes nothing.
        /// </summary>
        public static void Macrokey2GroupMatrixWithMode(int MacroIndex, int mode, int MatrixIndex)
        {
            byte[] keyPosTable = new byte[4];
            keyPosTable[0] = 4;
            keyPosTable[1] = (byte)mode;
            keyPosTable[2] = (byte)MacroIndex;
            keyPosTable[3] = 0;

            MatrixIndex *= 4;

            for (int i = 0; i < 512; i++)
            {
                if (i == MatrixIndex)
                {
                    FusionController.myIteKeyBoard.updateKeyMatrixOneByte(i, keyPosTable[0]);
                }
                else if (i == (MatrixIndex + 1))
                {
                    FusionController.myIteKeyBoard.updateKeyMatrixOneByte(i, keyPosTable[1]);
                }
                else if (i == (MatrixIndex + 2))
                {
                    FusionController.myIteKeyBoard.updateKeyMatrixOneByte(i, keyPosTable[2]);
                }
                else if (i == (MatrixIndex + 3))
                {
                    FusionController.myIteKeyBoard.updateKeyMatrixOneByte(i, keyPosTable[3]);
                    // Returning after the fourth byte ends the scan, so nothing past the entry is
                    // touched.
                    return;
                }
            }
        }

        /// <summary>
        /// These firmware calls go straight to myIteKeyBoard without checking the chipset.
        /// </summary>
        public static void ReadMacroContentFromFW(int macroIndex)
        {
            FusionController.myIteKeyBoard.ReadMacroContentFromFW(macroIndex);
        }

        public static byte GetByteInMacroContent(int index)
        {

            return FusionController.myIteKeyBoard.GetByteInMacroContent(index);
        }

        /// <summary>
        /// The stored macro number counts from 1 while the firmware slot counts from 0, so
        /// MacroNoInDB 3 loads the details of macro 3 and writes them to slot 2.
        /// </summary>
        public static void setMacroContentToFW(int MacroNoInDB)
        {
            int macroIndex = Convert.ToInt32(MacroNoInDB) - 1;
            string myData = Helpers.LoadMacroDetails(MacroNoInDB);

            FusionController.myIteKeyBoard.SetMacroContentToFW(macroIndex, myData);
           
        }

        /// <summary>
        /// basicIndex picks the entry. Values 1 to 8 give 4, 1, basicMacroIndex, 0, and 15 to 21
        /// give 4, 2, basicMacroIndex, 0. Values 9 to 11 give 3, 0, a fixed byte, 0, while 12 to 14
        /// and 22 give 10, 0, 0, a fixed byte.
        /// </summary>
        public static void BasicHotkey2Matrix(int basicIndex, int basicMacroIndex, int MatrixIndex)
        {
            byte[] hotkeyPosTable = new byte[4];

            switch (basicIndex)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                    hotkeyPosTable[0] = 4;
                    hotkeyPosTable[1] = 1;
                    hotkeyPosTable[2] = (byte)basicMacroIndex;
                    hotkeyPosTable[3] = 0;
                    break;
                case 9:
                    hotkeyPosTable[0] = 3;
                    hotkeyPosTable[1] = 0;
                    hotkeyPosTable[2] = 205;
                    hotkeyPosTable[3] = 0;
                    break;
                case 10:
                    hotkeyPosTable[0] = 3;
                    hotkeyPosTable[1] = 0;
                    hotkeyPosTable[2] = 182;
                    hotkeyPosTable[3] = 0;
                    break;
                case 11:
                    hotkeyPosTable[0] = 3;
                    hotkeyPosTable[1] = 0;
                    hotkeyPosTable[2] = 181;
                    hotkeyPosTable[3] = 0;
                    break;
                case 12:
                    hotkeyPosTable[0] = 10;
                    hotkeyPosTable[1] = 0;
                    hotkeyPosTable[2] = 0;
                    hotkeyPosTable[3] = 0x25;
                    break;
                case 13:
                    hotkeyPosTable[0] = 10;
                    hotkeyPosTable[1] = 0;
                    hotkeyPosTable[2] = 0;
                    hotkeyPosTable[3] = 0x26;
                    break;
                case 14:
                    hotkeyPosTable[0] = 10;
                    hotkeyPosTable[1] = 0;
                    hotkeyPosTable[2] = 0;
                    hotkeyPosTable[3] = 0x27;
                    break;
                case 15:
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                case 21:
                    hotkeyPosTable[0] = 4;
                    hotkeyPosTable[1] = 2;
                    hotkeyPosTable[2] = (byte)basicMacroIndex;
                    hotkeyPosTable[3] = 0;
                    break;
                case 22:
                    hotkeyPosTable[0] = 10;
                    hotkeyPosTable[1] = 0;
                    hotkeyPosTable[2] = 0;
                    hotkeyPosTable[3] = 0x28;
                    break;
                // Any other value, negatives included, leaves all four bytes 0, except basicIndex
                // 0, which is handled below.
                default:
                    break;

            }

            // Index 0 copies the key's initial bytes from the keyboard. It must run before
            // MatrixIndex is scaled, because convertInitByte is passed the unscaled key index.
            if (basicIndex == 0)
            {
                FusionController.myIteKeyBoard.convertInitByte(MatrixIndex);
                hotkeyPosTable[0] = FusionController.myIteKeyBoard.getInitByte(0);
                hotkeyPosTable[1] = FusionController.myIteKeyBoard.getInitByte(1);
                hotkeyPosTable[2] = FusionController.myIteKeyBoard.getInitByte(2);
                hotkeyPosTable[3] = FusionController.myIteKeyBoard.getInitByte(3);
            }

            // Uses the same layout as Macrokey2GroupMatrixWithMode: bytes 4n to 4n+3, and only key
            // indices 0 to 127 fall inside the loop's range.
            MatrixIndex *= 4;

            for (int i = 0; i < 512; i++)
            {
                if (i == MatrixIndex)
                {
                    FusionController.myIteKeyBoard.updateKeyMatrixOneByte(i, hotkeyPosTable[0]);
                }
                else if (i == (MatrixIndex + 1))
                {
                    FusionController.myIteKeyBoard.updateKeyMatrixOneByte(i, hotkeyPosTable[1]);
                }
                else if (i == (MatrixIndex + 2))
                {
                    FusionController.myIteKeyBoard.updateKeyMatrixOneByte(i, hotkeyPosTable[2]);
                }
                else if (i == (MatrixIndex + 3))
                {
                    FusionController.myIteKeyBoard.updateKeyMatrixOneByte(i, hotkeyPosTable[3]);
                    break;
                }
            }
            // Blocks the calling thread for 65 ms on every call, even when no byte was written.
            Thread.Sleep(65);

        }

        public static void ExportMacroData(string filename)
        {
            ParserTool.ExportMacroData(filename);
        }

        public static void ImportMacroDetails(string filename)
        {
            ParserTool.ImportMacroDetails(filename);
        }






        public static string addDelayTime(string myTime)
        {
            return ParserTool.addDelayTime(myTime);
        }
    }
}
