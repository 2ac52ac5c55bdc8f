using System.IO;
using Comet;
using Comet.Core;
using Microsoft.Xna.Framework;
using Xunit;

namespace Game.Tests
{
    [Collection("Game")]
    public class DiskHelperTests
    {
        readonly GameFixture fx;
        public DiskHelperTests(GameFixture fx) { this.fx = fx; }

        static void Pump(DiskHelper disk)
        {
            for (int frame = 0; frame < 30 && CometGame.theGameState != CometGame.GameMasterState.Running; frame++)
                disk.HandleDiskOperations(new GameTime());
            Assert.Equal(CometGame.GameMasterState.Running, CometGame.theGameState);
        }

        [Fact]
        public void ScoresOptionsAndServiceRecordAreSavedToTheDeviceAndLoadedBack()
        {
            CometGame.GameMasterState before = CometGame.theGameState;
            CometGame.OptionsFile options = CometGame.CurrentOptions;
            try
            {
                var disk = new DiskHelper(fx.Game);
                disk.GenerateTempHighScores();
                CometGame.HighScoreList[0] = new CometGame.HighScore { GamerName = "ACE", GameMode = "COUNTDOWN", Score = 99999, TimeInSeconds = 42 };
                CometGame.CurrentOptions.MusicVolume = 3;
                CometGame.CurrentOptions.GameDifficulty = CometGame.GameDifficulty.Hard;
                disk.GenerateTempServiceRecord();
                CometGame.CurrentServiceRecord.GamesPlayed = 7;
                CometGame.CurrentServiceRecord.Streaker = true;

                disk.RequestSaveHighScoresFile();
                disk.RequestSaveOptionsFile();
                disk.RequestSaveRecordFile();
                Pump(disk);
                Assert.True(File.Exists(Path.Combine(fx.SaveFolder, "Comet", "AllPlayers", "comet_scores.sav")));
                Assert.True(File.Exists(Path.Combine(fx.SaveFolder, "Comet", "Player1", "comet_options.sav")));

                disk.GenerateTempHighScores();
                CometGame.CurrentOptions.MusicVolume = 10;
                CometGame.CurrentOptions.GameDifficulty = CometGame.GameDifficulty.Normal;
                disk.GenerateTempServiceRecord();

                var next = new DiskHelper(fx.Game);      // as on the next start: no device chosen yet
                next.RequestLoadHighScoresFile();
                next.RequestLoadOptionsFile();
                next.RequestLoadRecordFile();
                Pump(next);

                Assert.Equal("ACE", CometGame.HighScoreList[0].GamerName);
                Assert.Equal(99999, CometGame.HighScoreList[0].Score);
                Assert.Equal(20, CometGame.HighScoreList.Count);
                Assert.Equal(3, CometGame.CurrentOptions.MusicVolume);
                Assert.Equal(CometGame.GameDifficulty.Hard, CometGame.CurrentOptions.GameDifficulty);
                Assert.Equal(7, CometGame.CurrentServiceRecord.GamesPlayed);
                Assert.True(CometGame.CurrentServiceRecord.Streaker);
            }
            finally
            {
                CometGame.CurrentOptions = options;
                CometGame.theGameState = before;
            }
        }
    }
}
