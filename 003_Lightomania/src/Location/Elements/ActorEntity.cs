/*
 * Gives an entity a position, rotation, visibility and layer that it passes to whatever renderer
 * is attached, plus one swappable state component with change events.
 */
using System;
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Engine.Core;
using RallaTo.Engine.Data;
using RallaTo.Engine.Renderers;
using Lightomania.Location.Abstracts;

namespace Lightomania.Location.Elements
{
	public class ActorEntity : Entity
	{
		private Action<ActorState> _statePrevChangeEvent;
		private Action<ActorState> _statePostChangeEvent;
		public event Action<ActorState> statePrevChangeEvent
		{
			add { _statePrevChangeEvent += value; }
			remove { _statePrevChangeEvent -= value; }
		}
		public event Action<ActorState> statePostChangeEvent
		{
			add { _statePostChangeEvent += value; }
			remove { _statePostChangeEvent -= value; }
		}
		
		public Position position = new Position(0, 0);
		public Rotation rotation = new Rotation();

		public bool visible = true;
		public ElementType elementData;
		public DisplayContainer layer;
		public string uid = string.Empty;
		
		private DisplayObjectRenderer _renderer;
		private ActorState _state;
		
		public ActorEntity()
		{
		}
		
		protected override void onDispose()
		{
			base.onDispose();
			_renderer = null;
		}
		
		public virtual DisplayObjectRenderer renderer
		{
			get { return _renderer; }
			set
			{
				// Before the old renderer is removed, its layer and visibility are copied back
				// into the entity so that the next renderer inherits them through addRenderer.
				// Afterwards, the new renderer's values are read back again.
				if (_renderer != null)
				{
					saveRendererState();
					removeComponent(_renderer);
				}

				_renderer = value;

				if (_renderer != null)
				{
					addRenderer(_renderer);
					saveRendererState();
				}
			}
		}

		private void saveRendererState()
		{
			if (_renderer.layer != null)
			{
				layer = _renderer.layer;	
			}
			
			visible = _renderer.visible;
		}
		
		public T getState<T>() where T:Component
		{
			// Returns null when no state is set or when the state is not of type T.
			return _state as T;
		}
		
		public ActorState state
		{
			get { return _state; }
			set
			{
				if (_state != null)
				{
					// The pre-change event fires only if a state was already set, and it receives
					// the incoming state, not the outgoing one.
					EventUtil.dispatch(_statePrevChangeEvent, value);
					removeComponent(_state);
				}

				_state = value;
			
				if (_state != null)
				{
					addComponent(_state);
				}
				
				// Fires on every assignment, including when the new state is null.
				EventUtil.dispatch(_statePostChangeEvent, _state);
			}
		}
		
		public void addRenderer(DisplayObjectRenderer renderer)
		{
			renderer.renderPosition = position;
			renderer.renderRotation = rotation;
			
			renderer.visible = visible;
			
			// A renderer that already has a layer keeps it; only an unset layer takes the entity's
			// layer.
			if (renderer.layer == null)
			{
				renderer.layer = layer;
			}

			addComponent(renderer);
		}
	}
}
