/*
 * Event arguments carrying a direction string to handlers of a direction change.
 */
namespace Calmelix.Core.Controls
{
    using System;

    public class DirectionChangedArgs : EventArgs
    {
        public string Direction;

        public DirectionChangedArgs(string _direction)
        {
            this.Direction = _direction;
        }
    }
}
