/*
 * Defines display-object classes for tip, button and dialog clips, each built from CommonBundle
 * resources. Each class binds itself to one fixed clip resource through its parameterless
 * constructor. It then overrides constructInstances to return the children it is made of: sprites,
 * nested clips, panels and text fields built from further CommonBundle resources. Children that
 * outside code needs are stored in public fields inside the array initializer, so within these
 * classes those fields are set only when constructInstances runs. Pause_menu_help nests a
 * Loc_tip_17 instance, and that instance's own constructInstances supplies its children.
 */
namespace Lightomania.Bundles
{
	
	/// <summary>
	/// Every entry in its child list is a new object. So base_wooden_1, which appears three times,
	/// yields three separate Sprite instances that share one resource.
	/// </summary>
	public class Pause_menu_help : RallaTo.Display.MovieClip
	{
		/// <summary>
		/// Set while constructInstances builds the last child. It holds the centred white text
		/// field at size 35 in a 327 by 162 box.
		/// </summary>
		public RallaTo.Display.TextField txtLaserTip;
		
		/// <summary>
		/// Binds the clip to CommonBundle.pause_menu_help. The resource overload below lets a
		/// caller bind the same child layout to a different clip resource.
		/// </summary>
		public Pause_menu_help() : base(CommonBundle.pause_menu_help) {}
		
		public Pause_menu_help(RallaTo.Engine.Resources.MovieClipResource res) : base(res) {}
		
		/// <summary>
		/// Chains to the parameterless constructor first, so the clip is bound to its resource
		/// before the parent is written to the base parent property.
		/// </summary>
		public Pause_menu_help(RallaTo.Display.DisplayContainer parent) : this() {
			base.parent = parent;
		}
		
		protected override RallaTo.Display.DisplayObject[] constructInstances() {
			// Each assignment expression inside the initializer both sets its field and yields the
			// object placed in the array. txtLaserTip therefore points at the same instance as the
			// array's last entry.
			return new RallaTo.Display.DisplayObject[] {
				new RallaTo.Display.Sprite(CommonBundle.base_wooden_1),
				new RallaTo.Display.MovieClip(CommonBundle.loc_tip_1),
				new RallaTo.Display.MovieClip(CommonBundle.loc_tip_2),
				new RallaTo.Display.Sprite(CommonBundle.tips_2a),
				new RallaTo.Display.Sprite(CommonBundle.sticky_2),
				new RallaTo.Display.Sprite(CommonBundle.sticky_2_front),
				new RallaTo.Display.Sprite(CommonBundle.base_wooden_1),
				new RallaTo.Display.MovieClip(CommonBundle.loc_tip_4),
				new RallaTo.Display.Sprite(CommonBundle.base_wooden_1),
				new RallaTo.Display.Sprite(CommonBundle.base_wooden_2),
				new RallaTo.Display.MovieClip(CommonBundle.loc_tip_5),
				new RallaTo.Display.Sprite(CommonBundle.thorn_2),
				new RallaTo.Display.Sprite(CommonBundle.sticky_round_back),
				new RallaTo.Display.Sprite(CommonBundle.sticky_round_front),
				new RallaTo.Display.Sprite(CommonBundle.joint_revolute_touch_for_tip),
				new RallaTo.Display.MovieClip(CommonBundle.loc_tip_6),
				new RallaTo.Display.MovieClip(CommonBundle.loc_tip_7),
				new RallaTo.Display.MovieClip(CommonBundle.loc_tip_8),
				new RallaTo.Display.MovieClip(CommonBundle.loc_tip_9),
				new RallaTo.Display.MovieClip(CommonBundle.loc_tip_10),
				new RallaTo.Display.MovieClip(CommonBundle.loc_tip_11),
				new RallaTo.Display.MovieClip(CommonBundle.loc_tip_12),
				new RallaTo.Display.MovieClip(CommonBundle.loc_tip_16),
				new Loc_tip_17(),
				this.txtLaserTip = new RallaTo.Display.TextField("DR Agu", 35) {
					name = "txtLaserTip",
					text = "Лазер \u00A0завжди \nповинен потрапляти \nв приймач \nсигналізації\n",
					textColor = new Microsoft.Xna.Framework.Color(255, 255, 255, 255),
					hAlignment = RallaTo.Display.HAlign.CENTER,
					size = new Microsoft.Xna.Framework.Vector2(327f, 162f),
				},
			};
		}
	}

