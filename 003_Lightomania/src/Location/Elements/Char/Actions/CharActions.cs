/*
 * Reacts to a character's physics contacts and sight input. Each handler moves the character into
 * one of its prebuilt states and changes its body: sensor flag, dynamics, mass, joints or
 * velocity. Handlers also play animations, sounds and particles, and update counters and
 * achievements. All of them read the current location and application through the loc and app
 * properties, and several check loc.gameState so the fail and complete actions start only while
 * the level is undecided. Sticking runs through findSticky, processSticky and createStickyJoint.
 * deactivateSight records the tick of a jump from a sticky so that contactSticky can ignore an
 * instant re-stick to that same sticky.
 */
using System;
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.Engine.Core;
using RallaTo.Engine.Data;
using RallaTo.Engine.Renderers;
using RallaTo.Engine.Resources;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using Lightomania.Bundles;
using Lightomania.Location.Actions;
using Lightomania.Location.Components;
using Lightomania.Location.Data;
using Lightomania.Location.Elements.Char.States;
using Lightomania.Location.Elements.Sticky;
using Lightomania.Location.Input;
using Lightomania.Physics;
using Lightomania.Physics.Collision;
using Lightomania.Physics.Joints;
using Lightomania.Utils;
using Microsoft.Xna.Framework;

namespace Lightomania.Location.Elements.Char.Actions {
    class CharActions {
        /// <summary>
        /// Resolved on every access, so handlers always act on whatever GameLocation.instance is at
        /// that moment.
        /// </summary>
        private static GameLocation loc {
            get { return GameLocation.instance; }
        }

        private static Application app {
            get { return Application.instance; }
        }

        /// <summary>
        /// Returns the purple character for a RED character and the red character for any other
        /// type, both taken from the current location.
        /// </summary>
        private static CharEntity getOtherChar(CharEntity current) {
            return current.type == CharType.RED ? loc.charPurple : loc.charRed;
        }

        // contactToolXXX
        // ---------------------------------------------------

        public static void contactThorn(CharEntity charEntity, PhysicsContact contact) {
            // The state is assigned first, so charEntity.state below is thornedState and the weld
            // joint becomes a component of that state.
            charEntity.state = charEntity.thornedState;
            // ResetDynamics clears the box body's velocities and forces before it is welded, at
            // its own world center, to the body it touched.
            charEntity.body.isSensor = true;
            charEntity.body.boxBody.ResetDynamics();
            charEntity.body.boxBody.ResetMassData();

            PhysicsWeldJoint joint = new PhysicsWeldJoint(loc.world, charEntity.body, ContactUtil.findContactBody(charEntity, contact), charEntity.body.worldCenter);
            charEntity.state.addComponent(joint);

            // Fail starts only while the level is neither lost nor at the goal, so a second fatal
            // contact, or one after reaching the lamp, does not start it again.
            if (loc.gameState != GameState.LOSE && loc.gameState != GameState.GOAL) {
                LevelFailAction.execute();
            }
        }

        public static void contactFlash(CharEntity charEntity, PhysicsContact contact) {
            // A dead character collects nothing.
            if (charEntity.isDead) return;

            // The parent of the other body in the contact is taken as the star; the handler stops
            // if that parent is null.
            ActorEntity starEntity = (ActorEntity) ContactUtil.findContactBody(charEntity, contact).parent;
            if (starEntity == null) return;

            MovieClipRenderer starRenderer = (MovieClipRenderer) starEntity.renderer;
            // A one-shot effect sprite is put at the star's position and layer and removes itself
            // when its animation completes, so it stays on screen after the star is removed below.
            SpriteRenderer matchingLight = new SpriteRenderer(LocBundle.flash_effect_matching);
            AnimationUtil.playToEnd(matchingLight);
            matchingLight.playCompleteHandler = (obj) => { obj.removeSelf(); };
            matchingLight.position = starEntity.position.vector;
            matchingLight.layer = starRenderer.layer;
            matchingLight.sprite.setAnchorRelative(0.3f, 0.3f);
            loc.engine.addComponent(matchingLight);
            starEntity.removeSelf();  

            // The electric animation plays only while the sight is inactive; the lamp variant is
            // chosen when the character is already in its goal state.
            if (!charEntity.charState.sightIsActive) {
                CharAnims anim = (charEntity.state is CharGoalState) ? CharAnims.char_an_electric_lamp : CharAnims.char_an_electric;
                charEntity.charState.rendererController.playTime(anim, 170);
            }

            SoundHelper.playShort(SoundRes.lightning);

            // flashCount rises for every collected flash, while the achievement is credited only
            // in GAME_PLAY behaviour.
            loc.flashCount++;

            if (loc.behaviour == LocationBehaviour.GAME_PLAY) {
                app.data.achievements.collectFlash();
            }
        }

