using System.Collections.Generic;
using Comet;
using Comet.Entities;
using Comet.Screens;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace Game.Tests
{
    [Collection("Game")]
    public class MissionReportTests
    {
        readonly GameFixture fx;
        readonly ActionScreen action;
        readonly MissionReportScreen report;

        public MissionReportTests(GameFixture fx)
        {
            this.fx = fx;
            action = fx.Screen<ActionScreen>();
            report = fx.Screen<MissionReportScreen>();
        }

        void PlayThreeRedComets()
        {
            action.StartNewGame(false, ActionScreen.GameMode.Survival);
            for (int i = 0; i < 3; i++)
            {
                var comet = new ColoredComet(fx.Game, action, Vector2.Zero, 0f);
                comet.Color = Color.Red;
                action.scoreKeeper.HitComet(new GameTime(), comet);   // 50 + 1050 + 2050
            }
        }

        static CometGame.HighScore Entry(float score) =>
            new CometGame.HighScore { GamerName = "PLAYER ONE", GameMode = "SURVIVAL", Score = score, TimeInSeconds = 60 };

        [Fact]
        public void AScoreGoesIntoAHighScoreListLoadedWithFewerThanTwentyEntries()
        {
            PlayThreeRedComets();
            CometGame.HighScoreList = new List<CometGame.HighScore> { Entry(5000), Entry(3000), Entry(1000) };

            report.CalculateResults(ActionScreen.GameMode.Survival);
            report.UpdateHighScores(ActionScreen.GameMode.Survival);

            Assert.Equal(new float[] { 5000, 3150, 3000, 1000 }, CometGame.HighScoreList.ConvertAll(h => h.Score));
        }

        [Fact]
        public void AwardsGoToTheServiceRecordAndCountInTheScoreOnlyInTheFullGame()
        {
            PlayThreeRedComets();
            CometGame.CurrentServiceRecord = default(CometGame.ServiceRecord);
            var table = new Comet.Core.DiskHelper(fx.Game);

            // Trial: the awards are granted but only the plain score counts.
            table.GenerateTempHighScores();
            report.CalculateResults(ActionScreen.GameMode.Survival);
            report.UpdateHighScores(ActionScreen.GameMode.Survival);
            Assert.True(CometGame.CurrentServiceRecord.Invincible);
            Assert.True(CometGame.CurrentServiceRecord.KeepieUppie);
            Assert.True(CometGame.CurrentServiceRecord.NotMine);
            Assert.True(CometGame.CurrentServiceRecord.FavoriteColor);
            Assert.True(CometGame.CurrentServiceRecord.Underachiever);
            Assert.False(CometGame.CurrentServiceRecord.EqualOpp);
            Assert.Equal(3150, CometGame.CurrentServiceRecord.TotalPoints);
            Assert.Equal(3, CometGame.CurrentServiceRecord.RedComets);
            Assert.Equal(10000, CometGame.HighScoreList[0].Score);   // 3150 beats no entry

            // Full game (the test sets it): 1,000,000 + 500,000 + 500,000 + 150,000 + 10,000 on top.
            Guide.SimulateTrialMode = false;
            try
            {
                report.CalculateResults(ActionScreen.GameMode.Survival);
                report.UpdateHighScores(ActionScreen.GameMode.Survival);
            }
            finally
            {
                Guide.SimulateTrialMode = true;
            }
            Assert.Equal(3150 + 2163150, CometGame.CurrentServiceRecord.TotalPoints);
            Assert.Equal(2, CometGame.CurrentServiceRecord.GamesPlayed);
            Assert.Equal(2163150, CometGame.HighScoreList[0].Score);
            Assert.Equal(20, CometGame.HighScoreList.Count);
        }
    }
}
