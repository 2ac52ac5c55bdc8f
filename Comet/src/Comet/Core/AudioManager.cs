/*
 * Wraps XACT playback for the game. Initialize loads the engine settings, a wave bank and a sound
 * bank each for effects and music, and the "Music" and "Effects" categories. Update runs the intro
 * sequence while PlayIntro is set, then pumps the engine once per frame. The volume setters turn
 * an integer scale into a category volume. Loops, the orchestral hit, the horn and the sales pitch
 * all share the one currentLoopCue slot, so StopCurrentLoop stops whichever of them started last;
 * one-shot effects are not tracked.
 */
#region Using Statements
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
#endregion

namespace Comet.Core
{
    public class AudioManager : Microsoft.Xna.Framework.GameComponent
    {
        //Local declarations
        private AudioEngine audioEngine;
        private WaveBank effectsWaveBank;
        private WaveBank musicWaveBank;
        private SoundBank effectsSoundBank;
        private SoundBank musicSoundBank;
        private AudioCategory effectsCategory;
        private AudioCategory musicCategory;

        //Public declarations
        public float MusicVolume;
        public float EffectsVolume;

        public bool PlayIntro = false;

        /// <summary>
        /// The single cue that StopCurrentLoop and the intro sequence act on; it stays null until
        /// one of the loop or stinger methods first assigns it.
        /// </summary>
        private Cue currentLoopCue = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public AudioManager(Game game) :
            base(game)
        {
        }

        /// <summary>
        /// Initialize method
        /// </summary>
        public override void Initialize()
        {
            //Create AudioEngine, SoundBank and WaveBank
            audioEngine = new AudioEngine("Content/Audio/CometAudio.xgs");
            // The engine has to exist before these lines, because every wave bank and sound bank
            // is bound to it when constructed.
            effectsWaveBank = new WaveBank(audioEngine, "Content/Audio/EffectsWaveBank.xwb");
            effectsSoundBank = new SoundBank(audioEngine, "Content/Audio/EffectsSoundBank.xsb");
            musicWaveBank = new WaveBank(audioEngine, "Content/Audio/MusicWaveBank.xwb");
            musicSoundBank = new SoundBank(audioEngine, "Content/Audio/MusicSoundBank.xsb");

            //Create references for our various categories
            musicCategory = audioEngine.GetCategory("Music");
            effectsCategory = audioEngine.GetCategory("Effects");

            //Configure default music and effects category volumes
            musicCategory.SetVolume(1.0f);
            // 1.0 is full volume, the same level that SetMusicVolume(10) or SetEffectsVolume(10)
            // produces.
            effectsCategory.SetVolume(1.0f);

            //Call base initialize
            base.Initialize();

            //Invoke the update method in the audioEngine to shut off the 'no updates' warning
            audioEngine.Update();
        }

        /// <summary>
        /// Update method
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // The orchestral hit plays only if no cue has been tracked yet. Otherwise the intro
            // waits until the tracked cue reports IsStopped and then starts the beat loop, so a
            // cue that is still running delays the loop.
            if (PlayIntro == true)
            {
                if (currentLoopCue == null)
                {
                    PlayOrchestralHit();
                }
                else if (currentLoopCue.IsStopped)
                {
                    // The flag is cleared before the loop starts. Otherwise the next frame would
                    // see the stopped hit again and restart the loop.
                    PlayIntro = false;
                    PlayOrchestralLoop();
                }
            }

            //Update the audioEngine
            audioEngine.Update();
            base.Update(gameTime);
        }

        /// <summary>
        /// Sets the volume of the music
        /// </summary>
        public void SetMusicVolume(int volume)
        {
            // Scales a 0–10 style setting to a volume factor, for example 7 gives 0.7 and 10 gives
            // 1.0. Integer division is avoided by dividing by 10.0f.
            musicCategory.SetVolume(volume / 10.0f);
        }

        /// <summary>
        /// Sets the volume of the sound effects
        /// </summary>
        public void SetEffectsVolume(int volume)
        {
            effectsCategory.SetVolume(volume / 10.0f);
        }

