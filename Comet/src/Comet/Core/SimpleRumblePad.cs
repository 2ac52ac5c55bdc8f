using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Comet.Core
{
    /// <summary>
    /// Acts as a controller for gamepad rumbling.
    /// </summary>
    public class SimpleRumblePad : GameComponent
    {
        /// <summary>
        /// Requested rumble length in milliseconds; zero means no timed rumble is active.
        /// </summary>
        int time;
        int lastTickCount;
        PlayerIndex rumblingPlayer;

        public SimpleRumblePad(Game game) : base(game)
        {
        }

        /// <summary>
        /// Update function that cancels vibration after it has surpassed the give time.
        /// </summary>
        /// <param name="gameTime">Game timing class.</param>
        public override void Update(GameTime gameTime)
        {
            if (time > 0)
            {
                //Count the time between when we started and the update
                int totalTime = Environment.TickCount - lastTickCount;

                //if time is greater than set time
                if (totalTime >= time)
                {
                    time = 0; //Set total time to zero
                    // The stop goes to the pad that RumblePad started.
                    GamePad.SetVibration(rumblingPlayer, 0, 0);//Stop vibrating.
                    GamePad.SetVibration(rumblingPlayer, 0, 0);//Stop vibrating.
                }
            }
            base.Update(gameTime);
        }//Update()

        /// <summary>
        /// Disposes the component.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Stops vibration on dispose so the pad does not keep rumbling after the component
            // goes away.
            GamePad.SetVibration(CometGame.controllingPlayer, 0, 0);//Stop vibrating.
            base.Dispose(disposing);
        }

        ///<summary>
        /// Make the gamepad rumble.
        /// </summary>
        /// <param name="Time">How Long it should rumble in Miliseconds.</param>
        /// <param name="LeftMotor">Speed of LeftMotor 0-1.0f.</param>
        /// <param name="RightMotor">Speed of RightMotor O-1.0f.</param>
        public void RumblePad(PlayerIndex playerIndex, int Time, float LeftMotor, float RightMotor)
        {
            // A new call restarts the timer, replacing any rumble still running.
            lastTickCount = Environment.TickCount; //Get last time ticked
            time = Time; // time in milliseconds
            rumblingPlayer = playerIndex;
            GamePad.SetVibration(playerIndex, LeftMotor, RightMotor); // Start Vibrating
        }

        /// <summary>
        /// Stops the gamepad rumbling.
        /// </summary>
        public void Stop(PlayerIndex playerIndex)
        {
            // Stops at once but leaves time set, so Update still sends a stop to the rumbling pad
            // later.
            GamePad.SetVibration(playerIndex, 0, 0); //Stop Vibrating.
        }


    }// End Class
}// End Namespace
