/*
 * Extension methods that fade display objects in and out and wire up button clicks. The fades run
 * an alpha tween through TweenUtil and change visibility or container membership around it. The
 * click helpers play a sound on press and run the handler on release. Their overloads without a
 * sound use SoundRes.button_interface.
 */
using System;
using RallaTo.Display;
using RallaTo.Engine.Resources;

using RallaTo.Motion;
using Lightomania.Bundles;
using Lightomania.UserInterface.Buttons;


namespace Lightomania.Utils {
	internal static class UIUtil {
	    
		/// <summary>
		/// Sets alpha to 0 before the tween, so the fade always starts from fully transparent even
		/// if the object was already partly visible.
		/// </summary>
		public static void showSprite( this DisplayObject displayObject, int duration = 600 ) {
			displayObject.visible = true;
			displayObject.alpha = 0f;
            TweenUtil.tweenSelf( displayObject, duration ).add( DisplayObject.ALPHA, 1f );
		}

        /// <summary>
        /// The object stays visible until the tween completes and only then has visible cleared.
        /// </summary>
        public static void hideSprite( this DisplayObject displayObject, int duration = 600 ) {
            TweenUtil.tweenSelf( displayObject, duration ).add( DisplayObject.ALPHA, 0f ).onComplete( () => {
                displayObject.visible = false;
            } );
        }

        /// <summary>
        /// Instead of hiding the object, this detaches it from its container once alpha reaches 0.
        /// </summary>
        public static void hideAndRemoveSprite( this DisplayObject displayObject, int duration = 600 ) {
            TweenUtil.tweenSelf( displayObject, duration ).add( DisplayObject.ALPHA, 0f ).onComplete( displayObject.detachFromContainer );
        }
        
        /// <summary>
        /// Handlers are added with +=, so calling this twice on one button plays the sound twice
        /// and runs both handlers on each release.
        /// </summary>
        public static void setClickHandler( this SpriteButton button, Action handler, SoundResource sound ) {
            button.pressEvent += it => SoundHelper.playUi( sound, false );
            button.releaseEvent += it => handler();
        }
        
        public static void setClickHandler( this SpriteButton button, Action handler ) {
            setClickHandler( button, handler, SoundRes.button_interface );
        }

        public static void setClickHandler( this LightomaniaIconButton button, Action handler, SoundResource sound ) {
            button.pressEvent += it => SoundHelper.playUi( sound, false );
            button.releaseEvent += it => handler();
        }

        public static void setClickHandler( this LightomaniaIconButton button, Action handler ) {
            setClickHandler( button, handler, SoundRes.button_interface );
        }

    }

}