	/// <summary>
	/// Unlike the other tip clips, this one derives from AppControl. Its background is a
	/// Slice9Panel kept in mcBack and sized to 580 by 250.
	/// </summary>
	public class Laser_tip : Lightomania.Abstracts.AppControl
	{
		public RallaTo.UserInterface.Controls.Slice9Panel mcBack;
		public RallaTo.Display.TextField txtLaserTip;
		
		public Laser_tip() : base(CommonBundle.laser_tip) {}
		
		public Laser_tip(RallaTo.Engine.Resources.MovieClipResource res) : base(res) {}
		
		public Laser_tip(RallaTo.Display.DisplayContainer parent) : this() {
			base.parent = parent;
		}
		
		/// <summary>
		/// The 360 by 90 text box at size 30 is much smaller than the 580 by 250 panel that
		/// precedes it in the array.
		/// </summary>
		protected override RallaTo.Display.DisplayObject[] constructInstances() {
			return new RallaTo.Display.DisplayObject[] {
				this.mcBack = new RallaTo.UserInterface.Controls.Slice9Panel(CommonBundle.black_panel_bg) {
					name = "mcBack",
					size = new Microsoft.Xna.Framework.Vector2(580f, 250f),
				},
				new RallaTo.Display.Sprite(CommonBundle.tip_laser_el2),
				new RallaTo.Display.Sprite(CommonBundle.tip_laser_el3),
				this.txtLaserTip = new RallaTo.Display.TextField("DR Agu", 30) {
					name = "txtLaserTip",
					text = "dsafsdf dsf sdf sdf sdf sd\n",
					textColor = new Microsoft.Xna.Framework.Color(255, 255, 255, 255),
					hAlignment = RallaTo.Display.HAlign.CENTER,
					size = new Microsoft.Xna.Framework.Vector2(360f, 90f),
				},
			};
		}
	}
	
	/// <summary>
	/// Uses the same text and font as Pause_menu_help's field, but at size 30 in a 281 by 140 box.
	/// Here the text field comes before its only sprite, tip_laser_el4.
	/// </summary>
	public class Loc_tip_14 : RallaTo.Display.MovieClip
	{
		public RallaTo.Display.TextField txtLaserTip;
		
		public Loc_tip_14() : base(CommonBundle.loc_tip_14) {}
		
		public Loc_tip_14(RallaTo.Engine.Resources.MovieClipResource res) : base(res) {}
		
		public Loc_tip_14(RallaTo.Display.DisplayContainer parent) : this() {
			base.parent = parent;
		}
		
		protected override RallaTo.Display.DisplayObject[] constructInstances() {
			return new RallaTo.Display.DisplayObject[] {
				this.txtLaserTip = new RallaTo.Display.TextField("DR Agu", 30) {
					name = "txtLaserTip",
					text = "Лазер \u00A0завжди \nповинен потрапляти \nв приймач \nсигналізації\n",
					textColor = new Microsoft.Xna.Framework.Color(255, 255, 255, 255),
					hAlignment = RallaTo.Display.HAlign.CENTER,
					size = new Microsoft.Xna.Framework.Vector2(281f, 140f),
				},
				new RallaTo.Display.Sprite(CommonBundle.tip_laser_el4),
			};
		}
	}
	
