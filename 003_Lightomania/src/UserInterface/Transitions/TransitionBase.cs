/*
 * Base for transitions that have show and hide steps. Subclasses implement both and call
 * dispatchShowComplete or dispatchHideComplete when done, which raise the matching events through
 * EventUtil. app gives static access to Application.instance.
 */
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Engine;
using RallaTo.Motion;
using RallaTo.UserInterface;
using RallaTo.UserInterface.Controls;
using System;


namespace Lightomania.UserInterface.Transitions
{
    abstract class TransitionBase
    {


        public abstract void show();
        public abstract void hide();
        

        public event Action showCompleteEvent;

        public event Action hideCompleteEvent;

        protected TransitionBase()
        {
         
        }

        protected virtual void dispatchHideComplete()
        {
            EventUtil.dispatch(hideCompleteEvent);
        }

        protected virtual void dispatchShowComplete()
        {
            EventUtil.dispatch(showCompleteEvent);
        }

        public static Application app
        {
            get { return Application.instance; }
        }
    }
}
