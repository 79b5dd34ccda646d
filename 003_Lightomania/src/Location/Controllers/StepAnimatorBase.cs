using RallaTo.Engine.Core;

namespace Lightomania.Location.Controllers
{
	/// <summary>
	/// Plays a step animation (see StepAnimations): one entry per engine step, each naming step 1
	/// or step 2; setStep1/setStep2 run when the step changes. An animation started before the
	/// component is initialized begins with its first update.
	/// </summary>
	public class StepAnimatorBase : Component
	{
		private int[] _steps;
		private int _index;
		private int _currentStep;

		protected void playAnimation(int[] steps)
		{
			_steps = steps;
			_index = 0;
			_currentStep = 0;
			isUpdatable = true;
		}

		protected override void onUpdate()
		{
			int step = _steps[_index++];
			if (step != _currentStep)
			{
				_currentStep = step;
				if (step == 1)
				{
					setStep1();
				}
				else
				{
					setStep2();
				}
			}

			if (_index == _steps.Length)
			{
				_steps = null;
				isUpdatable = false;
			}
		}

		protected virtual void setStep1()
		{
		}

		protected virtual void setStep2()
		{
		}
	}
}