	public class Loc_tip_15 : RallaTo.Display.MovieClip
	{
		/// <summary>
		/// The field and its name string are both txtLaserTip_1, so code reading this field must
		/// use that name rather than txtLaserTip as in the other tip classes.
		/// </summary>
		public RallaTo.Display.TextField txtLaserTip_1;
		
		public Loc_tip_15() : base(CommonBundle.loc_tip_15) {}
		
		public Loc_tip_15(RallaTo.Engine.Resources.MovieClipResource res) : base(res) {}
		
		public Loc_tip_15(RallaTo.Display.DisplayContainer parent) : this() {
			base.parent = parent;
		}
		
		protected override RallaTo.Display.DisplayObject[] constructInstances() {
			// Returns 24 children in this order: 17 tips_3 sprites, a tips_4 sprite, the 220 by
			// 220 text field, one arrow_tip1 and two arrow_tip2 sprites, then two more tips_3
			// sprites. That makes 19 tips_3 instances in all.
			return new RallaTo.Display.DisplayObject[] {
				new RallaTo.Display.Sprite(CommonBundle.tips_3),
				new RallaTo.Display.Sprite(CommonBundle.tips_3),
				new RallaTo.Display.Sprite(CommonBundle.tips_3),
				new RallaTo.Display.Sprite(CommonBundle.tips_3),
				new RallaTo.Display.Sprite(CommonBundle.tips_3),
				new RallaTo.Display.Sprite(CommonBundle.tips_3),
				new RallaTo.Display.Sprite(CommonBundle.tips_3),
				new RallaTo.Display.Sprite(CommonBundle.tips_3),
				new RallaTo.Display.Sprite(CommonBundle.tips_3),
				new RallaTo.Display.Sprite(CommonBundle.tips_3),
				new RallaTo.Display.Sprite(CommonBundle.tips_3),
				new RallaTo.Display.Sprite(CommonBundle.tips_3),
				new RallaTo.Display.Sprite(CommonBundle.tips_3),
				new RallaTo.Display.Sprite(CommonBundle.tips_3),
				new RallaTo.Display.Sprite(CommonBundle.tips_3),
				new RallaTo.Display.Sprite(CommonBundle.tips_3),
				new RallaTo.Display.Sprite(CommonBundle.tips_3),
				new RallaTo.Display.Sprite(CommonBundle.tips_4),
				this.txtLaserTip_1 = new RallaTo.Display.TextField("DR Agu", 30) {
					name = "txtLaserTip_1",
					text = "Натисни на \nперемикач та \nпереключи \nлазер\n",
					textColor = new Microsoft.Xna.Framework.Color(255, 255, 255, 255),
					hAlignment = RallaTo.Display.HAlign.CENTER,
					size = new Microsoft.Xna.Framework.Vector2(220f, 220f),
				},
				new RallaTo.Display.Sprite(CommonBundle.arrow_tip1),
				new RallaTo.Display.Sprite(CommonBundle.arrow_tip2),
				new RallaTo.Display.Sprite(CommonBundle.arrow_tip2),
				new RallaTo.Display.Sprite(CommonBundle.tips_3),
				new RallaTo.Display.Sprite(CommonBundle.tips_3),
			};
		}
	}
	
	/// <summary>
	/// Has no public fields, and Pause_menu_help creates it through the parameterless constructor.
	/// Its own list holds five sprites, three of them tips_3.
	/// </summary>
	public class Loc_tip_17 : RallaTo.Display.MovieClip
	{
		public Loc_tip_17() : base(CommonBundle.loc_tip_17) {}
		
		public Loc_tip_17(RallaTo.Engine.Resources.MovieClipResource res) : base(res) {}
		
		public Loc_tip_17(RallaTo.Display.DisplayContainer parent) : this() {
			base.parent = parent;
		}
		
