/*
 * Runs one character's speed and position each frame: while running, speed grows by 0.01 up to 4,
 * and any other status slows it by 0.04 down to 0. X shrinks by speed and is clamped at
 * GameScreen.dropLine, where the status becomes stopping. For example, speed goes from 0 to the
 * cap in 400 frames and back to 0 in 100.
 */
using System.Windows;

namespace ChikenRace.Model.Characters
{
    public class Oku : RemovableObject
    {
        public enum Status 
        {
            firstStop,
            running,
            stopping,
            laststop,
            dropping
        
        }
        public int substatus;

        public Status Playerstatus
        {
            get { return playerstatus; }
            // Every assignment, even of the same value, restarts the frame counter at 0.
            set { playerstatus = value; substatus = 0; }
        }
        private Status playerstatus = Status.running;
        public override void Add()
        {

        }

        public override void Remove()
        {

        }

        public override void Update()
        {
            if (Status.running == playerstatus)
            {
                speed += 0.01;
                if (speed > 4)
                {
                    speed = 4;
                }
            }
            else
            {
                speed -= 0.04;
                if (speed <= 0)
                {
                    speed = 0;
                }
            }
            position.X -= speed;
            if (position.X < GameScreen.dropLine)
            {
                position.X = GameScreen.dropLine;
                // Going through the property resets substatus, and this repeats on each frame that
                // crosses the line again.
                Playerstatus = Status.stopping;
            }
            // substatus counts frames spent in the current status, frozen in firstStop and
            // stopping.
            if (Playerstatus != Status.firstStop && Playerstatus != Status.stopping)
            {
                substatus += 1;
            }
           base.Update();
        }


    }
}
