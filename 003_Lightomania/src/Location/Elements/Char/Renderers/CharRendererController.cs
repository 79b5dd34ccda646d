/*
 * Drives a character's animation by loading the resource for the character's typeNum into one of
 * two reused renderers, a sprite renderer or a movie clip renderer, and making that the entity's
 * renderer. Each play method resets the shared completion state: the callback, whether to fall
 * back to the main animation, and an optional time limit. Completion comes either from the
 * renderer's play-complete hook or from onUpdate when the time limit runs out. Both paths go to
 * onCompleted, which runs the callback and, unless told not to, restarts the main animation. The
 * entity is reached through the parent CharState, so the controller must be attached to one before
 * any play call.
 */
using System;

using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.Engine.Core;
using RallaTo.Engine.Renderers;
using RallaTo.Engine.Resources;

using Lightomania.Bundles;
using Lightomania.Location.Abstracts;
using Lightomania.Location.Data;
using Lightomania.Location.Elements.Char.States;

namespace Lightomania.Location.Elements.Char.Renderers {

    public class CharRendererController : LocController {
        /// <summary>
        /// Set only by playTime and playTimes. While it is non-null, onUpdate polls it and ends the
        /// animation when it completes.
        /// </summary>
        private DelayActivity _delay;
        private CharAnims _mainAnim;
        /// <summary>
        /// Sound started for the current animation. It is faded out when another animation starts,
        /// on stop and on dispose.
        /// </summary>
        private SoundResource _currentAnimSound;
        private CharAnims _currentAnim;
        /// <summary>
        /// Runs at most once per play request: play and stop clear it, and onCompleted dispatches
        /// it before any restart.
        /// </summary>
        private Action _playCompleteAction;

        private SpriteRenderer _spriteRenderer = new SpriteRenderer();
        private MovieClipRenderer _movieClipRenderer = new MovieClipRenderer();

        /// <summary>
        /// When false, the animation stays on its last frame after completion instead of switching
        /// back to the main animation. Only playToEndAndStop sets it false.
        /// </summary>
        private bool _resumeMainAnimation = true;

        public CharRendererController(CharAnims anim) {
            _mainAnim = anim;
            _delay = null;
            // Needed so that onUpdate runs and can poll the time limit.
            isUpdatable = true;
        }

        protected override void onDispose() {
            base.onDispose();
            _playCompleteAction = null;
            _resumeMainAnimation = true;
            if (_currentAnimSound != null) {
                SoundHelper.fadeOutAndStop(_currentAnimSound, 200);
                _currentAnimSound = null;
            }
        }

        protected override void onUpdate() {
            // With no time limit, completion comes only from the renderer's hook.
            if (_delay == null) return;
            if (_delay.complete) {
                // onCompleted clears _delay, so this fires once per limit.
                onCompleted(null);
            }
        }

        /// <summary>
        /// Loops the animation with no callback and no time limit.
        /// </summary>
        public void play(CharAnims anim) {
            changeResource(anim);
            checkAnimSound(anim);
            _playCompleteAction = null;
            _delay = null;
            _resumeMainAnimation = true;
            AnimationUtil.play((IFrameAnimable)charEntity.renderer);
        }

        public void stop() {
            AnimationUtil.stop((IFrameAnimable)charEntity.renderer);
            _delay = null;
            _playCompleteAction = null;
            _resumeMainAnimation = true;
            if (_currentAnimSound != null) {
                SoundHelper.fadeOutAndStop(_currentAnimSound, 200);
                _currentAnimSound = null;
            }
        }

        public void playToEnd(CharAnims anim, Action playCompleteAction = null) {
            changeResource(anim);
            checkAnimSound(anim);
            _playCompleteAction = playCompleteAction;
            _delay = null;
            _resumeMainAnimation = true;
            AnimationUtil.playToEnd((IFrameAnimable)charEntity.renderer);
        }

        public void playToEndAndStop(CharAnims anim, Action playCompleteAction = null) {
            changeResource(anim);
            checkAnimSound(anim);
            _playCompleteAction = playCompleteAction;
            _delay = null;
            _resumeMainAnimation = false;
            AnimationUtil.playToEnd((IFrameAnimable)charEntity.renderer);
        }

