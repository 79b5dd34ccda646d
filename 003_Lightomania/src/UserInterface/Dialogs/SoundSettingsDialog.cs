/*
 * Lets the player set music and effects volume and mute each, using a prebuilt settings layout for
 * positions and the background panel. Slider moves write straight into the app data volumes, and
 * mute buttons read and write the app's mute flags through the lambdas handed to them. The dialog
 * also listens to the app's music and sound mute events to enable or disable the matching slider.
 * onRemove must detach the same four handlers, or the app-level events would keep holding and
 * calling this dialog.
 */
using System;
using RallaTo.Display;
using RallaTo.Engine.Media;
using RallaTo.UserInterface.Controls;
using Lightomania.Bundles;
using Lightomania.Location;
using Lightomania.UserInterface.Buttons;
using Lightomania.UserInterface.ScrollBar;
namespace Lightomania.UserInterface.Dialogs
{
	internal class SoundSettingsDialog : AppDialogBase
	{
		private HorizontalScrollBar _musicSlider;

		private HorizontalScrollBar _effectsSlider;

		private MuteButton _musicMuteButton;

		private MuteButton _effectsMuteButton;

		public SoundSettingsDialog ()
		{
			this.construct ();
		}

		private void construct ()
		{
			McSoundsSettingsDialog mcSoundsSettingsDialog = new McSoundsSettingsDialog (this);
			Microsoft.Xna.Framework.Rectangle internalBounds = mcSoundsSettingsDialog.internalBounds;
			Slice9Panel mcBack = mcSoundsSettingsDialog.mcBack;
			this.size = mcBack.size;
			this._musicSlider = new HorizontalScrollBar (mcSoundsSettingsDialog.musicVolumeSlider);
			this._musicSlider.parent = mcSoundsSettingsDialog;
			this._musicSlider.scrollPosition = AppDialogBase.appData.musicVolumeMultiplier;
			// The handle's hit area doubles and shifts back by a quarter of its new size, keeping
			// the centre: 40 wide at x 100 becomes 80 wide at x 80, centre still 120.
			this._musicSlider.getButtonHitArea.size *= 2f;
			this._musicSlider.getButtonHitArea.position = this._musicSlider.getButtonHitArea.position - this._musicSlider.getButtonHitArea.size * 0.25f;
			this._effectsSlider = new HorizontalScrollBar (mcSoundsSettingsDialog.effectsVolumeSlider);
			this._effectsSlider.parent = mcSoundsSettingsDialog;
			// Music volume is held as a double and effects volume as a float, hence the casts here
			// and in the change handlers.
			this._effectsSlider.scrollPosition = (double)AppDialogBase.appData.effectsVolume;
			this._effectsSlider.getButtonHitArea.size *= 2f;
			this._effectsSlider.getButtonHitArea.position = this._effectsSlider.getButtonHitArea.position - this._musicSlider.getButtonHitArea.size * 0.25f;
			this._musicMuteButton = new MuteButton (CommonBundle.icon_music, () => AppDialogBase.app.musicMuted, delegate(bool v)
			{
				AppDialogBase.app.musicMuted = v;
			});
			this._effectsMuteButton = new MuteButton (CommonBundle.icon_sound, () => AppDialogBase.app.effectsMuted, delegate(bool v)
			{
				AppDialogBase.app.effectsMuted = v;
			});
			// Positions come from named points in the layout resource.
			this._musicMuteButton.position = mcSoundsSettingsDialog.resource.points ["p_mute_music_button"];
			this._effectsMuteButton.position = mcSoundsSettingsDialog.resource.points ["p_mute_effects_button"];
			this._musicMuteButton.parent = mcSoundsSettingsDialog;
			this._effectsMuteButton.parent = mcSoundsSettingsDialog;
			this._musicSlider.changeEvent += new Action<Lightomania.UserInterface.ScrollBar.ScrollBar> (this.onMusicVolumeChanged);
			this._effectsSlider.changeEvent += new Action<Lightomania.UserInterface.ScrollBar.ScrollBar> (this.onEffectsVolumeChanged);
			AppDialogBase.app.sounds.muteChangeEvent += new Action<AppSounds> (this.onEffectsMutedChanged);
			AppDialogBase.app.music.muteChangeEvent += new Action<IMuteable> (this.onMusicMutedChanged);
			// The close button's right edge ends up 15 past the panel's right edge and its top 15
			// above the panel.
			if (AppDialogBase.app.gameConfig.showDialogCloseIcons) {
				new LightomaniaIconButton (this, CommonBundle.button_back, CommonBundle.icon_no)
				{
					clickAction = delegate
					{
						this.hide ();
					},
					scaleXY = LocConstants.UI_BUTTONS_SCALE,
					position = DisplayObject.V (this.size.X - CommonBundle.button_back.width * LocConstants.UI_BUTTONS_SCALE + 15f, -15f),
					parent = mcBack
				};
			}
		}

		private void onMusicMutedChanged (IMuteable musicPlayer)
		{
			this._musicSlider.enabled = !musicPlayer.muted;
		}

		private void onEffectsMutedChanged (AppSounds effectsPlayer)
		{
			this._effectsSlider.enabled = !effectsPlayer.muted;
		}

		protected override void onRemove ()
		{
			// Removal works because delegates built from the same method and instance compare
			// equal.
			this._musicSlider.changeEvent -= new Action<Lightomania.UserInterface.ScrollBar.ScrollBar> (this.onMusicVolumeChanged);
			this._effectsSlider.changeEvent -= new Action<Lightomania.UserInterface.ScrollBar.ScrollBar> (this.onEffectsVolumeChanged);
			AppDialogBase.app.sounds.muteChangeEvent -= new Action<AppSounds> (this.onEffectsMutedChanged);
			AppDialogBase.app.music.muteChangeEvent -= new Action<IMuteable> (this.onMusicMutedChanged);
		}

		private void onMusicVolumeChanged (Lightomania.UserInterface.ScrollBar.ScrollBar scroll)
		{
			AppDialogBase.appData.musicVolumeMultiplier = scroll.scrollPosition;
		}

		private void onEffectsVolumeChanged (Lightomania.UserInterface.ScrollBar.ScrollBar scroll)
		{
			AppDialogBase.appData.effectsVolume = (float)scroll.scrollPosition;
		}
	}
}
