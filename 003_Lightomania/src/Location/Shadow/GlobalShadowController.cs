/*
 * Draws a radial black gradient centred on a light-carrying actor, darkening the scene with
 * distance from it. onInitialize fetches the actor once through the supplied getter, creates the
 * gradient with a count chosen by the performance level, adds it to the container and applies the
 * start model. onUpdate then moves the gradient to the actor's position on each update. Each
 * setLightingModel method rebuilds the colors and radiuces lists together, with one color per
 * radius; alpha 0 is clear and 255 is solid black.
 */
using System;
using System.Collections.Generic;
using RallaTo.Engine.Core;
using RallaTo.Display;
using RallaTo.Engine.Resources;
using Lightomania.Display;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Elements;
using Microsoft.Xna.Framework;
namespace Lightomania.Location.Shadow
{
	public class GlobalShadowController : LocController
	{
		/// <summary>
		/// Called only once, in onInitialize, so a later change of actor is not picked up.
		/// </summary>
		private readonly Func<ActorEntity> _lightGetter;
		private DisplayContainer _container;
		private ActorEntity _lightEntity;
		
		private GradientCircleShape _shadow;
		
		
		public GlobalShadowController(Func<ActorEntity> lightGetter, DisplayContainer container)
		{
			_lightGetter = lightGetter;
			_container = container;
		}

		protected override void onInitialize()
		{
			isUpdatable = true;
			_lightEntity = _lightGetter();
			// A level below 1 gives 20, anything else gives 30.
			int count = app.performanceLevel.level < 1 ? 20 : 30;
			_shadow = new GradientCircleShape(new List<float>(), new List<Color>(), count);
			_container.addChild(_shadow);
		
			setLightingModelStart ();
		}

		protected override void onUpdate()
		{
			// Keeps the gradient centred on the actor cached at initialization.
			_shadow.position = _lightEntity.position.toVector();
		}
		

		public GradientCircleShape shadow
		{
			get { return _shadow; }
		}

		/// <summary>
		/// Every model setter writes to _shadow, so none may run before onInitialize. This model is
		/// solid black from the centre out to twice LOC_HEIGHT.
		/// </summary>
		public void setLightingModelStart()
		{
			_shadow.colors.Clear();
			_shadow.colors.Add(new Color(0, 0, 0, 255));
			_shadow.colors.Add(new Color(0, 0, 0, 255));
			
			_shadow.radiuces.Clear();
			_shadow.radiuces.Add(0f);
			_shadow.radiuces.Add(LocConstants.LOC_HEIGHT*2);

		}

		/// <summary>
		/// Clear at the centre, alpha 30 at 350 and 90 at 400, then flat 90 out to the edge, so the
		/// scene never turns fully dark.
		/// </summary>
		public void setLightingModelLevel()
		{
			_shadow.colors.Clear();
			_shadow.colors.Add(new Color(0, 0, 0, 0));
			_shadow.colors.Add(new Color(0, 0, 0, 30));
			_shadow.colors.Add(new Color(0, 0, 0, 90));
			_shadow.colors.Add(new Color(0, 0, 0, 90));
			

			_shadow.radiuces.Clear();
			_shadow.radiuces.Add(0f);
			_shadow.radiuces.Add(350);
			_shadow.radiuces.Add(400);
			_shadow.radiuces.Add(LocConstants.LOC_HEIGHT*2);
		}
		
		public void setLightingModelScreen()
		{
			_shadow.colors.Clear();
			_shadow.colors.Add(new Color(0, 0, 0, 0));
			_shadow.colors.Add(new Color(0, 0, 0, 100));
			_shadow.colors.Add(new Color(0, 0, 0, 200));
			_shadow.colors.Add(new Color(0, 0, 0, 255));
			_shadow.colors.Add(new Color(0, 0, 0, 255));
			
			
			_shadow.radiuces.Clear();
			_shadow.radiuces.Add(0f);
			_shadow.radiuces.Add(350);
			_shadow.radiuces.Add(600);
			_shadow.radiuces.Add(1000);
			_shadow.radiuces.Add(LocConstants.LOC_HEIGHT*2);
		}