        public static void contactLamp(CharEntity charEntity, PhysicsContact contact) {
            // The fixture that ContactUtil.findContactFixture returns for the lamp gets a new
            // density, and the character's mass data is recomputed. The velocity is then halved
            // and heavy damping is set, so the character settles.
            ContactUtil.findContactFixture(loc.lamp, contact).Shape.Density = 0.0149f;
            charEntity.body.boxBody.ResetMassData();
            charEntity.body.boxBody.LinearVelocity *= 0.5f;
            charEntity.body.angularDamping = 300f;
            charEntity.body.linearDamping = 5f;

            // The character is snapped to the lamp body's position, 0.001 lower on Y, with zero
            // rotation; each apply call pushes the new value into the physics body.
            charEntity.body.position.vector = new Vector2(loc.lamp.body.position.vector.X, loc.lamp.body.position.vector.Y + 0.001f);
            charEntity.body.applyPosition();
            charEntity.body.rotation.angle = 0;
            charEntity.body.applyRotation();

            PhysicsRopeJoint lampRope = loc.lamp.rope;
            // Two joints bind the character. A distance joint runs from body A of the rope's last
            // joint, using that joint's anchors, and a weld joint links it to the lamp body with
            // zero anchors.
            JointFactory.CreateDistanceJoint(loc.world.boxWorld, lampRope.lastJoint.BodyA, charEntity.body.boxBody, lampRope.lastJoint.LocalAnchorA, lampRope.lastJoint.LocalAnchorB, false);
            JointFactory.CreateWeldJoint(loc.world.boxWorld, loc.lamp.body.boxBody, charEntity.body.boxBody, new Vector2(), new Vector2(), false);

            // The lamp is slowed, hidden and made a sensor. The ceiling body is removed, and the
            // ceiling renderer gets the character's position and rotation objects, with its anchor
            // moved 30 down on Y.
            loc.lamp.body.boxBody.LinearVelocity *= 0.5f;
            loc.lamp.renderer.visible = false;
            loc.lamp.body.isSensor = true;
            if (loc.lamp.ceiling != null) loc.lamp.ceiling.body.removeSelf();
            if (loc.lamp.ceilingRenderer != null) {
                loc.lamp.ceilingRenderer.renderPosition = charEntity.position;
                loc.lamp.ceilingRenderer.renderRotation = charEntity.rotation;
                loc.lamp.ceilingRenderer.sprite.anchor = loc.lamp.ceilingRenderer.sprite.anchor + new Vector2(0, 30);
            }

            // The goal state and front layer are applied in every game state; lighting switches to
            // goal only when the level is active or already lost.
            charEntity.state = charEntity.goalState;
            charEntity.renderer.layer = loc.frontElementsLayer;
            if (loc.gameState == GameState.ACTIVE || loc.gameState == GameState.LOSE) {
                if (loc.lightingController != null) loc.lightingController.goal();
            }
            // Only from ACTIVE: LevelFailAction.cancel runs before LevelCompleteAction.execute,
            // and the lamp achievement is credited in GAME_PLAY.
            if (loc.gameState == GameState.ACTIVE && loc.gameState != GameState.LOSE) {
                LevelFailAction.cancel();
                LevelCompleteAction.execute();

                if (loc.behaviour == LocationBehaviour.GAME_PLAY) {
                    app.data.achievements.gotLamp(loc);
                }
            }
        }

