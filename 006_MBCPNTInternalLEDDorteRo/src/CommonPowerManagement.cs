#region Using Directives

using System;

#endregion

namespace MB.CPNT.Internal.LED.DorteRo
{
    /// <summary>
    /// Windows power-broadcast message and event codes, plus the system-command close code. Values
    /// must match the Win32 definitions because they are compared against raw window-message
    /// parameters.
    /// </summary>
    internal class CommonPowerManagement
    {
        /// <summary>
        ///     Send By System When a Power state Change,See SendProcessPowerMessage.
        /// </summary>
        public const int WM_POWERBROADCAST = 0x0218;

        /// <summary>
        ///     Power status change notification.The UINT value is either PBT_APMPOWERSTATUSCHANGE or PBT_POWERSETTINGCHANGE
        /// </summary>
        public const int PBT_APMPOWERSTATUSCHANGE = 0xA;

        /// <summary>
        ///     Resuming from standby.The UINT value is PBT_APMRESUMESUSPEND
        /// </summary>
        public const int PBT_APMRESUMESUSPEND = 0x7;

        /// <summary>
        ///     Send By System When System Suspend,See SendProcessPowerMessage.
        /// </summary>
        public const int PBT_APMSUSPEND = 0x4;

        /// <summary>
        ///     The user has requested that the window be closed.
        /// </summary>
        public const Int32 SC_CLOSE = 0xF060;
    }
}
