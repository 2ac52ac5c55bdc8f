using System;

namespace Comet.Core
{
    /// <summary>
    /// Represents storage device selector events.
    /// </summary>
    public class StorageDeviceEventArgs : EventArgs
    {
        private StorageDeviceSelectorEventResponse evt;
        /// <summary>
        /// The status.
        /// </summary>
        public StorageDeviceSelectorEventResponse EventResponse
        {
            get { return evt; }
            set { evt = value; }
        }
    }
}
