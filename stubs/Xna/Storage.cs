// Stand-in for XNA 3.1's Microsoft.Xna.Framework.Storage (the console's memory units and hard disk)
// and the guide's storage-device selector, which MonoGame does not have. The one device is a real
// folder: SavedGames under the user's local application data, or the folder named by the
// environment variable XNA_SAVEDGAMES. A container is a sub-folder, per player as on the console.
// Only the members the Comet game calls.
using System;
using System.IO;
using System.Threading;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        private readonly string root;
        private readonly PlayerIndex? player;

        internal StorageDevice(string root, PlayerIndex? player)
        {
            this.root = root;
            this.player = player;
        }

        /// <summary>The folder behind the device, by default SavedGames in the local application data.</summary>
        internal static string Root
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("XNA_SAVEDGAMES");
                if (string.IsNullOrEmpty(folder))
                    folder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SavedGames");
                return folder;
            }
        }

        /// <summary>The device is there while its folder is there or can be made.</summary>
        public bool IsConnected
        {
            get
            {
                try { return Directory.CreateDirectory(root).Exists; }
                catch (IOException) { return false; }
                catch (UnauthorizedAccessException) { return false; }
            }
        }

        public long FreeSpace => new DriveInfo(System.IO.Path.GetFullPath(root)).AvailableFreeSpace;

        /// <summary>Opens (creating it if needed) the title's folder on the device.</summary>
        public StorageContainer OpenContainer(string titleName)
        {
            string path = System.IO.Path.Combine(root, titleName, player.HasValue ? "Player" + ((int)player.Value + 1) : "AllPlayers");
            Directory.CreateDirectory(path);
            return new StorageContainer(path);
        }
    }

    public class StorageContainer : IDisposable
    {
        internal StorageContainer(string path) { Path = path; }

        /// <summary>The container's folder; the game reads and writes its files there itself.</summary>
        public string Path { get; }

        /// <summary>Files are written straight to the folder, so closing has nothing left to flush.</summary>
        public void Dispose() { }
    }
}

namespace Microsoft.Xna.Framework.GamerServices
{
    public static partial class Guide
    {
        /// <summary>The selector offers the one device there is and picks it at once.</summary>
        public static IAsyncResult BeginShowStorageDeviceSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            return Select(new StorageDevice(StorageDevice.Root, player), callback, state);
        }

        /// <summary>The device for any player (no profile chosen).</summary>
        public static IAsyncResult BeginShowStorageDeviceSelector(AsyncCallback callback, object state)
        {
            return Select(new StorageDevice(StorageDevice.Root, null), callback, state);
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return ((SelectorResult)result).Device;
        }

        private static IAsyncResult Select(StorageDevice device, AsyncCallback callback, object state)
        {
            var result = new SelectorResult(device, state);
            callback?.Invoke(result);
            return result;
        }

        private sealed class SelectorResult : IAsyncResult
        {
            public SelectorResult(StorageDevice device, object state) { Device = device; AsyncState = state; }
            public StorageDevice Device { get; }
            public object AsyncState { get; }
            public WaitHandle AsyncWaitHandle { get; } = new ManualResetEvent(true);
            public bool CompletedSynchronously => true;
            public bool IsCompleted => true;
        }
    }
}
