#region Using Statements
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
#endregion

namespace Comet
{
    namespace Core
    {
        /// <summary>
        /// Purpose:	The DiskHelper component autonomously handles File I/O requests on behalf of the CometGame.
        ///             Actual disk operations are dependent upon the value of State, which can also be used to track
        ///             the progress of an in-process file operation. Calling any of the "Save" or
        ///             "Load" methods with be a no-op if another file operation is in progress. If a save/load operation fails,
        ///             this component will memorize that file operation and retry it the next time through the main game loop.
        ///             Retry operations will continue indefinitely, so don't set the high score save-level too delicately.
        ///             The current HighScoreList is stored as XML.
        ///             The current OptionsFile is stored as XML.
        ///             The CurrentServiceRecord is stored as XML.
        /// </summary>
        public class DiskHelper
        {
            //Static declarations.
            static public string CometStorageContainer = "Comet";
            static public string OptionsFileName = "comet_options.sav";
            static public string HighScoreFileName = "comet_scores.sav";
            static public string ServiceRecordFileName = "service_record.sav";

            //Local declarations

            //StorageDevices
            public StorageDeviceManager playerDeviceManager;        //For storing player options and service record on a memory card chosen by the player
            public StorageDeviceManager genericDeviceManager;       //For stroing high scores on a memory card chosen by whomever started the game

            private CometGame game; //Container class needed for callbacks
            //File Managment states
            private bool OptionSaveRequested = false; //Signals that an operation is already in-progress
            private bool OptionLoadRequested = false;
            private bool ScoresSaveRequested = false;
            private bool ScoresLoadRequested = false;
            private bool RecordSaveRequested = false;
            private bool RecordLoadRequested = false;
            private bool SaveInProgress = false;
            private bool LoadInProgress = false;
            private bool PlayerPrompted = false;  //Only prompt once

            /// <summary>
            /// The DiskHelper constructor.
            /// </summary>
            public DiskHelper(CometGame game)
            {
                this.game = game;

                //Initialize member DeviceManagers with conditional subscriptions
                genericDeviceManager = new StorageDeviceManager(game);
                genericDeviceManager.DeviceSelectorCanceled += new EventHandler<StorageDeviceEventArgs>(DeviceSelectorCanceled);
                genericDeviceManager.DeviceDisconnected += new EventHandler<StorageDeviceEventArgs>(DeviceDisconnected);

                playerDeviceManager = new StorageDeviceManager(game, CometGame.controllingPlayer, 0);
                playerDeviceManager.DeviceSelectorCanceled += new EventHandler<StorageDeviceEventArgs>(DeviceSelectorCanceled);
                playerDeviceManager.DeviceDisconnected += new EventHandler<StorageDeviceEventArgs>(DeviceDisconnected);
            }

            /// <summary>
            /// Callback function called when a player or device disconnects.
            /// </summary>
            private void DeviceDisconnected(object sender, StorageDeviceEventArgs e)
            {
                e.EventResponse = StorageDeviceSelectorEventResponse.Force;
            }

            /// <summary>
            /// Callback function called when a the device selector is canceled.
            /// </summary>
            private void DeviceSelectorCanceled(object sender, StorageDeviceEventArgs e)
            {
                e.EventResponse = StorageDeviceSelectorEventResponse.Force;
            }

