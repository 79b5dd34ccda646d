/*
 * Fades a black overlay over the stage and switches to the next screen once the overlay is opaque
 * and that screen's bundles are ready. It then fades the overlay back out and detaches it. Unlike
 * the default transition, it shows no loading label and does not disable the new screen during the
 * fade-out.
 */
using RallaTo.Display;
using RallaTo.Engine.Resources;
using RallaTo.Motion;
using RallaTo.UserInterface;
using RallaTo.UserInterface.Controls;
using Lightomania.Abstracts;
using Lightomania.Location.Actions;
using Microsoft.Xna.Framework;

using System;

namespace Lightomania.UserInterface.Screens.Transitions
{
  class FastScreenTransition
  {
    private const int DURATION = 600;

    private readonly AppScreen _nextScreen;

    private Sprite _fadeSprite;

    public FastScreenTransition(AppScreen nextScreen)
    {
      _nextScreen = nextScreen;

      _fadeSprite = new Sprite();
      _fadeSprite.color = new Color(0, 0, 0);
      _fadeSprite.size = Abstracts.AppContext.appSize + Vector2.One;
    }
    
    public void play()
    {
      _fadeSprite.parent = Stage.root;
      _fadeSprite.alpha = 0f;

      TweenUtil.tweenSelf(_fadeSprite, DURATION, DisplayObject.ALPHA, 1f).onComplete(changeScreen);

      _fadeSprite.parent = Stage.root;
    }

    void changeScreen()
    {
      // The current screen is removed before the bundle load starts.
      UI.removeScreen();
      ResourceManager.useBundles(_nextScreen.bundles, () =>
        {
          UI.changeScreen(_nextScreen);

          TweenUtil.tweenSelf(_fadeSprite, DURATION, DisplayObject.ALPHA, 0f).onComplete(CommonActions.detachDisplayObject);
        });
    }
  }
}
