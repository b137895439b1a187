/*
 * Serves disk-drive requests from an IC UWP client. Get_SetCapability parses a JSON command and
 * sends GET to RetrieveCapability and SET to UpdateCapability, and each of those parses a nested
 * ICStorageComboInputArgs and dispatches on its FunctionSelection. Information requests rescan
 * drives through the shared ICDiskDriveCoordination. SMART, secure erase and firmware requests
 * look a drive up by physical address in the list from the last scan, so they find nothing until
 * an Information request has run. Reports and a serialized ICAsyncCompletedEventArgs are returned
 * in the description's Ext_Desp dictionary.
 */
using System;
using System.Collections.Generic;
using GBT_Comm_Fun;
using Norrano.ComputerSystemHardware.Storage;
using Norrano.ComputerSystemHardware.Storage.Win32.FileSystem;
using Norrano.IC.Data;
using Norrano.IC.Data.Storage;
using Norrano.ULightingEffects.Metadata.Disk;

namespace Norrano.IC.Storage
{
    /// <summary>
    /// Represents DiskDriveDetector,this class will provide some function for IC UWP call.
    /// and this call also provide retreive all of information to IC UWP.
    /// </summary>
    public class ICDiskDriveDetector : IGBT_UWP_Capability_interface
    {
        /// <summary>
        /// the feature ID for detect DiskDrive.
        /// </summary>
        private const Capability_Keys VAL_DEFAULT_CAPABILITY_KEY = Capability_Keys.MONITOR_SUPPORT_FLAG;

        /// <summary>
        /// The class singleton
        /// </summary>
        private static ICDiskDriveDetector m_instance;

        /// <summary>
        /// Gets <see cref="Data.ICFeatureTypes"/> which represents the IC Feature.
        /// </summary>
        /// <value>
        /// A <see cref="Data.ICFeatureTypes"/> as the driver detector identifier for IC system.
        /// </value>
        public ICFeatureTypes FeatureSelection { get; private set; }

        /// <summary>
        /// Gets the value about this function is supported or not.
        /// </summary>
        /// <value>
        /// the value, 1: support, the others: not support.
        /// </value>
        public int Support_Flag { get; private set; }

        /// <summary>
        /// the disk drive system coordination
        /// </summary>
        private ICDiskDriveCoordination m_diskDriveManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="ICDiskDriveDetector"/> class.
        /// with default parameter.
        /// </summary>
        public ICDiskDriveDetector() : base()
        {
            // DISK is the feature tag that every ICAsyncCompletedEventArgs built below carries.
            FeatureSelection = ICFeatureTypes.DISK;

            m_diskDriveManager = new ICDiskDriveCoordination();

            // A flag of 1 is what makes IsSupport return true.
            Support_Flag = 1;

            return;
        }

        /// <summary>
        /// the disk drive detector singleton.
        /// </summary>
        public static ICDiskDriveDetector Instance => m_instance ?? (m_instance = new ICDiskDriveDetector());

        /// <summary>
        /// Checks about the NORRANO DiskDrive product is installed on device.
        /// </summary>
        /// <returns>
        /// true, exist, false: not exist
        /// </returns>
        public static bool IsDiskDriveExist()
        {
            // Uses DiskDriveFinder on its own, not the coordination list. A model counts only when
            // "NORRANO" sits at index 0, so "NORRANO X" matches and "X NORRANO" (index 2) does
            // not. The loop stops at the first match, and an empty list gives false.
            bool isExist = false;

            List<DiskDriveInfo> listDriveInfo = null;

            listDriveInfo = new List<DiskDriveInfo>();

            DiskDriveFinder.Instance.Find(ref listDriveInfo);

            if (listDriveInfo.Count == 0)
            {
                return isExist;
            }

            foreach (DiskDriveInfo driveInfo in listDriveInfo)
            {
                isExist = driveInfo.Model.IndexOf("NORRANO", StringComparison.InvariantCulture) == 0;

                if (isExist)
                {
                    break;
                }
            }

            return isExist;
        }

        /// <summary>
        /// observer, this event will trigger when work is done.
        /// </summary>
        public event GBT_Capability_Event_delegate Capability_Event;

