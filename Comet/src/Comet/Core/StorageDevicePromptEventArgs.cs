using System;

namespace Comet.Core
{
    /// <summary>
    /// Represents storage device prompt events.
    /// </summary>
    public class StorageDevicePromptEventArgs : EventArgs
    {
        private bool prm;
        /// <summary>
        /// Set by a handler to say whether the player should be asked to choose a storage device.
        /// </summary>
        public bool PromptForDevice
        {
            get { return prm; }
            set { prm = value; }
        }

    }
}