        /// <summary>
        /// Plays a sound effect
        /// </summary>
        public enum CometSoundEffects { Explosion, MenuBlip, MenuClick, TimeWarning, ExtraTime, TimeVortexVocal, TimeVortexChime, BonusVocal, MultiplierVocal, Incoming, ExtraLife, GameOver, MegaBonus };
        /// <summary>
        /// Maps each enum value to a sound bank cue name. Any value with no case here, such as
        /// ExtraTime's neighbours if more are added, keeps the "blip" default.
        /// </summary>
        public void PlaySound(CometSoundEffects cse)
        {
            //Select cue from the effects sound bank and play it
            string cue_name = "blip";
            switch (cse)
            {
                case CometSoundEffects.Explosion:
                    cue_name = "explosion_2";
                    break;
                case CometSoundEffects.MenuBlip:
                    cue_name = "blip";
                    break;
                case CometSoundEffects.MenuClick:
                    cue_name = "menu_click";
                    break;
                case CometSoundEffects.TimeWarning:
                    cue_name = "time_warning";
                    break;
                case CometSoundEffects.TimeVortexVocal:
                    cue_name = "time_vortex_vocal";
                    break;
                case CometSoundEffects.TimeVortexChime:
                    cue_name = "time_vortex_chime_2";
                    break;
                case CometSoundEffects.ExtraTime:
                    cue_name = "extra_time_vocal";
                    break;
                case CometSoundEffects.BonusVocal:
                    cue_name = "bonus";
                    break;
                case CometSoundEffects.MultiplierVocal:
                    cue_name = "multiplier";
                    break;
                case CometSoundEffects.Incoming:
                    cue_name = "incoming_horn";
                    break;
                case CometSoundEffects.ExtraLife:
                    cue_name = "extra_life";
                    break;
                case CometSoundEffects.GameOver:
                    cue_name = "game_over";
                    break;
                case CometSoundEffects.MegaBonus:
                    cue_name = "mega_bonus";
                    break;
            }
            // Each call gets a fresh cue, so repeated calls can overlap. The cue is not stored, so
            // StopCurrentLoop cannot stop it.
            Cue cue = effectsSoundBank.GetCue(cue_name);
            cue.Play();
        }

        /// <summary>
        /// Plays an ascending note sound effect when catching comets
        /// </summary>
        public void PlayCometCatch(float streak)
        {
            //Set streak value
            audioEngine.SetGlobalVariable("CometStreak", streak);

            // The streak global variable is set before these cues are fetched and played, so both
            // cues are created after the new value is in place.
            Cue comet_catch_cue = effectsSoundBank.GetCue("comet_catch");
            Cue comet_sparkle_cue = effectsSoundBank.GetCue("comet_sparkle");

            comet_catch_cue.Play();
            comet_sparkle_cue.Play();
        }

        /// <summary>
        /// Plays a loop
        /// </summary>
        public void PlayAmbientLoop()
        {
            //Select cue from the music sound bank and play it
            currentLoopCue = musicSoundBank.GetCue("Ambient_Loop");
            currentLoopCue.Play();
        }
        public void PlayOrchestralLoop()
        {
            //Select cue from the music sound bank and play it
            currentLoopCue = musicSoundBank.GetCue("Orchestral_Beat_Loop");
            currentLoopCue.Play();
        }
        public void PlayOrchestralHit()
        {
            currentLoopCue = musicSoundBank.GetCue("Orchestral_Hit");
            currentLoopCue.Play();
        }
        public void PlayIncomingHorn()
        {
            // This horn comes from the effects bank but is stored in currentLoopCue. Any loop
            // already playing keeps running without being referenced here.
            currentLoopCue = effectsSoundBank.GetCue("incoming_horn");
            currentLoopCue.Play();
        }
        public void PlaySalesPitch()
        {
            currentLoopCue = musicSoundBank.GetCue("Comet_Sales_Pitch");
            currentLoopCue.Play();
        }

        /// <summary>
        /// Stops the current loop
        /// </summary>
        public void StopCurrentLoop()
        {
            if (currentLoopCue != null)
            {
                // AsAuthored stops the cue using the release behaviour defined for it in the sound
                // bank rather than cutting it off. A null slot means nothing has started yet, so
                // there is nothing to stop.
                currentLoopCue.Stop(AudioStopOptions.AsAuthored);
            }
        }

        public void PlayIntroMusic()
        {
            // Only sets the flag. The hit and loop actually start on later Update calls.
            PlayIntro = true;
        }

    }
}
