/*
 * Counts the updates since the component was added and reports that count converted by
 * Stage.framesToTime.
 */
using RallaTo.Display;
using Lightomania.Location.Abstracts;

namespace Lightomania.Location.Components {

    public class LocationTimeCounter : LocController {

        private int _frame;

        protected override void onInitialize()
        {
            base.onInitialize();
            isUpdatable = true;
        }

        protected override void onUpdate()
        {
            base.onUpdate();
            _frame++;
        }

        public int getTime()
        {
            // Elapsed frames converted to time and truncated to an int.
            return (int) Stage.framesToTime(_frame);
        }
    }

}
