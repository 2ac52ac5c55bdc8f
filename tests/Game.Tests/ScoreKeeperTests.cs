using System;
using Comet;
using Comet.Core;
using Comet.Entities;
using Comet.Screens;
using Microsoft.Xna.Framework;
using Xunit;

namespace Game.Tests
{
    [Collection("Game")]
    public class ScoreKeeperTests
    {
        readonly GameFixture fx;
        readonly ActionScreen action;
        readonly ScoreKeeper score;

        public ScoreKeeperTests(GameFixture fx)
        {
            this.fx = fx;
            action = fx.Screen<ActionScreen>();
            score = action.scoreKeeper;
        }

        int Hit(Color color)
        {
            var comet = new ColoredComet(fx.Game, action, Vector2.Zero, 0f);
            comet.Color = color;
            return score.HitComet(new GameTime(), comet);
        }

        [Fact]
        public void SameColourStreaksDoubleTheBonusUpToTheCapAndTheZoneMultipliesTheHit()
        {
            action.StartNewGame(false, ActionScreen.GameMode.Survival);

            Assert.Equal(50, Hit(Color.Red));                 // a new colour: base value only
            Assert.Equal(50 + 1000, Hit(Color.Red));
            Assert.Equal(50 + 2000, Hit(Color.Red));
            Assert.Equal(50, Hit(Color.Aqua));                // the streak breaks
            score.HitBonusZone(2);                            // zone level 1 -> 3
            Assert.Equal((50 + 1000) * 3, Hit(Color.Aqua));
            for (int streak = 2; streak < 8; streak++)
                Hit(Color.Aqua);
            Assert.Equal((50 + 64000) * 3, Hit(Color.Aqua));  // streak 8: capped at 2^7

            Assert.Equal(8, score.LongestColorStreak);
            Assert.Equal(1, score.bonusCount);
        }

        [Fact]
        public void AVortexInCasualAddsTheBonusItReportsCountedPerLife()
        {
            action.StartNewGame(false, ActionScreen.GameMode.Casual);
            Assert.Equal(25000, score.HitVortex());
            score.HandlePlayerDeath(null);

            float before = score.PlayerScore;
            Assert.Equal(25000, score.HitVortex());           // the count starts again with the life
            Assert.Equal(before + 25000, score.PlayerScore);
        }

        [Fact]
        public void ADeathInTimeAttackCostsTenSecondsNeverBelowOneAndEndsTheStreak()
        {
            action.StartNewGame(false, ActionScreen.GameMode.TimeAttack);
            TimeSpan start = score.gameLength;
            Hit(Color.Red);
            Assert.Equal(1050, Hit(Color.Red));

            score.HandlePlayerDeath(null);
            Assert.Equal(start - TimeSpan.FromSeconds(10), score.gameLength);
            Assert.Equal(4, score.PlayerLives);
            Assert.Equal(1, score.crashDeaths);
            Assert.Equal(50, Hit(Color.Red));                 // no streak carried over the death

            for (int i = 0; i < 20; i++)
                score.HandlePlayerDeath(null);
            Assert.Equal(TimeSpan.FromSeconds(1), score.gameLength);
        }

        [Fact]
        public void ABonusZoneComesAtMostEveryTenSecondsAndIsCappedByTheLevel()
        {
            action.StartNewGame(false, ActionScreen.GameMode.Survival);
            for (int i = 0; i < 12; i++)
                Hit(i % 2 == 0 ? Color.Red : Color.Lime);    // 12 in a row would earn 3x

            Assert.Equal(0, score.LaunchBonusZone());         // not 10 seconds yet
            score.Update(new GameTime(TimeSpan.FromSeconds(11), TimeSpan.FromSeconds(11)));
            Assert.Equal(2, score.LaunchBonusZone());         // level 1 allows at most 2x
            Assert.Equal(0, score.LaunchBonusZone());         // the timer starts again
        }
    }
}
