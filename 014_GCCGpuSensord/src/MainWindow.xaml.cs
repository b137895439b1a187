/*
 * Runs a hidden window that forwards GPU thermistor readings to a motherboard temperature
 * transmitter while the selected smart fan profile uses a GPU temperature input. The constructor
 * checks transmitter support, then the profile, then whether a video controller exists, and only
 * then starts the GPU monitor and a watcher on the profile directory; a failed check or any
 * exception closes the window. Each monitor sample goes through GPUThermistorMonitor_DataAvailable
 * into Write2H2RAM. Changes to the index or profile XML files re-run the profile check and close
 * the window once no GPU input remains, and deletions can re-point the watcher at the current
 * profile directory.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Norrano.HardwareMonitor.Hardware;
using Norrano.SIV.Profile.CoolingDevice.Fan;
using Norrano.EnvironmentControl.Common;
using Norrano.HardwareMonitor.Hardware.GraphicsCard;
using Norrano.HardwareMonitor.Hardware.Mainboard;
using Norrano.EnvironmentControl.Common.CoolingDevice.Fan;
using Norrano.IC.Profile;
using SmartFanDataPointConfig = Norrano.SIV.Profile.CoolingDevice.Fan.CoordinateSystemDepositary.SmartFanDataPointConfig;

namespace GCCGpuSensord
{
    /// <summary>
    /// MainWindow.xaml 的互動邏輯
    /// </summary>
    public partial class MainWindow : Window
    {
        #region declarations region

        /// <summary>
        /// Lock shared by StartGPUThermistorMonitor, StopGPUThermistorMonitor and
        /// CheckGPUThermistorMonitorRunning so creating, starting, stopping and querying the
        /// monitor do not interleave.
        /// </summary>
        private object  m_gpuThermistorMonitorLocker = null;
        /// <summary>
        /// Created on the first start and kept after Stop, so a later start reuses this instance
        /// and its single DataAvailable subscription.
        /// </summary>
        private GraphicsCardThermistorMonitor   m_gpuThermistorMonitor = null;
        /// <summary>
        /// Receives every forwarded reading; Write2H2RAM returns false while it is null.
        /// </summary>
        private MotherboardTemperatureTransmitter   m_mbTemperatureTransmitter = null;
        private WmiVideoControllerCheck m_WmiVideoControllerChecker = null;
        private FileSystemWatcher   m_fileSystemWatcher = null;
        private const string    TXT_WATCH_FILTER    = "*.xml";
        /// <summary>
        /// Time of the last accepted Changed event; seeded with the construction time, so a Changed
        /// event within 500 ms of startup is ignored.
        /// </summary>
        private DateTime        m_fileSystemWatcherRaisedTime = DateTime.Now;
        /// <summary>
        /// Reads the profile index and profile contents; every profile read yields nothing until
        /// InitProfileIndexTable has created it.
        /// </summary>
        private ICFunctionPreference<SmartFanDataPointConfig> m_profileManager = null;
        #endregion

        public MainWindow()
        {
            InitializeComponent();
            // The poll and the watcher stop with the window (whichever path closes it).
            this.Closed += new EventHandler(MainWindow_Closed);
            // Set on every path that should end the app; the finally block reads it after early
            // returns and exceptions alike and either closes or hides the window.
            Boolean bTerminte = false;
            String pTargetDirectoryPath = String.Empty;

            m_gpuThermistorMonitorLocker = new Object();
            m_gpuThermistorMonitor = null;
            m_mbTemperatureTransmitter = null;
            m_WmiVideoControllerChecker = null;
            m_fileSystemWatcher = null;
            m_fileSystemWatcherRaisedTime = DateTime.Now;
            m_profileManager = null;

            try
            {
                m_mbTemperatureTransmitter = new MotherboardTemperatureTransmitter();

                if (!m_mbTemperatureTransmitter.IsSupported)
                {
                    bTerminte = true;
                    return;
                }

                // Must come before the profile check below, which reads through m_profileManager
                // and would otherwise always see an empty profile and close the window.
                InitProfileIndexTable();

                // The window stays only if the selected profile has at least one entry fed by a
                // GPU thermistor.
                if (!CheckSmartFanProfile4AnyGpuTemperatureInput())
                {
                    bTerminte = true;
                    return;
                }

                m_WmiVideoControllerChecker = new WmiVideoControllerCheck();

                if (m_WmiVideoControllerChecker.IsAnyExist())
                {
                    // The monitor starts before the watcher; if the profile directory is blank or
                    // missing, StartFileSystemWatcher throws and the catch below closes the window
                    // after the monitor has already been started.
                    StartGPUThermistorMonitor();

                    RetrieveProfileDirectoryPath(out pTargetDirectoryPath);

                    StartFileSystemWatcher(true, pTargetDirectoryPath);
                }
                else
                {
                    bTerminte = true;
                    return;
                }
            }
            catch (System.Exception ex)
            {
                // Any exception from the checks or startup above ends the app the same way a
                // failed check does.
                bTerminte = true;
                return;
            }
            finally
            {
                // Runs after the early returns as well, so every path through the constructor ends
                // here.
                if (bTerminte)
                {
                    this.Close();
                }        
                else
                {
                    // On success the window stays open but hidden, and Loaded places it at a
                    // corner of the work area.
                    this.Visibility = Visibility.Hidden;
                    this.Loaded += new RoutedEventHandler(MainWindow_Loaded);
                }
            }
        }

        /// <summary>
        /// Anchors the window to the bottom-right corner of the desktop work area, which excludes
        /// the taskbar; e.g. a 1920x1040 work area at the origin and a 300x200 window give Left
        /// 1620 and Top 840.
        /// </summary>
        private void MainWindow_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            Rect workingArea;
            workingArea = SystemParameters.WorkArea;

            this.Left = workingArea.Right - this.Width;
            this.Top = workingArea.Bottom - this.Height;
        }

        private void MainWindow_Closed(object sender, EventArgs e)
        {
            StopGPUThermistorMonitor();
            ReleaseFileSystemWatcher();
        }

        private void WmiVideoControllerCheck_DriverAvailabilityChanged(object sender, WmiVideoControllerDriverAvailabilityChangedEventArgs e)
        {

        }

        /// <summary>
        /// Creates the monitor and subscribes its DataAvailable handler only on the first call;
        /// every call then sets the interval and starts it, all under the shared lock, and returns
        /// the monitor's Start result. The default interval is 5000.
        /// </summary>
        private Boolean StartGPUThermistorMonitor( Double newInterval = 5000.0f)
        {
            Boolean bStart = false;

            lock (m_gpuThermistorMonitorLocker)
            {
                if (m_gpuThermistorMonitor == null)
                {
                    m_gpuThermistorMonitor = new GraphicsCardThermistorMonitor();
                    m_gpuThermistorMonitor.DataAvailable += new EventHandler<TemperatureSensorDataAvailableEventArgs>(GPUThermistorMonitor_DataAvailable);
                }
                m_gpuThermistorMonitor.Interval = newInterval;
                bStart =  m_gpuThermistorMonitor.Start();
            }
            return bStart;
        }

        /// <summary>
        /// Does nothing before the first start; otherwise stops the monitor but keeps the instance
        /// for a later StartGPUThermistorMonitor.
        /// </summary>
        private void StopGPUThermistorMonitor()
        {
            lock (m_gpuThermistorMonitorLocker)
            {
                if (m_gpuThermistorMonitor == null)
                {
                    return;
                }
                m_gpuThermistorMonitor.Stop();
            }
        }

        /// <summary>
        /// Reports false while no monitor has been created, otherwise the monitor's own IsRunning
        /// result, read under the shared lock.
        /// </summary>
        private Boolean CheckGPUThermistorMonitorRunning()
        {
            Boolean bRunning = false;
            lock (m_gpuThermistorMonitorLocker)
            {
                if (m_gpuThermistorMonitor == null)
                {
                    return bRunning;
                }

                bRunning = m_gpuThermistorMonitor.IsRunning();
            }

            return bRunning;
        }

        /// <summary>
        /// Ignores events from other senders and empty batches, then forwards only the reading at
        /// the index FindSensorData.IndexOfMax returns; with a single reading, index 0 is used
        /// without the search.
        /// </summary>
        private void GPUThermistorMonitor_DataAvailable(object sender, TemperatureSensorDataAvailableEventArgs e)
        {
            int indexOfMax = 0;
            if (!(sender is GraphicsCardThermistorMonitor))
            {
                return;
            }

            if (e.Data.Count == 0)
            {
                return;
            }

            Int32 nCount = e.Data.Count;
            indexOfMax = 0;
            if (nCount > 1)
            {
                indexOfMax = FindSensorData.IndexOfMax(e.Data);
            }

            Write2H2RAM(e.Data[indexOfMax]);
        }

        /// <summary>
        /// Converts one reading to the transmitter's input type and writes it as a one-element
        /// list; returns false without writing while the transmitter is null, else the
        /// transmitter's Write result.
        /// </summary>
        private Boolean Write2H2RAM(TemperatureSensorData newTemperatureSensorData)
        {
            Boolean bWrite = false;
                            
            List<SmartFanTemperatureInputData>    pTemperatueSensorFilter = null;
            SmartFanTemperatureInputData        pTemperatureSensorData = null;

            if ( m_mbTemperatureTransmitter == null)
            {
                return bWrite;
            }

            pTemperatureSensorData = new SmartFanTemperatureInputData();
            TemperatureSensorDataConverter.To(newTemperatureSensorData, 0, ref pTemperatureSensorData);

            pTemperatueSensorFilter = new List<SmartFanTemperatureInputData>();
            pTemperatueSensorFilter.Add(pTemperatureSensorData);
            bWrite = m_mbTemperatureTransmitter.Write(pTemperatueSensorFilter);

            return bWrite;
        }


        /// <summary>
        /// Points the one watcher at targetPath for *.xml files directly in that folder. Throws
        /// ArgumentNullException for a null or empty path and FileNotFoundException for a missing
        /// directory before touching the watcher. Handlers are attached only when the watcher is
        /// first created, so repeated calls add no duplicate subscriptions.
        /// </summary>
        private void StartFileSystemWatcher(Boolean bEnableRaisingEvents, String targetPath)
        {
            String strFilter = TXT_WATCH_FILTER;
            NotifyFilters filters =
                   NotifyFilters.FileName |
                   NotifyFilters.DirectoryName |
                   NotifyFilters.Attributes |
                   NotifyFilters.Size |
                   NotifyFilters.LastWrite |
                   NotifyFilters.LastAccess |
                   NotifyFilters.CreationTime |
                   NotifyFilters.Security;

            if ( String.IsNullOrEmpty(targetPath) || String.IsNullOrEmpty(targetPath))
            {
                throw new ArgumentNullException();
            }

            if (!System.IO.Directory.Exists(targetPath))
            {
                throw new FileNotFoundException();
            }

            if (m_fileSystemWatcher == null)
            {
                m_fileSystemWatcher = new FileSystemWatcher();

                m_fileSystemWatcher.Changed += new FileSystemEventHandler(FileSystemWatcher_Changed);
                m_fileSystemWatcher.Created += new FileSystemEventHandler(FileSystemWatcher_Created);
                m_fileSystemWatcher.Deleted += new FileSystemEventHandler(FileSystemWatcher_Deleted);
                m_fileSystemWatcher.Renamed += new RenamedEventHandler(FileSystemWatcher_Renamed);
                m_fileSystemWatcher.Error += new ErrorEventHandler(FileSystemWatcher_Error);

            }
            else
            {
                // When the caller wants events, they are paused while Path and the filters change
                // and switched back on by the last line; with false, the last line leaves them
                // off.
                if (bEnableRaisingEvents)
                {
                    m_fileSystemWatcher.EnableRaisingEvents = false;
                }
            }

            m_fileSystemWatcher.Path = targetPath;
            m_fileSystemWatcher.IncludeSubdirectories = false;
            m_fileSystemWatcher.NotifyFilter = filters;
            m_fileSystemWatcher.Filter = strFilter;
            m_fileSystemWatcher.EnableRaisingEvents = bEnableRaisingEvents;
        }

        /// <summary>
        /// Stops events and detaches the Changed, Created, Deleted and Renamed handlers; -= with a
        /// freshly built delegate removes the earlier one because delegates compare by target and
        /// method.
        /// </summary>
        private void ReleaseFileSystemWatcher()
        {
            if (m_fileSystemWatcher == null)
            {
                return;
            }

            if (m_fileSystemWatcher.EnableRaisingEvents)
            {
                m_fileSystemWatcher.EnableRaisingEvents = false;
            }

            m_fileSystemWatcher.Changed -= new FileSystemEventHandler(FileSystemWatcher_Changed);
            m_fileSystemWatcher.Created -= new FileSystemEventHandler(FileSystemWatcher_Created);
            m_fileSystemWatcher.Deleted -= new FileSystemEventHandler(FileSystemWatcher_Deleted);
            m_fileSystemWatcher.Renamed -= new RenamedEventHandler(FileSystemWatcher_Renamed);


        }

        /// <summary>
        /// True only when both the given path and the watcher's current Path are non-blank and
        /// equal under a case-sensitive, culture-sensitive comparison; e.g. C:\Data and c:\data do
        /// not match.
        /// </summary>
        private Boolean CheckSameWatchDirectoryPath(String targetWatchDirectoryPath)
        {
            Boolean bMatch = false;
            String pCurrentWatchDirectoryPath = string.Empty;

            if ( String.IsNullOrEmpty(targetWatchDirectoryPath) || String.IsNullOrWhiteSpace(targetWatchDirectoryPath))
            {
                return bMatch;
            }

            RetrieveCurrentWatchDirectoryPath(out pCurrentWatchDirectoryPath);

            if (String.IsNullOrEmpty(pCurrentWatchDirectoryPath) || String.IsNullOrWhiteSpace(pCurrentWatchDirectoryPath))
            {
                return bMatch;
            }

            bMatch = String.Compare(pCurrentWatchDirectoryPath, targetWatchDirectoryPath) == 0 ? true : false;

            return bMatch;
        }

        /// <summary>
        /// Yields an empty string when no watcher exists, so callers can test the result with
        /// IsNullOrEmpty.
        /// </summary>
        private void RetrieveCurrentWatchDirectoryPath(out String pCurrentWatchDirectoryPath)
        {
            pCurrentWatchDirectoryPath = String.Empty;

            if (m_fileSystemWatcher != null)
            {
                pCurrentWatchDirectoryPath = m_fileSystemWatcher.Path;
            }
        }

        /// <summary>
        /// Treats a blank path or a missing directory as empty; otherwise true only when no *.xml
        /// file sits directly in the directory, since EnumerateFiles without a SearchOption
        /// searches the top level only.
        /// </summary>
        private Boolean CheckEmptyDirectory(String targetDirectoryPath)
        {
            Boolean bEmptyDirectory = true;


            if (String.IsNullOrEmpty(targetDirectoryPath) || String.IsNullOrWhiteSpace(targetDirectoryPath))
            {
                return bEmptyDirectory;
            }

            if (!System.IO.Directory.Exists(targetDirectoryPath))
            {
                return bEmptyDirectory;
            }

            bEmptyDirectory = System.IO.Directory.EnumerateFiles(targetDirectoryPath, TXT_WATCH_FILTER).Count() == 0 ? true : false;

            return bEmptyDirectory;
        }
        /// <summary>
        /// Runs on a watcher thread, not the UI thread. Accepts only Changed events at least 500 ms
        /// after the previously accepted one; e.g. events at 0, 300 and 600 ms process the first
        /// and third. The timestamp moves on for any accepted change, even of an unrelated XML
        /// file, before the file type is checked.
        /// </summary>
        private void FileSystemWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            FileSystemWatcher           pFileSystemWatcher  = null;
            DateTime                    pLastRaisedTime     = DateTime.Now;
            AppFileTypes pFileType        = AppFileTypes.Unknown;
            Boolean                     bShouldBeClose = false;

            pFileSystemWatcher = (sender as FileSystemWatcher);
            if (pFileSystemWatcher == null)
            {
                return;
            }

            if ( e.ChangeType != WatcherChangeTypes.Changed)
            {
                return;
            }

            if (pLastRaisedTime.Subtract(m_fileSystemWatcherRaisedTime).TotalMilliseconds < 500.0f)
            {
                return;
            }
            m_fileSystemWatcherRaisedTime = pLastRaisedTime;


            try
            {
                pFileType = AppFileAssistant.ToFileType(e.Name);
                // Only index.xml and Profile- files re-run the profile check; other XML names are
                // ignored.
                if ( (pFileType == AppFileTypes.Index) || (pFileType == AppFileTypes.Profile))
                {
                    if (!CheckSmartFanProfile4AnyGpuTemperatureInput())
                    {
                        // Events stop at once so later changes cannot queue another close while
                        // this one is pending.
                        pFileSystemWatcher.EnableRaisingEvents = false;
                        bShouldBeClose = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception while classifying or checking leaves bShouldBeClose false, so the
                // window stays open and this change is dropped.
                return;
            }
            finally
            {
                if ( bShouldBeClose)
                {
                    // Close must run on the UI thread, so it is queued on the application
                    // dispatcher instead of being called from this thread.
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(
                        delegate ()
                        {
                            this.Close();
                        }
                    ));
                }
            }
        }

        private void FileSystemWatcher_Created(object sender, FileSystemEventArgs e)
        {
            // No any action defined by current requirement.
        }

        /// <summary>
        /// Re-points the watcher when the deleted file's directory differs from the profile
        /// directory ICFilePath now reports; a blank profile path or a case-sensitive match leaves
        /// the watcher as it is.
        /// </summary>
        private void FileSystemWatcher_Deleted(object sender, FileSystemEventArgs e)
        {
            FileSystemWatcher pFileSystemWatcher = null;
            String pWatchDirectoryPath = String.Empty;
            String pProfileDirectoryPath = String.Empty;

            pFileSystemWatcher = (sender as FileSystemWatcher);
            if (pFileSystemWatcher == null)
            {
                return;
            }

            pWatchDirectoryPath = Path.GetDirectoryName(e.FullPath);

            RetrieveProfileDirectoryPath(out pProfileDirectoryPath);

            if ( !String.IsNullOrEmpty(pProfileDirectoryPath) && !String.IsNullOrWhiteSpace(pProfileDirectoryPath) &&
                    String.Compare( pWatchDirectoryPath, pProfileDirectoryPath) != 0)
            {
                pFileSystemWatcher.Path = pProfileDirectoryPath;
            }
        }

        private void FileSystemWatcher_Renamed(object sender, RenamedEventArgs e)
        {
             
        }

        private void FileSystemWatcher_Error(object sender, ErrorEventArgs e)
        {
            // No any action defined by current requirement.
        }

        #region Profile usage relative

        /// <summary>
        /// Creates the profile manager once; later calls keep the existing instance.
        /// </summary>
        private void InitProfileIndexTable()
        {
            if (m_profileManager != null)
            {
                return;
            }

            m_profileManager = new ICFunctionPreference<SmartFanDataPointConfig>(ICAPPTypes.CS_EnvironmentControlSvc);
        }

        /// <summary>
        /// Reads the configs of the selected profile and returns true as soon as one entry's
        /// TemperatureInputSelection maps to ProductDeviceTypes.GPU_Thermistor; a profile that
        /// yields no entries gives false.
        /// </summary>
        private Boolean CheckSmartFanProfile4AnyGpuTemperatureInput()
        {
            Boolean bExist = false;
            List< SmartFanDataPointConfig>      pOriginalSmartFanConfigs = null;

            pOriginalSmartFanConfigs = new List<SmartFanDataPointConfig>();
            RetrieveProfile(ref pOriginalSmartFanConfigs);
            if (pOriginalSmartFanConfigs.Count == 0 )
            {
                return bExist;
            }

            foreach (var item in pOriginalSmartFanConfigs)
            {
                if (SmartFanMultiCurveConfigConverter.ToProductDeviceType(item.TemperatureInputSelection) == ProductDeviceTypes.GPU_Thermistor)
                {
                    bExist = true;
                    break;
                }
            }

            return bExist;
        }

        /// <summary>
        /// Asks ICFilePath for the directory of CS_EnvironmentControlSvc, the same type the profile
        /// manager is built for.
        /// </summary>
        private void RetrieveProfileDirectoryPath(out String pCurrentProfileDirectoryPath)
        {
            pCurrentProfileDirectoryPath = ICFilePath.ToDirectoryPath(ICAPPTypes.CS_EnvironmentControlSvc, false);
        }

        /// <summary>
        /// Clears the caller's list and fills it from m_profileManager.Read; a null list is left
        /// untouched, and the list stays empty while no manager exists.
        /// </summary>
        private void RetrieveProfileIndexTable(ref List<ICFileInfoIndex> pUserConfiguration)
        {
            ICFunctionPreference<SmartFanDataPointConfig> manager = new ICFunctionPreference<SmartFanDataPointConfig>(ICAPPTypes.CS_EnvironmentControlSvc);

            if (pUserConfiguration == null)
            {
                return;
            }
            if (pUserConfiguration.Count > 0)
            {
                pUserConfiguration.Clear();
            }

            if (m_profileManager == null)
            {
                return;
            }

            m_profileManager.Read(ref pUserConfiguration);
        }

        /// <summary>
        /// Chains the two reads: the index table first, then the configs of the entry it marks as
        /// selected; destinationValue ends empty when either step finds nothing.
        /// </summary>
        private void RetrieveProfile(ref List<SmartFanDataPointConfig> destinationValue)
        {
            List<ICFileInfoIndex> fileInfos = null;

            fileInfos = new List<ICFileInfoIndex>();

            RetrieveProfileIndexTable(ref fileInfos);

            RetrieveProfile(fileInfos, ref destinationValue);
        }

        /// <summary>
        /// Clears destinationValue before anything else, so every early return leaves it empty; a
        /// negative index from ICFileInfoIndex.IndexOfSelection also leaves it empty.
        /// </summary>
        private void RetrieveProfile(List<ICFileInfoIndex> sourceValue, ref List<SmartFanDataPointConfig> destinationValue)
        {
            int indexOfSelection = 0;
            if (destinationValue == null)
            {
                return;
            }

            if (destinationValue.Count > 0)
            {
                destinationValue.Clear();
            }     

            if ( ( sourceValue == null) || (sourceValue.Count == 0) )
            {
                return;
            }

            indexOfSelection = ICFileInfoIndex.IndexOfSelection(sourceValue);
            if (indexOfSelection < 0)
            {
                return;
            }

            RetrieveProfileConfig(sourceValue[indexOfSelection], ref destinationValue);
        }

        /// <summary>
        /// Returns false for a null list or a missing manager, else the ReadProfile result; the
        /// list is cleared first, so entries from an earlier read never carry over.
        /// </summary>
        private Boolean RetrieveProfileConfig(ICFileInfoIndex  newFileInfoIndex, ref List<SmartFanDataPointConfig> pOriginalConfigs)
        {
            Boolean bRetrieve = false;
            if (pOriginalConfigs == null)
            {
                return bRetrieve;
            }
            if (pOriginalConfigs.Count > 0)
            {
                pOriginalConfigs.Clear();
            }

            if (m_profileManager == null)
            {
                return bRetrieve;
            }

            bRetrieve = m_profileManager.ReadProfile(newFileInfoIndex, ref pOriginalConfigs);

            return bRetrieve;
        }
        #endregion
    }
}