        /// <summary>
        /// Loops the animation and ends it after time, in the units DelayActivity takes. The delay
        /// is created after play starts and replaces any earlier limit.
        /// </summary>
        public void playTime(CharAnims anim, int time, Action playCompleteAction = null) {
            changeResource(anim);
            checkAnimSound(anim);
            _playCompleteAction = playCompleteAction;
            _resumeMainAnimation = true;
            AnimationUtil.play((IFrameAnimable)charEntity.renderer);
            _delay = new DelayActivity(time);
        }

        public void playTimes(CharAnims anim, int times, Action playCompleteAction = null) {
            changeResource(anim);
            checkAnimSound(anim);
            _playCompleteAction = playCompleteAction;
            _resumeMainAnimation = true;
            AnimationUtil.play((IFrameAnimable)charEntity.renderer);
            // totalFrames is read after changeResource has swapped in the new renderer, so it is
            // the new animation's count. For example, 12 frames and times 3 give 72 frames, which
            // Stage.framesToTime converts to time.
            _delay = new DelayActivity((long)Stage.framesToTime(charEntity.renderer.totalFrames * 2 * times));
        }

        private void checkAnimSound(CharAnims anim) {
            // stop previous playing
            if (_currentAnimSound != null) {
                SoundHelper.fadeOutAndStop(_currentAnimSound, 200);
            }
            // A sound plays only when the animation has a sound table and autoplay is set.
            // Otherwise the field is cleared and the old, already fading sound is dropped.
            if (anim.sounds != null && anim.autoplay) {
                // The sound is chosen by the character's typeNum, the same index used for the
                // animation resource.
                SoundResource sound = anim.sounds[charEntity.typeNum];
                SoundHelper.playShort(sound);
                _currentAnimSound = sound;
            } else {
                _currentAnimSound = null;
            }
        }

        private void changeResource(CharAnims anim) {
            // Picks the renderer by the type of the resource at the character's typeNum. Any other
            // resource type throws.
            ResourceBase resource = anim.anims[charEntity.typeNum];
            if (resource is SpriteResource) {
                changeSpriteResource(anim);
            } else if (resource is MovieClipResource) {
                changeMovieClipResource(anim);
            } else {
                throw new Exception("bad resource type");
            }
        }

        private void changeSpriteResource(CharAnims anim) {
            ResourceBase resource = anim.anims[charEntity.typeNum];
            SpriteResource spriteResource = (SpriteResource)resource;
            _spriteRenderer.resource = spriteResource;
            // Rewinds before the renderer is shown, so the new animation starts at its first
            // frame.
            AnimationUtil.gotoFirstFrame(_spriteRenderer);
            // Reassigns only when the entity currently uses the other renderer, so a reused
            // renderer is left in place.
            if (charEntity.renderer != _spriteRenderer) {
                charEntity.renderer = _spriteRenderer;
            }
            _currentAnim = anim;
            // Registers onCompleted as the end hook, so playToEnd completions reach the callback
            // and the resume logic.
            _spriteRenderer.onPlayComplete(onCompleted);
            // Lets the current state react to the renderer swap.
            charEntity.charState.onRendererChange();
        }

        private void changeMovieClipResource(CharAnims anim) {
            ResourceBase resource = anim.anims[charEntity.typeNum];
            MovieClipResource mcResource = (MovieClipResource)resource;
            _movieClipRenderer.resource = mcResource;
            AnimationUtil.gotoFirstFrame(_movieClipRenderer);
            if (charEntity.renderer != _movieClipRenderer) {
                charEntity.renderer = _movieClipRenderer;
            }
            _currentAnim = anim;
            _movieClipRenderer.onPlayComplete(onCompleted);
            charEntity.charState.onRendererChange();
        }

        private void onCompleted(DisplayObjectRenderer obj) {
            _delay = null;
            // The callback runs before the resume check. A callback that changes mainAnim, or
            // starts another animation, therefore decides what plays next; calling
            // playToEndAndStop from inside it clears the resume flag.
            EventUtil.dispatch(_playCompleteAction);
            // A disposed controller never restarts. play also clears the callback, so a callback
            // fires only once.
            if (_resumeMainAnimation && !isDisposed) {
                play(_mainAnim);
            }
        }

        public CharAnims mainAnim {
            get {
                return _mainAnim;
            }
            set {
                _mainAnim = value;
            }
        }

        public CharAnims currentAnim {
            get {
                return _currentAnim;
            }
        }

        public CharEntity charEntity {
            get {
                // Throws if the parent is not a CharState.
                return ((CharState)parent).charEntity;
            }
        }
    }
}
