/*
 * Each Update moves this object left by speed and, past GameScreen.dropLine, marks it dropping so
 * Y grows 2 per later call. The isolate state has no effect on movement here and behaves like
 * normal.
 */
using System.Windows;

namespace ChikenRace.Model.Characters
{
    public class Nimotsu : RemovableObject
    {
        public enum Status 
        {
            normal,
            isolate,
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
                    position.Y += 2;
                    break;
                case Status.normal:
                    break;
                case Status.isolate:
                    break;
            }

            position.X -= speed;

            // Being set on every call past the line, dropping is never left once reached.
            if (position.X < GameScreen.dropLine)
            {
                status = Status.dropping;
            }

            base.Update();
        }
    }
}