        public static void contactSaucepan(CharEntity charEntity, PhysicsContact contact) {
            // Only the rebound animation and the saucepan achievement are handled here; velocity
            // is not touched.
            charEntity.charState.rendererController.play(CharAnims.char_an_fly_rebound);

            if (loc.behaviour == LocationBehaviour.GAME_PLAY) {
                app.data.achievements.useSaucepan();
            }
        }

        public static void setDetectedByLaser(CharEntity charEntity) {
            charEntity.state = charEntity.detectedByLaserState;
            charEntity.body.boxBody.ResetDynamics();
            charEntity.body.boxBody.ResetMassData();
            // Unlike the camera case, the body is frozen: dynamics and mass are reset and the body
            // type becomes Static.
            charEntity.body.type = BodyType.Static;

            if (loc.gameState != GameState.LOSE && loc.gameState != GameState.GOAL) {
                LevelFailAction.execute();
            }
        }

        public static void setDetectedByCamera(CharEntity charEntity) {
            // Only the state changes here; the body's physics are left as they are.
            charEntity.state = charEntity.detectedByCameraState;

            if (loc.gameState != GameState.LOSE && loc.gameState != GameState.GOAL) {
                LevelFailAction.execute();
            }
        }

        public static void contactChar(CharEntity charEntity, PhysicsContact contact) {
            // Rebounds happen only in an active level, and a character that is thorned or at the
            // goal ignores the other character.
            if (loc.gameState != GameState.ACTIVE) return;

            // The cast assumes the parent of the other contact body is a CharEntity.
            CharEntity otherCharEntity = (CharEntity) ContactUtil.findContactBody(charEntity, contact).parent;
            CharState state = (CharState) charEntity.state;
            if (state is CharThornedState || state is CharGoalState) return;

            // The beating particle is picked by typeNum (0 for red, 1 for purple) and shown only
            // at performance level 1 or higher.
            if (app.performanceLevel.level >= 1) {
                loc.showParticleEffect((ParticleResource) CharAnims.char_beating.anims[charEntity.typeNum], charEntity.position, loc.stickyFrontLayer);
            }

            if (!state.sightIsActive) {
                charEntity.charState.rendererController.play(CharAnims.char_an_fly_rebound);
            }

            // Velocity is replaced, not added to. It is Geom.getReboundAxis of the other
            // character's position and this body's world center, scaled by the configured
            // reboundPower.
            charEntity.body.linearVelocity = Geom.getReboundAxis(otherCharEntity.position.toVector(), charEntity.body.worldCenter) * Application.instance.data.config.reboundPower;

            SoundHelper.playShort(SoundRes.char_hits_char);

            if (loc.behaviour == LocationBehaviour.GAME_PLAY) {
                if (charEntity.type == CharType.RED) {
                    app.data.achievements.reboundRed();
                } else {
                    app.data.achievements.reboundPurple();
                }
            }
        }

        public static void contactCommon(CharEntity charEntity, PhysicsContact contact) {

            // The contact is ignored while the sight is initialized, and for a sticked character
            // unless the fixture that findContactFixture returns for it is a sensor.
            if (charEntity.charState.sight.isInitialized) return;

            if (charEntity.state is CharStickedState && !ContactUtil.findContactFixture(charEntity, contact).IsSensor) return;

            // In flight, mainAnim is switched to post-hit before the hit animation is played to
            // its end.
            if (charEntity.state is CharFlyState) {
                charEntity.charState.rendererController.mainAnim = CharAnims.char_an_post_hit;
            }

            charEntity.charState.rendererController.playToEnd(CharAnims.char_an_hit);

            if (app.performanceLevel.level >= 1) {
                loc.showParticleEffect((ParticleResource) CharAnims.char_beating.anims[charEntity.typeNum], charEntity.position, loc.stickyFrontLayer);
            }
        }

