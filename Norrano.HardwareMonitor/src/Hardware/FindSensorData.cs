using System.Collections.Generic;

namespace Norrano.HardwareMonitor.Hardware
{
    public static class FindSensorData
    {
        /// <summary>
        /// Position of the reading with the highest Value (the first of equal ones), -1 for a null
        /// or empty list.
        /// </summary>
        public static int IndexOfMax(List<TemperatureSensorData> sensorDatas)
        {
            int indexOfMax = -1;
            if (sensorDatas == null)
            {
                return indexOfMax;
            }

            for (int i = 0; i < sensorDatas.Count; i++)
            {
                if (indexOfMax < 0 || sensorDatas[i].Value > sensorDatas[indexOfMax].Value)
                {
                    indexOfMax = i;
                }
            }
            return indexOfMax;
        }
    }
}
