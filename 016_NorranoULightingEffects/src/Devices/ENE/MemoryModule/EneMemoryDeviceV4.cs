/*
 * Works out which memory-module maker a set of SPD dump entries comes from, and asks the native
 * ENE library whether it can drive that type. The constructor first rewrites a COM registry
 * setting. It then maps the first SPD entry's manufacturer text to an EneDDRType, which also fills
 * Manufacturer. After a fixed pause it passes that type's integer to EneNativeMethods.AACDDR_Fun,
 * and any result other than -1 sets IsSupported, Vendor and Type. A second classifier matches five
 * numeric SPD fields from a dump file and requires every module to agree. A mode converter
 * translates lighting effect modes into EneLedMode values.
 */
using Norrano.ULightingEffects.Metadata.SPD;
using Norrano.ULightingEffects.Utilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Security.AccessControl;
using System.Threading;

using Microsoft.Win32;
namespace Norrano.ULightingEffects.Devices.ENE.MemoryModule
{

    /// <summary>
    /// Built once per SPD dump. Callers should check IsSupported before using the instance, because
    /// construction succeeds even when the module type is unknown or the native library refuses it.
    /// </summary>
    public class EneMemoryDeviceV4 : IUleDevice
    {
        #region Constructors

        /// <summary>
        /// A null spdDumpInfos is allowed; ChkSpdCondition4Name returns UNKNOWN_DDR for it, so the
        /// instance ends up unsupported.
        /// </summary>
        public EneMemoryDeviceV4(MemorySPDDumpFile spdDumpInfos)
        {
            // Set first so gCurDDRType has a defined value even when the constructor returns early
            // below.
            gCurDDRType = EneDDRType.UNKNOWN_DDR;

            IsDoubleFlash = false;

            sp_level = 6;

            // Runs before classification, so the registry is written even for modules that later
            // prove unknown. It sits outside the try block, so an exception from opening the keys
            // with write rights reaches the caller of the constructor.
            SetCOMRegister();

            EneDDRType ddrType;
            // Classification reads only the first SPD entry. As a side effect it sets Manufacturer
            // whenever a name matches.
            ddrType = ChkSpdCondition4Name(spdDumpInfos);
            if (ddrType == EneDDRType.UNKNOWN_DDR)
            {
                // This early return skips everything after it. For unknown modules gColorArray
                // stays null, gSingleDimmIdx stays 0 and iCurDDRType keeps its default.
                IsSupported = false;
                return;
            }
            gCurDDRType = ddrType;
            // Public integer copy of the recognised type, set only on this path.
            iCurDDRType = (int)gCurDDRType;

            try
            {
                LogFile.wrLog("ENE ddrType = " + ddrType.ToString(), true);

                // Every recognised module adds a half-second block on the constructing thread
                // before the native call.
                Thread.Sleep(500);
                // Only -1 counts as refusal. Any other return value, including 0, marks the module
                // supported.
                if (EneNativeMethods.AACDDR_Fun((Int32)ddrType) != -1)
                {
                    this.IsSupported = true;

                    // Only NORRANO_DDR gets the Seltevia_ENE vendor. Every other recognised type is
                    // reported as plain ENE.
                    if (ddrType == EneDDRType.NORRANO_DDR)
                    {
                        this.Vendor = UleMemDeviceVendor.Seltevia_ENE;
                    }
                    else
                    {
                        this.Vendor = UleMemDeviceVendor.ENE;
                    }
                    this.Type = UleDeviceTypes.MemoryModule;
                }
                else
                {

                    // On refusal, Vendor and Type keep their default values.
                    LogFile.wrLog("ENE is not support", true);
                    this.IsSupported = false;

                }

            }
            catch (Exception excep)
            {

                // Exceptions from logging or the native call are only logged. IsSupported stays
                // false unless the native call had already returned something other than -1.
                LogFile.wrLog("ENE Caught exception :" + excep.Message, true);
            }

            // Reached for every recognised type, whether or not the native call accepted it or
            // threw.
            this.gColorArray = new List<Color>();
            this.gSingleDimmIdx = -1;

        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Holds the integer of gCurDDRType once a type is recognised; otherwise it keeps the int
        /// default.
        /// </summary>
        public int iCurDDRType { get; private set; }

        /// <summary>
        /// True only when a type was recognised and AACDDR_Fun did not return -1.
        /// </summary>
        public bool IsSupported { get; set; }

        public UleMemDeviceVendor Vendor { get; set; }

        public UleDeviceTypes Type { get; set; }

        /// <summary>
        /// Display string written by whichever classifier matched. An unmatched check leaves any
        /// earlier value in place.
        /// </summary>
        public string Manufacturer { get; set; }

        #endregion

        #region Public Methods

        public UInt32 GetLedCapability(ref int dimmCount, ref int ledCount)
        {
            UInt32 data = 0;

            return data;
        }

        public UInt32 SetLedEffect(UleLightingEffectModes effectMode, int newColor, int newBrightness, int newSpeed)
        {
            UInt32 data = 0;

            return data;
        }

        public void Reset()
        {
        }

        public UInt32 DarkOff()
        {
            UInt32 data = 0;

            return data;

        }
        #endregion

        #region Private Properties

        private EneDDRType gCurDDRType { get; set; }

        private Boolean IsDoubleFlash { get; set; }

        private Thread gModeLedEffThd { get; set; }

        private int sp_level { get; set; }

        #endregion

        #region Private Method

        /// <summary>
        /// Opens two InprocServer32 keys under the 32-bit CLSID view of HKLM with read-write access
        /// and sets ThreadingModel to "Both", which lets COM load those in-process servers into
        /// either a single-threaded or a multithreaded apartment. Writing under HKLM needs
        /// administrative rights.
        /// </summary>
        private void SetCOMRegister()
        {
            RegistryKey k = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Classes\\Wow6432Node\\CLSID\\{05b8e7a3-7d5d-41de-b6cc-5e62-0583-7fb7}\\InprocServer32", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.FullControl);
            // OpenSubKey returns null when the key does not exist, so a missing registration is
            // skipped silently.
            if (k != null)
            {
                k.SetValue("ThreadingModel", "Both", RegistryValueKind.String);
                // Flush forces the change to be stored before Close releases the handle. The
                // variable is then reused for the second key.
                k.Flush();
                k.Close();
                k = null;
            }

            k = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Classes\\Wow6432Node\\CLSID\\{321A920D-0755-4501-92A8-4B3482F52410}\\InprocServer32", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.FullControl);
            if (k != null)
            {
                k.SetValue("ThreadingModel", "Both", RegistryValueKind.String);
                k.Flush();
                k.Close();
                k = null;
            }

        }


        #endregion

        #region Private Properties

        private List<Color> gColorArray { get; set; }

        private Int32 gSingleDimmIdx { get; set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Compares two integer lists position by position using Equals. Lists of different lengths
        /// are unequal, two empty lists are equal, and a null argument throws.
        /// </summary>
        private bool ArraysEqual(List<int> a1, List<int> a2)
        {

            if (a1.Count == a2.Count)
            {
                for (int i = 0; i < a1.Count; i++)
                {
                    if (!a1[i].Equals(a2[i]))
                        return false;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Resolves a dump file path through SPDDumpFilePath.Get and loads it with
        /// MemorySPDDumpFile.CreateInstance. It builds a five-value signature (X140, X141, X161,
        /// X162, X168) from each SPD entry and requires all entries to match the first. The first
        /// entry's signature is then tested against a fixed series of signatures, and the first
        /// match chosen sets both the type and Manufacturer.
        /// </summary>
        private EneDDRType ChkSpdCondition4ID(string xmlFilePath)
        {
            Int32 index = 0;
            string TheFilePath;

            EneDDRType eneDDRType = EneDDRType.UNKNOWN_DDR;

            TheFilePath = string.Empty;

            MemorySPDDumpFile Mem_spdDumpInfos = null;

            var First_X140X141X161X162X168 = new List<int>();

            try
            {
                // A failed path lookup returns UNKNOWN_DDR without loading anything.
                if (!SPDDumpFilePath.Get(xmlFilePath, out TheFilePath))
                {
                    return eneDDRType;

                }

                // Only a null or empty path returns here; a whitespace-only path goes on to
                // CreateInstance.
                if (string.IsNullOrEmpty(TheFilePath) && string.IsNullOrWhiteSpace(TheFilePath))
                {
                    return eneDDRType;
                }

                Mem_spdDumpInfos = MemorySPDDumpFile.CreateInstance(TheFilePath);
                // CreateInstance can hand back an object whose FilePath differs from TheFilePath,
                // compared case-insensitively under the invariant culture. In that case the path
                // is replaced and Refresh is called, so SPDInfos reflects the requested file
                // before it is read.
                if (string.Compare(Mem_spdDumpInfos.FilePath, TheFilePath, true, CultureInfo.InvariantCulture) != 0)
                {
                    Mem_spdDumpInfos.FilePath = TheFilePath;
                    Mem_spdDumpInfos.Refresh();
                }

                foreach (var spdInfo in Mem_spdDumpInfos.SPDInfos)
                {

                    var CurTemp_X140X141X161X162X168 = new List<int>();

                    // The first entry seeds the reference signature, so it always matches itself
                    // in the comparison below.
                    if (index == 0)
                    {
                        First_X140X141X161X162X168.Add(spdInfo.X140);
                        First_X140X141X161X162X168.Add(spdInfo.X141);
                        First_X140X141X161X162X168.Add(spdInfo.X161);
                        First_X140X141X161X162X168.Add(spdInfo.X162);
                        First_X140X141X161X162X168.Add(spdInfo.X168);
                    }

                    CurTemp_X140X141X161X162X168.Add(spdInfo.X140);
                    CurTemp_X140X141X161X162X168.Add(spdInfo.X141);
                    CurTemp_X140X141X161X162X168.Add(spdInfo.X161);
                    CurTemp_X140X141X161X162X168.Add(spdInfo.X162);
                    CurTemp_X140X141X161X162X168.Add(spdInfo.X168);

                    // Example: two modules with signatures (4,239,16,25,0) and (4,239,24,23,0)
                    // both match the same two-signature branch further down, yet they differ here,
                    // so the method returns UNKNOWN_DDR before any signature is tested.
                    if (!ArraysEqual(First_X140X141X161X162X168, CurTemp_X140X141X161X162X168))
                    {
                        return eneDDRType; //this means that there is a mix of ram modules, not all the same
                    }

                    index++;

                }


                // Indexes 0 to 4 follow the order X140, X141, X161, X162, X168. If SPDInfos is
                // empty, the reference list is empty and indexing it throws, which the catch turns
                // into UNKNOWN_DDR. Branches are tried top to bottom, so a signature appearing in
                // two branches would take the earlier one.
                if (First_X140X141X161X162X168[0] == 7 && First_X140X141X161X162X168[1] == 16 && First_X140X141X161X162X168[2] == 77 && First_X140X141X161X162X168[3] == 73 && First_X140X141X161X162X168[4] == 2)
                {
                    eneDDRType = EneDDRType.TIGO_DDR;
                    this.Manufacturer = "King Tiger DDR";

                }
                else if (First_X140X141X161X162X168[0] == 131 && First_X140X141X161X162X168[1] == 19 && First_X140X141X161X162X168[2] == 0 && First_X140X141X161X162X168[3] == 0 && First_X140X141X161X162X168[4] == 0)
                {
                    eneDDRType = EneDDRType.GEIL_2_DDR;
                    this.Manufacturer = "Geil DDR";
                }
                else if (First_X140X141X161X162X168[0] == 131 && First_X140X141X161X162X168[1] == 37 && First_X140X141X161X162X168[2] == 0 && First_X140X141X161X162X168[3] == 0 && First_X140X141X161X162X168[4] == 0)
                {
                    eneDDRType = EneDDRType.KING_MAX_DDR;
                    this.Manufacturer = "Kingmax DDR";
                }
                else if (First_X140X141X161X162X168[0] == 134 && First_X140X141X161X162X168[1] == 211 && First_X140X141X161X162X168[2] == 0 && First_X140X141X161X162X168[3] == 0 && First_X140X141X161X162X168[4] == 3)
                {
                    eneDDRType = EneDDRType.POWERX_DDR;
                    this.Manufacturer = "Silicon Power DDR";
                }
                else if (First_X140X141X161X162X168[0] == 1 && First_X140X141X161X162X168[1] == 122 && First_X140X141X161X162X168[2] == 0 && First_X140X141X161X162X168[3] == 0 && First_X140X141X161X162X168[4] == 0)
                {
                    eneDDRType = EneDDRType.APACER_DDR;
                    this.Manufacturer = "Apacer DDR";
                }
                else if (First_X140X141X161X162X168[0] == 255 && First_X140X141X161X162X168[1] == 255 && First_X140X141X161X162X168[2] == 77 && First_X140X141X161X162X168[3] == 73 && First_X140X141X161X162X168[4] == 4)
                {
                    eneDDRType = EneDDRType.ANACOMDA_DDR;
                    this.Manufacturer = "Anacomda DDR";
                }
                else if (First_X140X141X161X162X168[0] == 4 && First_X140X141X161X162X168[1] == 205 && First_X140X141X161X162X168[2] == 0 && First_X140X141X161X162X168[3] == 0 && First_X140X141X161X162X168[4] == 0)
                {
                    eneDDRType = EneDDRType.GSKILL_DDR;
                    this.Manufacturer = "GSKill DDR";
                }
                else if (First_X140X141X161X162X168[0] == 4 && First_X140X141X161X162X168[1] == 203 && First_X140X141X161X162X168[2] == 50 && First_X140X141X161X162X168[3] == 73 && First_X140X141X161X162X168[4] == 53 ||
                         First_X140X141X161X162X168[0] == 4 && First_X140X141X161X162X168[1] == 203 && First_X140X141X161X162X168[2] == 50 && First_X140X141X161X162X168[3] == 73 && First_X140X141X161X162X168[4] == 48 ||
                         First_X140X141X161X162X168[0] == 4 && First_X140X141X161X162X168[1] == 203 && First_X140X141X161X162X168[2] == 50 && First_X140X141X161X162X168[3] == 73 && First_X140X141X161X162X168[4] == 57)
                {
                    eneDDRType = EneDDRType.ADATA_DDR;
                    this.Manufacturer = "ADATA DDR";
                }
                else if (First_X140X141X161X162X168[0] == 4 && First_X140X141X161X162X168[1] == 239 && First_X140X141X161X162X168[2] == 24 && First_X140X141X161X162X168[3] == 23 && First_X140X141X161X162X168[4] == 0 ||
                         First_X140X141X161X162X168[0] == 4 && First_X140X141X161X162X168[1] == 239 && First_X140X141X161X162X168[2] == 16 && First_X140X141X161X162X168[3] == 25 && First_X140X141X161X162X168[4] == 0)
                {
                    eneDDRType = EneDDRType.TEAMGROUP_DDR;
                    this.Manufacturer = "TeamGroup DDR";
                }
                else if (First_X140X141X161X162X168[0] == 8 && First_X140X141X161X162X168[1] == 152 && First_X140X141X161X162X168[2] == 8 && First_X140X141X161X162X168[3] == 162 && First_X140X141X161X162X168[4] == 0)
                {
                    eneDDRType = EneDDRType.KLEVV_DDR;
                    this.Manufacturer = "KLEVV DDR";
                }
                else
                {
                    // With no matching signature, Manufacturer is left as it was.
                    return eneDDRType;
                }
            }
            catch (Exception excep)
            {
                // Covers failures from path lookup, loading, refreshing or indexing an empty
                // signature. They are logged, and the result is UNKNOWN_DDR.
                eneDDRType = EneDDRType.UNKNOWN_DDR;
                LogFile.wrLog("Ene.ChkSpdCondition4ID get exception:" + excep.Message, true);
            }
            return eneDDRType;
        }

        /// <summary>
        /// Reads the manufacturer and part number from the first SPD entry only, upper-cases and
        /// trims them, and compares the manufacturer against a fixed list of exact names. A match
        /// sets the type and a display Manufacturer. Both ToUpper and CompareTo use the current
        /// culture.
        /// </summary>
        private EneDDRType ChkSpdCondition4Name(MemorySPDDumpFile spdDumpInfos)
        {
            _ = string.Empty;

            string ManufactureName = string.Empty;
            string PartNumber = string.Empty;

            EneDDRType eneDDRType = EneDDRType.UNKNOWN_DDR;

            // The null check happens before the try block, so a null dump is not logged.
            if (spdDumpInfos == null)
            {
                return eneDDRType;
            }

            try
            {
                // The loop exits after its first pass. With no entries both strings stay empty, no
                // branch matches, and the result is UNKNOWN_DDR. A null Manufacture or PartNumber
                // throws inside the try and is logged.
                foreach (var spdInfo in spdDumpInfos.SPDInfos)
                {
                    ManufactureName = spdInfo.Manufacture.ToUpper().Trim();
                    PartNumber = spdInfo.PartNumber.ToUpper().Trim();
                    break;
                }

                // The name must match exactly after trimming and upper-casing. For example " Geil
                // " becomes "GEIL" and selects GEIL_2_DDR, while "GEIL INC" matches nothing.
                if (ManufactureName.CompareTo("KING TIGER TECHNOLOGY") == 0)
                {
                    eneDDRType = EneDDRType.TIGO_DDR;
                    this.Manufacturer = "King Tiger DDR";
                }
                else if (ManufactureName.CompareTo("GEIL") == 0)
                {
                    eneDDRType = EneDDRType.GEIL_2_DDR;
                    this.Manufacturer = "Geil DDR";
                }
                else if (ManufactureName.CompareTo("KINGMAX SEMICONDUCTOR") == 0)
                {
                    eneDDRType = EneDDRType.KING_MAX_DDR;
                    this.Manufacturer = "Kingmax DDR";
                }
                else if (ManufactureName.CompareTo("SILICON POWER COMPUTER & COMMUNICATIONS") == 0)
                {
                    eneDDRType = EneDDRType.POWERX_DDR;
                    this.Manufacturer = "Silicon Power DDR";
                }
                else if (ManufactureName.CompareTo("APACER TECHNOLOGY") == 0)
                {
                    eneDDRType = EneDDRType.APACER_DDR;
                    this.Manufacturer = "Apacer DDR";
                }
                else if (ManufactureName.CompareTo("ANACOMDA ET") == 0)
                {
                    eneDDRType = EneDDRType.ANACOMDA_DDR;
                    this.Manufacturer = "Anacomda DDR";
                }
                else if (ManufactureName.CompareTo("G SKILL INTL") == 0)
                {
                    eneDDRType = EneDDRType.GSKILL_DDR;
                    this.Manufacturer = "GSKill DDR";
                }
                else if (ManufactureName.CompareTo("A-DATA TECHNOLOGY") == 0)
                {
                    eneDDRType = EneDDRType.ADATA_DDR;
                    this.Manufacturer = "ADATA DDR";
                }
                else if (ManufactureName.CompareTo("TEAM GROUP INC") == 0)
                {
                    eneDDRType = EneDDRType.TEAMGROUP_DDR;
                    this.Manufacturer = "TeamGroup DDR";
                }
                else if (ManufactureName.CompareTo("KLEVV") == 0)
                {
                    eneDDRType = EneDDRType.KLEVV_DDR;
                    this.Manufacturer = "KLEVV DDR";
                }
                else if (ManufactureName.CompareTo("0") == 0)
                {
                    if (PartNumber.IndexOf("ANACOMDA ET") != -1)
                    {
                        eneDDRType = EneDDRType.ANACOMDA_DDR;
                        this.Manufacturer = "Anacomda DDR";
                    }
                }
                else if (ManufactureName.CompareTo("KIMTIGO") == 0)
                {
                    eneDDRType = EneDDRType.KIMTIGO_DDR;
                    this.Manufacturer = "Kimtigo DDR";
                }
                else if (ManufactureName.CompareTo("CHUN WELL TECHNOLOGY HOLDING LTD.") == 0)
                {
                    eneDDRType = EneDDRType.OLOY_DDR;//OLOY
                    this.Manufacturer = "OLOy DDR";
                }
                else if (ManufactureName.CompareTo("ASGARD") == 0)
                {
                    eneDDRType = EneDDRType.GLOWAY_DDR;//GLOWAY
                    this.Manufacturer = "Gloway DDR";
                }
                else if (ManufactureName.CompareTo("RAMSTA") == 0)
                {
                    eneDDRType = EneDDRType.RAMSTA_DDR;
                    this.Manufacturer = "Ramsta DDR";
                }
                else if (ManufactureName.CompareTo("V-COLOR TECHNOLOGY INC.") == 0)
                {
                    eneDDRType = EneDDRType.V_COLOR_DDR;//V_color
                    this.Manufacturer = "V-Color DDR";
                }
                else if (ManufactureName.CompareTo("THERMALTAKE") == 0)
                {
                    eneDDRType = EneDDRType.THERMALTAKE_DDR;
                    this.Manufacturer = "Thermaltake DDR";
                }
                else if (ManufactureName.CompareTo("MAXSUN") == 0)
                {
                    eneDDRType = EneDDRType.MAXSUN_DDR;
                    this.Manufacturer = "Maxsun DDR";
                }
                else if (ManufactureName.CompareTo("TECLAST") == 0)
                {
                    eneDDRType = EneDDRType.TECLAST_DDR;//Teclast
                    this.Manufacturer = "Teclast DDR";
                }
                else if (ManufactureName.CompareTo("HEWLETT-PACKARD") == 0)
                {
                    eneDDRType = EneDDRType.HP_DDR;
                    this.Manufacturer = "HP DDR";
                }
                else if (ManufactureName.CompareTo("HT MICRON") == 0)
                {
                    eneDDRType = EneDDRType.GALAX_OC_DDR;//galax
                    this.Manufacturer = "Galax DDR";
                }
                else if (ManufactureName.CompareTo("SOLIDGEAR CORPORATION") == 0)
                {
                    eneDDRType = EneDDRType.GOLDKEY_DDR;
                    this.Manufacturer = "Goldkey DDR";
                }
                else if (ManufactureName.CompareTo("ASINT TECHNOLOGY") == 0)
                {
                    eneDDRType = EneDDRType.ASINT_DDR;
                    this.Manufacturer = "Asint DDR";
                }
                else if (ManufactureName.CompareTo("OCPC") == 0)
                {
                    eneDDRType = EneDDRType.OCPC_DDR;//OCPC
                    this.Manufacturer = "OCPC DDR";
                }
                else if (ManufactureName.CompareTo("ANTEC MEMORY") == 0)
                {
                    eneDDRType = EneDDRType.ANTEC_DDR;//ANTEC
                    this.Manufacturer = "Antec DDR";
                }
                else if (ManufactureName.CompareTo("QINGDAO THUNDEROBOT TECHNOLOGY CO., LTD.") == 0)
                {
                    eneDDRType = EneDDRType.THUNDEROBOT_DDR;//thunderobot
                    this.Manufacturer = "Thunderobot DDR";
                }
                else if (ManufactureName.CompareTo("PNY ELECTRONICS") == 0)
                {
                    eneDDRType = EneDDRType.PNY_DDR;//PNY
                    this.Manufacturer = "PNY DDR";
                }
                else if (ManufactureName.CompareTo("COLORFUL TECHNOLOGY LTD") == 0)
                {
                    eneDDRType = EneDDRType.CVN_DDR;//CVN
                    this.Manufacturer = "CVN DDR";
                }
                else if (ManufactureName.CompareTo("DATOTEK INTERNATIONAL CO LTD") == 0)
                {
                    eneDDRType = EneDDRType.DATO_DDR;//DATO
                    this.Manufacturer = "Dato DDR";
                }
                else if (ManufactureName.CompareTo("EUDAR TECHNOLOGY INC.") == 0)
                {
                    eneDDRType = EneDDRType.EUDAR_DDR;//Eudar
                    this.Manufacturer = "Eudar DDR";
                }
                else if (ManufactureName.CompareTo("LEXAR CO. LIMITED") == 0)
                {
                    eneDDRType = EneDDRType.LEXAR_DDR;//Lexar
                    this.Manufacturer = "Lexar DDR";
                }
                else if (ManufactureName.CompareTo("ACER") == 0)
                {
                    eneDDRType = EneDDRType.ACER_DDR;//Acer
                    this.Manufacturer = "Acer DDR";
                }
                else if (ManufactureName.CompareTo("NORRANO") == 0)
                {
                    eneDDRType = EneDDRType.NORRANO_DDR;//Norrano
                    this.Manufacturer = "NORRANO DDR";
                }
                else if (ManufactureName.CompareTo("EURONET TECHNOLOGY INC.") == 0)
                {
                    eneDDRType = EneDDRType.ASTRA_GEAR_DDR;//ADATA ASTRA GEAR
                    this.Manufacturer = "ASTRA GEAR DDR";
                }
                else if (ManufactureName.CompareTo("MUSKIN") == 0)
                {
                    eneDDRType = EneDDRType.MUSHKIN_DDR;//Mushkin
                    this.Manufacturer = "MUSHKIN DDR";
                }

                else if (ManufactureName.CompareTo("WILK ELEKTRONIK S.A.") == 0)
                {
                    eneDDRType = EneDDRType.GOODRAM_DDR;
                    this.Manufacturer = "GOODRAM DDR";
                }
                else if (ManufactureName.CompareTo("NETAC TECHNOLOGY CO LTD") == 0)
                {
                    eneDDRType = EneDDRType.NETAC_DDR;
                    this.Manufacturer = "Netac DDR";
                }
                else if (ManufactureName.CompareTo("LENOVO") == 0)
                {
                    eneDDRType = EneDDRType.LENOVO_DDR;
                    this.Manufacturer = "Lenovo DDR";
                }
                else if (ManufactureName.CompareTo("KINGBANK TECHNOLOGY CO LTD") == 0)
                {
                    eneDDRType = EneDDRType.KINGBANK_DDR;
                    this.Manufacturer = "Kingbank DDR";
                }
                else if (ManufactureName.CompareTo("TIMETEC INTERNATIONAL INC") == 0)
                {
                    eneDDRType = EneDDRType.TIMETEC_DDR;
                    this.Manufacturer = "Timetec DDR";
                }
                else if (ManufactureName.CompareTo("CRUCIAL TECHNOLOGY") == 0)
                {
                    eneDDRType = EneDDRType.BALLISTIX_DDR;
                    this.Manufacturer = "Ballistix DDR";
                }
                else if (ManufactureName.CompareTo("GXORE TECHNOLOGY, INC.") == 0)
                {
                    eneDDRType = EneDDRType.GXORE_DDR;
                    this.Manufacturer = "GXore DDR";
                }
                else if (ManufactureName.CompareTo("PROXMEM") == 0)
                {
                    eneDDRType = EneDDRType.PROXMEM_DDR;
                    this.Manufacturer = "ProXmem DDR";
                }
                else if (ManufactureName.CompareTo("JUHOR") == 0)
                {
                    eneDDRType = EneDDRType.JUHOR_DDR;
                    this.Manufacturer = "JUHOR DDR";
                }
                else
                {
                    // Unmatched names return UNKNOWN_DDR and leave Manufacturer unchanged, which
                    // makes the constructor mark the instance unsupported.
                    return eneDDRType;
                }
            }
            catch (Exception excep)
            {
                // Any exception from reading or normalising the first entry ends as UNKNOWN_DDR
                // after being logged.
                eneDDRType = EneDDRType.UNKNOWN_DDR;
                LogFile.wrLog("Ene.ChkSpdCondition4Name get exception:" + excep.Message, true);
            }
            return eneDDRType;
        }

        /// <summary>
        /// Maps each generic lighting mode to the ENE mode of the same behaviour. Cycle becomes
        /// Auto and Rainbow becomes Wave, and any mode without a case falls back to Still, so an
        /// unlisted mode gives the same result as Still.
        /// </summary>
        private EneLedMode ConvertToEne_LedMode(UleLightingEffectModes iPattern)
        {
            switch (iPattern)
            {
                case UleLightingEffectModes.Off:
                    {
                        return EneLedMode.OFF;

                    }

                case UleLightingEffectModes.Still:
                    {
                        return EneLedMode.Still;

                    }

                case UleLightingEffectModes.Breath:
                    {
                        return EneLedMode.Breath;

                    }

                case UleLightingEffectModes.Flash:
                    {
                        return EneLedMode.Flash;

                    }

                // DFlash is the only mode that maps to DoubleFlash. The IsDoubleFlash property is
                // separate state that this switch neither reads nor writes.
                case UleLightingEffectModes.DFlash:
                    {

                        return EneLedMode.DoubleFlash;

                    }

                case UleLightingEffectModes.Cycle:
                    {
                        return EneLedMode.Auto;

                    }

                case UleLightingEffectModes.Rainbow:
                    {
                        return EneLedMode.Wave;

                    }

                // Any mode added to UleLightingEffectModes later lands here and is silently
                // treated as Still unless it gets its own case.
                default:
                    {
                        return EneLedMode.Still;
                    }
            }
        }
        #endregion
    }
}
