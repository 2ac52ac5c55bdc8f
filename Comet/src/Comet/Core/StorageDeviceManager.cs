using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;

namespace Comet.Core
{
    /// <summary>
    /// Picks and holds the storage device that DiskHelper saves to and loads from. PromptForDevice
    /// asks for the guide's device selector on the next Update; the chosen device is then held in
    /// Device until it goes away or ResetDeviceManager is called. A canceled selector or a lost
    /// device raises an event whose handlers answer with a StorageDeviceSelectorEventResponse:
    /// Prompt or Force open the selector again, None leaves the manager without a device.
    /// </summary>
    public class StorageDeviceManager
    {
        private Game game;
        private bool playerSpecific;    //The device belongs to Player, not to whomever picks it
        private int requiredBytes;      //Free space a device must have to be taken
        private bool promptRequested;

        public event EventHandler<StorageDeviceEventArgs> DeviceSelectorCanceled;
        public event EventHandler<StorageDeviceEventArgs> DeviceDisconnected;

        /// <summary>The chosen device, or null until one is chosen.</summary>
        public StorageDevice Device { get; private set; }

        /// <summary>The player whose device is chosen (player-specific managers only).</summary>
        public PlayerIndex Player { get; set; }

        /// <summary>A manager for a device any player may choose.</summary>
        public StorageDeviceManager(Game game)
        {
            this.game = game;
        }

        /// <summary>A manager for the given player's device, with at least requiredBytes free.</summary>
        public StorageDeviceManager(Game game, PlayerIndex player, int requiredBytes)
        {
            this.game = game;
            Player = player;
            playerSpecific = true;
            this.requiredBytes = requiredBytes;
        }

        /// <summary>The selector opens on the next Update.</summary>
        public void PromptForDevice()
        {
            promptRequested = true;
        }

        public void Update(GameTime gameTime)
        {
            if (Device != null && !Device.IsConnected)
            {
                Device = null;
                Respond(DeviceDisconnected);
            }

            if (promptRequested && !Guide.IsVisible)
            {
                promptRequested = false;
                try
                {
                    if (playerSpecific)
                        Guide.BeginShowStorageDeviceSelector(Player, SelectorClosed, null);
                    else
                        Guide.BeginShowStorageDeviceSelector(SelectorClosed, null);
                }
                catch (GuideAlreadyVisibleException)
                {
                    promptRequested = true;  //Try again next frame
                }
            }
        }

        private void SelectorClosed(IAsyncResult result)
        {
            StorageDevice device = Guide.EndShowStorageDeviceSelector(result);
            if (device != null && device.IsConnected && device.FreeSpace >= requiredBytes)
                Device = device;
            else
                Respond(DeviceSelectorCanceled);
        }

        private void Respond(EventHandler<StorageDeviceEventArgs> handler)
        {
            StorageDeviceEventArgs e = new StorageDeviceEventArgs();
            e.EventResponse = StorageDeviceSelectorEventResponse.None;
            if (handler != null)
                handler(this, e);
            if (e.EventResponse != StorageDeviceSelectorEventResponse.None)
                promptRequested = true;
        }

        /// <summary>Forgets the device and any pending prompt.</summary>
        public void ResetDeviceManager()
        {
            Device = null;
            promptRequested = false;
        }
    }
}
