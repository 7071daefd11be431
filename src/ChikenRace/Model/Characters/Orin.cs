/*
 * Moves this character left by speed each frame and counts frames in substatus, except in
 * firstStop and laststop. On first crossing GameScreen.dropLine it switches to dropping, which
 * zeroes substatus, and plays the Fall sound, then sinks 2 units per frame.
 */
using System.Windows;

namespace ChikenRace.Model.Characters
{
    public class Orin : RemovableObject
    {
        public enum Status
        {
            firstStop,
            running,
            stopping,
            laststop,
            dropping
        }

        public double speed;
        public int substatus;

        private Status playerstatus;

        public override void Add()
        {
            
        }

        public override void Remove()
        {
            
        }

        public override void Update()
        {
            position.X -= speed;
            if (Playerstatus != Status.firstStop && Playerstatus != Status.laststop)
            {
                substatus += 1;
            }
            if (Playerstatus == Status.dropping)
            {
                position.Y += 2;
            }
            // The dropping guard makes the switch and the sound happen only once.
            if (position.X < GameScreen.dropLine && Playerstatus != Status.dropping)
            {
                Playerstatus = Status.dropping;
                GameScreen.Instance.Play(GameScreen.SETYPE.Fall);
            }
            base.Update();
        }

        public Status Playerstatus
        {
            get { return playerstatus; }
            set { playerstatus = value; substatus = 0; }
        }

    }
}
