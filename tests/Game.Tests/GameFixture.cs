using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Comet;
using Comet.Screens;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// One Comet game for all tests, started and loaded (one frame) on an X display: the one in
    /// DISPLAY, or an Xvfb started here. No sound card here: OpenAL's null output. Saves go to a
    /// fresh folder.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        [DllImport("libc")] static extern int setenv(string name, string value, int overwrite);
        [DllImport("libc")] static extern int kill(int pid, int signal);

        readonly Process xvfb;
        public CometGame Game { get; }
        public string SaveFolder { get; }

        public GameFixture()
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
            {
                int display = 100 + Environment.ProcessId % 800;
                while (File.Exists($"/tmp/.X{display}-lock"))
                    display++;
                xvfb = Process.Start(new ProcessStartInfo("Xvfb", $":{display} -screen 0 1280x720x24 -nolisten tcp")
                    { RedirectStandardOutput = true, RedirectStandardError = true });
                for (int i = 0; i < 100 && !File.Exists($"/tmp/.X11-unix/X{display}"); i++)
                    Thread.Sleep(100);
                Set("DISPLAY", ":" + display);
            }
            Set("ALSOFT_DRIVERS", "null");
            SaveFolder = Path.Combine(Path.GetTempPath(), "comet-tests-" + Guid.NewGuid().ToString("N"));
            Set("XNA_SAVEDGAMES", SaveFolder);

            Game = new CometGame();
            Game.RunOneFrame();
        }

        static void Set(string name, string value)
        {
            Environment.SetEnvironmentVariable(name, value);
            setenv(name, value, 1);   // for SDL and OpenAL, which read the C environment
        }

        public T Screen<T>() => Game.Components.OfType<T>().Single();

        public void Dispose()
        {
            Game.Dispose();
            if (xvfb != null && !xvfb.HasExited)
            {
                kill(xvfb.Id, 15);    // SIGTERM lets Xvfb remove its lock and socket
                xvfb.WaitForExit(5000);
            }
            if (Directory.Exists(SaveFolder))
                Directory.Delete(SaveFolder, true);
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }
}