		protected override RallaTo.Display.DisplayObject[] constructInstances() {
			return new RallaTo.Display.DisplayObject[] {
				new RallaTo.Display.Sprite(CommonBundle.tip_laser_el2),
				new RallaTo.Display.Sprite(CommonBundle.tip_laser_el3),
				new RallaTo.Display.Sprite(CommonBundle.tips_3),
				new RallaTo.Display.Sprite(CommonBundle.tips_3),
				new RallaTo.Display.Sprite(CommonBundle.tips_3),
			};
		}
	}

	/// <summary>
	/// A TextButton whose children are an up panel, a centred label with a black shadow offset by 2
	/// by 2, and a down panel. No child is kept in a field.
	/// </summary>
	public class McWoolTextBtn : RallaTo.UserInterface.Controls.TextButton
	{
		
		public McWoolTextBtn() : base(CommonBundle.mcWoolTextBtn) {}
		
		public McWoolTextBtn(RallaTo.Engine.Resources.MovieClipResource res) : base(res) {}
		
		public McWoolTextBtn(RallaTo.Display.DisplayContainer parent) : this() {
			base.parent = parent;
		}
		
		protected override RallaTo.Display.DisplayObject[] constructInstances() {
			return new RallaTo.Display.DisplayObject[] {
				new RallaTo.UserInterface.Controls.SliceSetHPanel(CommonBundle.btn_wool_up) {
					// Both wool panels share the 247 by 68 size. The 223 by 42 label is 24 units
					// narrower than them.
					size = new Microsoft.Xna.Framework.Vector2(247f, 68f),
				},
				new RallaTo.Display.TextLabel("DR Agu", 35) {
					text = "msg",
					textColor = new Microsoft.Xna.Framework.Color(255, 255, 255, 255),
					hAlignment = RallaTo.Display.HAlign.CENTER,
					size = new Microsoft.Xna.Framework.Vector2(223f, 42f),
					shadowColor = new Microsoft.Xna.Framework.Color(0, 0, 0, 255),
					shadowOffset = new Microsoft.Xna.Framework.Vector2(2f, 2f),
				},
				new RallaTo.UserInterface.Controls.SliceSetHPanel(CommonBundle.btn_wool_down) {
					size = new Microsoft.Xna.Framework.Vector2(247f, 68f),
				},
			};
		}
	}
	
	/// <summary>
	/// Both sliders are built from the same mcVolumeSlider resource and differ only in their field
	/// and name: effectsVolumeSlider or musicVolumeSlider.
	/// </summary>
	public class McSoundsSettingsDialog : RallaTo.Display.MovieClip
	{
		public RallaTo.UserInterface.Controls.Slice9Panel mcBack;
		public RallaTo.Display.MovieClip effectsVolumeSlider;
		public RallaTo.Display.MovieClip musicVolumeSlider;
		
		public McSoundsSettingsDialog() : base(CommonBundle.mcSoundsSettingsDialog) {}
		
		public McSoundsSettingsDialog(RallaTo.Engine.Resources.MovieClipResource res) : base(res) {}
		
		public McSoundsSettingsDialog(RallaTo.Display.DisplayContainer parent) : this() {
			base.parent = parent;
		}
		
		/// <summary>
		/// mcBack uses blue_panel_bg at the same 580 by 250 size that Laser_tip gives its black
		/// panel.
		/// </summary>
		protected override RallaTo.Display.DisplayObject[] constructInstances() {
			return new RallaTo.Display.DisplayObject[] {
				this.mcBack = new RallaTo.UserInterface.Controls.Slice9Panel(CommonBundle.blue_panel_bg) {
					name = "mcBack",
					size = new Microsoft.Xna.Framework.Vector2(580f, 250f),
				},
				this.effectsVolumeSlider = new RallaTo.Display.MovieClip(CommonBundle.mcVolumeSlider) {
					name = "effectsVolumeSlider",
				},
				this.musicVolumeSlider = new RallaTo.Display.MovieClip(CommonBundle.mcVolumeSlider) {
					name = "musicVolumeSlider",
				},
			};
		}
	}
}