            //Wrappers for public access.
            /// <summary>
            /// Called from main game loop.
            /// </summary>
            public void HandleDiskOperations(GameTime gameTime)
            {
                // While SaveBypass is set, every pending request is dropped rather than queued,
                // and the game is put straight back to Running, so nothing requested during the
                // bypass is replayed later.
                if ( CometGame.SaveBypass == true )
                {
                    OptionSaveRequested = false;
                    OptionLoadRequested = false;
                    ScoresSaveRequested = false;
                    ScoresLoadRequested = false;
                    RecordSaveRequested = false;
                    RecordLoadRequested = false;
                    SaveInProgress = false;
                    LoadInProgress = false;
                    PlayerPrompted = false;
                    CometGame.theGameState = CometGame.GameMasterState.Running;
                    return;
                }

                // While an operation is marked in progress, only the relevant device manager is
                // pumped and no new operation starts. If any player-side request is pending, the
                // player manager is pumped; otherwise the generic one is.
                if ((LoadInProgress == true) || (SaveInProgress == true))
                {
                    // A player-side request still pending here wins over a pending score request
                    // when choosing which manager to pump.
                    if ( (OptionLoadRequested == true) || (OptionSaveRequested == true) ||
                         (RecordLoadRequested == true) || (RecordSaveRequested == true))
                         playerDeviceManager.Update(gameTime);
                    else genericDeviceManager.Update(gameTime);
                    return;
                }

                //LOAD!
                if ( OptionLoadRequested == true )
                {
                    // The manager is pumped before the load so that a device chosen in the
                    // selector this frame is seen by the Device check.
                    playerDeviceManager.Update(gameTime);
                    LoadOptionsFile();
                }
                else if ( ScoresLoadRequested == true )
                {
                    genericDeviceManager.Update(gameTime);
                    LoadHighScoresFile();
                }
                else if ( RecordLoadRequested == true )
                {
                    playerDeviceManager.Update(gameTime);
                    LoadServiceRecordFile();
                }

                //SAVE!
                else if ( OptionSaveRequested == true )
                {
                    playerDeviceManager.Update(gameTime);
                    SaveOptionsFile();
                }
                else if ( ScoresSaveRequested == true )
                {
                    genericDeviceManager.Update(gameTime);
                    SaveHighScoresFile();
                }
                else if ( RecordSaveRequested == true )
                {
                    playerDeviceManager.Update(gameTime);
                    SaveServiceRecordFile();
                }
                else
                {
                    // Running is restored only after every request flag has been cleared.
                    CometGame.theGameState = CometGame.GameMasterState.Running;
                }
            }

            /// <summary>
            /// Call for a Load High Scores operation.
            /// </summary>
            public void RequestLoadHighScoresFile()
            {
                // Setting the flag only queues the request; HandleDiskOperations does the work on
                // a later frame. Calling this again before it finishes has no extra effect.
                ScoresLoadRequested = true;
                CometGame.theGameState = CometGame.GameMasterState.Load;
            }

            /// <summary>
            /// Call for a Save High Scores operation.
            /// </summary>
            public void RequestSaveHighScoresFile()
            {
                ScoresSaveRequested = true;
                CometGame.theGameState = CometGame.GameMasterState.Save;
            }

            /// <summary>
            /// Call for an MemCard Load.
            /// </summary>
            public void RequestLoadOptionsFile()
            {
                OptionLoadRequested = true;
                CometGame.theGameState = CometGame.GameMasterState.Load;
            }

            /// <summary>
            /// Call for an MemCard Save.
            /// </summary>
            public void RequestSaveOptionsFile()
            {
                OptionSaveRequested = true;
                CometGame.theGameState = CometGame.GameMasterState.Save;
            }

            /// <summary>
            /// Call for an MemCard Load.
            /// </summary>
            public void RequestLoadRecordFile()
            {
                RecordLoadRequested = true;
                CometGame.theGameState = CometGame.GameMasterState.Load;
            }

            /// <summary>
            /// Call for an MemCard Save.
            /// </summary>
            public void RequestSaveRecordFile()
            {
                RecordSaveRequested = true;
                CometGame.theGameState = CometGame.GameMasterState.Save;
            }

            /// <summary>
            /// Call to clear out State variables on resume.
            /// </summary>
            public void ResetDevices()
            {
                genericDeviceManager.ResetDeviceManager();
                playerDeviceManager.ResetDeviceManager();
                OptionSaveRequested = false;
                OptionLoadRequested = false;
                ScoresSaveRequested = false;
                ScoresLoadRequested = false;
                RecordSaveRequested = false;
                RecordLoadRequested = false;
                SaveInProgress = false;
                LoadInProgress = false;
                PlayerPrompted = false;
            }   //end ResetDevices

            /// <summary>
            /// Player will be prompted when the next call is made. This will hold true until one exists or ResetDevices is called.
            /// Can be called multiple times.
            /// </summary>
            public void SetPlayerToPrompt(PlayerIndex player)
            {
                // This only changes which controller the player manager prompts. It does not start
                // a prompt or reset PlayerPrompted.
                playerDeviceManager.Player = player;
            }
            //End Wrappers