		/// <summary>
		/// Blends between all-black and a lit centre, with opp = 1 - value. A value of 1 gives
		/// alphas 0, 60, 230, 255, 255; 0 gives all 255; 0.5 gives 127, 157, 242, 255, 255 after
		/// int truncation.
		/// </summary>
		public void setSmoothLightingModelScreen(float value)
		{
			float opp = 1-value;
			_shadow.colors.Clear();
			_shadow.colors.Add(new Color(0, 0, 0, (int)(opp*255)));
			_shadow.colors.Add(new Color(0, 0, 0, (int)(60+opp*195)));
			_shadow.colors.Add(new Color(0, 0, 0, (int)(230+ opp*25)));
			_shadow.colors.Add(new Color(0, 0, 0, (int)(255 + opp * 0)));
			_shadow.colors.Add(new Color(0, 0, 0, (int)(255 + opp * 0)));
			
			
			_shadow.radiuces.Clear();
			_shadow.radiuces.Add(0f);
			_shadow.radiuces.Add(300);
			_shadow.radiuces.Add(500);
			_shadow.radiuces.Add(1000);
			_shadow.radiuces.Add(LocConstants.LOC_HEIGHT*2);
		}
		
		public void setLightingModelScreenLight()
		{
			_shadow.colors.Clear();
			_shadow.colors.Add(new Color(0, 0, 0, 0));
			_shadow.colors.Add(new Color(0, 0, 0, 60));
			_shadow.colors.Add(new Color(0, 0, 0, 100));
			_shadow.colors.Add(new Color(0, 0, 0, 150));
			_shadow.colors.Add(new Color(0, 0, 0, 255));
			
			
			_shadow.radiuces.Clear();
			_shadow.radiuces.Add(0f);
			_shadow.radiuces.Add(300);
			_shadow.radiuces.Add(500);
			_shadow.radiuces.Add(1000);
			_shadow.radiuces.Add(LocConstants.LOC_HEIGHT*2);
		}
		
		/// <summary>
		/// The radii start 0, 0, so the first two colors sit at the same position. As in
		/// setLightingModelGoal, radii are set before colors here.
		/// </summary>
		public void setLightingModelStartBlick()
		{
			_shadow.radiuces.Clear();
			_shadow.radiuces.Add(0);
			_shadow.radiuces.Add(0);
			_shadow.radiuces.Add(60);
			_shadow.radiuces.Add(500);
			_shadow.radiuces.Add(LocConstants.LOC_HEIGHT*2);

			_shadow.colors.Clear();
			_shadow.colors.Add(new Color(0, 0, 0, 0));
			_shadow.colors.Add(new Color(0, 0, 0, 30));
			_shadow.colors.Add(new Color(0, 0, 0, 150));
			_shadow.colors.Add(new Color(0, 0, 0, 235));
			_shadow.colors.Add(new Color(0, 0, 0, 255));
		}
		/// <summary>
		/// Unlike the other screen models, the centre is already tinted at alpha 50.
		/// </summary>
		public void setLightingModelTouchBlink()
		{
			_shadow.colors.Clear();
			_shadow.colors.Add(new Color(0, 0, 0, 50));
			_shadow.colors.Add(new Color(0, 0, 0, 70));
			_shadow.colors.Add(new Color(0, 0, 0, 130));
			_shadow.colors.Add(new Color(0, 0, 0, 255));
			_shadow.colors.Add(new Color(0, 0, 0, 255));
			
			_shadow.radiuces.Clear();
			_shadow.radiuces.Add(0);
			_shadow.radiuces.Add(350);
			_shadow.radiuces.Add(400);
			_shadow.radiuces.Add(1000);
			_shadow.radiuces.Add(LocConstants.LOC_HEIGHT*2);
		}
		
		/// <summary>
		/// Clear only at the exact centre; it reaches full black at 150 and stays black beyond.
		/// </summary>
		public void setLightingModelGoal()
		{
			_shadow.radiuces.Clear();
			_shadow.radiuces.Add(0);
			_shadow.radiuces.Add(150);
			_shadow.radiuces.Add(LocConstants.LOC_HEIGHT*2);

			_shadow.colors.Clear();
			_shadow.colors.Add(new Color(0, 0, 0, 0));
			_shadow.colors.Add(new Color(0, 0, 0, 255));
			_shadow.colors.Add(new Color(0, 0, 0, 255));
			
		}
		
	}
}
