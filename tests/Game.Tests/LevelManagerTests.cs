using Comet.Core;
using Xunit;

namespace Game.Tests
{
    [Collection("Game")]
    public class LevelManagerTests
    {
        readonly GameFixture fx;
        public LevelManagerTests(GameFixture fx) { this.fx = fx; }

        [Fact]
        public void LevelsClimbToTheLastSettingsWhileTheShownLevelKeepsCounting()
        {
            var levels = new LevelManager(fx.Game);
            levels.Initialize();
            Assert.Equal(50, levels.CometPointValue);
            Assert.False(levels.MineFlag);

            levels.LevelUp();
            levels.LevelUp();
            Assert.Equal(3, levels.CurrentLevelDisplay);
            Assert.True(levels.MineFlag);              // mines from level 3 on

            for (int i = 0; i < 30; i++)
                levels.LevelUp();
            Assert.Equal(33, levels.CurrentLevelDisplay);
            Assert.Equal(20, levels.CurrentLevelIndex); // level 21's settings stay in use
            Assert.Equal(1.5f, levels.CometSpeedMultiplier);

            levels.SetLevel(5);
            Assert.Equal(6, levels.CurrentLevelDisplay);
            Assert.Equal(4, levels.MaxBonusMultiplier);
        }
    }
}