            /// <summary>
            /// Loads state of player options: sound volume, button preferences, etc.
            /// </summary>
            public void LoadOptionsFile()
            {
                //Bail if device is null or no longer present -- prompt for a new device.
                if ((playerDeviceManager.Device != null) && (playerDeviceManager.Device.IsConnected))
                {
                    //Device is good, begin Load operation
                    LoadInProgress = true;
                    // Once a usable device is found, PlayerPrompted is cleared so a later missing
                    // device can prompt again. The flag is shared by both managers and all six
                    // operations.
                    PlayerPrompted = false;
                    // The callback runs synchronously here, so the whole read happens within this
                    // frame.
                    LoadOptionsFileCallBack(null);
                }
                else
                {
                    // The selector is opened only once per outage. Until a device appears, this
                    // method runs each frame and returns without doing anything, and the request
                    // stays pending.
                    if (PlayerPrompted != true)
                    {
                        playerDeviceManager.PromptForDevice();
                        PlayerPrompted = true;
                    }
                }
            }
            private void LoadOptionsFileCallBack(IAsyncResult result)
            {
                // If under 128 bytes are free, nothing is read and the in-progress flag is cleared
                // so the load is tried again on a later frame.
                if ((playerDeviceManager.Device != null) && (playerDeviceManager.Device.IsConnected)
                    && playerDeviceManager.Device.FreeSpace >= 128)
                {
                    StorageContainer container = playerDeviceManager.Device.OpenContainer(CometStorageContainer);
                    try
                    {
                        // Get the path of the save game.
                        string filename = Path.Combine(container.Path, OptionsFileName);

                        // Load if file exists.
                        if (File.Exists(filename))
                        {
                            // FileMode.Open requires the file to exist, which File.Exists has just
                            // checked.
                            using (FileStream fileStream = File.Open(filename, FileMode.Open))
                            {
                                // Read the serialized data.
                                XmlSerializer serializer = new XmlSerializer(typeof(CometGame.OptionsFile));
                                // Fields are copied into the existing CurrentOptions one by one,
                                // so other references to that object see the loaded values.
                                // Options not listed here keep their current values.
                                CometGame.OptionsFile option = (CometGame.OptionsFile)serializer.Deserialize(fileStream);

                                // Put the variables back into place.
                                CometGame.CurrentOptions.ShowLabels = option.ShowLabels;
                                CometGame.CurrentOptions.GameDifficulty = option.GameDifficulty;
                                CometGame.CurrentOptions.MusicVolume = option.MusicVolume;
                                CometGame.CurrentOptions.EffectsVolume = option.EffectsVolume;
                                CometGame.CurrentOptions.ShowControlReminder = option.ShowControlReminder;

                                //Apply options in CometGame
                                game.ApplyOptions();
                            }
                        }
                        // The flags are cleared only after the read completes. An exception from
                        // open or deserialize skips this, so the request stays pending.
                        container.Dispose();
                        LoadInProgress = false;
                        OptionLoadRequested = false; //Finished
                    }
                    finally
                    {
                        if (container != null)
                            container.Dispose();
                    }
                }
                else
                {
                    LoadInProgress = false;
                }
            }   //end LoadOptionsFileCallBack
            /// <summary>
            /// Saves state of player options: sound volume, invert Y-axis, button prefs, etc.
            /// </summary>
            public void SaveOptionsFile()
            {
                if ((playerDeviceManager.Device != null) && (playerDeviceManager.Device.IsConnected))
                {
                    //Good device, begin Save operation
                    SaveInProgress = true;
                    PlayerPrompted = false;
                    SaveOptionsFileCallBack(null);
                }
                else
                {
                    if (PlayerPrompted != true)
                    {
                        playerDeviceManager.PromptForDevice();
                        PlayerPrompted = true;
                    }
                }
            }
            private void SaveOptionsFileCallBack(IAsyncResult result)
            {
                if ((playerDeviceManager.Device != null) && (playerDeviceManager.Device.IsConnected))
                {
                    StorageContainer container = playerDeviceManager.Device.OpenContainer(CometStorageContainer);
                    try
                    {
                        // Get the path of the save game.
                        string filename = Path.Combine(container.Path, OptionsFileName);

                        // Add Globals
                        using (FileStream fileStream = File.Create(filename))
                        {
                            // Convert object to XML dataset
                            XmlSerializer serializer = new XmlSerializer(typeof(CometGame.OptionsFile));

                            // Write the data to the stream.
                            serializer.Serialize(fileStream, CometGame.CurrentOptions);
                            fileStream.Close();
                        }

                        // Dispose the container, to make sure the data is saved.
                        container.Dispose();

                        SaveInProgress = false;
                        OptionSaveRequested = false; //Finished
                    }
                    finally
                    {
                        // Make sure it is disposed.
                        if (container != null)
                            container.Dispose();
                    }
                }
            }   //end SaveOptionsFileCallBack

