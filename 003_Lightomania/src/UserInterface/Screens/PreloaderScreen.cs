/*
 * Shows a black screen with one logo sprite centred on it. The screen lists the preloader bundle
 * as its resources and builds the sprite when it is added.
 */
using RallaTo.Display;
using RallaTo.Engine;
using RallaTo.Engine.Resources;
using RallaTo.UserInterface.Controls;
using Lightomania.Abstracts;
using Lightomania.Bundles;
using Microsoft.Xna.Framework;
using RallaTo.Motion;



namespace Lightomania.UserInterface.Screens
{
  internal class PreloaderScreen : AppScreen
  {
        public PreloaderScreen()
        {
            bundles = new ResourceBundle[] { AppBundles.preloader };
    
            fillColor = Color.Black;
        }

    protected override void onAdd()
    {
      createContent();
    }

    private void createContent()
    {
      var sprite = new Sprite(PreloaderBundle.cyvotix_logo);

      // Centres the sprite: a size.X of 800 and a sprite width of 200 give x = 300.
      sprite.position = DisplayObject.V((size.X - sprite.width) * 0.5f, (size.Y - sprite.height) * 0.5f);
      addChild(sprite);
    }
  }
}
