/*
 * Keeps a fixed table of per-level gameplay settings, built once in the constructor, and a current
 * position in that table. Every getter reads its value from the entry at CurrentLevelIndex, so
 * moving the index changes all the settings at once. Initialize resets the position to the first
 * entry, LevelUp advances it by one, and SetLevel jumps to a given index. Both LevelUp and
 * SetLevel keep the index at or below the last entry, while CurrentLevelDisplay keeps counting up,
 * so after the final entry the settings stay those of the last level and the displayed number
 * keeps rising.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace Comet.Core {
    /// <summary>
    /// Component that holds all of the level settings.
    /// </summary>
    public class LevelManager : GameComponent {
        /// <summary>
        /// An indivircal level. has all level settings.
        /// </summary>
        public struct Level {
            /// <summary>
            /// These are plain public fields with no defaults, so every entry built in CreateLevels
            /// has to assign each one before it can be added. Nothing in this class reads them
            /// except the matching getters below, which pass them through unchanged.
            /// </summary>
            public float CometSpeedMultiplier, MineSpeedMultiplier, MineSpawnRate, CometSpawnRate;
            public int CometPointValue, MaxBonusMultiplier;
            public bool MineFlag;
            public int TimeAddedOn;
            public int CometsToPass;
        }
        /// <summary>
        /// Entries are stored in the order CreateLevels adds them, so index 0 holds the first level
        /// and the last index is Count - 1, which is 20 with the 21 entries added here.
        /// </summary>
        private List<Level> levelList;
        // index to current level in the level list.
        public int CurrentLevelIndex = 0;
        // what the player sees.
        public int CurrentLevelDisplay = 1;
        // constructor.
        public LevelManager(Game game) : base(game) {
            // The list has to exist before CreateLevels runs, because CreateLevels only calls Add
            // on it. The table is therefore complete once construction finishes, before Initialize
            // is called.
            levelList = new List<Level>();
            CreateLevels();
        }
        /// <summary>
        /// fills the list with the level settings.
        /// any level above count -1 will use the last level setting.
        /// </summary>
        private void CreateLevels() {
            #region Level 1 Settings
            // Level is a struct declared as a local without new, so C# definite assignment
            // requires every field to be set before the value is passed to Add. A field missing
            // from one of these blocks becomes a compile error rather than a silent zero. Add
            // stores a copy of the struct, so reusing or changing the local afterwards would not
            // change the list entry.
            Level level1;
            level1.CometPointValue = 50;
            level1.CometSpawnRate = 1.0f;
            level1.CometSpeedMultiplier = .75f;
            level1.CometsToPass = 15;
            level1.MaxBonusMultiplier = 2;
            // The first two entries set MineFlag false and MineSpawnRate 0, and from the third
            // entry on MineFlag is true.
            level1.MineFlag = false;
            level1.MineSpawnRate = 0.0f;
            level1.MineSpeedMultiplier = 1.0f;
            level1.TimeAddedOn = 30;
            levelList.Add(level1);
            #endregion

            #region Level 2 Settings
            Level level2;
            level2.CometPointValue = 50;
            level2.CometSpawnRate = 1.0f;
            level2.CometSpeedMultiplier = 1.0f;
            level2.CometsToPass = 15;
            level2.MaxBonusMultiplier = 2;
            level2.MineFlag = false;
            level2.MineSpawnRate = 0.0f;
            level2.MineSpeedMultiplier = 1.0f;
            level2.TimeAddedOn = 30;
            levelList.Add(level2);
            #endregion

            #region Level 3 Settings
            Level level3;
            level3.CometPointValue = 75;
            level3.CometSpawnRate = 1.0f;
            level3.CometSpeedMultiplier = 1.0f;
            level3.CometsToPass = 20;
            level3.MaxBonusMultiplier = 2;
            level3.MineFlag = true;
            // The integer literal 2 converts implicitly to the float 2.0f. From this entry on,
            // MineSpawnRate only stays the same or falls (2, 1.5, 1.25, 1.0, 0.9, 0.8, 0.7), and
            // it holds at 0.7 from the eighteenth entry to the last.
            level3.MineSpawnRate = 2;
            level3.MineSpeedMultiplier = .75f;
            level3.TimeAddedOn = 30;
            levelList.Add(level3);
            #endregion

            #region Level 4 Settings

            Level level4;
            level4.CometPointValue = 75;
            level4.CometSpawnRate = 1.0f;
            level4.CometSpeedMultiplier = 1.0f;
            level4.CometsToPass = 20;
            level4.MaxBonusMultiplier = 2;
            level4.MineFlag = true;
            level4.MineSpawnRate = 1.5f;
            level4.MineSpeedMultiplier = .75f;
            level4.TimeAddedOn = 30;
            levelList.Add(level4);
            #endregion

            #region Level 5 Settings

            Level level5;
            level5.CometPointValue = 100;
            level5.CometSpawnRate = 1.0f;
            level5.CometSpeedMultiplier = 1.0f;
            level5.CometsToPass = 25;
            level5.MaxBonusMultiplier = 2;
            level5.MineFlag = true;
            level5.MineSpawnRate = 1.25f;
            level5.MineSpeedMultiplier = 1.0f;
            level5.TimeAddedOn = 30;
            levelList.Add(level5);
            #endregion

            #region Level 6 Settings

            Level level6;
            level6.CometPointValue = 100;
            level6.CometSpawnRate = 1.0f;
            level6.CometSpeedMultiplier = 1.0f;
            level6.CometsToPass = 25;
            // MaxBonusMultiplier steps up in groups as the entries go on: 2 for the first five, 4
            // for entries six to eight, 6 for nine to fourteen, and 8 from fifteen to the end.
            level6.MaxBonusMultiplier = 4;
            level6.MineFlag = true;
            level6.MineSpawnRate = 1.0f;
            level6.MineSpeedMultiplier = 1.0f;
            level6.TimeAddedOn = 30;
            levelList.Add(level6);
            #endregion

            #region Level 7 Settings

            Level level7;
            // CometPointValue rises by a large step here, from 100 to 500, even though
            // CometsToPass falls from 25 to 20 and TimeAddedOn drops from 30 to 20 at the same
            // entry.
            level7.CometPointValue = 500;
            level7.CometSpawnRate = 1.0f;
            level7.CometSpeedMultiplier = 1.0f;
            level7.CometsToPass = 20;
            level7.MaxBonusMultiplier = 4;
            level7.MineFlag = true;
            level7.MineSpawnRate = 1.0f;
            level7.MineSpeedMultiplier = 1.0f;
            level7.TimeAddedOn = 20;
            levelList.Add(level7);
            #endregion

            #region Level 8 Settings

            Level level8;
            level8.CometPointValue = 500;
            level8.CometSpawnRate = 1.0f;
            level8.CometSpeedMultiplier = 1.1f;
            level8.CometsToPass = 20;
            level8.MaxBonusMultiplier = 4;
            level8.MineFlag = true;
            level8.MineSpawnRate = 1.0f;
            level8.MineSpeedMultiplier = 1.0f;
            level8.TimeAddedOn = 20;
            levelList.Add(level8);
            #endregion

            #region Level 9 Settings
            Level level9;
            level9.CometPointValue = 500;
            level9.CometSpawnRate = 1.0f;
            level9.CometSpeedMultiplier = 1.1f;
            level9.CometsToPass = 20;
            level9.MaxBonusMultiplier = 6;
            level9.MineFlag = true;
            level9.MineSpawnRate = 1.0f;
            level9.MineSpeedMultiplier = 1.1f;
            level9.TimeAddedOn = 20;
            levelList.Add(level9);
            #endregion

            #region Level 10 Settings

            Level level10;
            level10.CometPointValue = 1000;
            level10.CometSpawnRate = 1.0f;
            level10.CometSpeedMultiplier = 1.1f;
            level10.CometsToPass = 20;
            level10.MaxBonusMultiplier = 6;
            level10.MineFlag = true;
            level10.MineSpawnRate = 0.9f;
            level10.MineSpeedMultiplier = 1.1f;
            level10.TimeAddedOn = 20;
            levelList.Add(level10);
            #endregion

            #region Level 11 Settings

            Level level11;
            level11.CometPointValue = 1000;
            level11.CometSpawnRate = 1.0f;
            level11.CometSpeedMultiplier = 1.1f;
            level11.CometsToPass = 25;
            level11.MaxBonusMultiplier = 6;
            level11.MineFlag = true;
            level11.MineSpawnRate = 0.9f;
            level11.MineSpeedMultiplier = 1.1f;
            level11.TimeAddedOn = 20;
            levelList.Add(level11);
            #endregion

            #region Level 12 Settings

            Level level12;
            level12.CometPointValue = 1000;
            level12.CometSpawnRate = 1.0f;
            level12.CometSpeedMultiplier = 1.2f;
            level12.CometsToPass = 25;
            level12.MaxBonusMultiplier = 6;
            level12.MineFlag = true;
            level12.MineSpawnRate = 0.9f;
            level12.MineSpeedMultiplier = 1.1f;
            level12.TimeAddedOn = 20;
            levelList.Add(level12);
            #endregion

            #region Level 13 Settings

            Level level13;
            level13.CometPointValue = 2000;
            level13.CometSpawnRate = 1.0f;
            level13.CometSpeedMultiplier = 1.2f;
            level13.CometsToPass = 25;
            level13.MaxBonusMultiplier = 6;
            level13.MineFlag = true;
            level13.MineSpawnRate = 0.9f;
            level13.MineSpeedMultiplier = 1.2f;
            level13.TimeAddedOn = 20;
            levelList.Add(level13);
            #endregion

            #region Level 14 Settings

            Level level14;
            level14.CometPointValue = 2000;
            level14.CometSpawnRate = 1.0f;
            level14.CometSpeedMultiplier = 1.2f;
            level14.CometsToPass = 25;
            level14.MaxBonusMultiplier = 6;
            level14.MineFlag = true;
            level14.MineSpawnRate = 0.8f;
            level14.MineSpeedMultiplier = 1.2f;
            level14.TimeAddedOn = 20;
            levelList.Add(level14);
            #endregion

            #region Level 15 Settings

            Level level15;
            level15.CometPointValue = 2000;
            level15.CometSpawnRate = 1.0f;
            level15.CometSpeedMultiplier = 1.2f;
            level15.CometsToPass = 30;
            level15.MaxBonusMultiplier = 8;
            level15.MineFlag = true;
            level15.MineSpawnRate = 0.8f;
            level15.MineSpeedMultiplier = 1.2f;
            level15.TimeAddedOn = 20;
            levelList.Add(level15);
            #endregion

            #region Level 16 Settings

            Level level16;
            level16.CometPointValue = 4000;
            level16.CometSpawnRate = 1.0f;
            level16.CometSpeedMultiplier = 1.3f;
            level16.CometsToPass = 30;
            level16.MaxBonusMultiplier = 8;
            level16.MineFlag = true;
            level16.MineSpawnRate = 0.8f;
            level16.MineSpeedMultiplier = 1.2f;
            level16.TimeAddedOn = 20;
            levelList.Add(level16);
            #endregion

            #region Level 17 Settings

            Level level17;
            level17.CometPointValue = 4000;
            level17.CometSpawnRate = 1.0f;
            level17.CometSpeedMultiplier = 1.3f;
            level17.CometsToPass = 30;
            level17.MaxBonusMultiplier = 8;
            level17.MineFlag = true;
            level17.MineSpawnRate = 0.8f;
            level17.MineSpeedMultiplier = 1.3f;
            level17.TimeAddedOn = 20;
            levelList.Add(level17);
            #endregion

            #region Level 18 Settings

            Level level18;
            level18.CometPointValue = 4000;
            level18.CometSpawnRate = 1.0f;
            level18.CometSpeedMultiplier = 1.3f;
            level18.CometsToPass = 30;
            level18.MaxBonusMultiplier = 8;
            level18.MineFlag = true;
            level18.MineSpawnRate = 0.7f;
            level18.MineSpeedMultiplier = 1.3f;
            level18.TimeAddedOn = 20;
            levelList.Add(level18);
            #endregion

            #region Level 19 Settings

            Level level19;
            level19.CometPointValue = 4000;
            level19.CometSpawnRate = 1.0f;
            level19.CometSpeedMultiplier = 1.3f;
            level19.CometsToPass = 30;
            level19.MaxBonusMultiplier = 8;
            level19.MineFlag = true;
            level19.MineSpawnRate = 0.7f;
            level19.MineSpeedMultiplier = 1.3f;
            // TimeAddedOn falls from 20 to 15 here and stays at 15 for the remaining entries.
            level19.TimeAddedOn = 15;
            levelList.Add(level19);
            #endregion

            #region Level 20 Settings

            Level level20;
            level20.CometPointValue = 4000;
            level20.CometSpawnRate = 1.0f;
            level20.CometSpeedMultiplier = 1.4f;
            level20.CometsToPass = 30;
            level20.MaxBonusMultiplier = 8;
            level20.MineFlag = true;
            level20.MineSpawnRate = 0.7f;
            level20.MineSpeedMultiplier = 1.4f;
            level20.TimeAddedOn = 15;
            levelList.Add(level20);
            #endregion

            #region Level 21 Settings

            // This is the last entry. Because LevelUp and SetLevel clamp the index to Count - 1,
            // every level the player reaches beyond this one reuses these settings.
            Level level21;
            level21.CometPointValue = 4000;
            level21.CometSpawnRate = 1.0f;
            level21.CometSpeedMultiplier = 1.5f;
            level21.CometsToPass = 30;
            level21.MaxBonusMultiplier = 8;
            level21.MineFlag = true;
            level21.MineSpawnRate = 0.7f;
            level21.MineSpeedMultiplier = 1.5f;
            level21.TimeAddedOn = 15;
            levelList.Add(level21);
            #endregion



        }
        // intitialize everything to default levels.
        public override void Initialize() {
            // Both counters are reset together so that CurrentLevelDisplay again equals
            // CurrentLevelIndex + 1. This pairing holds only until the index is clamped at the
            // last entry.
            CurrentLevelDisplay = 1;
            CurrentLevelIndex = 0;
            base.Initialize();
        }
        // update components
        public override void Update(GameTime gameTime) {
            // The component adds no per-frame behaviour of its own. Level changes happen only when
            // LevelUp or SetLevel is called.
            base.Update(gameTime);
        }
        /// <summary>
        /// Called at the end of a level to  move to the next.
        /// </summary>
        public void LevelUp() {
            // The displayed number always goes up by one, but the index stops at the last entry.
            // For example, at index 20 with display 21, LevelUp gives display 22 while the index
            // stays 20, because the test 20 < 21 - 1 is false.
            CurrentLevelDisplay++;
            // Count() here is the LINQ extension method. On a List it returns the same value as
            // the Count property.
            if (CurrentLevelIndex < levelList.Count() - 1)
                CurrentLevelIndex++;
        }

        // some shortcut properities to get the current level settings.
        public float CometSpeedMultiplier { get { return levelList[CurrentLevelIndex].CometSpeedMultiplier; } }
        /// <summary>
        /// Each getter indexes the list with the public CurrentLevelIndex field. The field can be
        /// written directly from outside, so if it is set below 0 or above Count - 1 without going
        /// through SetLevel, these getters throw ArgumentOutOfRangeException. The indexer returns a
        /// copy of the struct, which is all a read needs.
        /// </summary>
        public float MineSpeedMultiplier { get { return levelList[CurrentLevelIndex].MineSpeedMultiplier; } }
        public float MineSpawnRate { get { return levelList[CurrentLevelIndex].MineSpawnRate; } }
        public float CometSpawnRate { get { return levelList[CurrentLevelIndex].CometSpawnRate; } }

        /// <summary>
        /// These values come straight from the table for the current entry. For example, after two
        /// calls to LevelUp from the start, the index is 2 and this getter returns 75.
        /// </summary>
        public int CometPointValue { get { return levelList[CurrentLevelIndex].CometPointValue; } }
        public int MaxBonusMultiplier { get { return levelList[CurrentLevelIndex].MaxBonusMultiplier; } }

        /// <summary>
        /// With the table above, this returns 30 for the first six entries, 20 for the seventh to
        /// eighteenth, and 15 for the rest.
        /// </summary>
        public int TimeAddedOn { get { return levelList[CurrentLevelIndex].TimeAddedOn; } }
        public int CometsToPass { get { return levelList[CurrentLevelIndex].CometsToPass; } }

        /// <summary>
        /// Returns false only while the index is 0 or 1, since those are the only entries that set
        /// MineFlag false.
        /// </summary>
        public bool MineFlag { get { return levelList[CurrentLevelIndex].MineFlag; } }

        /// <summary>
        /// Set where the level is, section.
        /// </summary>
        /// <param name="levelindex">current level</param>
        public void SetLevel(int levelindex) {
            // The caller passes a zero-based index, and the displayed number is set to one more
            // than that index before any clamping. Only the upper bound is clamped, so levelindex
            // must not be negative, or the getters above will fail. For example, SetLevel(25) sets
            // display to 26 and then clamps the index to 20.
            CurrentLevelDisplay = levelindex + 1;
            CurrentLevelIndex = levelindex;
            // The clamp keeps the index on the last entry, the same limit LevelUp uses, so any
            // index past the end reads the final level's settings.
            if (CurrentLevelIndex > levelList.Count() - 1)
                CurrentLevelIndex = levelList.Count() - 1;
        }
    }
}