            /// <summary>
            /// Loads persistent high score data.
            /// </summary>
            public void LoadHighScoresFile()
            {
                //Bail if device is null or no longer present -- prompt for a new device.
                if ( (genericDeviceManager.Device != null) && (genericDeviceManager.Device.IsConnected) )
                {
                   //Device is good, begin Load operation
                    LoadInProgress = true;
                    PlayerPrompted = false;
                    LoadHighScoresFileCallBack(null);
                }
                else
                {
                    if (PlayerPrompted != true)
                    {
                        genericDeviceManager.PromptForDevice();
                        PlayerPrompted = true;
                    }
                }
            }
            private void LoadHighScoresFileCallBack(IAsyncResult result)
            {
                if ((genericDeviceManager.Device != null) && (genericDeviceManager.Device.IsConnected))
                {
                    
                    StorageContainer container = genericDeviceManager.Device.OpenContainer(CometStorageContainer);
                    try
                    {
                        // Get the path of the save game.
                        string filename = Path.Combine(container.Path, HighScoreFileName);

                        // Load if file exists.
                        if (File.Exists(filename))
                        {
                            using (FileStream fileStream = File.Open(filename, FileMode.Open))
                            {
                                // Read the serialized data.
                                XmlSerializer serializer = new XmlSerializer(typeof(List<CometGame.HighScore>));
                                // The whole list reference is replaced. Code holding the old list
                                // keeps the old entries, and the file's entry count is used as it
                                // stands.
                                CometGame.HighScoreList = (List<CometGame.HighScore>)serializer.Deserialize(fileStream);
                            }
                        }
                        else
                        {
                            // A missing file yields the default 20-entry table in memory only. It
                            // reaches the device only when a score save is requested.
                            GenerateTempHighScores();
                        }
                        // Clearing the flags after disposal means the request counts as finished
                        // only once the container is released.
                        container.Dispose();

                        LoadInProgress = false;
                        ScoresLoadRequested = false; //Finished
                    }
                    finally
                    {
                        if (container != null)
                            container.Dispose();
                    }
                }
            }   //end LoadHighScoresFileCallBack

            /// <summary>
            /// store the top-20 topScore structures as XML on the device.
            /// when the game stops, the low score is swapped with the CurrentHighScore structure
            ///     and the list sorted
            /// </summary>
            public void SaveHighScoresFile()
            {
                if ((genericDeviceManager.Device != null) && (genericDeviceManager.Device.IsConnected))
                {
                    //Good device, begin Save operation
                    SaveInProgress = true;
                    PlayerPrompted = false;
                    SaveHighScoresFileCallBack(null);
                }
                else
                {
                   if (PlayerPrompted != true)
                    {
                        genericDeviceManager.PromptForDevice();
                        PlayerPrompted = true;
                    }
                }
            }
            private void SaveHighScoresFileCallBack(IAsyncResult result)
            {
                if ((genericDeviceManager.Device != null) && (genericDeviceManager.Device.IsConnected))
                {
                    // The high-score table goes on the generic device, not the player's. It is
                    // shared by everyone who plays on this console session.
                    StorageContainer container = genericDeviceManager.Device.OpenContainer(CometStorageContainer);
                    try
                    {
                        // Get the path of the save game.
                        string filename = Path.Combine(container.Path, HighScoreFileName);

                        // Add Globals
                        using (FileStream fileStream = File.Create(filename))
                        {
                            // Convert object to XML dataset
                            XmlSerializer serializer = new XmlSerializer(typeof(List<CometGame.HighScore>));

                            // Write the data to the stream.
                            serializer.Serialize(fileStream, CometGame.HighScoreList);
                            fileStream.Close();
                        }

                        // Dispose the container, to make sure the data is saved.
                        container.Dispose();

                        SaveInProgress = false;
                        ScoresSaveRequested = false; //Finished
                    }
                    finally
                    {
                        // Make sure it is disposed.
                        if (container != null)
                            container.Dispose();
                    }
                }
            }   //end SaveHighScoresFileCallBack