        public static void contactSticky(CharEntity charEntity, PhysicsContact contact) {
            StickyEntity stickyEntity = findSticky(charEntity, contact);

            // Within 5 ticks of a jump from a sticky, a contact with that same sticky is ignored.
            // Example: destroyStep 100 at tick 103 gives 3 < 5, so it returns; at tick 105 it
            // sticks again.
            if (Stage.tick - charEntity.stickedState.destroyStep < 5 && charEntity.stickedState.sticky == stickyEntity) return;

            // Speed is read before ResetDynamics zeroes it, because it sets the size of the
            // particle burst below.
            float linearVelocity = charEntity.body.boxBody.LinearVelocity.Length();

            processSticky(charEntity, contact);
            PhysicsWeldJoint joint = createStickyJoint(charEntity, contact);

            // stickedState keeps the joint and the sticky; the sticky is what the re-stick guard
            // above compares against on later contacts.
            charEntity.body.boxBody.ResetDynamics();
            charEntity.stickedState.joint = joint;
            charEntity.stickedState.sticky = stickyEntity;
            charEntity.state = charEntity.stickedState;
            charEntity.stickedState.addComponent(joint);
    
            if (loc.gameState == GameState.ACTIVE) {
                // Particles appear only in an active game and above a speed of 0.01, so a contact
                // at rest makes none.
                if (linearVelocity > 0.01) {
                    addParticles(loc.world.fromBoxVector(charEntity.body.boxBody.Position), linearVelocity);
                }
            }

            if (loc.behaviour == LocationBehaviour.GAME_PLAY) {
                app.data.achievements.sticky();
            }
        }

        public static void separateSticky(CharEntity charEntity, PhysicsContact contact) {
             processSticky(charEntity, contact);
        }

        private static void processSticky(CharEntity charEntity, PhysicsContact contact) {
            StickyEntity stickyEntity = findSticky(charEntity, contact);
            // Used by both stick and separate: the sticky's renderer reacts to the character's
            // current velocity, and sticky sounds play only in an active game.
            stickyEntity.stickyRenderer.processCharCollision(charEntity.body.boxBody.LinearVelocity);
            
            if (loc.gameState == GameState.ACTIVE) {
                SoundHelper.playShort(SoundRes.sticky, false);
                SoundHelper.playShort(SoundRes.sticky_fall);
            }
        }

        private static PhysicsWeldJoint createStickyJoint(CharEntity charEntity, PhysicsContact contact) {
            StickyEntity stickyEntity = findSticky(charEntity, contact);
            PhysicsBody body = ContactUtil.findContactBody(charEntity, contact);
            // If fixture A is a circle, the angle is PI minus the angle from the character's
            // center to the sticky's rotationPoint. Otherwise it is the contact normal's angle
            // plus the other body's rotation minus 3PI/2. Example: normal (0,1) with rotation 0
            // gives PI/2 - 3PI/2 = -PI.
            bool charFirst = (contact.boxContact.FixtureA.Shape.ShapeType == ShapeType.Circle);
            double angle = (!charFirst ? Math.Atan2(contact.normalPoint.Y, contact.normalPoint.X) + body.rotation.angle - Math.PI * 3 / 2f : Math.PI - Geom.getAngle(charEntity.body.worldCenter, stickyEntity.rotationPoint));

            charEntity.rotation.angle = angle;
            charEntity.body.applyRotation();

            // Both anchors are the character's world center, after the new rotation has been
            // applied; collideConnected is turned off for the welded pair.
            return new PhysicsWeldJoint(loc.world, charEntity.body, body, charEntity.body.worldCenter, charEntity.body.worldCenter) {
                collideConnected = false
            };
        }

