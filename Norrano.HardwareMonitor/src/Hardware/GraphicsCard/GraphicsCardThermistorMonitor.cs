using System;
using System.Collections.Generic;
using System.Timers;
using Norrano.IC.Data.EnvironmentControl.HardwareMonitor;

namespace Norrano.HardwareMonitor.Hardware.GraphicsCard
{
    /// <summary>
    /// Polls the temperatures of every graphics card (GraphicsCardHardwareMonitor) every Interval
    /// milliseconds and raises DataAvailable with the readings of each poll that found any. The
    /// timer runs on thread-pool threads, so the handler is called there.
    /// </summary>
    public class GraphicsCardThermistorMonitor
    {
        private readonly object m_locker = new object();
        private Timer m_timer;
        private GraphicsCardHardwareMonitor m_monitor;
        private double m_interval = 5000.0;

        public GraphicsCardThermistorMonitor()
        {
        }

        public event EventHandler<TemperatureSensorDataAvailableEventArgs> DataAvailable;

        /// <summary>
        /// Time between two polls in milliseconds; a running monitor takes it at once.
        /// </summary>
        public double Interval
        {
            get { return m_interval; }
            set
            {
                lock (m_locker)
                {
                    m_interval = value;
                    if (m_timer != null)
                    {
                        m_timer.Interval = value;
                    }
                }
            }
        }

        /// <summary>
        /// Loads the graphics libraries and starts polling. False when no graphics card is found;
        /// true when it runs (also when it already did).
        /// </summary>
        public bool Start()
        {
            lock (m_locker)
            {
                if (m_timer != null)
                {
                    return true;
                }

                GraphicsCardHardwareMonitor monitor = new GraphicsCardHardwareMonitor();
                if (!monitor.Initialize() || !monitor.IsSupported)
                {
                    monitor.Dispose();
                    return false;
                }

                m_monitor = monitor;
                m_timer = new Timer(m_interval);
                m_timer.AutoReset = true;
                m_timer.Elapsed += Timer_Elapsed;
                m_timer.Start();
                return true;
            }
        }

        /// <summary>
        /// Stops polling and releases the graphics libraries.
        /// </summary>
        public void Stop()
        {
            lock (m_locker)
            {
                if (m_timer == null)
                {
                    return;
                }

                m_timer.Stop();
                m_timer.Elapsed -= Timer_Elapsed;
                m_timer.Dispose();
                m_timer = null;
                m_monitor.Dispose();
                m_monitor = null;
            }
        }

        public bool IsRunning()
        {
            lock (m_locker)
            {
                return m_timer != null;
            }
        }

        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            List<TemperatureSensorData> temperatures = new List<TemperatureSensorData>();

            lock (m_locker)
            {
                // A poll that was already queued when Stop ran finds no monitor.
                if (m_monitor == null)
                {
                    return;
                }

                List<ICHardwareMonitoredData> readings = new List<ICHardwareMonitoredData>();
                for (int i = 0; i < m_monitor.AmdGpuCount; i++)
                {
                    m_monitor.Read(GraphicsCardHardwareVendors.AMD, i, ref readings);
                }
                for (int i = 0; i < m_monitor.NvidiaGpuCount; i++)
                {
                    m_monitor.Read(GraphicsCardHardwareVendors.NVIDIA, i, ref readings);
                }

                foreach (ICHardwareMonitoredData reading in readings)
                {
                    if (reading.Type == ICHardwareMonitorSensorTypes.Temperature)
                    {
                        temperatures.Add(new TemperatureSensorData(reading));
                    }
                }
            }

            if (temperatures.Count > 0)
            {
                DataAvailable?.Invoke(this, new TemperatureSensorDataAvailableEventArgs(temperatures));
            }
        }
    }
}