        /// <summary>
        /// Checks whether this function is supported.
        /// </summary>
        /// <returns>
        /// true, supported, false, not supported
        /// </returns>
        public bool IsSupport()
        {
            // Any flag value other than 1 means not supported.
            int nSupported = 1;

            return Support_Flag == nSupported;
        }

        /// <summary>
        /// when UWP do asynchronous call to this library,
        /// this library will provide the corresponding function to accomplish work separately.
        /// and then trigger event "GBT.Capability_Event" to get result of work.
        /// </summary>
        /// <param name="Command">the command for IC UWP call</param>
        /// <param name="retDesc">result of work</param>
        /// <returns>
        /// true, successed, false, failed
        /// </returns>
        public bool Get_SetCapability(string Command, out Device_Capability_Desp retDesc)
        {
            bool bResult = false;

            /* parametrs arrangement */
            UI_Args_Class uiArgs = null;
            UI_Ids uiId = default(UI_Ids);
            int nUiId = -1;
            string args = string.Empty;
            string temp = string.Empty;
            ICAsyncCompletedEventArgs eventArgs = null;

            // retDesc stays null unless a GET or SET handler runs, so an unknown UI_ID returns
            // false with no description.
            retDesc = null;

            try
            {
                uiArgs = Json_Fun.From_Json_String(Command, typeof(UI_Args_Class)) as UI_Args_Class;

                if (uiArgs == null)
                {
                    // Turning a failed parse into an exception routes it to the catch below, where
                    // retDesc is still null.
                    throw new ArgumentNullException();
                }

                // The raw integer is kept separately so the error event arguments can report it
                // even when it matches no UI_Ids value.
                uiId = (UI_Ids)uiArgs.UI_ID;
                nUiId = uiArgs.UI_ID;

                switch (uiId)
                {
                    case UI_Ids.GET:
                        bResult = RetrieveCapability(uiArgs, out retDesc);
                        break;

                    case UI_Ids.SET:
                        bResult = UpdateCapability(uiArgs, out retDesc);
                        break;

                    default:

                        break;
                }
            }
            catch (Exception ex)
            {
                // Error details are attached only when a handler has already produced a
                // description; an exception while parsing the command leaves retDesc null, so the
                // caller gets false and nothing else.
                if (retDesc != null && eventArgs == null)
                {
                    eventArgs = new ICAsyncCompletedEventArgs(nUiId, FeatureSelection, ex);
                    args = Json_Fun.Get_Json_String(eventArgs, typeof(ICAsyncCompletedEventArgs));
                    retDesc.Ext_Desp.Add(ICGeneralStringValue.EVENT_ARGUMENTS, args);
                }

                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// IC UWP gets work result by this function.
        /// </summary>
        /// <param name="uiArgument">
        /// this is a Generic Data Exchange Object, this object will used to trasnfer time-out argument.
        /// it is Json format string.
        /// </param>
        /// <param name="libProcedureStatus">
        /// this is a Generic Data Exchange Object, this object will used to trasnfer results and data.
        /// </param>
        /// <returns>
        /// true, successed,
        /// false, failed,
        /// </returns>
        private bool RetrieveCapability(UI_Args_Class uiArgument, out Device_Capability_Desp libProcedureStatus)
        {
            // Returns true only when a non-empty report was added. The description is created
            // before the try so that the catch and finally blocks always have somewhere to add the
            // event arguments.
            bool bResult = false;

            string returnParameter = string.Empty;
            string returnStringJson = string.Empty;
            string temp = string.Empty;
            bool bException = false;
            string eventData = string.Empty;

            ICStorageComboInputArgs inputArgs = null;
            ICStorageTargetTypes functionType = default(ICStorageTargetTypes);

            // The capability key ends up as the description's Support_Flag; this path uses
            // MONITOR_RESOLUTION, not the class default.
            libProcedureStatus = ICGenericDataConverter.CreateDeviceDescription(
                Category_ID_Enum.StorageDevice,
                ICStorageStringValue.TXT_DEVICE_DESCRIPTION,
                0,
                Capability_Keys.MONITOR_RESOLUTION);

            try
            {
                // Ext_Args is first reduced to the input parameter string and then deserialized
                // into the combined storage request.
                inputArgs = Json_Fun.From_Json_String(
                    ICStorageStringValue.ExtractInputParameterToString(uiArgument.Ext_Args),
                    typeof(ICStorageComboInputArgs)) as ICStorageComboInputArgs;

                if (inputArgs == null)
                {
                    // Returning inside the try still runs the finally block, so a success
                    // event-arguments entry is added even though the result is false.
                    return bResult;
                }

                functionType = inputArgs.FunctionSelection;

                // Any other function type leaves returnStringJson empty, and the check below then
                // turns that into an InvalidOperationException.
                switch (functionType)
                {
                    case ICStorageTargetTypes.Information:

                        RetrieveInformation(inputArgs, out returnStringJson);

                        break;

                    case ICStorageTargetTypes.SMART:
                    case ICStorageTargetTypes.HardwareMonitor:

                        RetrieveSMART(inputArgs, out returnStringJson);

                        break;

                    default:

                        break;
                }

                // The dictionary key for the report is derived from the function type; if no key
                // is produced, the request fails.
                returnParameter = ICStorageStringValue.ToOutputParameterString(functionType);

                if (String.IsNullOrEmpty(returnParameter) || String.IsNullOrWhiteSpace(returnParameter))
                {
                    throw new InvalidOperationException();
                }

                // An empty report covers cases such as a SMART request for address -1, an unknown
                // address, or one made before any Information scan, and all of them end in the
                // error path.
                if (String.IsNullOrEmpty(returnStringJson) || String.IsNullOrWhiteSpace(returnStringJson))
                {
                    throw new InvalidOperationException();
                }

                libProcedureStatus.Ext_Desp.Add(returnParameter, returnStringJson);

                bResult = true;
            }
            catch (Exception ex)
            {
                // bException stops the finally block from adding a second EVENT_ARGUMENTS entry;
                // Dictionary.Add throws on a duplicate key, and a throw from finally would escape
                // this method.
                bException = true;
                returnStringJson = Json_Fun.Get_Json_String(
                    new ICAsyncCompletedEventArgs(uiArgument.UI_ID, FeatureSelection, ex),
                    typeof(ICAsyncCompletedEventArgs));

                libProcedureStatus.Ext_Desp.Add(ICGeneralStringValue.EVENT_ARGUMENTS, returnStringJson);

                bResult = false;
            }
            finally
            {
                if (!bException)
                {
                    returnStringJson = Json_Fun.Get_Json_String(
                        new ICAsyncCompletedEventArgs(uiArgument.UI_ID, FeatureSelection),
                        typeof(ICAsyncCompletedEventArgs));

                    libProcedureStatus.Ext_Desp.Add(ICGeneralStringValue.EVENT_ARGUMENTS, returnStringJson);
                }
            }

            return bResult;
        }

        /// <summary>
        /// IC UWP sets work result by this function.
        /// </summary>
        /// <param name="uiArgument">
        /// this is a Generic Data Exchange Object, this object will used to trasnfer work argument.
        /// it is Json format string.
        /// </param>
        /// <param name="libProcedureStatus">
        /// this is a Generic Data Exchange Object, this object will used to trasnfer results and data.
        /// </param>
        /// <returns>
        /// true, successed,
        /// false, failed,
        /// </returns>
        private bool UpdateCapability(UI_Args_Class uiArgument, out Device_Capability_Desp libProcedureStatus)
        {
            // The result comes only from the erase or firmware call. No report entry is added,
            // only the event arguments, and unknown function types return false alongside success
            // event arguments.
            bool bResult = false;

            string returnParameter = string.Empty;
            string extArgs = string.Empty;
            string temp = string.Empty;
            bool bException = false;
            string eventData = string.Empty;

            ICStorageComboInputArgs inputArgs = null;
            ICStorageTargetTypes functionType = default(ICStorageTargetTypes);

            libProcedureStatus = ICGenericDataConverter.CreateDeviceDescription(
                            Category_ID_Enum.StorageDevice,
                            ICStorageStringValue.TXT_DEVICE_DESCRIPTION,
                            0,
                            VAL_DEFAULT_CAPABILITY_KEY);

            try
            {
                inputArgs = Json_Fun.From_Json_String(
                            ICStorageStringValue.ExtractInputParameterToString(uiArgument.Ext_Args),
                            typeof(ICStorageComboInputArgs)) as ICStorageComboInputArgs;

                if (inputArgs == null)
                {
                    // As in RetrieveCapability, the finally block still adds success event
                    // arguments after this early return.
                    return bResult;
                }

                functionType = inputArgs.FunctionSelection;

                switch (functionType)
                {
                    case ICStorageTargetTypes.SecureErase:

                        bResult = ExecuteSecureErase(inputArgs);

                        break;

                    case ICStorageTargetTypes.UpdateFirmware:

                        bResult = ExecuteUpdateFirmware(inputArgs);

                        break;

                    default:

                        break;
                }
            }
            catch (Exception ex)
            {
                // bResult stays false here, because the call that threw never finished assigning
                // it.
                bException = true;
                extArgs = Json_Fun.Get_Json_String(
                    new ICAsyncCompletedEventArgs(uiArgument.UI_ID, FeatureSelection, ex),
                    typeof(ICAsyncCompletedEventArgs));

                libProcedureStatus.Ext_Desp.Add(ICGeneralStringValue.EVENT_ARGUMENTS, extArgs);
            }
            finally
            {
                if (!bException)
                {
                    extArgs = Json_Fun.Get_Json_String(
                        new ICAsyncCompletedEventArgs(uiArgument.UI_ID, FeatureSelection),
                        typeof(ICAsyncCompletedEventArgs));

                    libProcedureStatus.Ext_Desp.Add(ICGeneralStringValue.EVENT_ARGUMENTS, extArgs);
                }
            }

            return bResult;
        }

        /// <summary>
        /// the information retriever for ICStorageOverallInfo.
        /// </summary>
        /// <param name="sourceArgs">the request</param>
        /// <param name="destinationJsonText">the report</param>
        private void RetrieveInformation(ICStorageComboInputArgs sourceArgs, out string destinationJsonText)
        {
            // Rescans on every call, which replaces the drive list that SMART, secure erase and
            // firmware requests later search by physical address.
            ICStorageOverallInfo retrieveResult = null;

            List<GenericDiskDrive> sourceData = null;

            List<ICStorageDiskDriveInfo> destinationData = null;

            List<string> features = null;
            List<string> logicalDrives = null;

            int nDrives = 0;

            destinationJsonText = String.Empty;

            if (m_diskDriveManager == null)
            {
                // Thrown so that RetrieveCapability reports the request as failed through its
                // catch block.
                throw new NotSupportedException();
            }

            retrieveResult = new ICStorageOverallInfo();

            nDrives = m_diskDriveManager.Find();

            sourceData = m_diskDriveManager.Items;

            // With no drives found, nothing is copied, the loop below is skipped, and the overall
            // info is serialized without entries.
            if (nDrives > 0)
            {
                destinationData = retrieveResult.Infos;

                // CopyTo clears Infos and then adds one entry per source drive in the same order,
                // so destinationData[i] below matches sourceData[i].
                StorageDataConverter.CopyTo(sourceData, ref destinationData);
            }

            logicalDrives = new List<string>();

            // The same features and logicalDrives lists are passed by ref for every drive in the
            // loop.
            features = new List<string>();

            for (int i = 0; i < nDrives; i++)
            {
                // The full namespace selects the Controllers StorageDataConverter, because inside
                // this namespace the name resolves to the local converter class.
                Norrano.ComputerSystemHardware.Storage.Controllers.StorageDataConverter.ParseEnableFeature(sourceData[i].IdentifyDeviceData, ref features);

                for (int n = 0; n < features.Count; n++)
                {
                    destinationData[i].IdentifyDeviceData.ControllerFunction.SupportFeatures.Add(features[n]);
                }

                sourceData[i].GetLogicalDrives(ref logicalDrives);

                for (int n = 0; n < logicalDrives.Count; n++)
                {
                    destinationData[i].DriveLetter.Drive.Add(logicalDrives[n]);
                }
            }

            destinationJsonText = Json_Fun.Get_Json_String(retrieveResult, typeof(ICStorageOverallInfo));
        }

        /// <summary>
        /// the SMART information retriever.
        /// </summary>
        /// <param name="sourceArgs">the request</param>
        /// <param name="destinationJsonText">the report</param>
        private void RetrieveSMART(ICStorageComboInputArgs sourceArgs, out string destinationJsonText)
        {
            // Leaves destinationJsonText empty for address -1, an empty drive list or an unknown
            // address, and RetrieveCapability then reports failure.
            int nPhysicalAddress = 0;
            int nIndex = -1;  // physical index

            List<SmartAttribute> sourceData = null;

            List<ICStorageSmartAttribute> destinationData = null;

            ICStorageSmartAttributeReport attributeReport = null;

            ICStorageSmartLog resultAttribute = null;
            ICStorageSmartLog resultAttribute_PowerOn = null;
            ICStorageSmartLog resultAttribute_Lifetime = null;
            ICStorageSmartLog resultAttribute_AverageEraseCount = null;

            int nAttribute_tpr = -1;
            float nAttribute_decodeTemperature = 0;

            int nAttribute_poh = -1;
            int nAttribute_decodePOH = 0;

            int nAttribute_life = -1;
            float nAttribute_decodeLifetime = 0;

            int nAttribute_aec = -1;
            int nAttribute_decodeAEC = 0;

            destinationJsonText = String.Empty;

            if (sourceArgs.PhysicalAddress == -1)
            {
                return;
            }

            nPhysicalAddress = sourceArgs.PhysicalAddress;

            if (m_diskDriveManager == null)
            {
                return;
            }

            if (m_diskDriveManager.Items.Count == 0)
            {
                return;
            }

            nIndex = m_diskDriveManager.IndexOf(nPhysicalAddress);

            if (nIndex == -1)
            {
                return;
            }

            sourceData = new List<SmartAttribute>();

            attributeReport = new ICStorageSmartAttributeReport();
            destinationData = attributeReport.Logs;

            // The raw attributes read from the drive are copied into Logs first; each decoder
            // below then adds a decoded log only when it succeeds.
            m_diskDriveManager.Items[nIndex].ReadSmart(ref sourceData);

            StorageDataConverter.CopyTo(sourceData, ref destinationData);

            // Each decoder returns the index of the attribute it used; the bounds check means an
            // index of -1 leaves Identifier unset rather than throwing.
            if (SmartAttributeConverter.ParseTemperature(m_diskDriveManager.Items[nIndex].BusInterface, sourceData, out nAttribute_tpr, out nAttribute_decodeTemperature))
            {
                resultAttribute = new ICStorageSmartLog();
                resultAttribute.LogType = ICStorageSmartLogTypes.Temperature;
                resultAttribute.DecodeValue = nAttribute_decodeTemperature;

                if (nAttribute_tpr >= 0 && nAttribute_tpr < sourceData.Count)
                {
                    resultAttribute.Identifier = sourceData[nAttribute_tpr].Identifier;
                }

                attributeReport.DecodeLogs.Add(resultAttribute);
            }

            // The power-on time decoder, like the temperature one, needs only the bus interface
            // and the raw attributes.
            if (SmartAttributeConverter.ParsePowerOnTime(m_diskDriveManager.Items[nIndex].BusInterface, sourceData, out nAttribute_poh, out nAttribute_decodePOH))
            {
                resultAttribute_PowerOn = new ICStorageSmartLog();
                resultAttribute_PowerOn.LogType = ICStorageSmartLogTypes.PowerOnTime;
                resultAttribute_PowerOn.DecodeValue = nAttribute_decodePOH;

                if (nAttribute_poh >= 0 && nAttribute_poh < sourceData.Count)
                {
                    resultAttribute_PowerOn.Identifier = sourceData[nAttribute_poh].Identifier;
                }

                attributeReport.DecodeLogs.Add(resultAttribute_PowerOn);
            }

            // The endurance decoder receives the whole drive object rather than just its bus
            // interface.
            if (SmartAttributeConverter.ParseEndurance(m_diskDriveManager.Items[nIndex], sourceData, out nAttribute_life, out nAttribute_decodeLifetime))
            {
                resultAttribute_Lifetime = new ICStorageSmartLog();
                resultAttribute_Lifetime.LogType = ICStorageSmartLogTypes.Endurance;
                resultAttribute_Lifetime.DecodeValue = nAttribute_decodeLifetime;

                if (nAttribute_life >= 0 && nAttribute_life < sourceData.Count)
                {
                    resultAttribute_Lifetime.Identifier = sourceData[nAttribute_life].Identifier;
                }

                attributeReport.DecodeLogs.Add(resultAttribute_Lifetime);
            }

            // The average erase count decoder also needs the controller vendor in addition to the
            // bus interface.
            if (SmartAttributeConverter.ParseAverageEraseCount(m_diskDriveManager.Items[nIndex].ControllerVendor, m_diskDriveManager.Items[nIndex].BusInterface, sourceData, out nAttribute_aec, out nAttribute_decodeAEC))
            {
                resultAttribute_AverageEraseCount = new ICStorageSmartLog();
                resultAttribute_AverageEraseCount.LogType = ICStorageSmartLogTypes.AverageEraseCount;
                resultAttribute_AverageEraseCount.DecodeValue = nAttribute_decodeAEC;

                if (nAttribute_aec >= 0 && nAttribute_aec < sourceData.Count)
                {
                    resultAttribute_AverageEraseCount.Identifier = sourceData[nAttribute_aec].Identifier;
                }

                attributeReport.DecodeLogs.Add(resultAttribute_AverageEraseCount);
            }

            // Serialized even when no decoder succeeded, so a report holding only the copied Logs
            // still counts as a non-empty result.
            destinationJsonText = Json_Fun.Get_Json_String(attributeReport, typeof(ICStorageSmartAttributeReport));
        }

        /// <summary>
        /// execute ATA SecureErase command on a disk drive.
        /// </summary>
        /// <param name="sourceArgs">the command</param>
        /// <returns>
        /// the result
        /// then true will refresh the logical drive list, vice versa.
        /// </returns>
        private bool ExecuteSecureErase(ICStorageComboInputArgs sourceArgs)
        {
            // Looks the drive up in the list from the last Information scan. A missing address,
            // empty list or unknown drive returns false without erasing anything.
            bool bResult = false;

            int nPhysicalAddress = 0;

            int nIndex = -1;  // physical index

            if (sourceArgs.PhysicalAddress == -1)
            {
                return bResult;
            }

            nPhysicalAddress = sourceArgs.PhysicalAddress;

            if (m_diskDriveManager == null)
            {
                return bResult;
            }

            if (m_diskDriveManager.Items.Count == 0)
            {
                return bResult;
            }

            nIndex = m_diskDriveManager.IndexOf(nPhysicalAddress);

            if (nIndex == -1)
            {
                return bResult;
            }

            // The per-drive erase call decides the result; its false return is passed through
            // unchanged.
            bResult = m_diskDriveManager.Items[nIndex].SecureErase();

            if (bResult)
            {
                // The disk rescan runs only after a successful erase, to refresh the logical drive
                // list; the coordination list itself is refreshed only by the next Information
                // request.
                DiskPartCommandLine.RescanDisk();
            }

            return bResult;
        }

        /// <summary>
        /// execute ATA DownloadMicrocode command on a disk drive.
        /// </summary>
        /// <param name="sourceArgs">the command</param>
        /// <returns>the result</returns>
        private bool ExecuteUpdateFirmware(ICStorageComboInputArgs sourceArgs)
        {
            // Checks the request, the firmware file and the drive lookup, in that order, before
            // writing; each failed check returns false.
            bool bResult = false;

            int nPhysicalAddress = 0;

            int nIndex = -1;  // physical index

            string filename = string.Empty;

            if (sourceArgs.PhysicalAddress == -1)
            {
                return bResult;
            }

            nPhysicalAddress = sourceArgs.PhysicalAddress;

            // FirmwareUpdateArgs is dereferenced here, so the request must carry it. The
            // whitespace test also catches empty paths.
            if (String.IsNullOrEmpty(sourceArgs.FirmwareUpdateArgs.FilePath) || String.IsNullOrWhiteSpace(sourceArgs.FirmwareUpdateArgs.FilePath))
            {
                return bResult;
            }

            filename = sourceArgs.FirmwareUpdateArgs.FilePath;

            // The file is checked for existence before the drive lookup, so a missing file fails
            // even when the drive is present.
            if (!System.IO.File.Exists(filename))
            {
                return bResult;
            }

            if (m_diskDriveManager == null)
            {
                return bResult;
            }

            if (m_diskDriveManager.Items.Count == 0)
            {
                return bResult;
            }

            nIndex = m_diskDriveManager.IndexOf(nPhysicalAddress);

            if (nIndex == -1)
            {
                return bResult;
            }

            // The drive's WriteFirmware call decides the result, which is returned unchanged.
            bResult = m_diskDriveManager.Items[nIndex].WriteFirmware(filename);

            return bResult;
        }
    }
}