        // private
        // ---------------------------------------------------

        private static void addParticles(Vector2 position, float linearVelocity) {
            // Speed is clamped to 0..6 and mapped to 1..6 particles, with the int cast truncating.
            // Example: speed 3 gives 1 + 2.5 = 3.5, so 3 particles; speed 10 clamps to 6 and gives
            // 6.
            linearVelocity = MathHelper.Clamp(linearVelocity, 0, 6);
            float count = 1 + linearVelocity/6*5;

            ParticlesExplode sticky = ParticlesExplode.create(LocBundle.sticky_particle, loc.wallShadowLayer);
            sticky.position = position;
            sticky.positionVariance = new Vector2(40, 40);
            sticky.direction = (float) -Math.PI / 2;
            sticky.directionVariance = (float) (Math.PI * 0.9f);
            sticky.particlesCount = (int) count;
            sticky.startScale = 1;
            sticky.endScale = 0.5f;
            sticky.endColor = new Color(1,1,1,.5f);
            sticky.minLifeTime = 2000;
            sticky.maxLifeTime = 4000;
            sticky.minSpeed = 3;
            sticky.maxSpeed = 6;

            loc.engine.addComponent(sticky);
        }

        private static StickyEntity findSticky(PhysicsEntity ownerEntity, PhysicsContact contact) {
            // The fixture's UserData must be a FixtureData whose userData is the StickyEntity, or
            // the casts throw.
            Fixture fixture = ContactUtil.findContactFixture(ownerEntity, contact);
            return (StickyEntity)( (FixtureData) fixture.UserData).userData;
        }

        public static void activateSight(CharState state) {
            // Does nothing if the sight is already initialized. Otherwise the animation stops, the
            // renderer is hidden and the sight becomes a component of the current state.
            if (!state.sight.isInitialized) {
                state.onSightActivateEvent(true);
                state.charEntity.charState.rendererController.stop();
                state.charEntity.renderer.visible = false;
                state.addComponent(state.sight);
                state.charEntity.sightWasActive = true;
                state.charEntity.dispatchSightActivateEvent(true);
            }
        }

        public static void deactivateSight(CharState state, bool withJump = true) {
            if (state.sight.isInitialized) {
                state.onSightActivateEvent(false);
                state.charEntity.renderer.visible = true;
                state.charEntity.sightWasActive = false;

                // Impulse and canJump are read before the sight is removed from the state.
                Vector2 impulse = state.sight.impulse;
                bool needJump = state.sight.canJump && withJump;
                state.removeComponent(state.sight);

                // A jump switches to flyState, clears dynamics, sets the sight's impulse as
                // velocity and dispatches the shoot event. Without a jump, only the sight event is
                // dispatched with false.
                if (needJump) {
                    CharEntity charEntity = state.charEntity;

                    if (state is CharStickedState) {
                        CharStickedState stickedState = (CharStickedState)state;
                        // Stamps the current tick, so contactSticky ignores this sticky for the
                        // next 5 ticks.
                        stickedState.destroyStep = Stage.tick;
                    }

                    charEntity.state = charEntity.flyState;
                    charEntity.body.boxBody.ResetDynamics();
                    charEntity.body.linearVelocity = impulse;
                    charEntity.activityListener.dispatchActivity();

                    loc.jumpsCount++;
                    // The fly sound is picked by colour through typeNum.
                    SoundResource resource = CharAnims.char_an_fly.sounds[charEntity.typeNum];
                    SoundHelper.playShort(resource);

                
                    loc.dispatchCharShootEvent(charEntity);

                    if (loc.behaviour == LocationBehaviour.GAME_PLAY) {
                        if (charEntity.type == CharType.RED) {
                            app.data.achievements.redJump();
                        } else {
                            app.data.achievements.purpleJump();
                        }
                    }
                } else {
                    state.charEntity.dispatchSightActivateEvent(false);
                }
            }
        }
    }
}
