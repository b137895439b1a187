/*
 * Loads localized UI strings from INI files into Native's static arrays, and keeps several XML
 * stores in the working directory: MacroDB.xml for macros, ProfileData.xml for lighting profiles,
 * ProfileMatrixData.xml for matrix profiles, plus standalone exported profile files. Some methods
 * first seed a missing store from an embedded resource template, while others return early when
 * the file is absent. Each XML method loads the whole file, walks the children of the root
 * "Company" element, matches entries by their ID attribute, reads or edits child elements by name,
 * and saves the whole document back. The lighting import and load methods parse stored values
 * (single numbers, pipe-joined keyboard|lightbar pairs, or "r,g,b" zone triples) and push them
 * into the shared static state and commands of FusionLightService and FusionController. Entries
 * are never removed: a Name of the literal text "null" marks a free slot, which the create methods
 * claim and the delete methods write back.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Resources;
using System.Reflection;
using System.Xml;
using KeyboardModel;

namespace KeyboardDomainLogic
{
    /// <summary>
    /// Static class with no instance state; everything it changes lives in files on disk or in
    /// static members of Native, FusionLightService and FusionController, so results of one call
    /// are visible to all later callers.
    /// </summary>
    public static class Helpers
    {
        private static Assembly _assembly;

        /// <summary>
        /// Appends msg and a line break to filename; FileInfo.AppendText creates the file when it
        /// does not exist, and the using block closes the writer so no handle stays open between
        /// calls.
        /// </summary>
        public static void printLog(string filename, string msg)
        {
            FileInfo fi = null;
            fi = new FileInfo(filename);

            StreamWriter objClassLogWriter;
            using (objClassLogWriter = fi.AppendText())
            {
                objClassLogWriter.WriteLine(msg);
            }

        }

        public static bool isInit = false;

        /// <summary>
        /// Three slots, of which InitStrings fills only indexes 1 and 2 with the localized "Down"
        /// and "Up" words; index 0 stays null.
        /// </summary>
        public static string[] KeyboardStr = new string[3];

        /// <summary>
        /// Must run before anything reads Native.BasicListStr, BasicListPicStr, MouseString,
        /// KeyboardMouseXYStr, KeyboardString or TimeStr, because those arrays are created here;
        /// each call replaces them with new arrays.
        /// </summary>
        public static void InitStrings()
        {
            // The culture name has the "language-REGION" form, such as "zh-TW"; it is stored in
            // Native.osLanguage so other code can read the same value.
            string myLang = System.Globalization.CultureInfo.CurrentUICulture.Name;
            Native.osLanguage = myLang;

            IniParser stringsParser;
            // Matching is by exact culture name, so a regional variant that is not listed (for
            // example "de-AT" or "en-GB") falls through to ICONdefault.ini.
            if (myLang == "zh-TW")
                stringsParser = new IniParser("ICON1028.ini");
            else if (myLang == "zh-CN")
                stringsParser = new IniParser("ICON2052.ini");
            else if (myLang == "ru-RU")
                stringsParser = new IniParser("ICON1049.ini");
            else if (myLang == "ko-KR")
                stringsParser = new IniParser("ICON1042.ini");
            else if (myLang == "de-DE")
                stringsParser = new IniParser("ICON1031.ini");
            else if (myLang == "fr-FR")
                stringsParser = new IniParser("ICON1036.ini");
            else if (myLang == "ja-JP")
                stringsParser = new IniParser("ICON1041.ini");
            else if (myLang == "es-ES")
                stringsParser = new IniParser("ICON3082.ini");
            else
                stringsParser = new IniParser("ICONdefault.ini");

            // Forty-one labels, one per key "0" to "40" in the List section; the count must stay
            // equal to the 41 icon names below so index i names the same action in both arrays.
            Native.BasicListStr = new string[41];

            // Each key is the loop index as text, so i = 7 reads key "7" of section List; what
            // comes back for a missing key depends on IniParser.GetSetting.
            for (int i = 0; i < 41; i++)
            {
                Native.BasicListStr[i] = stringsParser.GetSetting("List", i.ToString());
            }

            // A single label read from the MacroList1String section, kept apart from the arrays
            // below.
            Native.TimeEdit = stringsParser.GetSetting("MacroList1String", "TimeEdit");

            // Icon file names are fixed in code and not read from the INI file, so they are the
            // same for every language.
            Native.BasicListPicStr = new string[41];

            // Index n here pairs with BasicListStr[n]; for example index 9, the label read from
            // key "9", is shown with "Double-click.png".
            Native.BasicListPicStr[0] = "Left-click.png";
            Native.BasicListPicStr[1] = "click.png";
            Native.BasicListPicStr[2] = "Middle-click.png";
            Native.BasicListPicStr[3] = "Next-page.png";
            Native.BasicListPicStr[4] = "Previous-page.png";
            Native.BasicListPicStr[5] = "mediaplayer.png";
            Native.BasicListPicStr[6] = "calculator.png";
            Native.BasicListPicStr[7] = "scroll--forward.png";
            Native.BasicListPicStr[8] = "scroll--backward.png";
            Native.BasicListPicStr[9] = "Double-click.png";
            Native.BasicListPicStr[10] = "Delete.png";
            Native.BasicListPicStr[11] = "Restore.png";
            Native.BasicListPicStr[12] = "Cut.png";
            Native.BasicListPicStr[13] = "Copy.png";
            Native.BasicListPicStr[14] = "Paste.png";
            Native.BasicListPicStr[15] = "Add-new.png";
            Native.BasicListPicStr[16] = "close.png";
            Native.BasicListPicStr[17] = "Open.png";
            Native.BasicListPicStr[18] = "Minimize.png";
            Native.BasicListPicStr[19] = "Maximize.png";
            Native.BasicListPicStr[20] = "Zoom-out.png";
            Native.BasicListPicStr[21] = "Zoom-in.png";
            Native.BasicListPicStr[22] = "Close-program.png";
            Native.BasicListPicStr[23] = "Volume-up.png";
            Native.BasicListPicStr[24] = "Volume-down.png";
            Native.BasicListPicStr[25] = "Mute.png";
            Native.BasicListPicStr[26] = "Shift.png";
            Native.BasicListPicStr[27] = "Ctrl.png";
            Native.BasicListPicStr[28] = "Alt.png";
            Native.BasicListPicStr[29] = "Enter.png";
            Native.BasicListPicStr[30] = "Magnify.png";
            Native.BasicListPicStr[31] = "Show-Hide-Desktop.png";
            Native.BasicListPicStr[32] = "Browser-explore.png";
            Native.BasicListPicStr[33] = "Browser-Favorite.png";
            Native.BasicListPicStr[34] = "Brower-backward.png";
            Native.BasicListPicStr[35] = "Mail.png";
            Native.BasicListPicStr[36] = "Play-Pause.png";
            Native.BasicListPicStr[37] = "Previous.png";
            Native.BasicListPicStr[38] = "Next.png";
            Native.BasicListPicStr[39] = "Excel.png";
            // The last slot, index 40, holds "Empty.png"; adding an entry means growing both this
            // array and BasicListStr and the loop bound above.
            Native.BasicListPicStr[40] = "Empty.png";

            // Fifteen strings: indexes 0 to 11 come from twelve MacroList1String keys in pairs, 12
            // from "Mouse", and 13 and 14 from "Down" and "Up", which are copied again below.
            Native.MouseString = new string[15];

            Native.MouseString[0] = stringsParser.GetSetting("MacroList1String", "LD");
            Native.MouseString[1] = stringsParser.GetSetting("MacroList1String", "LU");
            Native.MouseString[2] = stringsParser.GetSetting("MacroList1String", "RD");
            Native.MouseString[3] = stringsParser.GetSetting("MacroList1String", "RU");
            Native.MouseString[4] = stringsParser.GetSetting("MacroList1String", "MD");
            Native.MouseString[5] = stringsParser.GetSetting("MacroList1String", "MU");
            Native.MouseString[6] = stringsParser.GetSetting("MacroList1String", "B4D");
            Native.MouseString[7] = stringsParser.GetSetting("MacroList1String", "B4U");
            Native.MouseString[8] = stringsParser.GetSetting("MacroList1String", "B5D");
            Native.MouseString[9] = stringsParser.GetSetting("MacroList1String", "B5U");
            Native.MouseString[10] = stringsParser.GetSetting("MacroList1String", "WD");
            Native.MouseString[11] = stringsParser.GetSetting("MacroList1String", "WU");
            Native.MouseString[12] = stringsParser.GetSetting("MacroList1String", "Mouse");
            Native.MouseString[13] = stringsParser.GetSetting("MacroList1String", "Down");
            Native.MouseString[14] = stringsParser.GetSetting("MacroList1String", "Up");

            // Five strings read from the keyboard section, keys "string" and "string1" to
            // "string4", in that order.
            Native.KeyboardMouseXYStr = new string[5];
            Native.KeyboardMouseXYStr[0] = stringsParser.GetSetting("keyboard", "string");
            Native.KeyboardMouseXYStr[1] = stringsParser.GetSetting("keyboard", "string1");
            Native.KeyboardMouseXYStr[2] = stringsParser.GetSetting("keyboard", "string2");
            Native.KeyboardMouseXYStr[3] = stringsParser.GetSetting("keyboard", "string3");
            Native.KeyboardMouseXYStr[4] = stringsParser.GetSetting("keyboard", "string4");

            // Index 0 of this three-slot array is never set here and stays null; only indexes 1
            // and 2 are filled.
            Native.KeyboardString = new string[3];
            // KeyboardStr and Native.KeyboardString receive the same two string references taken
            // from MouseString[13] and MouseString[14].
            KeyboardStr[1] = Native.MouseString[13];
            KeyboardStr[2] = Native.MouseString[14];

            Native.KeyboardString[1] = Native.MouseString[13];
            Native.KeyboardString[2] = Native.MouseString[14];

            // Two entries: index 0 from key "Time" and index 1 from key "MS".
            Native.TimeStr = new string[2];
            Native.TimeStr[0] = stringsParser.GetSetting("MacroList1String", "Time");
            Native.TimeStr[1] = stringsParser.GetSetting("MacroList1String", "MS");
            // Single strings for the mouse-input and keyboard-input labels, read from the same
            // MacroList1String section.
            Native.MouseInputStr = stringsParser.GetSetting("MacroList1String", "MouseInput");
            Native.KeyboardInputStr = stringsParser.GetSetting("MacroList1String", "KeyboardInput");

            // A second chain picks a "Mapping" file for the same culture names; here de-DE and
            // ja-JP load Mappingdefault.ini, the same file used for any culture not listed.
            if (myLang == "zh-TW")
                stringsParser = new IniParser("Mapping1028.ini");
            else if (myLang == "zh-CN")
                stringsParser = new IniParser("Mapping2052.ini");
            else if (myLang == "ru-RU")
                stringsParser = new IniParser("Mapping1049.ini");
            else if (myLang == "ko-KR")
                stringsParser = new IniParser("Mapping1042.ini");
            else if (myLang == "de-DE")
                stringsParser = new IniParser("Mappingdefault.ini");
            else if (myLang == "fr-FR")
                stringsParser = new IniParser("Mapping1036.ini");
            else if (myLang == "ja-JP")
                stringsParser = new IniParser("Mappingdefault.ini");
            else if (myLang == "es-ES")
                stringsParser = new IniParser("Mapping3082.ini");
            else
                stringsParser = new IniParser("Mappingdefault.ini");

            // Only these two ButtonHint strings come from the mapping file; everything above comes
            // from the ICON file.
            Native.Error = stringsParser.GetSetting("ButtonHint", "Error");
            Native.already = stringsParser.GetSetting("ButtonHint", "already");
        }

        #region MyRegion 2017's Write MacroDB.xml

        /// <summary>
        /// Returns the ID of the first entry, in document order, whose Name child is the literal
        /// "null", which marks a free macro slot; returns -1 when every slot is named.
        /// </summary>
        public static int GetNewMacroIndex()
        {
            // When MacroDB.xml is missing, the embedded template is copied out as text;
            // StreamWriter with append false overwrites, and a wrong resource name makes
            // GetManifestResourceStream return null, so the StreamReader constructor throws.
            if (!File.Exists("MacroDB.xml"))
            {
                _assembly = Assembly.GetExecutingAssembly();
                using (StreamReader reader = new StreamReader(_assembly.GetManifestResourceStream("KeyboardDomainLogic.Dlls.MacroDB.xml")))
                {
                    using (StreamWriter outfile = new StreamWriter("MacroDB.xml", false))
                    {
                        outfile.Write(reader.ReadToEnd());
                    }
                }
            }

            XmlDocument doc = new XmlDocument();
            doc.Load("MacroDB.xml");
            // SelectSingleNode("Company") finds the root element; if it is missing the call
            // returns null and reading ChildNodes throws, and every child walked below must be an
            // element because the foreach casts each node to XmlElement.
            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;

            foreach (XmlElement item in nodes)
            {
                // The ID attribute is read before the children are scanned; a matching entry
                // without an ID gives "", which Convert.ToInt32 rejects with a FormatException.
                string id = item.GetAttribute("ID");
                XmlNodeList nList = item.ChildNodes;

                foreach (XmlElement itemXml in nList)
                {
                    // The check is on the text "null", not on an empty element;
                    // DeleteSelectedMacro writes this same text, so a deleted macro slot is found
                    // again here.
                    if (itemXml.Name == "Name" && itemXml.InnerText == "null")
                        return Convert.ToInt32(id);
                }
            }
            // Reached only when no entry has Name "null"; callers have to treat -1 as "no free
            // slot".
            return -1;
        }

        /// <summary>
        /// Looks up the Enable text of the macro whose ID equals myId, seeding MacroDB.xml first if
        /// it is missing.
        /// </summary>
        public static string GetMacroMode(string myId)
        {
            if (!File.Exists("MacroDB.xml"))
            {
                _assembly = Assembly.GetExecutingAssembly();
                using (StreamReader reader = new StreamReader(_assembly.GetManifestResourceStream("KeyboardDomainLogic.Dlls.MacroDB.xml")))
                {
                    using (StreamWriter outfile = new StreamWriter("MacroDB.xml", false))
                    {
                        outfile.Write(reader.ReadToEnd());
                    }
                }
            }
            // Default returned when no entry has this ID or the matching entry has no Enable
            // child.
            string enable = "1";

            XmlDocument doc = new XmlDocument();
            doc.Load("MacroDB.xml");

            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;

            foreach (XmlElement item in nodes)
            {
                string id = item.GetAttribute("ID");
                // The outer loop does not stop on a match, so with duplicate IDs the Enable of the
                // last matching entry is returned.
                if (id == myId)
                {
                    XmlNodeList nList = item.ChildNodes;

                    foreach (XmlElement itemXml in nList)
                    {
                        if (itemXml.Name == "Enable")
                        {
                            enable = itemXml.InnerText;
                            break;
                        }
                    }
                }
            }
            return enable;
        }

        /// <summary>
        /// Writes content, name and mode into the macro entry whose ID equals macroIndexNo, seeding
        /// MacroDB.xml if needed; Created is stamped only for new macros, so editing keeps the
        /// original creation time.
        /// </summary>
        public static void WriteMacroXmlWithMode(string macroContent, int macroIndexNo, string macroName, int mode, bool isEditMode)
        {
            if (!File.Exists("MacroDB.xml"))
            {
                _assembly = Assembly.GetExecutingAssembly();
                using (StreamReader reader = new StreamReader(_assembly.GetManifestResourceStream("KeyboardDomainLogic.Dlls.MacroDB.xml")))
                {
                    using (StreamWriter outfile = new StreamWriter("MacroDB.xml", false))
                    {
                        outfile.Write(reader.ReadToEnd());
                    }
                }
            }

            XmlDocument doc = new XmlDocument();
            doc.Load("MacroDB.xml");

            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;

            foreach (XmlElement item in nodes)
            {
                string id = item.GetAttribute("ID");
                // The integer index is compared as text, so index 12 matches only ID "12" and not
                // a padded form such as "012".
                if (id == macroIndexNo.ToString())
                {
                    XmlNodeList nList = item.ChildNodes;

                    foreach (XmlElement itemXml in nList)
                    {
                        // Only Content, Name, Created and Enable are touched; any other child
                        // elements of the entry keep their text.
                        if (itemXml.Name == "Content")
                            itemXml.InnerText = macroContent;
                        else if (itemXml.Name == "Name")
                            itemXml.InnerText = macroName;
                        else if (itemXml.Name == "Created")
                        {
                            // Local time in the yyyyMMddHHmmss form, so 15:04:05 gives a string
                            // ending in "150405"; setupProfileData and the other readers parse it
                            // back with the same format.
                            if (!isEditMode)
                                itemXml.InnerText = DateTime.Now.ToString("yyyyMMddHHmmss");
                        }
                        else if (itemXml.Name == "Enable")
                        {
                            // The mode is stored as its decimal text, e.g. 2 becomes "2", and
                            // GetMacroMode and LoadModeFromXml return it as that string.
                            itemXml.InnerText = mode.ToString();
                        }
                    }
                    // Stops after the first entry with this ID, so a later duplicate is left
                    // unchanged.
                    break;
                }
            }
            // Saved even when no entry matched, in which case the file is rewritten with the same
            // content.
            doc.Save("MacroDB.xml");
        }

        #endregion MyRegion

        /// <summary>
        /// Creates a standalone profile file named profileName + ".xml" from the NewProfileData
        /// template and fills its light settings; returns false without writing when that file
        /// already exists, so it never overwrites.
        /// </summary>
        public static bool ExportProfileXml(string profileName, string lightEffect, int color, Byte brightness, Byte speed, Byte direction, string pictureMatrix)
        {
            // A name such as "Gaming" becomes "Gaming.xml", relative to the current working
            // directory unless profileName holds a path.
            string toProfile = profileName + ".xml";

            //?file exist
            if (System.IO.File.Exists(toProfile))
            {
                return false;
            }
            else //file not exit
            {
                // The template is copied first and then loaded and edited, so the file exists on
                // disk even if a later step throws.
                _assembly = Assembly.GetExecutingAssembly();
                using (StreamReader reader = new StreamReader(_assembly.GetManifestResourceStream("KeyboardDomainLogic.Dlls.NewProfileData.xml")))
                {
                    using (StreamWriter outfile = new StreamWriter(toProfile, false))
                    {
                        outfile.Write(reader.ReadToEnd());
                    }
                }
            }

            XmlDocument doc = new XmlDocument();
            doc.Load(toProfile);

            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;
            // Every entry under Company is filled, so a template with several entries gets the
            // same values in each.
            foreach (XmlElement items in nodes)
            {
                XmlNodeList nList = items.ChildNodes;
                foreach (XmlElement item in nList)
                {
                        // Byte and int values are written as decimal text, e.g. brightness 50
                        // becomes "50"; ImportProfileLightEffect reads them back with
                        // Convert.ToInt32.
                        if (item.Name == "LightEffect")
                            item.InnerText = lightEffect;
                        else if (item.Name == "Brightness")
                            item.InnerText = brightness.ToString();
                        else if (item.Name == "Color")
                            item.InnerText = color.ToString();
                        else if (item.Name == "Speed")
                            item.InnerText = speed.ToString();
                        else if (item.Name == "Direction")
                            item.InnerText = direction.ToString();
                        else if (item.Name == "Data")
                            item.InnerText = pictureMatrix;
                }
            }
            // Saving after the edits replaces the copied template text with the filled values.
            doc.Save(toProfile);
            return true;
        }

        /// <summary>
        /// Same export as ExportProfileXml but also sets Name to "Lightbar", the marker
        /// ImportProfileLightEffect_Lightbar checks before applying a file.
        /// </summary>
        public static bool ExportProfileXml_Lightbar(string profileName, string lightEffect, int color, Byte brightness, Byte speed, Byte direction, string pictureMatrix)
        {
            string toProfile = profileName + ".xml";

            //?file exist
            if (System.IO.File.Exists(toProfile))
            {
                return false;
            }
            else //file not exit
            {
                _assembly = Assembly.GetExecutingAssembly();
                using (StreamReader reader = new StreamReader(_assembly.GetManifestResourceStream("KeyboardDomainLogic.Dlls.NewProfileData.xml")))
                {
                    using (StreamWriter outfile = new StreamWriter(toProfile, false))
                    {
                        outfile.Write(reader.ReadToEnd());
                    }
                }
            }

            XmlDocument doc = new XmlDocument();
            doc.Load(toProfile);

            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;

            foreach (XmlElement items in nodes)
            {
                XmlNodeList nList = items.ChildNodes;
                foreach (XmlElement item in nList)
                {
                        // The Name written here is what makes the file accepted by the lightbar
                        // importer; other exported files keep the template's Name.
                        if (item.Name == "Name")
                            item.InnerText = "Lightbar";
                        else if (item.Name == "LightEffect")
                            item.InnerText = lightEffect;
                        else if (item.Name == "Brightness")
                            item.InnerText = brightness.ToString();
                        else if (item.Name == "Color")
                            item.InnerText = color.ToString();
                        else if (item.Name == "Speed")
                            item.InnerText = speed.ToString();
                        else if (item.Name == "Direction")
                            item.InnerText = direction.ToString();
                        else if (item.Name == "Data")
                            item.InnerText = pictureMatrix;
                }
            }
            doc.Save(toProfile);
            return true;
        }

        /// <summary>
        /// Takes every value as a string so callers can pass "keyboard|lightbar" pairs such as
        /// "50|100"; Name is set to "KbLightbar", the marker the three KbLightbar importers check.
        /// </summary>
        public static bool ExportProfileXml_Kb_Lightbar(string profileName, string lightEffect, string color, string brightness, string speed, string direction, string pictureMatrix)
        {
            string toProfile = profileName + ".xml";

            //?file exist
            if (System.IO.File.Exists(toProfile))
            {
                return false;
            }
            else //file not exit
            {
                _assembly = Assembly.GetExecutingAssembly();
                using (StreamReader reader = new StreamReader(_assembly.GetManifestResourceStream("KeyboardDomainLogic.Dlls.NewProfileData.xml")))
                {
                    using (StreamWriter outfile = new StreamWriter(toProfile, false))
                    {
                        outfile.Write(reader.ReadToEnd());
                    }
                }
            }

            XmlDocument doc = new XmlDocument();
            doc.Load(toProfile);

            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;
            foreach (XmlElement items in nodes)
            {
                XmlNodeList nList = items.ChildNodes;
                foreach (XmlElement item in nList)
                {
                    // Strings are copied as given with no parsing, so the pair format is only
                    // checked when a file is imported.
                    if (item.Name == "Name")
                        item.InnerText = "KbLightbar";
                    else if (item.Name == "LightEffect")
                        item.InnerText = lightEffect;
                    else if (item.Name == "Brightness")
                        item.InnerText = brightness;
                    else if (item.Name == "Color")
                        item.InnerText = color;
                    else if (item.Name == "Speed")
                        item.InnerText = speed;
                    else if (item.Name == "Direction")
                        item.InnerText = direction;
                    else if (item.Name == "Data")
                        item.InnerText = pictureMatrix;
                }
            }
            doc.Save(toProfile);
            return true;
        }

        /// <summary>
        /// Reads an exported single-device profile and applies it to the keyboard through
        /// FusionLightService; there is no existence check, so a missing file makes doc.Load throw.
        /// </summary>
        public static void ImportProfileLightEffect(string nowProfile)
        {
            string lightEffect = string.Empty;
            byte brightness = 0;
            int color = 0;
            byte speed = 0;

            XmlDocument doc = new XmlDocument();
            doc.Load(nowProfile);
            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;

            foreach (XmlElement items in nodes)
            {
                XmlNodeList nList = items.ChildNodes;
                foreach (XmlElement item in nList)
                {
                                // Direction is parsed but its value is dropped, so a non-numeric
                                // Direction still throws, while the direction sent below is always
                                // "Left".
                                if (item.Name == "LightEffect")
                                    lightEffect = item.InnerText;
                                else if (item.Name == "Brightness")
                                    brightness = (byte)Convert.ToInt32(item.InnerText);
                                else if (item.Name == "Color")
                                    color = Convert.ToInt32(item.InnerText);
                                else if (item.Name == "Speed")
                                    speed = (byte)Convert.ToInt32(item.InnerText);
                                else if (item.Name == "Direction")
                                    Convert.ToInt32(item.InnerText);
                }
            }

            // set Led light effect , brightness , etc
            lightEffect = lightEffect.ToUpper();
            // Brightness is capped at 50 and then doubled, so the value sent lies in 0 to 100:
            // stored 30 sends 60, stored 80 is capped to 50 and sends 100.
            if (Convert.ToInt32(brightness) > 50)
                brightness = 50;
            FusionLightService.UpdateLightBrightness(Convert.ToInt32(brightness) * 2);
            // Speed and color are sent as stored, with no capping.
            FusionLightService.UpdateLightSpeed(Convert.ToInt32(speed));
            FusionLightService.UpdateLightColor(Convert.ToInt32(color));
            FusionLightService.UpdateLightDirection("Left");

            // After ToUpper the comparison ignores case, and multi-word names match with or
            // without spaces, e.g. "Fade on Keypress" and "FadeOnKeypress" both select
            // FadeOnKeypress; an unknown name leaves myLightType at its earlier value.
            if (lightEffect == "STATIC")
                FusionLightService.myLightType = FusionLightEffect.Static;
            else if (lightEffect == "BREATHING")
                FusionLightService.myLightType = FusionLightEffect.Breathing;
            else if (lightEffect == "WAVE")
                FusionLightService.myLightType = FusionLightEffect.Wave;
            else if (lightEffect == "FADE ON KEYPRESS" || lightEffect=="FADEONKEYPRESS")
                FusionLightService.myLightType = FusionLightEffect.FadeOnKeypress;
            else if (lightEffect == "MARQUEE")
                FusionLightService.myLightType = FusionLightEffect.Marquee;
            else if (lightEffect == "RIPPLE")
                FusionLightService.myLightType = FusionLightEffect.Ripple;
            else if (lightEffect == "FLASH ON KEYPRESS" || lightEffect == "FLASHONKEYPRESS")
                FusionLightService.myLightType = FusionLightEffect.FlashOnKeypress;
            else if (lightEffect == "NEON")
                FusionLightService.myLightType = FusionLightEffect.Neon;
            else if (lightEffect == "RAINBOW MARQUEE" || lightEffect == "RAINBOWMARQUEE")
                FusionLightService.myLightType = FusionLightEffect.RainbowMarquee;
            else if (lightEffect == "RAINDROP")
                FusionLightService.myLightType = FusionLightEffect.RainDrop;
            else if (lightEffect == "CIRCLE MARQUEE" || lightEffect == "CIRCLEMARQUEE")
                FusionLightService.myLightType = FusionLightEffect.CircleMarquee;
            else if (lightEffect == "HEDGE")
                FusionLightService.myLightType = FusionLightEffect.Hedge;
            else if (lightEffect == "ROTATE")
                FusionLightService.myLightType = FusionLightEffect.Rotate;
            else if (lightEffect == "CUSTOM 1" || lightEffect == "CUSTOM1")
                FusionLightService.myLightType = FusionLightEffect.Custom1;
            else if (lightEffect == "CUSTOM 2" || lightEffect == "CUSTOM2")
                FusionLightService.myLightType = FusionLightEffect.Custom2;
            else if (lightEffect == "CUSTOM 3" || lightEffect == "CUSTOM3")
                FusionLightService.myLightType = FusionLightEffect.Custom3;
            else if (lightEffect == "CUSTOM 4" || lightEffect == "CUSTOM4")
                FusionLightService.myLightType = FusionLightEffect.Custom4;
            else if (lightEffect == "CUSTOM 5" || lightEffect == "CUSTOM5")
                FusionLightService.myLightType = FusionLightEffect.Custom5;

            // The effect is applied last, after the brightness, speed, color and direction setters
            // above have run.
            FusionLightService.UpdateLightEffect();
        }

        /// <summary>
        /// Applies a file exported by ExportProfileXml_Lightbar; returns false without sending
        /// anything when Name is not "Lightbar", and true once the effect command is sent.
        /// </summary>
        public static bool ImportProfileLightEffect_Lightbar(string nowProfile)
        {
            string lightEffect = string.Empty;
            byte brightness = 0;
            int color = 0;
            byte speed = 0;
            byte direction = 0;
            string name = string.Empty;

            XmlDocument doc = new XmlDocument();
            doc.Load(nowProfile);
            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;

            foreach (XmlElement items in nodes)
            {
                XmlNodeList nList = items.ChildNodes;
                foreach (XmlElement item in nList)
                {
                            // All fields are parsed before the Name check, so a malformed number
                            // throws even for a file that would be rejected.
                            if (item.Name == "Name")
                                name = item.InnerText;
                            else if (item.Name == "LightEffect")
                                lightEffect = item.InnerText;
                            else if (item.Name == "Brightness")
                                brightness = (byte)Convert.ToInt32(item.InnerText);
                            else if (item.Name == "Color")
                                color = Convert.ToInt32(item.InnerText);
                            else if (item.Name == "Speed")
                                speed = (byte)Convert.ToInt32(item.InnerText);
                            else if (item.Name == "Direction")
                                direction = (byte)Convert.ToInt32(item.InnerText);
                }
            }

            // Only the exact, case-sensitive text "Lightbar" is accepted.
            if (name != "Lightbar")
                return false;

            // set Led light effect , brightness , etc
            lightEffect = lightEffect.ToUpper();
            // Same cap and doubling as ImportProfileLightEffect: stored 40 sends 80, stored 70
            // sends 100.
            if (Convert.ToInt32(brightness) > 50)
                brightness = 50;
            FusionLightService.UpdateLightBrightness(Convert.ToInt32(brightness) * 2);
            FusionLightService.UpdateLightSpeed(Convert.ToInt32(speed));
            FusionLightService.UpdateLightColor(Convert.ToInt32(color));
            FusionLightService.UpdateLightDirection("Left");
            
            // Unrecognized names keep this value, so they are sent as the STATIC code 1.
            int mylightEffect = 1;// Static

            // Names map to the numeric codes the lightbar command takes; codes 14 and 15 are not
            // reachable from this chain and CHASE maps to 16.
            if (lightEffect == "STATIC")
                mylightEffect = 1;
            else if (lightEffect == "BREATHING")
                mylightEffect = 2;
            else if (lightEffect == "WAVE")
                mylightEffect = 3;
            else if (lightEffect == "NEON")
                mylightEffect = 4;
            else if (lightEffect == "SUNSET")
                mylightEffect = 5;
            else if (lightEffect == "SUNSETBREATHING")
                mylightEffect = 6;
            else if (lightEffect == "SUNSETNEON")
                mylightEffect = 7;
            else if (lightEffect == "MARQUEE")
                mylightEffect = 8;
            else if (lightEffect == "RAINDROP")
                mylightEffect = 9;
            else if (lightEffect == "HEDGE")
                mylightEffect = 10;
            else if (lightEffect == "ROTATE")
                mylightEffect = 11;
            else if (lightEffect == "CURTAIN")
                mylightEffect = 12;
            else if (lightEffect == "COMET")
                mylightEffect = 13;
            else if (lightEffect == "CHASE")
                mylightEffect = 16;

            // Arguments in order: effect code, speed, doubled brightness, color, direction and a
            // last argument of 0; color and direction are narrowed to byte, so values above 255
            // wrap.
            FusionLightService.SetLightEffect_LightBar_Peripherals_100((byte)mylightEffect, (byte)Convert.ToInt32(speed), (byte)(Convert.ToInt32(brightness)*2), (byte)Convert.ToInt32(color), (byte)Convert.ToInt32(direction), 0);

            return true;
        }

        /// <summary>
        /// Applies a "KbLightbar" file whose fields each hold a "keyboard|lightbar" pair: part 0
        /// drives the keyboard through FusionLightService and part 1 drives the lightbar; returns
        /// false for other names.
        /// </summary>
        public static bool ImportProfileLightEffect_Kb_Lightbar(string nowProfile)
        {
            string lightEffect = string.Empty;
            string brightness = string.Empty;
            string color = string.Empty;
            string speed = string.Empty;
            string direction = string.Empty;
            string name = string.Empty;
            string data = string.Empty;

            XmlDocument doc = new XmlDocument();
            doc.Load(nowProfile);
            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;

            foreach (XmlElement items in nodes)
            {
                XmlNodeList nList = items.ChildNodes;
                foreach (XmlElement item in nList)
                {
                                    if (item.Name == "Name")
                                        name = item.InnerText;
                                    else if (item.Name == "LightEffect")
                                        lightEffect = item.InnerText;
                                    else if (item.Name == "Brightness")
                                        brightness = item.InnerText;
                                    else if (item.Name == "Color")
                                        color = item.InnerText;
                                    else if (item.Name == "Speed")
                                        speed = item.InnerText;
                                    else if (item.Name == "Direction")
                                        direction = item.InnerText;
                                    else if (item.Name == "Data")
                                        data = item.InnerText;
                }                
            }

            // Checked after parsing; only the exact text "KbLightbar" passes.
            if (name != "KbLightbar")
                return false;

            // set Led light effect , brightness , etc
            lightEffect = lightEffect.ToUpper();

            // "wave|neon" becomes "WAVE" and "NEON"; a LightEffect without '|' yields one part and
            // lightEffects[1] throws IndexOutOfRangeException, which this method does not catch.
            string[] lightEffects = lightEffect.Split(new char[] { '|' });
            string keyboardLightEffect = lightEffects[0];
            string lightbarLightEffect = lightEffects[1];

            // The other fields are split the same way; each must also hold two parts, since part 1
            // of each is read at the end.
            string[] brightnesss = brightness.Split(new char[] { '|' });

            // Keyboard brightness is sent as stored, without the cap and doubling of the
            // single-device imports.
            FusionLightService.UpdateLightBrightness(Convert.ToInt32(brightnesss[0]));

            string[] speeds = speed.Split(new char[] { '|' });
            FusionLightService.UpdateLightSpeed(Convert.ToInt32(speeds[0]));

            string[] colors = color.Split(new char[] { '|' });
            FusionLightService.UpdateLightColor(Convert.ToInt32(colors[0]));

            string[] directions = direction.Split(new char[] { '|' });
            // Direction part 0 is passed as text, unlike ImportProfileLightEffect, which always
            // sends "Left".
            FusionLightService.UpdateLightDirection(directions[0]);

            // Keyboard names map onto FusionLightEffectZoneRgb; an unknown name leaves the
            // previous value, which then decides the branch below.
            if (keyboardLightEffect == "STATIC")
                FusionLightService.myLightTypeZoneRgb = FusionLightEffectZoneRgb.Static;
            else if (keyboardLightEffect == "BREATHING")
                FusionLightService.myLightTypeZoneRgb = FusionLightEffectZoneRgb.Breathing;
            else if (keyboardLightEffect == "WAVE")
                FusionLightService.myLightTypeZoneRgb = FusionLightEffectZoneRgb.Wave;
            else if (keyboardLightEffect == "NEON")
                FusionLightService.myLightTypeZoneRgb = FusionLightEffectZoneRgb.Neon;
            else if (keyboardLightEffect == "SUNSET")
                FusionLightService.myLightTypeZoneRgb = FusionLightEffectZoneRgb.Sunset;
            else if (keyboardLightEffect == "SUNSETBREATHING")
                FusionLightService.myLightTypeZoneRgb = FusionLightEffectZoneRgb.SunsetBreathing;
            else if (keyboardLightEffect == "SUNSETNEON")
                FusionLightService.myLightTypeZoneRgb = FusionLightEffectZoneRgb.SunsetNeon;
            else if (keyboardLightEffect == "CUSTOM")
                FusionLightService.myLightTypeZoneRgb = FusionLightEffectZoneRgb.Custom;

            // Custom: Data holds "r,g,b|r,g,b|r,g,b"; the triples go to zones 3, 4 and 5 with half
            // the keyboard brightness, so "100|60" gives 50, and integer division turns 99 into
            // 49.
            if (FusionLightService.myLightTypeZoneRgb == FusionLightEffectZoneRgb.Custom)
            {
                // Any parse or index error inside the try is swallowed, so zones set before the
                // failure keep their new colors and the rest keep their old ones.
                try
                {
                    string[] zone2Parts = data.Split(new char[] { '|' });

                    string[] colorParts1 = zone2Parts[0].Split(new char[] { ',' });

                    int iterredvalue = Convert.ToInt32(colorParts1[0]);
                    int iteXgreenValue = Convert.ToInt32(colorParts1[1]);
                    int iteXblueValue = Convert.ToInt32(colorParts1[2]);

                    // Only brightness part 0 is used for the zone colors; the lightbar brightness
                    // is part 1 and is sent separately below.
                    FusionLightService.SetZoneColors(3, iterredvalue, iteXgreenValue, iteXblueValue, (Convert.ToInt32(brightnesss[0]) / 2));

                    string[] colorParts2 = zone2Parts[1].Split(new char[] { ',' });

                    iterredvalue = Convert.ToInt32(colorParts2[0]);
                    iteXgreenValue = Convert.ToInt32(colorParts2[1]);
                    iteXblueValue = Convert.ToInt32(colorParts2[2]);

                    FusionLightService.SetZoneColors(4, iterredvalue, iteXgreenValue, iteXblueValue, (Convert.ToInt32(brightnesss[0]) / 2));

                    string[] colorParts3 = zone2Parts[2].Split(new char[] { ',' });

                    iterredvalue = Convert.ToInt32(colorParts3[0]);
                    iteXgreenValue = Convert.ToInt32(colorParts3[1]);
                    iteXblueValue = Convert.ToInt32(colorParts3[2]);

                    FusionLightService.SetZoneColors(5, iterredvalue, iteXgreenValue, iteXblueValue, (Convert.ToInt32(brightnesss[0]) / 2));
                }
                catch
                {
                }
            }
            else if (lightbarLightEffect == "32")
                FusionLightService.UpdateLightEffectZoneRgb_sync(2);
            else
                FusionLightService.UpdateLightEffectZoneRgb();

            
            // A lightbar value of "32" reuses the keyboard's zone effect number and sets syncMode
            // to 2; other names map to the same codes as ImportProfileLightEffect_Lightbar, and
            // unknown names send 1.
            int mylightEffect = 1;// Static
            int syncMode = 0;

            if (lightbarLightEffect == "32")
            {
                // The enum value is cast to int, so the lightbar receives whatever number the
                // keyboard effect has in FusionLightEffectZoneRgb.
                mylightEffect = (int)FusionLightService.myLightTypeZoneRgb;
                syncMode = 2;
            }
            else if (lightbarLightEffect == "STATIC")
                mylightEffect = 1;
            else if (lightbarLightEffect == "BREATHING")
                mylightEffect = 2;
            else if (lightbarLightEffect == "WAVE")
                mylightEffect = 3;
            else if (lightbarLightEffect == "NEON")
                mylightEffect = 4;
            else if (lightbarLightEffect == "SUNSET")
                mylightEffect = 5;
            else if (lightbarLightEffect == "SUNSETBREATHING")
                mylightEffect = 6;
            else if (lightbarLightEffect == "SUNSETNEON")
                mylightEffect = 7;
            else if (lightbarLightEffect == "MARQUEE")
                mylightEffect = 8;
            else if (lightbarLightEffect == "RAINDROP")
                mylightEffect = 9;
            else if (lightbarLightEffect == "HEDGE")
                mylightEffect = 10;
            else if (lightbarLightEffect == "ROTATE")
                mylightEffect = 11;
            else if (lightbarLightEffect == "CURTAIN")
                mylightEffect = 12;
            else if (lightbarLightEffect == "COMET")
                mylightEffect = 13;
            else if (lightbarLightEffect == "CHASE")
                mylightEffect = 16;

            // The lightbar takes part 1 of speed, brightness, color and direction, sent as stored
            // with no doubling; syncMode is the last argument, 2 for "32" and 0 otherwise.
            FusionLightService.SetLightEffect_LightBar_Peripherals_100((byte)mylightEffect, (byte)Convert.ToInt32(speeds[1]), (byte)Convert.ToInt32(brightnesss[1]), (byte)Convert.ToInt32(colors[1]), (byte)Convert.ToInt32(directions[1]),(byte)syncMode);
            
            return true;
        }

        /// <summary>
        /// Sets zone colors from the Data field of a standalone profile file; LightEffect is read
        /// but not used, and the numeric fields are parsed only, so a bad number still throws.
        /// </summary>
        public static void ImportProfileLightEffectZoneRgb(string nowProfile)
        {
            // A missing file returns silently, unlike ImportProfileLightEffect, which lets
            // doc.Load throw.
            if (!File.Exists(nowProfile))
                return;

            string lightEffect = string.Empty;
            string data = string.Empty;

            XmlDocument doc = new XmlDocument();
            doc.Load(nowProfile);
            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;

            foreach (XmlElement items in nodes)
            {
                XmlNodeList nList = items.ChildNodes;
                foreach (XmlElement item in nList)
                {
                                    if (item.Name == "LightEffect")
                                        lightEffect = item.InnerText;
                                    else if (item.Name == "Brightness")
                                        Convert.ToInt32(item.InnerText);
                                    else if (item.Name == "Color")
                                        Convert.ToInt32(item.InnerText);
                                    else if (item.Name == "Speed")
                                        Convert.ToInt32(item.InnerText);
                                    else if (item.Name == "Direction")
                                        Convert.ToInt32(item.InnerText);
                                    else if (item.Name == "Data")
                                        data = item.InnerText;
                }
            }

            // Without any '|' in Data (an empty Data, for example) nothing is changed.
            if (data.IndexOf("|") < 0)
                return;

            try
            {
                // Data holds three "r,g,b" triples followed by either one brightness or three;
                // both GetZoneRgbColorsSetting (four parts) and
                // GetZoneRgbColorsSetting_G1_Brightness (six parts) produce a shape read here.
                string[] zone2Parts = data.Split(new char[] { '|' });

                string[] colorParts1 = zone2Parts[0].Split(new char[] { ',' });

                int iterredvalue = Convert.ToInt32(colorParts1[0]);
                int iteXgreenValue = Convert.ToInt32(colorParts1[1]);
                int iteXblueValue = Convert.ToInt32(colorParts1[2]);

                // Zone 1 takes its brightness from part 3 in either case; halving undoes the
                // doubling done when saving, so "…|100" sends 50.
                if (zone2Parts.Count() == 6)
                    FusionLightService.SetZoneColors(1, iterredvalue, iteXgreenValue, iteXblueValue, (Convert.ToInt32(zone2Parts[3]) / 2));
                else
                    FusionLightService.SetZoneColors(1, iterredvalue, iteXgreenValue, iteXblueValue, (Convert.ToInt32(zone2Parts[3]) / 2));

                string[] colorParts2 = zone2Parts[1].Split(new char[] { ',' });

                iterredvalue = Convert.ToInt32(colorParts2[0]);
                iteXgreenValue = Convert.ToInt32(colorParts2[1]);
                iteXblueValue = Convert.ToInt32(colorParts2[2]);

                // With six parts zone 2 uses part 4, otherwise part 3: "…|100|80|60" gives zone 2
                // a brightness of 40, and "…|100" gives 50.
                if (zone2Parts.Count() == 6)
                    FusionLightService.SetZoneColors(2, iterredvalue, iteXgreenValue, iteXblueValue, (Convert.ToInt32(zone2Parts[4]) / 2));
                else
                    FusionLightService.SetZoneColors(2, iterredvalue, iteXgreenValue, iteXblueValue, (Convert.ToInt32(zone2Parts[3]) / 2));

                string[] colorParts3 = zone2Parts[2].Split(new char[] { ',' });

                iterredvalue = Convert.ToInt32(colorParts3[0]);
                iteXgreenValue = Convert.ToInt32(colorParts3[1]);
                iteXblueValue = Convert.ToInt32(colorParts3[2]);

                // Likewise zone 3 uses part 5 with six parts, so the example above gives 30; fewer
                // than four parts throw inside the try and are swallowed.
                if (zone2Parts.Count() == 6)
                    FusionLightService.SetZoneColors(3, iterredvalue, iteXgreenValue, iteXblueValue, (Convert.ToInt32(zone2Parts[5]) / 2));
                else
                    FusionLightService.SetZoneColors(3, iterredvalue, iteXgreenValue, iteXblueValue, (Convert.ToInt32(zone2Parts[3]) / 2));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Applies a standalone profile to a zone-RGB keyboard: same cap, doubling and fixed "Left"
        /// direction as ImportProfileLightEffect, then either Custom zone colors for zones 3 to 5
        /// or the named effect.
        /// </summary>
        public static void ImportProfileLightEffectZoneRgb_Gen2(string nowProfile)
		{
            if (!File.Exists(nowProfile))
                return;

            string lightEffect = string.Empty;
            byte brightness = 0;
            int color = 0;
            byte speed = 0;
            string data = string.Empty;

            XmlDocument doc = new XmlDocument();
            doc.Load(nowProfile);
            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;

            foreach (XmlElement items in nodes)
            {
                XmlNodeList nList = items.ChildNodes;
                foreach (XmlElement item in nList)
                {
                                    if (item.Name == "LightEffect")
                                        lightEffect = item.InnerText;
                                    else if (item.Name == "Brightness")
                                        brightness = (byte)Convert.ToInt32(item.InnerText);
                                    else if (item.Name == "Color")
                                        color = Convert.ToInt32(item.InnerText);
                                    else if (item.Name == "Speed")
                                        speed = (byte)Convert.ToInt32(item.InnerText);
                                    else if (item.Name == "Direction")
                                        Convert.ToInt32(item.InnerText);
                                    else if (item.Name == "Data")
                                        data = item.InnerText;
                }
            }

            // set Led light effect , brightness , etc
            lightEffect = lightEffect.ToUpper();

            // Stored 80 is capped to 50 and sent as 100; stored 25 is sent as 50.
            if (Convert.ToInt32(brightness) > 50)
                brightness = 50;
            FusionLightService.UpdateLightBrightness(Convert.ToInt32(brightness) * 2);
            FusionLightService.UpdateLightSpeed(Convert.ToInt32(speed));
            FusionLightService.UpdateLightColor(Convert.ToInt32(color));
            FusionLightService.UpdateLightDirection("Left");
            
            // An unrecognized name leaves myLightTypeZoneRgb at its previous value, so a
            // previously selected Custom would still take the Custom branch below.
            if (lightEffect == "STATIC")
                FusionLightService.myLightTypeZoneRgb = FusionLightEffectZoneRgb.Static;
            else if (lightEffect == "BREATHING")
                FusionLightService.myLightTypeZoneRgb = FusionLightEffectZoneRgb.Breathing;
            else if (lightEffect == "WAVE")
                FusionLightService.myLightTypeZoneRgb = FusionLightEffectZoneRgb.Wave;
            else if (lightEffect == "NEON")
                FusionLightService.myLightTypeZoneRgb = FusionLightEffectZoneRgb.Neon;
            else if (lightEffect == "SUNSET")
                FusionLightService.myLightTypeZoneRgb = FusionLightEffectZoneRgb.Sunset;
            else if (lightEffect == "SUNSETBREATHING")
                FusionLightService.myLightTypeZoneRgb = FusionLightEffectZoneRgb.SunsetBreathing;
            else if (lightEffect == "SUNSETNEON")
                FusionLightService.myLightTypeZoneRgb = FusionLightEffectZoneRgb.SunsetNeon;
            else if (lightEffect == "CUSTOM")
                FusionLightService.myLightTypeZoneRgb = FusionLightEffectZoneRgb.Custom;
            
            // Custom writes per-zone colors and does not call UpdateLightEffectZoneRgb; other
            // effects call only UpdateLightEffectZoneRgb.
            if (FusionLightService.myLightTypeZoneRgb == FusionLightEffectZoneRgb.Custom)
            {
                // Returns here with the brightness, speed, color and direction setters already
                // applied but no zone colors written.
                if (data.IndexOf("|") < 0)
                    return;

                try
                {
                    string[] zone2Parts = data.Split(new char[] { '|' });

                    string[] colorParts1 = zone2Parts[0].Split(new char[] { ',' });

                    int iterredvalue = Convert.ToInt32(colorParts1[0]);
                    int iteXgreenValue = Convert.ToInt32(colorParts1[1]);
                    int iteXblueValue = Convert.ToInt32(colorParts1[2]);

                    // All three zones take their brightness from Data part 3, halved: "…|100"
                    // gives 50 in each zone.
                    FusionLightService.SetZoneColors(3, iterredvalue, iteXgreenValue, iteXblueValue, (Convert.ToInt32(zone2Parts[3]) / 2));

                    string[] colorParts2 = zone2Parts[1].Split(new char[] { ',' });

                    iterredvalue = Convert.ToInt32(colorParts2[0]);
                    iteXgreenValue = Convert.ToInt32(colorParts2[1]);
                    iteXblueValue = Convert.ToInt32(colorParts2[2]);

                    FusionLightService.SetZoneColors(4, iterredvalue, iteXgreenValue, iteXblueValue, (Convert.ToInt32(zone2Parts[3]) / 2));

                    string[] colorParts3 = zone2Parts[2].Split(new char[] { ',' });

                    iterredvalue = Convert.ToInt32(colorParts3[0]);
                    iteXgreenValue = Convert.ToInt32(colorParts3[1]);
                    iteXblueValue = Convert.ToInt32(colorParts3[2]);

                    FusionLightService.SetZoneColors(5, iterredvalue, iteXgreenValue, iteXblueValue, (Convert.ToInt32(zone2Parts[3]) / 2));
                }
                catch
                {
                }
            }
            else
                FusionLightService.UpdateLightEffectZoneRgb();
        }
		
        /// <summary>
        /// Applies a "KbLightbar" file to a zone-RGB keyboard and sends the lightbar command
        /// through FusionController.myIteKeyBoard, also mirroring the lightbar state into
        /// FusionLightService; returns false for a missing file, a wrong Name, or Custom without
        /// '|' in Data.
        /// </summary>
        public static bool ImportProfileLightEffectZoneRgb_Gen2_Lightbar(string nowProfile)
        {
            if (!File.Exists(nowProfile))
                return false;

            string lightEffect = string.Empty;
            string data = string.Empty;
            string brightness = string.Empty;
            string color = string.Empty;
            string speed = string.Empty;
            string direction = string.Empty;
            string name = string.Empty;

            XmlDocument doc = new XmlDocument();
            doc.Load(nowProfile);
            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;

            foreach (XmlElement items in nodes)
            {
                XmlNodeList nList = items.ChildNodes;
                foreach (XmlElement item in nList)
                {
                                    if (item.Name == "Name")
                                        name = item.InnerText;
                                    else if (item.Name == "LightEffect")
                                        lightEffect = item.InnerText;
                                    else if (item.Name == "Brightness")
                                        brightness = item.InnerText;
                                    else if (item.Name == "Color")
                                        color = item.InnerText;
                                    else if (item.Name == "Speed")
                                        speed = item.InnerText;
                                    else if (item.Name == "Direction")
                                        direction = item.InnerText;
                                    else if (item.Name == "Data")
                                        data = item.InnerText;
                }
            }

            if (name != "KbLightbar")
                return false;

            // set Led light effect , brightness , etc
            lightEffect = lightEffect.ToUpper();

            // Every field must hold a pair; a single value makes part 1 throw
            // IndexOutOfRangeException, which this method does not catch.
            string[] lightEffects = lightEffect.Split(new char[] { '|' });
            string keyboardLightEffect = lightEffects[0];
            string lightbarLightEffect = lightEffects[1];
            string[] brightnesss = brightness.Split(new char[] { '|' });

            FusionLightService.UpdateLightBrightness(Convert.ToInt32(brightnesss[0]));
            string[] speeds = speed.Split(new char[] { '|' });
            FusionLightService.UpdateLightSpeed(Convert.ToInt32(speeds[0]));
            string[] colors = color.Split(new char[] { '|' });
            FusionLightService.UpdateLightColor(Convert.ToInt32(colors[0]));
            // Directions are split only for the lightbar's part 1; the keyboard always receives
            // "Left".
            string[] directions = direction.Split(new char[] { '|' });
            FusionLightService.UpdateLightDirection("Left");

            if (keyboardLightEffect == "STATIC")
                FusionLightService.myLightTypeZoneRgb = FusionLightEffectZoneRgb.Static;
            else if (keyboardLightEffect == "BREATHING")
                FusionLightService.myLightTypeZoneRgb = FusionLightEffectZoneRgb.Breathing;
            else if (keyboardLightEffect == "WAVE")
                FusionLightService.myLightTypeZoneRgb = FusionLightEffectZoneRgb.Wave;
            else if (keyboardLightEffect == "NEON")
                FusionLightService.myLightTypeZoneRgb = FusionLightEffectZoneRgb.Neon;
            else if (keyboardLightEffect == "SUNSET")
                FusionLightService.myLightTypeZoneRgb = FusionLightEffectZoneRgb.Sunset;
            else if (keyboardLightEffect == "SUNSETBREATHING")
                FusionLightService.myLightTypeZoneRgb = FusionLightEffectZoneRgb.SunsetBreathing;
            else if (keyboardLightEffect == "SUNSETNEON")
                FusionLightService.myLightTypeZoneRgb = FusionLightEffectZoneRgb.SunsetNeon;
            else if (keyboardLightEffect == "CUSTOM")
                FusionLightService.myLightTypeZoneRgb = FusionLightEffectZoneRgb.Custom;

            if (FusionLightService.myLightTypeZoneRgb == FusionLightEffectZoneRgb.Custom)
            {
                // Returns false after the keyboard setters have already run, so brightness, speed
                // and color are changed while the lightbar is not.
                if (data.IndexOf("|") < 0)
                    return false;

                try
                {
                    string[] zone2Parts = data.Split(new char[] { '|' });

                    string[] colorParts1 = zone2Parts[0].Split(new char[] { ',' });

                    int iterredvalue = Convert.ToInt32(colorParts1[0]);
                    int iteXgreenValue = Convert.ToInt32(colorParts1[1]);
                    int iteXblueValue = Convert.ToInt32(colorParts1[2]);

                    // Zone brightness is half of keyboard brightness part 0, e.g. "80|100" gives
                    // 40 to each of zones 3 to 5.
                    FusionLightService.SetZoneColors(3, iterredvalue, iteXgreenValue, iteXblueValue, (Convert.ToInt32(brightnesss[0]) / 2));

                    string[] colorParts2 = zone2Parts[1].Split(new char[] { ',' });

                    iterredvalue = Convert.ToInt32(colorParts2[0]);
                    iteXgreenValue = Convert.ToInt32(colorParts2[1]);
                    iteXblueValue = Convert.ToInt32(colorParts2[2]);

                    FusionLightService.SetZoneColors(4, iterredvalue, iteXgreenValue, iteXblueValue, (Convert.ToInt32(brightnesss[0]) / 2));

                    string[] colorParts3 = zone2Parts[2].Split(new char[] { ',' });

                    iterredvalue = Convert.ToInt32(colorParts3[0]);
                    iteXgreenValue = Convert.ToInt32(colorParts3[1]);
                    iteXblueValue = Convert.ToInt32(colorParts3[2]);

                    FusionLightService.SetZoneColors(5, iterredvalue, iteXgreenValue, iteXblueValue, (Convert.ToInt32(brightnesss[0]) / 2));
                }
                catch
                {
                }
            }
            else
                FusionLightService.UpdateLightEffectZoneRgb();

            // This chain covers only seven names, codes 1 to 7; anything else, including "MARQUEE"
            // or "CHASE", sends 1.
            int mylightEffect = 1;// Static

            if (lightbarLightEffect == "STATIC")
                mylightEffect = 1;
            else if (lightbarLightEffect == "BREATHING")
                mylightEffect = 2;
            else if (lightbarLightEffect == "WAVE")
                mylightEffect = 3;
            else if (lightbarLightEffect == "NEON")
                mylightEffect = 4;
            else if (lightbarLightEffect == "SUNSET")
                mylightEffect = 5;
            else if (lightbarLightEffect == "SUNSETBREATHING")
                mylightEffect = 6;
            else if (lightbarLightEffect == "SUNSETNEON")
                mylightEffect = 7;

            // The same number is cast into three enum types, e.g. "NEON" gives 4 in each, and
            // color part 1 becomes a FusionLightColor.
            FusionLightService.myLightbarType = (FusionLightbarEffect)mylightEffect;
            FusionLightService.myLightbarColor = (FusionLightColor)Convert.ToInt32(colors[1]);
            FusionLightService.myLightbarTypeZoneRgb = (FusionLightEffectZoneRgb)mylightEffect;

            // Lightbar speed, brightness, color and direction come from part 1, sent as stored,
            // with 0 as the last argument.
            FusionController.myIteKeyBoard.SetLightEffect_LightBar((byte)mylightEffect, (byte)Convert.ToInt32(speeds[1]), (byte)Convert.ToInt32(brightnesss[1]), (byte)Convert.ToInt32(colors[1]), (byte)Convert.ToInt32(directions[1]), 0);

            return true;            
        }

        /// <summary>
        /// Same as ImportProfileLightEffectZoneRgb_Gen2_Lightbar except that the keyboard direction
        /// is stored in myIteDirection, matching speeds select a synced keyboard effect, and the
        /// lightbar speed and brightness are converted before sending.
        /// </summary>
        public static bool ImportProfileLightEffectZoneRgb_Gen2_Lightbar_sync(string nowProfile)
        {
            if (!File.Exists(nowProfile))
                return false;

            string lightEffect = string.Empty;
            string data = string.Empty;
            string brightness = string.Empty;
            string color = string.Empty;
            string speed = string.Empty;
            string direction = string.Empty;
            string name = string.Empty;

            XmlDocument doc = new XmlDocument();
            doc.Load(nowProfile);
            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;

            foreach (XmlElement items in nodes)
            {
                XmlNodeList nList = items.ChildNodes;
                foreach (XmlElement item in nList)
                {
                                    if (item.Name == "Name")
                                        name = item.InnerText;
                                    else if (item.Name == "LightEffect")
                                        lightEffect = item.InnerText;
                                    else if (item.Name == "Brightness")
                                        brightness = item.InnerText;
                                    else if (item.Name == "Color")
                                        color = item.InnerText;
                                    else if (item.Name == "Speed")
                                        speed = item.InnerText;
                                    else if (item.Name == "Direction")
                                        direction = item.InnerText;
                                    else if (item.Name == "Data")
                                        data = item.InnerText;
                }
            }

            if (name != "KbLightbar")
                return false;

            // set Led light effect , brightness , etc
            lightEffect = lightEffect.ToUpper();

            string[] lightEffects = lightEffect.Split(new char[] { '|' });
            string keyboardLightEffect = lightEffects[0];
            string lightbarLightEffect = lightEffects[1];

            string[] brightnesss = brightness.Split(new char[] { '|' });
            FusionLightService.UpdateLightBrightness(Convert.ToInt32(brightnesss[0]));
            string[] speeds = speed.Split(new char[] { '|' });
            FusionLightService.UpdateLightSpeed(Convert.ToInt32(speeds[0]));
            string[] colors = color.Split(new char[] { '|' });
            FusionLightService.UpdateLightColor(Convert.ToInt32(colors[0]));

            string[] directions = direction.Split(new char[] { '|' });
            // Direction part 0 is stored as a byte in FusionLightService.myIteDirection instead of
            // going through UpdateLightDirection.
            FusionLightService.myIteDirection = (Byte)Convert.ToInt32(directions[0]);

            if (keyboardLightEffect == "STATIC")
                FusionLightService.myLightTypeZoneRgb = FusionLightEffectZoneRgb.Static;
            else if (keyboardLightEffect == "BREATHING")
                FusionLightService.myLightTypeZoneRgb = FusionLightEffectZoneRgb.Breathing;
            else if (keyboardLightEffect == "WAVE")
                FusionLightService.myLightTypeZoneRgb = FusionLightEffectZoneRgb.Wave;
            else if (keyboardLightEffect == "NEON")
                FusionLightService.myLightTypeZoneRgb = FusionLightEffectZoneRgb.Neon;
            else if (keyboardLightEffect == "SUNSET")
                FusionLightService.myLightTypeZoneRgb = FusionLightEffectZoneRgb.Sunset;
            else if (keyboardLightEffect == "SUNSETBREATHING")
                FusionLightService.myLightTypeZoneRgb = FusionLightEffectZoneRgb.SunsetBreathing;
            else if (keyboardLightEffect == "SUNSETNEON")
                FusionLightService.myLightTypeZoneRgb = FusionLightEffectZoneRgb.SunsetNeon;
            else if (keyboardLightEffect == "CUSTOM")
                FusionLightService.myLightTypeZoneRgb = FusionLightEffectZoneRgb.Custom;

            // Three cases: Custom writes zones 3 to 5; otherwise, when keyboard and lightbar speed
            // texts are equal ("50|50"), UpdateLightEffectZoneRgb_sync(2) runs; any other pair
            // calls UpdateLightEffectZoneRgb.
            if (FusionLightService.myLightTypeZoneRgb == FusionLightEffectZoneRgb.Custom)
            {
                // As in the non-sync variant, returning here leaves the keyboard setters applied
                // and sends nothing to the lightbar.
                if (data.IndexOf("|") < 0)
                    return false;

                try
                {
                    string[] zone2Parts = data.Split(new char[] { '|' });

                    string[] colorParts1 = zone2Parts[0].Split(new char[] { ',' });

                    int iterredvalue = Convert.ToInt32(colorParts1[0]);
                    int iteXgreenValue = Convert.ToInt32(colorParts1[1]);
                    int iteXblueValue = Convert.ToInt32(colorParts1[2]);

                    FusionLightService.SetZoneColors(3, iterredvalue, iteXgreenValue, iteXblueValue, (Convert.ToInt32(brightnesss[0]) / 2));

                    string[] colorParts2 = zone2Parts[1].Split(new char[] { ',' });

                    iterredvalue = Convert.ToInt32(colorParts2[0]);
                    iteXgreenValue = Convert.ToInt32(colorParts2[1]);
                    iteXblueValue = Convert.ToInt32(colorParts2[2]);

                    FusionLightService.SetZoneColors(4, iterredvalue, iteXgreenValue, iteXblueValue, (Convert.ToInt32(brightnesss[0]) / 2));

                    string[] colorParts3 = zone2Parts[2].Split(new char[] { ',' });

                    iterredvalue = Convert.ToInt32(colorParts3[0]);
                    iteXgreenValue = Convert.ToInt32(colorParts3[1]);
                    iteXblueValue = Convert.ToInt32(colorParts3[2]);

                    FusionLightService.SetZoneColors(5, iterredvalue, iteXgreenValue, iteXblueValue, (Convert.ToInt32(brightnesss[0]) / 2));
                }
                catch
                {
                }
            }
            else if (speeds[0] == speeds[1])
                FusionLightService.UpdateLightEffectZoneRgb_sync(2);
            else
                FusionLightService.UpdateLightEffectZoneRgb();

            // Codes 1 to 7 only; other names fall back to 1.
            int mylightEffect = 1;// Static

            if (lightbarLightEffect == "STATIC")
                mylightEffect = 1;
            else if (lightbarLightEffect == "BREATHING")
                mylightEffect = 2;
            else if (lightbarLightEffect == "WAVE")
                mylightEffect = 3;
            else if (lightbarLightEffect == "NEON")
                mylightEffect = 4;
            else if (lightbarLightEffect == "SUNSET")
                mylightEffect = 5;
            else if (lightbarLightEffect == "SUNSETBREATHING")
                mylightEffect = 6;
            else if (lightbarLightEffect == "SUNSETNEON")
                mylightEffect = 7;

            FusionLightService.myLightbarType = (FusionLightbarEffect)mylightEffect;
            FusionLightService.myLightbarColor = (FusionLightColor)Convert.ToInt32(colors[1]);
            FusionLightService.myLightbarTypeZoneRgb = (FusionLightEffectZoneRgb)mylightEffect;

            // The lightbar speed is inverted onto 1 to 10: "…|30" gives 3 and sends 7, "…|5" gives
            // 0 and sends 10, and "…|100" gives 10 and sends 0, which is raised to 1 below.
            int syncValue = Convert.ToInt32(speeds[1])/10;
            byte myIteBackLightSpeed = (byte)(10 - syncValue);

            // Keeps the converted speed from reaching 0 when the stored speed is 100 to 109.
            if (myIteBackLightSpeed == 0)
                myIteBackLightSpeed = 1;

            // Blocks the calling thread for half a second between the keyboard commands above and
            // the lightbar command; on a UI thread the window is frozen for that time.
            System.Threading.Thread.Sleep(500);
            // Lightbar brightness is halved here, so "…|100" sends 50, while Gen2_Lightbar sends
            // part 1 unchanged.
            FusionController.myIteKeyBoard.SetLightEffect_LightBar((byte)mylightEffect, myIteBackLightSpeed, (byte)(Convert.ToInt32(brightnesss[1])/2), (byte)Convert.ToInt32(colors[1]), (byte)Convert.ToInt32(directions[1]), 0);
            
            return true;
        }

        /// <summary>
        /// Claims the first free slot in ProfileData.xml (Name "null"), writing profileName and
        /// stamping Created and Selected with the current time, and returns that slot's ID.
        /// </summary>
        public static string WriteProfileXml(string profileName)
        {
            // Stays "1" only when Company has no entries; otherwise it is overwritten by each
            // visited entry's ID.
            string result = "1";

            if (!File.Exists("ProfileData.xml"))
            {
                _assembly = Assembly.GetExecutingAssembly();
                using (StreamReader reader = new StreamReader(_assembly.GetManifestResourceStream("KeyboardDomainLogic.Dlls.ProfileData.xml")))
                {
                    using (StreamWriter outfile = new StreamWriter("ProfileData.xml", false))
                    {
                        outfile.Write(reader.ReadToEnd());
                    }
                }
            }

            XmlDocument doc = new XmlDocument();
            doc.Load("ProfileData.xml");

            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;
            bool _isFind = false;

            foreach (XmlElement node in nodes)
            {
                        // Set before the free-slot test, so when no slot is free the loop ends
                        // with the last entry's ID returned although nothing was written.
                        result = node.GetAttribute("ID");
                
                XmlNodeList nList = node.ChildNodes;
                foreach (XmlElement n in nList)
                {
                            // Only the first child named Name with text "null" matters; the inner
                            // break stops the scan of this entry.
                            if (n.Name == "Name" && n.InnerText == "null")
                            {
                                _isFind = true;
                                break;
                            }
                }

                if (_isFind)
                {
                    // The second pass over the same children writes the values; Created and
                    // Selected get the same timestamp, so a new profile sorts as the most recently
                    // selected.
                    foreach (XmlElement n in nList)
                    {
                                if (n.Name == "Name")
                                    n.InnerText = profileName;
                                else if (n.Name == "Created")
                                    n.InnerText = DateTime.Now.ToString("yyyyMMddHHmmss");
                                else if (n.Name == "Selected")
                                    n.InnerText = DateTime.Now.ToString("yyyyMMddHHmmss");
                    }
                    break;
                }
            }
            // Saved in every case, including when no free slot was found.
            doc.Save("ProfileData.xml");
            return result;
        }

        /// <summary>
        /// Frees a profile slot by setting its Name to "null", so WriteProfileXml can reuse it;
        /// LightEffect, Data and the timestamps of the slot are left as they were.
        /// </summary>
        public static void DeleteProfileXml(string profileId)
        {
            if (!File.Exists("ProfileData.xml"))
                return;

            XmlDocument doc = new XmlDocument();

            doc.Load("ProfileData.xml");

            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;

            bool _isFind = false;
            foreach (XmlElement n in nodes)
            {
                        // IDs are compared as strings, so profileId must match the attribute text
                        // exactly.
                        if (n.GetAttribute("ID") == profileId)
                        {
                            XmlNodeList nList = n.ChildNodes;
                            foreach (XmlElement item in nList)
                            {
                                        if (item.Name == "Name")
                                        {
                                            item.InnerText = "null";
                                            _isFind = true;
                                            break;
                                        }
                            }
                        }
                // The outer loop stops after the first matching entry that has a Name child.
                if (_isFind)
                    break;
            }
            doc.Save("ProfileData.xml");
        }

        /// <summary>
        /// Renames the first entry whose ID matches; nothing is created when the ID is missing, and
        /// the file is saved either way.
        /// </summary>
        public static void UpdateProfileName(string profileId, string profileName)
        {
            if (!File.Exists("ProfileData.xml"))
                return;

            XmlDocument doc = new XmlDocument();
            doc.Load("ProfileData.xml");
            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;

            bool _isFind = false;

            foreach (XmlElement item in nodes)
            {
                        if (item.GetAttribute("ID") == profileId)
                        {
                            XmlNodeList nList = item.ChildNodes;
                            foreach (XmlElement n in nList)
                            {
                                        if (n.Name == "Name")
                                        {
                                            n.InnerText = profileName;
                                            _isFind = true;
                                            break;
                                        }
                            }
                        }
                if (_isFind)
                    break;
            }
            doc.Save("ProfileData.xml");
        }
        
        /// <summary>
        /// Saves the keyboard light settings of profile profileIndex; the lightEffect argument is
        /// replaced by the current FusionLightService.GetLightType() number, so the file holds a
        /// number such as "3".
        /// </summary>
        public static void saveCurrentProfileLightEffect(string lightEffect, int color, Byte brightness, Byte speed, Byte direction, int profileIndex)
        {
            if (!File.Exists("ProfileData.xml"))
                return;

            int mylightType = FusionLightService.GetLightType();
            // LoadProfileLightEffect reads these numeric values through its short-text path, where
            // "3" is cast straight to FusionLightEffect.
            lightEffect = mylightType.ToString();

            string result = "1";
            // The ID to match is the index as text: profileIndex 3 matches only ID "3".
            result = profileIndex.ToString();

            XmlDocument doc = new XmlDocument();
            doc.Load("ProfileData.xml");

            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;
            bool _isFind = false;

            foreach (XmlElement item in nodes)
            {
                        if (item.GetAttribute("ID") == result)
                        {
                            XmlNodeList nList = item.ChildNodes;
                            foreach (XmlElement n in nList)
                            {
                                        // Only these five children are written; Name, Created,
                                        // Selected and Data keep their text.
                                        if (n.Name == "LightEffect")
                                            n.InnerText = lightEffect;
                                        else if (n.Name == "Brightness")
                                            n.InnerText = brightness.ToString();
                                        else if (n.Name == "Color")
                                            n.InnerText = color.ToString();
                                        else if (n.Name == "Speed")
                                            n.InnerText = speed.ToString();
                                        else if (n.Name == "Direction")
                                            n.InnerText = direction.ToString();
                            }
                            // Set after the matching entry is written so the outer loop stops;
                            // when no ID matches, the file is saved unchanged.
                            _isFind = true;
                        }
                if (_isFind)
                    break;
            }
            doc.Save("ProfileData.xml");
        }

        /// <summary>
        /// Same as saveCurrentProfileLightEffect but stores the lightEffect argument exactly as
        /// passed, so a name such as "Wave" or a number may end up in the file;
        /// LoadProfileLightEffect accepts both.
        /// </summary>
        public static void saveCurrentProfileLightEffectByUi(string lightEffect, int color, Byte brightness, Byte speed, Byte direction, int profileIndex)
        {
            if (!File.Exists("ProfileData.xml"))
                return;

            string result = "1";
            result = profileIndex.ToString();

            XmlDocument doc = new XmlDocument();
            doc.Load("ProfileData.xml");

            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;
            bool _isFind = false;

            foreach (XmlElement item in nodes)
            {
                        if (item.GetAttribute("ID") == result)
                        {
                            XmlNodeList nList = item.ChildNodes;
                            foreach (XmlElement n in nList)
                            {
                                        if (n.Name == "LightEffect")
                                            n.InnerText = lightEffect;
                                        else if (n.Name == "Brightness")
                                            n.InnerText = brightness.ToString();
                                        else if (n.Name == "Color")
                                            n.InnerText = color.ToString();
                                        else if (n.Name == "Speed")
                                            n.InnerText = speed.ToString();
                                        else if (n.Name == "Direction")
                                            n.InnerText = direction.ToString();
                            }
                            _isFind = true;
                        }
                if (_isFind)
                    break;
            }
            doc.Save("ProfileData.xml");
        }

        /// <summary>
        /// Saves keyboard|lightbar pairs as given strings, e.g. brightness "50|100"; Data is not
        /// touched.
        /// </summary>
        public static void saveCurrentProfileLightEffect_KbLightbar(string lightEffect,string color, string brightness, string speed, string direction, int profileIndex)
        {
            if (!File.Exists("ProfileData.xml"))
                return;


            string result = "1";
            result = profileIndex.ToString();

            XmlDocument doc = new XmlDocument();
            doc.Load("ProfileData.xml");

            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;
            bool _isFind = false;

            foreach (XmlElement item in nodes)
            {
                        if (item.GetAttribute("ID") == result)
                        {
                            XmlNodeList nList = item.ChildNodes;
                            foreach (XmlElement n in nList)
                            {
                                        if (n.Name == "LightEffect")
                                            n.InnerText = lightEffect;
                                        else if (n.Name == "Brightness")
                                            n.InnerText = brightness;
                                        else if (n.Name == "Color")
                                            n.InnerText = color;
                                        else if (n.Name == "Speed")
                                            n.InnerText = speed;
                                        else if (n.Name == "Direction")
                                            n.InnerText = direction;
                            }
                            _isFind = true;
                        }
                if (_isFind)
                    break;
            }
            doc.Save("ProfileData.xml");
        }

        /// <summary>
        /// Saves keyboard|lightbar pairs and replaces Data, keeping a fifth pipe field already
        /// stored there; setupProfileData_GetLastSelected_Id reads that fifth field as a
        /// yyyyMMddHHmmss timestamp.
        /// </summary>
        public static void saveCurrentProfileLightEffect_KbLightbar_Peripherals(string lightEffect, string color, string brightness, string speed, string direction, string myData, int profileIndex)
        {
            if (!File.Exists("ProfileData.xml"))
                return;


            string result = "1";
            result = profileIndex.ToString();

            XmlDocument doc = new XmlDocument();
            doc.Load("ProfileData.xml");

            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;
            bool _isFind = false;

            foreach (XmlElement item in nodes)
            {
                        if (item.GetAttribute("ID") == result)
                        {
                            XmlNodeList nList = item.ChildNodes;
                            foreach (XmlElement n in nList)
                            {
                                        if (n.Name == "LightEffect")
                                            n.InnerText = lightEffect;
                                        else if (n.Name == "Brightness")
                                            n.InnerText = brightness;
                                        else if (n.Name == "Color")
                                            n.InnerText = color;
                                        else if (n.Name == "Speed")
                                            n.InnerText = speed;
                                        else if (n.Name == "Direction")
                                            n.InnerText = direction;
                                        else if (n.Name == "Data")
                                        {
                                            string oriData = n.InnerText;

                                            // If the old Data has five parts ending in a value T,
                                            // the new Data is myData + "|" + T; any other old
                                            // shape is replaced by myData alone.
                                            if (oriData.IndexOf("|") > -1)
                                            {
                                                string[] datas = oriData.Split(new char[] { '|' });


                                                // Preserving the fifth part assumes myData itself
                                                // has four parts, so the result again has five.
                                                if (datas.Length == 5)
                                                    n.InnerText = myData + "|" + datas[4];
                                                else
                                                    n.InnerText = myData;
                                            }
                                            else
                                                n.InnerText = myData;
                                        }
                                        
                            }
                            _isFind = true;
                        }
                if (_isFind)
                    break;
            }
            doc.Save("ProfileData.xml");
        }

        /// <summary>
        /// Same as the Peripherals save except that Data is overwritten with myData completely,
        /// dropping any fifth timestamp part.
        /// </summary>
        public static void saveCurrentProfileLightEffect_ZoneRgbLightbar(string lightEffect, string color, string brightness, string speed, string direction, string myData, int profileIndex)
        {
            if (!File.Exists("ProfileData.xml"))
                return;

            string result = "1";
            result = profileIndex.ToString();

            XmlDocument doc = new XmlDocument();
            doc.Load("ProfileData.xml");

            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;
            bool _isFind = false;

            foreach (XmlElement item in nodes)
            {
                        if (item.GetAttribute("ID") == result)
                        {
                            XmlNodeList nList = item.ChildNodes;
                            foreach (XmlElement n in nList)
                            {
                                        if (n.Name == "LightEffect")
                                            n.InnerText = lightEffect;
                                        else if (n.Name == "Brightness")
                                            n.InnerText = brightness;
                                        else if (n.Name == "Color")
                                            n.InnerText = color;
                                        else if (n.Name == "Speed")
                                            n.InnerText = speed;
                                        else if (n.Name == "Direction")
                                            n.InnerText = direction;
                                        else if (n.Name == "Data")
                                            n.InnerText = myData;
                                        
                            }
                            _isFind = true;
                        }

                if (_isFind)
                    break;
            }

            doc.Save("ProfileData.xml");
        }

        /// <summary>
        /// Loads profile nowProfile from ProfileData.xml; a LightEffect with '|' holds
        /// keyboard|lightbar pairs and is sent as two commands, while a single value is passed on
        /// to LoadProfileLightEffect.
        /// </summary>
        public static void LoadProfileLightEffect_KbLightbar(int nowProfile)
        {
            if (!System.IO.File.Exists("ProfileData.xml"))
                return;

            string result = "1";

            // nowProfile 2 is matched against ID "2".
            result = nowProfile.ToString();

            string myLightType = string.Empty;
            string myDuration = string.Empty;
            string myBright = string.Empty;
            string myColor = string.Empty;
            string myZoneRgbLightType = string.Empty;
            string myDirection = string.Empty;
            string myData = string.Empty;

            XmlDocument doc = new XmlDocument();
            doc.Load("ProfileData.xml");

            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;
            bool isFind = false;

            foreach (XmlElement item in nodes)
            {
                        if (item.GetAttribute("ID") == result)
                        {
                            XmlNodeList nList = item.ChildNodes;
                            foreach (XmlElement n in nList)
                            {
                                        if (n.Name == "LightEffect")
                                            myZoneRgbLightType = n.InnerText;
                                        else if (n.Name == "Brightness")
                                            myBright = n.InnerText;
                                        else if (n.Name == "Color")
                                            myColor = n.InnerText;
                                        else if (n.Name == "Speed")
                                            myDuration = n.InnerText;
                                        else if (n.Name == "Direction")
                                            myDirection = n.InnerText;
                                        else if (n.Name == "Data")
                                            myData = n.InnerText;
                            }
                            isFind = true;
                        }
                if (isFind)
                    break;
            }

            int myBrightnessKeyboard = 50;
            int myBrightnessLightbar = 100;
            int myDirectionKeyboard = 0;
            int myDirectionLightbar = 5;
            int myColorKeyboard = 1;
            int myColorLightbar = 100;
            int myDurationKeyboard = 50;
            int myDurationLightbar = 0;
            int myLightEffectLightbar = 5;

            // A '|' in LightEffect selects the paired format; every other field then has to hold
            // two parts, or a part index throws IndexOutOfRangeException, which is not caught
            // here.
            if (myZoneRgbLightType.IndexOf("|") > -1)
            {
                string[] zoneRgbLightType = myZoneRgbLightType.Split(new char[] { '|' });
                myLightType = zoneRgbLightType[0];
                // Both parts of LightEffect are numbers here, e.g. "3|8" gives keyboard type "3"
                // and lightbar effect 8.
                myLightEffectLightbar = Convert.ToInt32(zoneRgbLightType[1]);

                string[] bright = myBright.Split(new char[] { '|' });
                myBrightnessKeyboard = Convert.ToInt32(bright[0]);
                myBrightnessLightbar = Convert.ToInt32(bright[1]);

                string[] duration = myDuration.Split(new char[] { '|' });
                myDurationKeyboard = Convert.ToInt32(duration[0]);
                myDurationLightbar = Convert.ToInt32(duration[1]);

                string[] direction = myDirection.Split(new char[] { '|' });
                myDirectionKeyboard = Convert.ToInt32(direction[0]);
                myDirectionLightbar = Convert.ToInt32(direction[1]);

                // Negative directions become 0 before the byte casts below, which would otherwise
                // turn -1 into 255.
                if (myDirectionKeyboard < 0)
                    myDirectionKeyboard = 0;

                if (myDirectionLightbar < 0)
                    myDirectionLightbar = 0;

                string[] color = myColor.Split(new char[] { '|' });
                myColorKeyboard = Convert.ToInt32(color[0]);
                myColorLightbar = Convert.ToInt32(color[1]);
            }
            else
            {
                // Without '|' the single-value loader reads the same entry again and applies it to
                // the keyboard only.
                LoadProfileLightEffect(nowProfile);
                return;
            }

            // The keyboard part is cast directly to FusionLightEffect, so it must be numeric;
            // "WAVE|8" throws a FormatException.
            FusionLightService.myLightType = (FusionLightEffect)Convert.ToInt32(myLightType);
   
            // The keyboard command gets part 0 of speed, brightness, color and direction, with 0
            // as the last argument.
            FusionLightService.SetLightEffect_100((byte)FusionLightService.myLightType, (byte)myDurationKeyboard, (byte)myBrightnessKeyboard, (byte)myColorKeyboard, (byte)myDirectionKeyboard,0);

            // Half-second pause on the calling thread between the keyboard and lightbar commands.
            System.Threading.Thread.Sleep(500);

            // The lightbar command gets part 1 of each field.
            FusionLightService.SetLightEffect_LightBar_100((byte)(myLightEffectLightbar), (byte)myDurationLightbar, (byte)myBrightnessLightbar, (byte)myColorLightbar, (byte)myDirectionLightbar, 0);
        }

        /// <summary>
        /// Like LoadProfileLightEffect_KbLightbar but for zone-RGB keyboards: non-Custom effects
        /// may be synced with the lightbar, Custom writes zone colors for zones 3 to 5, and single
        /// values go to LoadProfileLightEffectZoneRgb.
        /// </summary>
        public static void LoadProfileLightEffectZoneRgb_KbLightbar(int nowProfile)
        {
            if (!System.IO.File.Exists("ProfileData.xml"))
                return;

            string result = "1";

            result = nowProfile.ToString();

            string myLightType = string.Empty;
            string myDuration = string.Empty;
            string myBright = string.Empty;
            string myColor = string.Empty;
            string myZoneRgbLightType = string.Empty;
            string myDirection = string.Empty;
            string myData = string.Empty;

            XmlDocument doc = new XmlDocument();
            doc.Load("ProfileData.xml");

            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;
            bool isFind = false;

            foreach (XmlElement item in nodes)
            {
                        if (item.GetAttribute("ID") == result)
                        {
                            XmlNodeList nList = item.ChildNodes;
                            foreach (XmlElement n in nList)
                            {
                                        if (n.Name == "LightEffect")
                                            myZoneRgbLightType = n.InnerText;
                                        else if (n.Name == "Brightness")
                                            myBright = n.InnerText;
                                        else if (n.Name == "Color")
                                            myColor = n.InnerText;
                                        else if (n.Name == "Speed")
                                            myDuration = n.InnerText;
                                        else if (n.Name == "Direction")
                                            myDirection = n.InnerText;
                                        else if (n.Name == "Data")
                                            myData = n.InnerText;
                            }
                            isFind = true;
                        }
                if (isFind)
                    break;
            }

            int myBrightnessKeyboard = 50;
            int myBrightnessLightbar = 100;
            int myDirectionKeyboard = 0;
            int myDirectionLightbar = 5;
            int myColorKeyboard = 1;
            int myColorLightbar = 100;
            int myDurationKeyboard = 50;
            int myDurationLightbar = 0;
            int myLightEffectLightbar = 5;

            if (myZoneRgbLightType.IndexOf("|") > -1)
            {
                string[] zoneRgbLightType = myZoneRgbLightType.Split(new char[] { '|' });
                myLightType = zoneRgbLightType[0];
                myLightEffectLightbar = Convert.ToInt32(zoneRgbLightType[1]);

                string[] bright = myBright.Split(new char[] { '|' });
                myBrightnessKeyboard = Convert.ToInt32(bright[0]);
                myBrightnessLightbar = Convert.ToInt32(bright[1]);

                string[] duration = myDuration.Split(new char[] { '|' });
                myDurationKeyboard = Convert.ToInt32(duration[0]);
                myDurationLightbar = Convert.ToInt32(duration[1]);

                string[] direction = myDirection.Split(new char[] { '|' });
                myDirectionKeyboard = Convert.ToInt32(direction[0]);
                myDirectionLightbar = Convert.ToInt32(direction[1]);

                if (myDirectionKeyboard < 0)
                    myDirectionKeyboard = 0;

                if (myDirectionLightbar < 0)
                    myDirectionLightbar = 0;

                string[] color = myColor.Split(new char[] { '|' });
                myColorKeyboard = Convert.ToInt32(color[0]);
                myColorLightbar = Convert.ToInt32(color[1]);
            }
            else
            {
                LoadProfileLightEffectZoneRgb(nowProfile);
                return;
            }

            // The keyboard part must be a number, which is cast to FusionLightEffectZoneRgb and
            // decides the branch below.
            FusionLightService.myLightTypeZoneRgb = (FusionLightEffectZoneRgb)Convert.ToInt32(myLightType);

            if (FusionLightService.myLightTypeZoneRgb != FusionLightEffectZoneRgb.Custom)
            {
                int myIteSync = 0;
                // Equal keyboard and lightbar speeds turn on sync 2: "50|50" sends 2 and "50|30"
                // sends 0.
                if (myDurationKeyboard == myDurationLightbar)
                    myIteSync = 2;

                FusionLightService.SetLightEffect_100((byte)FusionLightService.myLightTypeZoneRgb, (byte)myDurationKeyboard, (byte)myBrightnessKeyboard, (byte)myColorKeyboard, (byte)myDirectionKeyboard, (byte)myIteSync);

                System.Threading.Thread.Sleep(500);

                // The lightbar command follows the keyboard command after the 500 ms pause, and
                // the method returns without touching zone colors.
                FusionLightService.SetLightEffect_LightBar_100((byte)(myLightEffectLightbar), (byte)myDurationLightbar, (byte)myBrightnessLightbar, (byte)myColorLightbar, (byte)myDirectionLightbar, 0);
                return;
            }

            // Custom with no '|' in Data returns without sending the lightbar command either.
            if (myData.IndexOf("|") < 0)
                return;

            try
            {
                string[] zone2Parts = myData.Split(new char[] { '|' });

                string[] colorParts1 = zone2Parts[0].Split(new char[] { ',' });

                int iterredvalue = Convert.ToInt32(colorParts1[0]);
                int iteXgreenValue = Convert.ToInt32(colorParts1[1]);
                int iteXblueValue = Convert.ToInt32(colorParts1[2]);

                // Custom zones get a fixed brightness of 50 here instead of a value from Data.
                FusionLightService.SetZoneColors(3, iterredvalue, iteXgreenValue, iteXblueValue, 50);

                string[] colorParts2 = zone2Parts[1].Split(new char[] { ',' });

                iterredvalue = Convert.ToInt32(colorParts2[0]);
                iteXgreenValue = Convert.ToInt32(colorParts2[1]);
                iteXblueValue = Convert.ToInt32(colorParts2[2]);

                FusionLightService.SetZoneColors(4, iterredvalue, iteXgreenValue, iteXblueValue, 50);

                string[] colorParts3 = zone2Parts[2].Split(new char[] { ',' });

                iterredvalue = Convert.ToInt32(colorParts3[0]);
                iteXgreenValue = Convert.ToInt32(colorParts3[1]);
                iteXblueValue = Convert.ToInt32(colorParts3[2]);

                FusionLightService.SetZoneColors(5, iterredvalue, iteXgreenValue, iteXblueValue, 50);

                // Sent only if all three triples parse; an exception earlier in the try skips the
                // lightbar command without notice.
                FusionLightService.SetLightEffect_LightBar_100((byte)(myLightEffectLightbar), (byte)myDurationLightbar, (byte)myBrightnessLightbar, (byte)myColorLightbar, (byte)myDirectionLightbar, 0);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same parsing as LoadProfileLightEffectZoneRgb_KbLightbar, but the lightbar goes through
        /// SetLightEffect_LightBar_Peripherals_100, with no sync flag and no pause between the two
        /// commands.
        /// </summary>
        public static void LoadProfileLightEffectZoneRgb_KbLightbar_Peripherals(int nowProfile)
        {
            if (!System.IO.File.Exists("ProfileData.xml"))
                return;

            string result = "1";

            result = nowProfile.ToString();

            string myLightType = string.Empty;
            string myDuration = string.Empty;
            string myBright = string.Empty;
            string myColor = string.Empty;
            string myZoneRgbLightType = string.Empty;
            string myDirection = string.Empty;
            string myData = string.Empty;

            XmlDocument doc = new XmlDocument();
            doc.Load("ProfileData.xml");

            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;
            bool isFind = false;

            foreach (XmlElement item in nodes)
            {
                        if (item.GetAttribute("ID") == result)
                        {
                            XmlNodeList nList = item.ChildNodes;
                            foreach (XmlElement n in nList)
                            {
                                        if (n.Name == "LightEffect")
                                            myZoneRgbLightType = n.InnerText;
                                        else if (n.Name == "Brightness")
                                            myBright = n.InnerText;
                                        else if (n.Name == "Color")
                                            myColor = n.InnerText;
                                        else if (n.Name == "Speed")
                                            myDuration = n.InnerText;
                                        else if (n.Name == "Direction")
                                            myDirection = n.InnerText;
                                        else if (n.Name == "Data")
                                            myData = n.InnerText;
                            }
                            isFind = true;
                        }
                if (isFind)
                    break;
            }

            int myBrightnessKeyboard = 50;
            int myBrightnessLightbar = 100;
            int myDirectionKeyboard = 0;
            int myDirectionLightbar = 5;
            int myColorKeyboard = 1;
            int myColorLightbar = 100;
            int myDurationKeyboard = 50;
            int myDurationLightbar = 0;
            int myLightEffectLightbar = 5;

            if (myZoneRgbLightType.IndexOf("|") > -1)
            {
                string[] zoneRgbLightType = myZoneRgbLightType.Split(new char[] { '|' });
                myLightType = zoneRgbLightType[0];
                myLightEffectLightbar = Convert.ToInt32(zoneRgbLightType[1]);

                string[] bright = myBright.Split(new char[] { '|' });
                myBrightnessKeyboard = Convert.ToInt32(bright[0]);
                myBrightnessLightbar = Convert.ToInt32(bright[1]);

                string[] duration = myDuration.Split(new char[] { '|' });
                myDurationKeyboard = Convert.ToInt32(duration[0]);
                myDurationLightbar = Convert.ToInt32(duration[1]);

                string[] direction = myDirection.Split(new char[] { '|' });
                myDirectionKeyboard = Convert.ToInt32(direction[0]);
                myDirectionLightbar = Convert.ToInt32(direction[1]);

                if (myDirectionKeyboard < 0)
                    myDirectionKeyboard = 0;

                if (myDirectionLightbar < 0)
                    myDirectionLightbar = 0;

                string[] color = myColor.Split(new char[] { '|' });
                myColorKeyboard = Convert.ToInt32(color[0]);
                myColorLightbar = Convert.ToInt32(color[1]);
            }
            else
            {
                LoadProfileLightEffectZoneRgb(nowProfile);
                return;
            }

            FusionLightService.myLightTypeZoneRgb = (FusionLightEffectZoneRgb)Convert.ToInt32(myLightType);

            if (FusionLightService.myLightTypeZoneRgb != FusionLightEffectZoneRgb.Custom)
            {
                // Keyboard and lightbar commands are sent back to back with 0 as the last argument
                // of both.
                FusionLightService.SetLightEffect_100((byte)FusionLightService.myLightTypeZoneRgb, (byte)myDurationKeyboard, (byte)myBrightnessKeyboard, (byte)myColorKeyboard, (byte)myDirectionKeyboard, 0);

                FusionLightService.SetLightEffect_LightBar_Peripherals_100((byte)(myLightEffectLightbar), (byte)myDurationLightbar, (byte)myBrightnessLightbar, (byte)myColorLightbar, (byte)myDirectionLightbar, 0);
                return;
            }

            if (myData.IndexOf("|") < 0)
                return;

            try
            {
                string[] zone2Parts = myData.Split(new char[] { '|' });

                string[] colorParts1 = zone2Parts[0].Split(new char[] { ',' });

                int iterredvalue = Convert.ToInt32(colorParts1[0]);
                int iteXgreenValue = Convert.ToInt32(colorParts1[1]);
                int iteXblueValue = Convert.ToInt32(colorParts1[2]);

                // As in the non-peripheral loader, the Custom zones 3 to 5 get a fixed brightness
                // of 50.
                FusionLightService.SetZoneColors(3, iterredvalue, iteXgreenValue, iteXblueValue, 50);

                string[] colorParts2 = zone2Parts[1].Split(new char[] { ',' });

                iterredvalue = Convert.ToInt32(colorParts2[0]);
                iteXgreenValue = Convert.ToInt32(colorParts2[1]);
                iteXblueValue = Convert.ToInt32(colorParts2[2]);

                FusionLightService.SetZoneColors(4, iterredvalue, iteXgreenValue, iteXblueValue, 50);

                string[] colorParts3 = zone2Parts[2].Split(new char[] { ',' });

                iterredvalue = Convert.ToInt32(colorParts3[0]);
                iteXgreenValue = Convert.ToInt32(colorParts3[1]);
                iteXblueValue = Convert.ToInt32(colorParts3[2]);

                FusionLightService.SetZoneColors(5, iterredvalue, iteXgreenValue, iteXblueValue, 50);

                // Skipped, with no notice, when any Data triple fails to parse.
                FusionLightService.SetLightEffect_LightBar_Peripherals_100((byte)(myLightEffectLightbar), (byte)myDurationLightbar, (byte)myBrightnessLightbar, (byte)myColorLightbar, (byte)myDirectionLightbar,0);                
            }
            catch
            {
            }
        }

        /// <summary>
        /// Saves the current zone-RGB state of profile profileIndex: the zone colors are read back
        /// from the device first, and the lightEffect argument is replaced by the number from
        /// GetLightTypeZoneRgb.
        /// </summary>
        public static void saveCurrentProfileLightEffectZoneRgb(string lightEffect, int color, Byte brightness, Byte speed, Byte direction, int profileIndex)
        {
            if (!File.Exists("ProfileData.xml"))
                return;

            string myData = string.Empty;
            // Custom reads zones 3 to 5 with GetZoneRgbColorsSettingGen2 and other effects read
            // zones 1 to 3; both produce "r,g,b|r,g,b|r,g,b|B", and each read waits 3 × 65 ms
            // before the XML is opened.
            if (FusionLightService.myLightTypeZoneRgb == FusionLightEffectZoneRgb.Custom)
                myData = GetZoneRgbColorsSettingGen2();
            else
            	myData = GetZoneRgbColorsSetting();

            int mylightType = FusionLightService.GetLightTypeZoneRgb();
            // Stored as a number such as "5", which LoadProfileLightEffectZoneRgb casts back
            // directly.
            lightEffect = mylightType.ToString();

            string result = "1";
            result = profileIndex.ToString();

            XmlDocument doc = new XmlDocument();
            doc.Load("ProfileData.xml");

            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;
            bool _isFind = false;

            foreach (XmlElement item in nodes)
            {
                        if (item.GetAttribute("ID") == result)
                        {
                            XmlNodeList nList = item.ChildNodes;
                            foreach (XmlElement n in nList)
                            {
                                        if (n.Name == "LightEffect")
                                            n.InnerText = lightEffect;
                                        else if (n.Name == "Brightness")
                                            n.InnerText = brightness.ToString();
                                        else if (n.Name == "Color")
                                            n.InnerText = color.ToString();
                                        else if (n.Name == "Speed")
                                            n.InnerText = speed.ToString();
                                        else if (n.Name == "Direction")
                                            n.InnerText = direction.ToString();
                                        else if (n.Name == "Data")
                                            n.InnerText = myData;
                            }
                            _isFind = true;
                        }
                if (_isFind)
                    break;
            }
            doc.Save("ProfileData.xml");
        }

        /// <summary>
        /// Saves the zone-RGB state with a brightness per zone: Data gets six parts from
        /// GetZoneRgbColorsSetting_G1_Brightness, which ImportProfileLightEffectZoneRgb and
        /// LoadProfileLightEffectZoneRgb_Gen1_Brightness read back.
        /// </summary>
        public static void saveCurrentProfileLightEffectZoneRgb_G1_Brightness(string lightEffect, int color, Byte brightness, Byte speed, Byte direction, int profileIndex)
        {
            if (!File.Exists("ProfileData.xml"))
                return;

            string myData = string.Empty;
            myData = GetZoneRgbColorsSetting_G1_Brightness();

            int mylightType = FusionLightService.GetLightTypeZoneRgb();
            lightEffect = mylightType.ToString();

            string result = "1";
            result = profileIndex.ToString();

            XmlDocument doc = new XmlDocument();
            doc.Load("ProfileData.xml");

            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;
            bool _isFind = false;

            foreach (XmlElement item in nodes)
            {
                        if (item.GetAttribute("ID") == result)
                        {
                            XmlNodeList nList = item.ChildNodes;
                            foreach (XmlElement n in nList)
                            {
                                        if (n.Name == "LightEffect")
                                            n.InnerText = lightEffect;
                                        else if (n.Name == "Brightness")
                                            n.InnerText = brightness.ToString();
                                        else if (n.Name == "Color")
                                            n.InnerText = color.ToString();
                                        else if (n.Name == "Speed")
                                            n.InnerText = speed.ToString();
                                        else if (n.Name == "Direction")
                                            n.InnerText = direction.ToString();
                                        else if (n.Name == "Data")
                                            n.InnerText = myData;
                            }
                            _isFind = true;
                        }
                if (_isFind)
                    break;
            }
            doc.Save("ProfileData.xml");
        }

        /// <summary>
        /// Reads zones 1, 2 and 3 from the device and returns "r,g,b|r,g,b|r,g,b|B", where B is the
        /// doubled brightness read after zone 1, e.g. "255,0,0|0,255,0|0,0,255|100".
        /// </summary>
        public static string GetZoneRgbColorsSetting()
        {
            string myData = string.Empty;
            // Each zone is requested with GetZoneColor and, after a 65 ms wait, read from the same
            // GetZoneRgbValue slots 3, 4 and 5 (red, green, blue), so every read has to follow its
            // own request or one zone's values would be copied into another.
            FusionLightService.GetZoneColor(1);

            System.Threading.Thread.Sleep(65);

            int iterredvalue = FusionLightService.GetZoneRgbValue(3);
            int iteXgreenValue = FusionLightService.GetZoneRgbValue(4);
            int iteXblueValue = FusionLightService.GetZoneRgbValue(5);
            // Slot 6 is read only after zone 1, so that zone's brightness stands for all three.
            int myBrightness = FusionLightService.GetZoneRgbValue(6);

            string setting1 = iterredvalue.ToString() + "," + iteXgreenValue.ToString() + "," + iteXblueValue.ToString();

            FusionLightService.GetZoneColor(2);

            System.Threading.Thread.Sleep(65);

            iterredvalue = FusionLightService.GetZoneRgbValue(3);
            iteXgreenValue = FusionLightService.GetZoneRgbValue(4);
            iteXblueValue = FusionLightService.GetZoneRgbValue(5);

            string setting2 = iterredvalue.ToString() + "," + iteXgreenValue.ToString() + "," + iteXblueValue.ToString();

            FusionLightService.GetZoneColor(3);

            System.Threading.Thread.Sleep(65);

            iterredvalue = FusionLightService.GetZoneRgbValue(3);
            iteXgreenValue = FusionLightService.GetZoneRgbValue(4);
            iteXblueValue = FusionLightService.GetZoneRgbValue(5);

            string setting3 = iterredvalue.ToString() + "," + iteXgreenValue.ToString() + "," + iteXblueValue.ToString();

            // Brightness is doubled on save and halved by the loaders, so 50 is stored as 100 and
            // applied as 50 again.
            myData = setting1 + "|" + setting2 + "|" + setting3+ "|" + (myBrightness*2).ToString();

            return myData;
        }

		/// <summary>
		/// Like GetZoneRgbColorsSetting but keeps each zone's brightness, giving six parts, e.g.
		/// "…|100|80|60" for device brightness 50, 40 and 30.
		/// </summary>
		public static string GetZoneRgbColorsSetting_G1_Brightness()
        {
            string myData = string.Empty;
            FusionLightService.GetZoneColor(1);

            System.Threading.Thread.Sleep(65);

            int iterredvalue = FusionLightService.GetZoneRgbValue(3);
            int iteXgreenValue = FusionLightService.GetZoneRgbValue(4);
            int iteXblueValue = FusionLightService.GetZoneRgbValue(5);
            int myBrightness = FusionLightService.GetZoneRgbValue(6);

            string setting1 = iterredvalue.ToString() + "," + iteXgreenValue.ToString() + "," + iteXblueValue.ToString();

            FusionLightService.GetZoneColor(2);

            System.Threading.Thread.Sleep(65);

            iterredvalue = FusionLightService.GetZoneRgbValue(3);
            iteXgreenValue = FusionLightService.GetZoneRgbValue(4);
            iteXblueValue = FusionLightService.GetZoneRgbValue(5);
            // Slot 6 is read again after each zone request, so every zone keeps its own
            // brightness.
            int myBrightness2 = FusionLightService.GetZoneRgbValue(6);

            string setting2 = iterredvalue.ToString() + "," + iteXgreenValue.ToString() + "," + iteXblueValue.ToString();

            FusionLightService.GetZoneColor(3);

            System.Threading.Thread.Sleep(65);

            iterredvalue = FusionLightService.GetZoneRgbValue(3);
            iteXgreenValue = FusionLightService.GetZoneRgbValue(4);
            iteXblueValue = FusionLightService.GetZoneRgbValue(5);
            int myBrightness3 = FusionLightService.GetZoneRgbValue(6);

            string setting3 = iterredvalue.ToString() + "," + iteXgreenValue.ToString() + "," + iteXblueValue.ToString();

            // The loaders that accept six parts halve parts 3, 4 and 5 for zones 1, 2 and 3
            // respectively.
            myData = setting1 + "|" + setting2 + "|" + setting3 + "|" + (myBrightness * 2).ToString() + "|"
                + (myBrightness2 * 2).ToString() + "|" + (myBrightness3 * 2).ToString();

            return myData;
        }

        /// <summary>
        /// Reads zones 3, 4 and 5, the zones the Custom loaders write, and returns the same
        /// four-part shape, with the brightness taken from zone 3 and doubled.
        /// </summary>
        public static string GetZoneRgbColorsSettingGen2()
        {
            string myData = string.Empty;
            FusionLightService.GetZoneColor(3);

            System.Threading.Thread.Sleep(65);

            int iterredvalue = FusionLightService.GetZoneRgbValue(3);
            int iteXgreenValue = FusionLightService.GetZoneRgbValue(4);
            int iteXblueValue = FusionLightService.GetZoneRgbValue(5);
            int myBrightness = FusionLightService.GetZoneRgbValue(6);

            string setting1 = iterredvalue.ToString() + "," + iteXgreenValue.ToString() + "," + iteXblueValue.ToString();

            FusionLightService.GetZoneColor(4);

            System.Threading.Thread.Sleep(65);

            iterredvalue = FusionLightService.GetZoneRgbValue(3);
            iteXgreenValue = FusionLightService.GetZoneRgbValue(4);
            iteXblueValue = FusionLightService.GetZoneRgbValue(5);

            string setting2 = iterredvalue.ToString() + "," + iteXgreenValue.ToString() + "," + iteXblueValue.ToString();

            FusionLightService.GetZoneColor(5);

            System.Threading.Thread.Sleep(65);

            iterredvalue = FusionLightService.GetZoneRgbValue(3);
            iteXgreenValue = FusionLightService.GetZoneRgbValue(4);
            iteXblueValue = FusionLightService.GetZoneRgbValue(5);

            string setting3 = iterredvalue.ToString() + "," + iteXgreenValue.ToString() + "," + iteXblueValue.ToString();

            myData = setting1 + "|" + setting2 + "|" + setting3 + "|" + (myBrightness * 2).ToString();

            return myData;
        }

        /// <summary>
        /// Applies profile nowProfile from ProfileData.xml to the keyboard; values are sent as
        /// stored, without the cap and doubling used by ImportProfileLightEffect.
        /// </summary>
        public static void LoadProfileLightEffect(int nowProfile)
        {
            if (!File.Exists("ProfileData.xml"))
                return;

            string result = "1";

            result = nowProfile.ToString();

            // If no entry has this ID the defaults remain, and the empty LightEffect takes the
            // short path below, where Convert.ToInt32("") throws a FormatException.
            string myLightType = string.Empty;
            byte myDuration = 0;
            int myColor = 0;
            byte myDirection = 0;
            byte myBright = 0;

            XmlDocument doc = new XmlDocument();
            doc.Load("ProfileData.xml");

            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;
            bool isFind = false;

            foreach (XmlElement item in nodes)
            {
                if (item.GetAttribute("ID") == result)
                {
                    XmlNodeList nList = item.ChildNodes;
                    foreach (XmlElement n in nList)
                    {
                        if (n.Name == "LightEffect")
                            myLightType = n.InnerText;
                        else if (n.Name == "Brightness")
                            myBright = (byte)Convert.ToInt32(n.InnerText);
                        else if (n.Name == "Color")
                            myColor = Convert.ToInt32(n.InnerText);
                        else if (n.Name == "Speed")
                            myDuration = (byte)Convert.ToInt32(n.InnerText);
                        else if (n.Name == "Direction")
                            myDirection = (byte)Convert.ToInt32(n.InnerText);
                    }

                    isFind = true;
                }
                if (isFind)
                    break;
            }

            // set Led light effect , brightness , etc
            myLightType = myLightType.ToUpper();

            FusionLightService.UpdateLightBrightness(Convert.ToInt32(myBright));
            FusionLightService.UpdateLightSpeed(Convert.ToInt32(myDuration));
            FusionLightService.UpdateLightColor(Convert.ToInt32(myColor));

            // The direction is sent as its decimal text, e.g. "2", and also kept as a byte in
            // FusionLightService.myDirection.
            int lightDirection = myDirection;
            FusionLightService.UpdateLightDirection(lightDirection.ToString());
            FusionLightService.myDirection = (byte)Convert.ToInt32(myDirection);

            // Up to two characters is read as a number, as written by
            // saveCurrentProfileLightEffect: "3" becomes (FusionLightEffect)3; longer text goes
            // through the name chain.
            if (myLightType.Length <= 2)
            {
                FusionLightService.myLightType = (FusionLightEffect)Convert.ToInt32(myLightType);
            }
            else
            {
                // Same name chain as ImportProfileLightEffect; an unknown name leaves myLightType
                // at its earlier value.
                if (myLightType == "STATIC")
                    FusionLightService.myLightType = FusionLightEffect.Static;
                else if (myLightType == "BREATHING")
                    FusionLightService.myLightType = FusionLightEffect.Breathing;
                else if (myLightType == "WAVE")
                    FusionLightService.myLightType = FusionLightEffect.Wave;
                else if (myLightType == "FADE ON KEYPRESS" || myLightType == "FADEONKEYPRESS")
                    FusionLightService.myLightType = FusionLightEffect.FadeOnKeypress;
                else if (myLightType == "MARQUEE")
                    FusionLightService.myLightType = FusionLightEffect.Marquee;
                else if (myLightType == "RIPPLE")
                    FusionLightService.myLightType = FusionLightEffect.Ripple;
                else if (myLightType == "FLASH ON KEYPRESS" || myLightType == "FLASHONKEYPRESS")
                    FusionLightService.myLightType = FusionLightEffect.FlashOnKeypress;
                else if (myLightType == "NEON")
                    FusionLightService.myLightType = FusionLightEffect.Neon;
                else if (myLightType == "RAINBOW MARQUEE" || myLightType == "RAINBOWMARQUEE")
                    FusionLightService.myLightType = FusionLightEffect.RainbowMarquee;
                else if (myLightType == "RAINDROP")
                    FusionLightService.myLightType = FusionLightEffect.RainDrop;
                else if (myLightType == "CIRCLE MARQUEE" || myLightType == "CIRCLEMARQUEE")
                    FusionLightService.myLightType = FusionLightEffect.CircleMarquee;
                else if (myLightType == "HEDGE")
                    FusionLightService.myLightType = FusionLightEffect.Hedge;
                else if (myLightType == "ROTATE")
                    FusionLightService.myLightType = FusionLightEffect.Rotate;
                else if (myLightType == "CUSTOM 1" || myLightType == "CUSTOM1")
                    FusionLightService.myLightType = FusionLightEffect.Custom1;
                else if (myLightType == "CUSTOM 2" || myLightType == "CUSTOM2")
                    FusionLightService.myLightType = FusionLightEffect.Custom2;
                else if (myLightType == "CUSTOM 3" || myLightType == "CUSTOM3")
                    FusionLightService.myLightType = FusionLightEffect.Custom3;
                else if (myLightType == "CUSTOM 4" || myLightType == "CUSTOM4")
                    FusionLightService.myLightType = FusionLightEffect.Custom4;
                else if (myLightType == "CUSTOM 5" || myLightType == "CUSTOM5")
                    FusionLightService.myLightType = FusionLightEffect.Custom5;
            }
            FusionLightService.UpdateLightEffect();
        }

        /// <summary>
        /// Applies a zone-RGB profile: non-Custom effects go out as one SetLightEffect_100 command,
        /// and Custom writes Data's three triples to zones 3 to 5.
        /// </summary>
        public static void LoadProfileLightEffectZoneRgb(int nowProfile)
        {
            if (!System.IO.File.Exists("ProfileData.xml"))
                return;

            string result = "1";

            result = nowProfile.ToString();

            string myLightType = string.Empty;
            byte myDuration = 0;
            int myColor = 0;
            byte myBright = 0;
            string myData = string.Empty;

            XmlDocument doc = new XmlDocument();
            doc.Load("ProfileData.xml");

            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;
            bool isFind = false;

            foreach (XmlElement item in nodes)
            {
                        if (item.GetAttribute("ID") == result)
                        {
                            XmlNodeList nList = item.ChildNodes;
                            foreach (XmlElement n in nList)
                            {
                                        if (n.Name == "LightEffect")
                                            myLightType = n.InnerText;
                                        else if (n.Name == "Brightness")
                                            myBright = (byte)Convert.ToInt32(n.InnerText);
                                        else if (n.Name == "Color")
                                            myColor = Convert.ToInt32(n.InnerText);
                                        else if (n.Name == "Speed")
                                            myDuration = (byte)Convert.ToInt32(n.InnerText);
                                        else if (n.Name == "Direction")
                                            Convert.ToInt32(n.InnerText);
                                        else if (n.Name == "Data")
                                            myData = n.InnerText;
                            }
                            isFind = true;
                        }
                if (isFind)
                    break;
            }

            // LightEffect must be numeric here; a name such as "WAVE" or a missing ID throws a
            // FormatException that is not caught.
            FusionLightService.myLightTypeZoneRgb = (FusionLightEffectZoneRgb)Convert.ToInt32(myLightType);

            if (FusionLightService.myLightTypeZoneRgb != FusionLightEffectZoneRgb.Custom)
            {
                // Direction is fixed at 1 and the last argument at 0; the stored Direction is
                // parsed above but not used.
                FusionLightService.SetLightEffect_100((byte)FusionLightService.myLightTypeZoneRgb, myDuration, myBright, (byte)Convert.ToInt32(myColor), 1, 0);

                // Brightness and speed are also handed to the FusionLightService setters after the
                // command, with the same stored values.
                FusionLightService.UpdateLightBrightness(Convert.ToInt32(myBright));
                FusionLightService.UpdateLightSpeed(Convert.ToInt32(myDuration));

                return;
            }

            if (myData.IndexOf("|") < 0)
                return;

            try
            {
                string[] zone2Parts = myData.Split(new char[] { '|' });

                string[] colorParts1 = zone2Parts[0].Split(new char[] { ',' });

                int iterredvalue = Convert.ToInt32(colorParts1[0]);
                int iteXgreenValue = Convert.ToInt32(colorParts1[1]);
                int iteXblueValue = Convert.ToInt32(colorParts1[2]);

                // Each Custom zone gets half of Data part 3, e.g. "…|100" gives 50.
                FusionLightService.SetZoneColors(3, iterredvalue, iteXgreenValue, iteXblueValue, (Convert.ToInt32(zone2Parts[3]) / 2));

                string[] colorParts2 = zone2Parts[1].Split(new char[] { ',' });

                iterredvalue = Convert.ToInt32(colorParts2[0]);
                iteXgreenValue = Convert.ToInt32(colorParts2[1]);
                iteXblueValue = Convert.ToInt32(colorParts2[2]);

                FusionLightService.SetZoneColors(4, iterredvalue, iteXgreenValue, iteXblueValue, (Convert.ToInt32(zone2Parts[3]) / 2));

                string[] colorParts3 = zone2Parts[2].Split(new char[] { ',' });

                iterredvalue = Convert.ToInt32(colorParts3[0]);
                iteXgreenValue = Convert.ToInt32(colorParts3[1]);
                iteXblueValue = Convert.ToInt32(colorParts3[2]);

                FusionLightService.SetZoneColors(5, iterredvalue, iteXgreenValue, iteXblueValue, (Convert.ToInt32(zone2Parts[3]) / 2));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads a first-generation zone profile: only LightEffect and Data are used, the three
        /// triples go to zones 1 to 3, and the overall brightness is then switched fully on or off;
        /// no effect command is sent.
        /// </summary>
        public static void LoadProfileLightEffectZoneRgb_Gen1(int nowProfile)
        {
            if (!System.IO.File.Exists("ProfileData.xml"))
                return;

            string result = "1";

            result = nowProfile.ToString();

            string myLightType = string.Empty;

            string myData = string.Empty;

            XmlDocument doc = new XmlDocument();
            doc.Load("ProfileData.xml");

            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;
            bool isFind = false;

            foreach (XmlElement item in nodes)
            {
                if (item.GetAttribute("ID") == result)
                {
                    XmlNodeList nList = item.ChildNodes;
                    foreach (XmlElement n in nList)
                    {
                        if (n.Name == "LightEffect")
                            myLightType = n.InnerText;
                        else if (n.Name == "Brightness")
                            Convert.ToInt32(n.InnerText);
                        else if (n.Name == "Color")
                            Convert.ToInt32(n.InnerText);
                        else if (n.Name == "Speed")
                            Convert.ToInt32(n.InnerText);
                        else if (n.Name == "Direction")
                            Convert.ToInt32(n.InnerText);
                        else if (n.Name == "Data")
                            myData = n.InnerText;
                    }
                    isFind = true;
                }
                if (isFind)
                    break;
            }

            // Sets the effect number in shared state only; a non-numeric LightEffect throws before
            // Data is checked.
            FusionLightService.myLightTypeZoneRgb = (FusionLightEffectZoneRgb)Convert.ToInt32(myLightType);

            // Without '|' in Data only the effect number above changes.
            if (myData.IndexOf("|") < 0)
                return;

            try
            {
                string[] zone2Parts = myData.Split(new char[] { '|' });

                string[] colorParts1 = zone2Parts[0].Split(new char[] { ',' });

                int iterredvalue = Convert.ToInt32(colorParts1[0]);
                int iteXgreenValue = Convert.ToInt32(colorParts1[1]);
                int iteXblueValue = Convert.ToInt32(colorParts1[2]);

                FusionLightService.SetZoneColors(1, iterredvalue, iteXgreenValue, iteXblueValue, (Convert.ToInt32(zone2Parts[3]) / 2));

                string[] colorParts2 = zone2Parts[1].Split(new char[] { ',' });

                iterredvalue = Convert.ToInt32(colorParts2[0]);
                iteXgreenValue = Convert.ToInt32(colorParts2[1]);
                iteXblueValue = Convert.ToInt32(colorParts2[2]);

                FusionLightService.SetZoneColors(2, iterredvalue, iteXgreenValue, iteXblueValue, (Convert.ToInt32(zone2Parts[3]) / 2));

                string[] colorParts3 = zone2Parts[2].Split(new char[] { ',' });

                iterredvalue = Convert.ToInt32(colorParts3[0]);
                iteXgreenValue = Convert.ToInt32(colorParts3[1]);
                iteXblueValue = Convert.ToInt32(colorParts3[2]);

                FusionLightService.SetZoneColors(3, iterredvalue, iteXgreenValue, iteXblueValue, (Convert.ToInt32(zone2Parts[3]) / 2));

                // Data part 3 of "…|0" gives 0 to every zone and then brightness 0, while "…|60"
                // gives 30 to every zone and then brightness 100.
                if (Convert.ToInt32(zone2Parts[3]) == 0)
                    FusionLightService.UpdateLightBrightness(0);
                else
                    FusionLightService.UpdateLightBrightness(100);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same as LoadProfileLightEffectZoneRgb_Gen1, but with six Data parts each zone takes its
        /// own brightness, and the final on/off brightness step is not done.
        /// </summary>
        public static void LoadProfileLightEffectZoneRgb_Gen1_Brightness(int nowProfile)
        {
            if (!System.IO.File.Exists("ProfileData.xml"))
                return;

            string result = "1";

            result = nowProfile.ToString();

            string myLightType = string.Empty;

            string myData = string.Empty;

            XmlDocument doc = new XmlDocument();
            doc.Load("ProfileData.xml");

            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;
            bool isFind = false;

            foreach (XmlElement item in nodes)
            {
                        if (item.GetAttribute("ID") == result)
                        {
                            XmlNodeList nList = item.ChildNodes;
                            foreach (XmlElement n in nList)
                            {
                                        if (n.Name == "LightEffect")
                                            myLightType = n.InnerText;
                                        else if (n.Name == "Brightness")
                                            Convert.ToInt32(n.InnerText);
                                        else if (n.Name == "Color")
                                            Convert.ToInt32(n.InnerText);
                                        else if (n.Name == "Speed")
                                            Convert.ToInt32(n.InnerText);
                                        else if (n.Name == "Direction")
                                            Convert.ToInt32(n.InnerText);
                                        else if (n.Name == "Data")
                                            myData = n.InnerText;
                            }
                            isFind = true;
                        }
                if (isFind)
                    break;
            }

            FusionLightService.myLightTypeZoneRgb = (FusionLightEffectZoneRgb)Convert.ToInt32(myLightType);

            if (myData.IndexOf("|") < 0)
                return;

            try
            {
                string[] zone2Parts = myData.Split(new char[] { '|' });

                string[] colorParts1 = zone2Parts[0].Split(new char[] { ',' });

                int iterredvalue = Convert.ToInt32(colorParts1[0]);
                int iteXgreenValue = Convert.ToInt32(colorParts1[1]);
                int iteXblueValue = Convert.ToInt32(colorParts1[2]);

                // Zone 1 reads part 3 either way; zones 2 and 3 read parts 4 and 5 only when Data
                // has exactly six parts.
                if (zone2Parts.Count() == 6)
                    FusionLightService.SetZoneColors(1, iterredvalue, iteXgreenValue, iteXblueValue, (Convert.ToInt32(zone2Parts[3]) / 2));
                else
                    FusionLightService.SetZoneColors(1, iterredvalue, iteXgreenValue, iteXblueValue, (Convert.ToInt32(zone2Parts[3]) / 2));

                string[] colorParts2 = zone2Parts[1].Split(new char[] { ',' });

                iterredvalue = Convert.ToInt32(colorParts2[0]);
                iteXgreenValue = Convert.ToInt32(colorParts2[1]);
                iteXblueValue = Convert.ToInt32(colorParts2[2]);

                if (zone2Parts.Count() == 6)
                    FusionLightService.SetZoneColors(2, iterredvalue, iteXgreenValue, iteXblueValue, (Convert.ToInt32(zone2Parts[4]) / 2));
                else
                    FusionLightService.SetZoneColors(2, iterredvalue, iteXgreenValue, iteXblueValue, (Convert.ToInt32(zone2Parts[3]) / 2));

                string[] colorParts3 = zone2Parts[2].Split(new char[] { ',' });

                iterredvalue = Convert.ToInt32(colorParts3[0]);
                iteXgreenValue = Convert.ToInt32(colorParts3[1]);
                iteXblueValue = Convert.ToInt32(colorParts3[2]);

                if (zone2Parts.Count() == 6)
                    FusionLightService.SetZoneColors(3, iterredvalue, iteXgreenValue, iteXblueValue, (Convert.ToInt32(zone2Parts[5]) / 2));
                else
                    FusionLightService.SetZoneColors(3, iterredvalue, iteXgreenValue, iteXblueValue, (Convert.ToInt32(zone2Parts[3]) / 2));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Rebuilds FusionController._ProfilesSelected from the named profiles, each stamped with
        /// Selected, else the fifth Data part, else Created, sorts them in time order and returns
        /// the ID of the latest; returns "1" when the file is missing, empty or unreadable.
        /// </summary>
        public static string setupProfileData_GetLastSelected_Id()
        {
            if (!File.Exists("ProfileData.xml")) return "1";

            string result = "1";
            try
            {
                BitmapImage bitmap = null;
                int cnt = 0;
                string strFormat = "yyyyMMddHHmmss";
                string strSelecteda = string.Empty, strSelected = string.Empty;
                DateTime appliedDatea = DateTime.Now, appliedDate = DateTime.Now;
                string createdDate = string.Empty;
                DateTime createdAt = DateTime.Now;

                XmlDocument doc = new XmlDocument();
                doc.Load("ProfileData.xml");
                XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;
                // Cleared before parsing, so each call rebuilds the list from the file.
                FusionController._ProfilesSelected.Clear();

                foreach (XmlElement item in nodes)
                {
                    string id = item.GetAttribute("ID");
                    XmlNodeList nList = item.ChildNodes;
                    string name = string.Empty;
                    string keysTmp = string.Empty;

                    foreach (XmlElement nItem in nList)
                    {
                        if (nItem.Name == "Content")
                        {
                            if (nItem.InnerText == "null")
                            {
                            }
                        }
                        else if (nItem.Name == "Name")
                        {
                            // Unnamed (free) slots are skipped; cnt counts named profiles only and
                            // gives each its position as a string.
                            if (nItem.InnerText != "null")
                            {
                                name = nItem.InnerText;
                                cnt++;
                            }
                        }
                        else if (nItem.Name == "Keys")
                        {
                        }
                        else if (nItem.Name == "Selected")
                        {
                            if (nItem.InnerText != "null")
                            {
                                strSelected = nItem.InnerText;

                                // ParseExact with yyyyMMddHHmmss throws on other text; the outer
                                // catch writes the message to the console, ends the scan with a
                                // partial list and returns "1".
                                appliedDate = DateTime.ParseExact(strSelected, strFormat, null);
                            }
                        }
                        else if (nItem.Name == "Created")
                        {
                            // Created has no "null" test, so a Created of "null" throws and ends
                            // the scan the same way.
                            appliedDatea = DateTime.ParseExact(nItem.InnerText, strFormat, null);
                        }
                        else if (nItem.Name == "Data")
                        {
                            // The inner try keeps a malformed fifth Data part from ending the
                            // scan; the profile falls back to Created.
                            try
                            {
                                string strCelar1 = nItem.InnerText;
                                if (strCelar1.IndexOf("|") > -1)
                                {
                                    string[] datas = strCelar1.Split(new char[] { '|' });

                                    // Only five-part Data, as kept by
                                    // saveCurrentProfileLightEffect_KbLightbar_Peripherals,
                                    // carries the fallback timestamp.
                                    if (datas.Length == 5)
                                    {
                                        createdDate = datas[4];

                                        createdAt = DateTime.ParseExact(createdDate, strFormat, null);
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }

                    // Selected wins over the Data timestamp, which wins over Created; the three
                    // markers are reset after each named profile.
                    if (name.Length > 0)
                    {
                        if (strSelected != string.Empty)
                        {
                            // Arguments: running count, name, a null bitmap, empty keys, the ID
                            // and the chosen timestamp.
                            FusionController._ProfilesSelected.Add(new HotkeyMacroDateTime(cnt.ToString(), name, bitmap, keysTmp, id, appliedDate));
                        }
                        else if (createdDate != string.Empty)
                        {
                            FusionController._ProfilesSelected.Add(new HotkeyMacroDateTime(cnt.ToString(), name, bitmap, keysTmp, id, createdAt));
                        }
                        else
                        {
                            FusionController._ProfilesSelected.Add(new HotkeyMacroDateTime(cnt.ToString(), name, bitmap, keysTmp, id, appliedDatea));
                        }

                        strSelected = string.Empty;
                        strSelecteda = string.Empty;
                        createdDate = string.Empty;
                    }
                }

                if (FusionController._ProfilesSelected.Count > 0)
                {
                    // _Profiles2 keeps the unsorted collection; _ProfilesSelected is replaced by a
                    // new sorted ObservableCollection, so code holding the old instance still sees
                    // the unsorted list.
                    FusionController._Profiles2 = FusionController._ProfilesSelected;

                    FusionController._ProfilesSelected = new ObservableCollection<HotkeyMacroDateTime>(hourly(FusionController._Profiles2.ToList()).ToList());

                    // Walks to the last element of the ascending list, the latest timestamp: for
                    // timestamps t1 < t2 < t3 the ID of t3 is returned.
                    int myTempIndex = FusionController._ProfilesSelected.Count - 1;
                    int counter = 0;
                    foreach (var m in FusionController._ProfilesSelected)
                    {
                        if (counter == myTempIndex)
                        {
                            result = m.Id;
                            break;
                        }

                        counter++;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return result;
        }

		/// <summary>
		/// Rebuilds FusionController._Profiles from named profiles stamped with Created, sorts
		/// them, appends their titles to FusionController.listOfProfiles, and returns the count of
		/// all entries, free slots included.
		/// </summary>
		public static int setupProfileData()
        {
            // With no file the fixed count 5 is returned and the lists are left untouched.
            if (!File.Exists("ProfileData.xml")) return 5;

            int profileTotalCounter = 0;
            try
            {
                BitmapImage bitmap = null;
                int cnt = 0;
                string strFormat = "yyyyMMddHHmmss";
                string strSelected = string.Empty;
                DateTime appliedDate = DateTime.Now;

                XmlDocument doc = new XmlDocument();
                doc.Load("ProfileData.xml");
                XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;
                FusionController._Profiles.Clear();

                foreach (XmlElement item in nodes)
                {
                    // Counted before the Name check, so free slots count too: two named and three
                    // "null" entries return 5.
                    profileTotalCounter++;
                    string id = item.GetAttribute("ID");
                    XmlNodeList nList = item.ChildNodes;
                    string name = string.Empty;
                    string keysTmp = string.Empty;

                    foreach (XmlElement n in nList)
                    {
                        if (n.Name == "Content")
                        {
                            if (n.InnerText == "null")
                            {
                            }
                        }
                        else if (n.Name == "Name")
                        {
                            if (n.InnerText != "null")
                            {
                                name = n.InnerText;
                                cnt++;
                            }
                        }
                        else if (n.Name == "Keys")
                        {
                        }
                        else if (n.Name == "Created")
                        {
                            // The "null" check lets a free slot's Created stay unparsed; other
                            // malformed text throws and ends the scan through the catch below.
                            if (n.InnerText != "null")
                            {
                                appliedDate = DateTime.ParseExact(n.InnerText, strFormat, null);
                            }
                        }
                    }

                    if (name.Length > 0)
                    {
                        FusionController._Profiles.Add(new HotkeyMacroDateTime(cnt.ToString(), name, bitmap, keysTmp, id, appliedDate));
                    }
                }

                if (FusionController._Profiles.Count > 0)
                {
                    FusionController._Profiles1 = FusionController._Profiles;

                    // Titles are appended in ascending Created order; on an exception the count
                    // reached so far is returned.
                    FusionController._Profiles = new ObservableCollection<HotkeyMacroDateTime>(hourly(FusionController._Profiles1.ToList()).ToList());

                    foreach (var m in FusionController._Profiles)
                    {
                        FusionController.listOfProfiles.Add(m.Title);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return profileTotalCounter;
        }

        /// <summary>
        /// Sorting by year, then date, then time of day gives ascending order of the full Created
        /// value; OrderBy is stable, so equal timestamps keep their order from the file.
        /// </summary>
        public static IEnumerable<HotkeyMacroDateTime> hourly(IList<HotkeyMacroDateTime> readings)
        {
            return readings.OrderBy(x => x.Created.Year).ThenBy(x => x.Created.Date).ThenBy(x => x.Created.TimeOfDay);
        }

        /// <summary>
        /// Returns the Enable text of the first macro whose ID matches, or an empty string when the
        /// file, the ID or the Enable child is missing; unlike GetMacroMode it does not seed the
        /// file and its default is "".
        /// </summary>
        public static string LoadModeFromXml(int macroIndex)
        {
            if (!File.Exists("MacroDB.xml")) return string.Empty;

            string result = string.Empty;

            XmlDocument doc = new XmlDocument();
            doc.Load("MacroDB.xml");
            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;

            foreach (XmlElement item in nodes)
            {
                string id = item.GetAttribute("ID");

                if (macroIndex.ToString() == id)
                {
                    XmlNodeList nList = item.ChildNodes;

                    foreach (XmlElement nItem in nList)
                    {
                        if (nItem.Name == "Enable")
                        {
                            result = nItem.InnerText;
                            break;
                        }
                    }
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the Content text of the first macro whose ID matches, or an empty string when
        /// the file or entry is missing.
        /// </summary>
        public static string LoadMacroDetailsFromXml(int macroIndex)
        {
            if (!System.IO.File.Exists("MacroDB.xml"))
                return string.Empty;

            string macroDetails = string.Empty;

            XmlDocument doc = new XmlDocument();
            doc.Load("MacroDB.xml");
            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;

            foreach (XmlElement item in nodes)
            {
                string id = item.GetAttribute("ID");

                if (macroIndex.ToString() == id)
                {
                    XmlNodeList nList = item.ChildNodes;

                    foreach (XmlElement nItem in nList)
                    {
                        if (nItem.Name == "Content")
                        {
                            macroDetails = nItem.InnerText;
                            break;
                        }
                    }
                    break;
                }
            }

            return macroDetails;
        }

        /// <summary>
        /// Same lookup as LoadMacroDetailsFromXml, returning the first matching entry's Content or
        /// an empty string.
        /// </summary>
        public static string LoadMacroDetails(int macroIndex)
        {
            if (!File.Exists("MacroDB.xml")) return string.Empty;

            string macroDetails = string.Empty;

            XmlDocument doc = new XmlDocument();
            doc.Load("MacroDB.xml");
            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;

            foreach (XmlElement item in nodes)
            {
                string id = item.GetAttribute("ID");

                if (macroIndex.ToString() == id)
                {
                    XmlNodeList nList = item.ChildNodes;

                    foreach (XmlElement nItem in nList)
                    {
                        if (nItem.Name == "Content")
                        {
                            macroDetails = nItem.InnerText;
                            break;
                        }
                    }
                    break;
                }
            }

            return macroDetails;
        }

        /// <summary>
        /// Frees a macro slot by setting Name to "null", so GetNewMacroIndex can reuse it; Content
        /// and Enable stay in the file, and true is returned whenever the file exists, even if no
        /// ID matched.
        /// </summary>
        public static bool DeleteSelectedMacro(string macroIndex)
        {
            if (!File.Exists("MacroDB.xml")) return false;

            XmlDocument doc = new XmlDocument();
            doc.Load("MacroDB.xml");
            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;

            foreach (XmlElement item in nodes)
            {
                string id = item.GetAttribute("ID");

                if (macroIndex == id)
                {
                    XmlNodeList nList = item.ChildNodes;

                    foreach (XmlElement nItem in nList)
                    {
                        if (nItem.Name == "Name")
                        {
                            nItem.InnerText = "null";
                            break;
                        }
                    }
                    break;
                }
            }

            doc.Save("MacroDB.xml");

            return true;
        }

        /// <summary>
        /// Matrix counterpart of setupProfileData_GetLastSelected_Id over ProfileMatrixData.xml and
        /// FusionController._ProfilesMatrixSelected; the middle fallback timestamp comes from the
        /// Direction element rather than from Data.
        /// </summary>
        public static string setupProfileMatrixData_GetLastSelected_Id()
        {
            if (!File.Exists("ProfileMatrixData.xml")) return "1";

            string result = "1";
            try
            {
                BitmapImage bitmap = null;
                int cnt = 0;
                string strFormat = "yyyyMMddHHmmss";
                string strSelected = string.Empty, strSelecteda = string.Empty;
                DateTime appliedDate = DateTime.Now, appliedDatea = DateTime.Now;
                string createdDate = string.Empty;
                DateTime createdAt = DateTime.Now;

                XmlDocument doc = new XmlDocument();
                doc.Load("ProfileMatrixData.xml");
                XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;
                FusionController._ProfilesMatrixSelected.Clear();

                foreach (XmlElement item in nodes)
                {
                    string id = item.GetAttribute("ID");
                    XmlNodeList nList = item.ChildNodes;
                    string name = string.Empty;
                    string keysTmp = string.Empty;

                    foreach (XmlElement nItem in nList)
                    {
                        if (nItem.Name == "Content")
                        {
                            if (nItem.InnerText == "null")
                            {
                            }
                        }
                        else if (nItem.Name == "Name")
                        {
                            if (nItem.InnerText != "null")
                            {
                                name = nItem.InnerText;
                                cnt++;
                            }
                        }
                        else if (nItem.Name == "Keys")
                        {
                        }
                        else if (nItem.Name == "Selected")
                        {
                            if (nItem.InnerText != "null")
                            {
                                strSelected = nItem.InnerText;

                                appliedDate = DateTime.ParseExact(strSelected, strFormat, null);
                            }
                        }
                        else if (nItem.Name == "Created")
                        {
                            appliedDatea = DateTime.ParseExact(nItem.InnerText, strFormat, null);
                        }
                        else if (nItem.Name == "Direction")
                        {
                            // A Direction that does not parse as yyyyMMddHHmmss is ignored here
                            // instead of ending the scan.
                            try
                            {
                                createdDate = nItem.InnerText;

                                createdAt = DateTime.ParseExact(createdDate, strFormat, null);
                            }
                            catch
                            {
                            }
                        }
                    }

                    // Selected wins over the Direction timestamp, which wins over Created.
                    if (name.Length > 0)
                    {
                        if (strSelected != string.Empty)
                        {
                            FusionController._ProfilesMatrixSelected.Add(new HotkeyMacroDateTime(cnt.ToString(), name, bitmap, keysTmp, id, appliedDate));
                        }
                        else if (createdDate != string.Empty)
                        {
                            FusionController._ProfilesMatrixSelected.Add(new HotkeyMacroDateTime(cnt.ToString(), name, bitmap, keysTmp, id, createdAt));
                        }
                        else
                        {
                            FusionController._ProfilesMatrixSelected.Add(new HotkeyMacroDateTime(cnt.ToString(), name, bitmap, keysTmp, id, appliedDatea));
                        }

                        strSelected = string.Empty;
                        strSelecteda = string.Empty;
                        createdDate = string.Empty;
                    }
                }

                // The matrix list is sorted, and an ID picked, only when it has at least one
                // profile. With no profiles, "1" is returned.
                if (FusionController._ProfilesMatrixSelected.Count > 0)
                {
                    FusionController._ProfilesMatrix2 = FusionController._ProfilesMatrixSelected;

                    FusionController._ProfilesMatrixSelected = new ObservableCollection<HotkeyMacroDateTime>(hourly(FusionController._ProfilesMatrix2.ToList()).ToList());

                    int myTempIndex = FusionController._ProfilesMatrixSelected.Count - 1;
                    int counter = 0;
                    foreach (var m in FusionController._ProfilesMatrixSelected)
                    {
                        if (counter == myTempIndex)
                        {
                            result = m.Id;
                            break;
                        }

                        counter++;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Matrix counterpart of setupProfileData: rebuilds FusionController._ProfilesMatrix and
        /// returns the count of all entries; no title list is filled.
        /// </summary>
        public static int setupProfileMatrixData()
        {
            // With no file the fixed count 10 is returned.
            if (!File.Exists("ProfileMatrixData.xml")) return 10;

            int profileTotalCounter = 0;
            try
            {
                BitmapImage bitmap = null;
                int cnt = 0;
                string strFormat = "yyyyMMddHHmmss";
                string strSelected = string.Empty;
                DateTime appliedDate = DateTime.Now;

                XmlDocument doc = new XmlDocument();
                doc.Load("ProfileMatrixData.xml");
                XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;
                FusionController._ProfilesMatrix.Clear();

                foreach (XmlElement item in nodes)
                {
                    profileTotalCounter++;
                    string id = item.GetAttribute("ID");
                    XmlNodeList nList = item.ChildNodes;
                    string name = string.Empty;
                    string keysTmp = string.Empty;

                    foreach (XmlElement n in nList)
                    {
                        if (n.Name == "Content")
                        {
                            if (n.InnerText == "null")
                            {
                            }
                        }
                        else if (n.Name == "Name")
                        {
                            if (n.InnerText != "null")
                            {
                                name = n.InnerText;
                                cnt++;
                            }
                        }
                        else if (n.Name == "Keys")
                        {
                        }
                        else if (n.Name == "Created")
                        {
                            if (n.InnerText != "null")
                            {
                                appliedDate = DateTime.ParseExact(n.InnerText, strFormat, null);
                            }
                        }
                    }

                    if (name.Length > 0)
                    {
                        FusionController._ProfilesMatrix.Add(new HotkeyMacroDateTime(cnt.ToString(), name, bitmap, keysTmp, id, appliedDate));
                    }
                }

                // Sorting is done only with two or more named profiles; a single profile is kept
                // as built.
                if (FusionController._ProfilesMatrix.Count > 1)
                {
                    FusionController._Profiles1Matrix = FusionController._ProfilesMatrix;

                    FusionController._ProfilesMatrix = new ObservableCollection<HotkeyMacroDateTime>(hourly(FusionController._Profiles1Matrix.ToList()).ToList());
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return profileTotalCounter;
        }

        /// <summary>
        /// Seeds ProfileMatrixData.xml from its template if missing and returns the ID of the first
        /// free slot without writing anything; with no free slot the last entry's ID is returned,
        /// and "" when Company has no entries.
        /// </summary>
        public static string FindNewAddProfileMatrixXml(string profileName)
        {
            if (!File.Exists("ProfileMatrixData.xml"))
            {
                _assembly = Assembly.GetExecutingAssembly();
                using (StreamReader reader = new StreamReader(_assembly.GetManifestResourceStream("KeyboardDomainLogic.Dlls.ProfileMatrixData.xml")))
                {
                    using (StreamWriter outfile = new StreamWriter("ProfileMatrixData.xml", false))
                    {
                        outfile.Write(reader.ReadToEnd());
                    }
                }
            }

            string result = string.Empty;

            XmlDocument doc = new XmlDocument();
            doc.Load("ProfileMatrixData.xml");
            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;

            bool _isFind = false;

            foreach (XmlElement item in nodes)
            {
                result = item.GetAttribute("ID");

                XmlNodeList nList = item.ChildNodes;

                foreach (XmlElement n in nList)
                {
                        if (n.Name == "Name" && n.InnerText == "null")
                        {
                            _isFind = true;
                            break;
                        }
                }

                if (_isFind)
                    break;
            }

            return result;
        }

        /// <summary>
        /// Renames the first matrix profile whose ID matches; the file is saved even when none
        /// does.
        /// </summary>
        public static void UpdateProfileMatrixName(string profileId, string profileName)
        {
            if (!File.Exists("ProfileMatrixData.xml")) return;

            XmlDocument doc = new XmlDocument();
            doc.Load("ProfileMatrixData.xml");
            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;

            bool _isFind = false;

            foreach (XmlElement item in nodes)
            {
                if (item.GetAttribute("ID") == profileId)
                {
                    XmlNodeList nList = item.ChildNodes;

                    foreach (XmlElement n in nList)
                    {
                        if (n.Name == "Name")
                        {
                            n.InnerText = profileName;
                                _isFind = true;
                                break;
                        }
                    }
                }
                if (_isFind)
                    break;
            }

            doc.Save("ProfileMatrixData.xml");
        }

        /// <summary>
        /// Frees a matrix profile slot by setting its Name to "null", the marker
        /// FindNewAddProfileMatrixXml looks for.
        /// </summary>
        public static void DeleteProfileMatrixXml(string profileId)
        {
            if (!File.Exists("ProfileMatrixData.xml")) return;

            XmlDocument doc = new XmlDocument();
            doc.Load("ProfileMatrixData.xml");
            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;

            bool _isFind = false;

            foreach (XmlElement item in nodes)
            {
                if (item.GetAttribute("ID") == profileId)
                {
                    XmlNodeList nList = item.ChildNodes;

                    foreach (XmlElement n in nList)
                    {
                        if (n.Name == "Name")
                        {
                            n.InnerText = "null";
                                _isFind = true;
                                break;
                        }
                    }
                }
                if (_isFind)
                    break;
            }

            doc.Save("ProfileMatrixData.xml");
        }

        /// <summary>
        /// Creates profileName + ".xml" from the NewProfileMatrixData template and writes myMatrix
        /// into every Data element; returns false without writing when the file already exists.
        /// </summary>
        public static bool ExportProfileMatrixXml(string profileName, string myMatrix)
        {
            string toProfile = profileName + ".xml";
            //?file exist

            if (System.IO.File.Exists(toProfile))
            {
                return false;
            }
            else //file not exit
            {
                _assembly = Assembly.GetExecutingAssembly();
                using (StreamReader reader = new StreamReader(_assembly.GetManifestResourceStream("KeyboardDomainLogic.Dlls.NewProfileMatrixData.xml")))
                {
                    using (StreamWriter outfile = new StreamWriter(toProfile, false))
                    {
                        outfile.Write(reader.ReadToEnd());
                    }
                }
            }

            XmlDocument doc = new XmlDocument();
            doc.Load(toProfile);

            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;

            foreach (XmlElement item in nodes)
            {
                XmlNodeList nList = item.ChildNodes;
                foreach (XmlElement nList1 in nList)
                {
                    if (nList1.Name == "Data")
                    {
                        nList1.InnerText = myMatrix;
                    }
                }
            }
            doc.Save(toProfile);
            return true;
        }

        /// <summary>
        /// Returns the text of the last Data element found in the file, since each one overwrites
        /// the earlier value, or an empty string when there is none; a missing file makes doc.Load
        /// throw.
        /// </summary>
        public static string ImportProfileMatrix(string nowProfile)
        {
            string myMatrix = string.Empty;

            XmlDocument doc = new XmlDocument();
            doc.Load(nowProfile);
            XmlNodeList nodes = doc.SelectSingleNode("Company").ChildNodes;

            foreach (XmlElement item in nodes)
            {
                XmlNodeList nList = item.ChildNodes;

                foreach (XmlElement n in nList)
                {
                    if (n.Name == "Data")
                    {
                        myMatrix = n.InnerText;
                    }
                }
            }

            return myMatrix;
        }

        /// <summary>
        /// Queries WMI on the local machine for Win32_ComputerSystem and returns the Model of the
        /// first instance found.
        /// </summary>
        public static string GetModelName()
        {
            try
            {
                System.Management.ManagementScope msCimv2 = new System.Management.ManagementScope("\\\\.\\ROOT\\cimv2");

                System.Management.ObjectQuery qComputerSystem = new System.Management.ObjectQuery("SELECT * FROM Win32_ComputerSystem");

                System.Management.ManagementObjectSearcher moSearcher = new System.Management.ManagementObjectSearcher(msCimv2, qComputerSystem);

                foreach (System.Management.ManagementObject model in moSearcher.Get())
                {
 
                    // Returns from inside the loop, so only the first instance is read; a null
                    // Model makes ToString throw, which the catch turns into "".
                    return (model["Model"].ToString());
                }

            }
            catch
            {
                // Any failure, such as WMI being unavailable, gives an empty string, as does a
                // query with no results.
                return "";
            }
            return "";    
        }
    }
}
