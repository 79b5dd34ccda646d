/*
 * Integer touch priority constants for location elements, from 0 for revolute joints up to 60 for
 * laser arrows.
 */
namespace Lightomania.Location.Elements.Joints
{
    class LocTouchPriority
    {
        public const int REVOLUTE = 0;

        public const int CAR = 10;

        public const int CHAR = 20;

        public const int MAIN = 40;

        public const int LASER_ROUTER = 50;

        public const int LASER_ARROW = 60;
    }
}
