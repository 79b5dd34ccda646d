/*
 * Plain per-level progress record. Its fields start zeroed and false, except locked, which starts
 * true so a new level stays locked until progress changes it.
 */
namespace Lightomania.Data
{
    public class LevelData
    {
        public int flashesCollected = 0;
        public int time = 0;
        public int levelNum = 0;
        public int totalJumps = 0;
        public int maxJumps = 0;
        public bool locked = true;
        public bool superBonusCollected = false;
        public bool completed = false;
        public bool tutorialIsFree = false;
        public bool superBonusWasCollectedFirstTime = false;

        public int movieWatchCount;
    }
}
