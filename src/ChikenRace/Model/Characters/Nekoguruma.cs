/*
 * Each Update moves this object left by speed; once X passes GameScreen.dropLine it switches to
 * dropping and also sinks 2 units per call, before base.Update runs.
 */
using System.Windows;

namespace ChikenRace.Model.Characters
{
    public class Nekoguruma : RemovableObject
    {
        public enum Status 
        {
            normal,
            dropping
        }
        public Status status;

        public override void Add()
        {
            
        }

        public override void Remove()
        {

        }

        public override void Update()
        {
            switch (status)
            {
                case Status.dropping:
                    // This runs before the dropLine check, so the fall starts on the Update after
                    // the one that crossed the line.
                    position.Y += 2;
                    break;
                case Status.normal:
                    break;
            }

            position.X -= speed;

            if (position.X < GameScreen.dropLine)
            {
                status = Status.dropping;
            }
            
            base.Update();
        }
    }
}
