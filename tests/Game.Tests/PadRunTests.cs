using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Comet;
using Comet.Core;
using Comet.Screens;
using Comet.Stubs;
using Xunit;

namespace Game.Tests
{
    [Collection("Game")]
    public class PadRunTests
    {
        readonly GameFixture fx;
        public PadRunTests(GameFixture fx) { this.fx = fx; }

        // Seconds from the pad's start. Every menu opens on its first item.
        const string Script = @"
            1.0 Start          # intro -> main menu (trial: nothing to load)
            2.0 A              # PLAY!
            2.5 Down           # COUNTDOWN
            3.0 A              # -> control reminder
            4.0 Start          # -> incoming
            5.0 Start          # -> playing
            5.5 LX -0.7
            6.0 A
            6.5 X
            7.0 LX 0.7
            7.5 RT 1
            8.0 RT 0
            8.0 LX 0
            9.0 Start          # pause
            10.0 Down
            10.5 Down          # QUIT TO MENU
            11.0 A             # -> main menu
            12.0 A             # PLAY!
            12.5 Down
            13.0 A             # COUNTDOWN again
            14.0 Start
            15.0 Start         # playing: 30 seconds of Countdown, fewer if the saucer is lost
            52.0 Start         # game over -> mission report
            53.0 A             # trial: the sales pitch
            54.0 A             # -> main menu
            55.0 Up            # QUIT!
            55.5 A             # -> exit menu
            56.5 A             # EXIT THE GAME: trial, so the sales pitch first
            57.5 A             # the game ends";

        [Fact]
        public void ThePadTakesTheGameThroughMenuPlayPauseAndARoundThatTheTrialDoesNotSave()
        {
            var shown = new List<string>();
            foreach (GameScreen screen in fx.Game.Components.OfType<GameScreen>())
            {
                GameScreen s = screen;
                if (s.Visible)
                    shown.Add(s.GetType().Name);
                s.VisibleChanged += (o, e) => { if (s.Visible) lock (shown) shown.Add(s.GetType().Name); };
            }
            Assert.Equal(new[] { "IntroScreen" }, shown);

            string[] savesBefore = Saves();
            VirtualGamePad.Start(Script);
            var watchdog = new Timer(_ => fx.Game.Exit(), null, 90000, Timeout.Infinite);
            fx.Game.Run();                   // returns when the game quits by itself
            watchdog.Dispose();

            Assert.Equal(new[] { "IntroScreen", "MenuScreen", "ActionScreen", "PauseScreen", "MenuScreen",
                                 "ActionScreen", "MissionReportScreen", "SalesPitchScreen", "MenuScreen", "SalesPitchScreen" },
                         shown);
            Assert.Equal(ActionScreen.GameMode.Countdown, fx.Screen<ActionScreen>().TheGameMode);
            Assert.Equal(savesBefore, Saves());      // the round ended in trial: nothing written
        }

        string[] Saves() => !Directory.Exists(fx.SaveFolder) ? new string[0]
            : Directory.GetFiles(fx.SaveFolder, "*.sav", SearchOption.AllDirectories)
                .Select(f => f + " " + File.GetLastWriteTimeUtc(f).Ticks).OrderBy(f => f).ToArray();
    }
}
