/*
 * Batches save requests for a subclass's saveData. saveLater only marks a save, which runs on the
 * next app deactivation or screen change, while saveNow saves at once. Any save clears both flags,
 * so a pending request produces one save.
 */
using RallaTo.Display;
using RallaTo.Platforms;
using RallaTo.UserInterface.Controls;
using RallaTo.UserInterface;

namespace RallaTo.Projects
{
    public abstract class AppPersisterBase
    {
        private bool _saveLaterScheduled;
        private bool _saveNowScheduled;

        protected AppPersisterBase()
		{
            // These static-event subscriptions are never removed, so each persister stays
            // referenced by them.
            AppPlatform.appDeactivateEvent += () =>
            {
                checkSaveLaterState();
            };
            
            UI.screenChangedEvent += (WindowBase it) =>
            {
                checkSaveLaterState();
            };

            Stage.enterFrameEvent += checkSaveNowState;
            resetScheduledState();
		}

		protected virtual void saveData()
		{
		}

        private void resetScheduledState()
        {
            _saveLaterScheduled = false;
            _saveNowScheduled = false;
        }
		
        private void checkSaveNowState()
        {
            if (_saveNowScheduled)
            {
                saveData();
                resetScheduledState();
            }
        }

        private void checkSaveLaterState()
        {
            if (_saveLaterScheduled)
            {
                saveData();
                resetScheduledState();
            }
        }

        public void saveLater()
        {
            _saveLaterScheduled = true;
        }

        public void saveNow()
        {
            _saveNowScheduled = true;
            // Checked right away, so the save finishes before this method returns.
            checkSaveNowState();
        }

        public bool isSavingScheduled
        {
            get { return _saveLaterScheduled || _saveNowScheduled; }
        }
    }
}