            /// <summary>
            /// Loads persistent service record data.
            /// </summary>
            public void LoadServiceRecordFile()
            {
                //Bail if device is null or no longer present -- prompt for a new device.
                if ((playerDeviceManager.Device != null) && (playerDeviceManager.Device.IsConnected))
                {
                    //Device is good, begin Load operation
                    LoadInProgress = true;
                    PlayerPrompted = false;
                    LoadServiceRecordFileCallBack(null);
                }
                else
                {
                    if (PlayerPrompted != true)
                    {
                        PlayerPrompted = true;
                        playerDeviceManager.PromptForDevice();
                    }
                }
            }
            private void LoadServiceRecordFileCallBack(IAsyncResult result)
            {
                if ((playerDeviceManager.Device != null) && (playerDeviceManager.Device.IsConnected))
                {
                    StorageContainer container = playerDeviceManager.Device.OpenContainer(CometStorageContainer);
                    try
                    {
                        // Get the path of the save game.
                        string filename = Path.Combine(container.Path, ServiceRecordFileName);

                        // Load if file exists.
                        if (File.Exists(filename))
                        {
                            using (FileStream fileStream = File.Open(filename, FileMode.Open))
                            {
                                // Read the serialized data.
                                XmlSerializer serializer = new XmlSerializer(typeof(CometGame.ServiceRecord));
                                CometGame.CurrentServiceRecord = (CometGame.ServiceRecord)serializer.Deserialize(fileStream);
                            }
                        }
                        else
                        {
                            // A missing record file produces a fresh record for the current gamer
                            // name and does not write it out.
                            GenerateTempServiceRecord();
                        }
                        container.Dispose();
                        
                        LoadInProgress = false;
                        RecordLoadRequested = false; //Finished

                    }
                    finally
                    {
                        if (container != null)
                            container.Dispose();
                    }
                }
            }   //end LoadServiceRecordFileCallBack

            /// <summary>
            /// store the CurrentServiceRecord structure as XML on the player device.
            /// </summary>
            public void SaveServiceRecordFile()
            {
                if ((playerDeviceManager.Device != null) && (playerDeviceManager.Device.IsConnected))
                {
                    //Good device, begin Save operation
                    SaveInProgress = true;
                    PlayerPrompted = false;
                    SaveServiceRecordFileCallBack(null);
                }
                else
                {
                    //No device, prompt for one
                    if (PlayerPrompted != true)
                    {
                        playerDeviceManager.PromptForDevice();
                        PlayerPrompted = true;
                    }
                }
            }
            private void SaveServiceRecordFileCallBack(IAsyncResult result)
            {
                if ((playerDeviceManager.Device != null) && (playerDeviceManager.Device.IsConnected))
                {
                    // The service record shares the player's container with the options file,
                    // under a different file name.
                    StorageContainer container = playerDeviceManager.Device.OpenContainer(CometStorageContainer);
                    try
                    {
                        // Get the path of the save game.
                        string filename = Path.Combine(container.Path, ServiceRecordFileName);

                        // Add Globals
                        using (FileStream fileStream = File.Create(filename))
                        {
                            // Convert object to XML dataset
                            XmlSerializer serializer = new XmlSerializer(typeof(CometGame.ServiceRecord));

                            // Write the data to the stream.
                            serializer.Serialize(fileStream, CometGame.CurrentServiceRecord);
                            fileStream.Close();
                        }

                        // Dispose the container, to make sure the data is saved.
                        container.Dispose();

                        SaveInProgress = false;
                        RecordSaveRequested = false; //Finished
                    }
                    finally
                    {
                        // Make sure it is disposed.
                        if (container != null)
                            container.Dispose();
                    }
                }
            }   //end SaveServiceRecordFileCallBack

