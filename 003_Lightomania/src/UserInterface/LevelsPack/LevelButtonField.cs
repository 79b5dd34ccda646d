/*
 * Plain data holder for a phase value and row and column counts.
 */
namespace Lightomania.UserInterface.LevelsPack
{
    class LevelButtonField
    {
        public double phase;
        public int rowsCount;
        public int colsCount;
    }
}
