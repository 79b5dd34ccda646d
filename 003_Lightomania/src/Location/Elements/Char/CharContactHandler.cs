/*
 * Base contact handler for a character: it passes the character's colour tag and the contact tag
 * to ActorContactHandler and keeps the entity typed as CharEntity for subclasses.
 */
using RallaTo.Engine.Core;
using Lightomania.Physics;
using Lightomania.Physics.Collision;
namespace Lightomania.Location.Elements.Char {
    class CharContactHandler : ActorContactHandler {
        protected CharEntity charEntity;
        
        #region Constructors

        public CharContactHandler(CharEntity entity, string contactTag) : base(entity, entity.tag, contactTag) {
            charEntity = entity;
        }

        #endregion
    }
}
