/*
 * A one-shot component that places decoration sprites into layers and then removes itself. On
 * initialize it snapshots every ActorEntity in the engine, then builds a sprite for each
 * ElementType from DecorationProcessor.decorationResources. The "targetRenderer" custom property
 * picks where the sprite goes: "back" uses the floor layer and "front" uses the front elements
 * layer. Any other value adds the sprite to the layer of each actor whose uid matches it.
 */
using System;
using System.Collections.Generic;
using RallaTo.Display;
using RallaTo.Engine.Resources;
using RallaTo.Engine.Core;
using Lightomania.Location.Abstracts;
using Microsoft.Xna.Framework;

namespace Lightomania.Location.Elements.DecorElemets
{
    class DecorationBuilder : LocController
    {
        private const string PROPERTY_NAME = "targetRenderer";

        private List<ElementType> _decorations = new List<ElementType>();

        public DecorationBuilder(List<ElementType> decorations)
        {
            _decorations = decorations;
        }

        protected override void onInitialize()
        {
            base.onInitialize();
            sortDecorations();
            // All the work happens during initialize; removing itself afterwards keeps it out of
            // the update loop.
            removeSelf();
        }

        public void sortDecorations()
        {
            // The actors are collected once into a list, so that each decoration scans the list
            // instead of walking the engine again.
            var actors = new List<ActorEntity>();

            var it = loc.engine.getIterator<ActorEntity>();

            while (it.MoveNext())
            {
                actors.Add(it.Current);
            }

            foreach (var element in _decorations)
            {
                placeDecoration(actors, element);
            }
        }

        private Sprite createDecoration(ElementType elementType)
        {
            SpriteResource resource;
            // The result of TryGetValue is ignored: an unknown id leaves resource null, and that
            // null is passed to the Sprite constructor.
            DecorationProcessor.decorationResources.TryGetValue(elementType.id, out resource);

            var sprite = new Sprite(resource);
            // Flipped sprites are shifted left by their own width: x = 100, width 40 and f = true
            // give x = 60.
            var fSpace = !elementType.f ? 0 : -sprite.width;
            sprite.position = new Vector2(elementType.x + fSpace, elementType.y);
            sprite.rotation = elementType.r;
            sprite.flipHorizontal = elementType.f;

            return sprite;
        }

        private void placeDecoration(IEnumerable<ActorEntity> actors, ElementType elementType)
        {
            var sprite = createDecoration(elementType);
			var propertyName = elementType.customProperties[PROPERTY_NAME];
			
            // The comparisons are exact and case-sensitive, so "Back" falls through to the actor
            // uid match.
            if (propertyName.Equals("back"))
            {
                loc.floorLayer.addChild(sprite);
                return;
            }
            if (propertyName.Equals("front"))
            {
                loc.frontElementsLayer.addChild(sprite);
                return;
            }
            // If no actor uid matches, the sprite is built but never added to any layer.
            foreach (var actorEntity in actors)
            {
                if (actorEntity.uid == propertyName)
                {
                    actorEntity.layer.addChild(sprite);
                }
            }
        }
    }
}