            /// <summary>
            /// Generates a fresh service record.
            /// </summary>
            public void GenerateTempServiceRecord()
            {
                // The name comes from CometGame.GamerName at the time this runs, not from any
                // stored file.
                CometGame.CurrentServiceRecord.GamerName = CometGame.GamerName;
                CometGame.CurrentServiceRecord.GamesPlayed = 0;
                CometGame.CurrentServiceRecord.BlueComets = 0;
                CometGame.CurrentServiceRecord.RedComets = 0;
                CometGame.CurrentServiceRecord.YellowComets = 0;
                CometGame.CurrentServiceRecord.GreenComets = 0;
                // HighestLevel, HighestMultiplier and LongestColorStreak start at 1, not 0; the
                // counters all start at 0.
                CometGame.CurrentServiceRecord.HighestLevel = 1;
                CometGame.CurrentServiceRecord.HighestMultiplier = 1;
                CometGame.CurrentServiceRecord.TotalPoints = 0;
                CometGame.CurrentServiceRecord.TotalTime = 0;
                CometGame.CurrentServiceRecord.TotalTimeAddedOn = 0;
                CometGame.CurrentServiceRecord.VorticesCaught = 0;
                CometGame.CurrentServiceRecord.MineDeaths = 0;
                CometGame.CurrentServiceRecord.CrashDeaths = 0;
                CometGame.CurrentServiceRecord.MegaBonuses = 0;
                CometGame.CurrentServiceRecord.LongestColorStreak = 1;

                // All achievement flags start cleared.
                CometGame.CurrentServiceRecord.Invincible = false;
                CometGame.CurrentServiceRecord.ExcellentDriver = false;
                CometGame.CurrentServiceRecord.KeepieUppie = false;
                CometGame.CurrentServiceRecord.NotMine = false;
                CometGame.CurrentServiceRecord.CometCatcher = false;
                CometGame.CurrentServiceRecord.CCFirstClass = false;
                CometGame.CurrentServiceRecord.CCMaster = false;
                CometGame.CurrentServiceRecord.CCExtra = false;
                CometGame.CurrentServiceRecord.FavoriteColor = false;
                CometGame.CurrentServiceRecord.EqualOpp = false;
                CometGame.CurrentServiceRecord.Inconceivable = false;
                CometGame.CurrentServiceRecord.DeepFreeze = false;
                CometGame.CurrentServiceRecord.OwwwHot = false;
                CometGame.CurrentServiceRecord.Yella = false;
                CometGame.CurrentServiceRecord.PrimaryColors = false;
                CometGame.CurrentServiceRecord.HGWells = false;
                CometGame.CurrentServiceRecord.TakeABreak = false;
                CometGame.CurrentServiceRecord.Streaker = false;
                CometGame.CurrentServiceRecord.ThirdGrade = false;
                CometGame.CurrentServiceRecord.Underachiever = false;
            }   //end GenerateTempServiceRecord

            /// <summary>
            /// Generates a brand new high score list.
            /// </summary>
            public void GenerateTempHighScores()
            {
                // The default table always holds exactly 20 identical entries: 10000 points in 60
                // seconds for "PLAYER ONE".
                CometGame.HighScoreList = new List<CometGame.HighScore>(20);
                for (int i = 0; i < 20; i++)
                {
                    CometGame.HighScore score = new CometGame.HighScore();
                    score.GamerName = "PLAYER ONE";
                    score.GameMode = "TIME ATTACK";
                    score.Score = 10000;
                    score.TimeInSeconds = 60;
                    CometGame.HighScoreList.Add(score);
                }
            }   //end GenerateTempHighScores
        }
    }
}
