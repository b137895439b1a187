using System;

namespace Norrano.EnvironmentControl.Common
{
    /// <summary>
    /// A video controller's driver became available or went away.
    /// </summary>
    public class WmiVideoControllerDriverAvailabilityChangedEventArgs : EventArgs
    {
    }
}
