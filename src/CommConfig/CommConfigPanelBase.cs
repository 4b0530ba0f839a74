/*
 * A collapsible base user control for configuration sections. On load it takes its first
 * PanelHeaderLabel child as a header, records the header and full heights, and, outside design
 * mode, shrinks to the header. A double-click or button click on the header then toggles between
 * the two heights. Subclasses override the virtual hooks and read device values through helpers
 * over static dictionaries shared by every instance: Values holds received values, NewValues
 * pending ones, and F9pSettings is keyed by uint.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FenneVan.CommConfig
{
	/// <summary>
	/// 嵌入到 CommonConfigPanel 中的 UC的基类
	/// 
	/// 提供以下功能:
	/// - 当窗口建立的时候自动查找一个类型为 PanelHeaderLabel 的控件作为 Title标题，并可以在标题控件上双击UC实现展开收起功能
	/// - 在界面上及界面切换进入查看到的获取到的当前值
	/// </summary>
	public class CommConfigPanelBase : UserControl
	{
		protected int BannerHeight;
		protected int OriginalHeight;
		private PanelHeaderLabel BannerControl;
		public CommConfigPanelBase() : base() { DoubleBuffered = true; }
		/// <summary>
		/// 同步打开串口以后会调用此函数
		/// </summary>
		public virtual void OnPortStateChanged(bool IsOpened) { }
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Only the first PanelHeaderLabel counts, since return ends the search; without one,
			// BannerHeight stays 0 and BannerControl stays null.
			foreach (Control control in Controls)
			{
				if (control is PanelHeaderLabel)
				{
					BannerHeight = control.Height;
					// Captured before shrinking, so expanding restores the height the control was
					// laid out with.
					OriginalHeight = Height;
					BannerControl = control as PanelHeaderLabel;
					// This is the property below that walks the parent chain, so a section nested
					// in a designed form also stays full height.
					if (!DesignMode)
					{
						Height = BannerHeight;
					}
					control.DoubleClick += Banner_DoubleClick;
					BannerControl.ClickButton += Banner_DoubleClick;
					return;
				};
			}
		}
		private void Banner_DoubleClick(object sender, EventArgs e)
		{
			ToggleCollapseExpandWindow();
		}
		public void ToggleCollapseExpandWindow()
		{
			// Being exactly at header height means collapsed, so it expands; any other height
			// collapses.
			CollapseExpandWindow(Height == BannerHeight);
		}
		public void CollapseExpandWindow(bool Expand)
		{
			try
			{
				// Parent layout and this control's drawing are paused so the height change lays
				// out and paints once; finally resumes both even when an error was shown.
				Parent.SuspendLayout();
				Tools.BeginUpdate(this);
				if (Expand)
				{
					Height = OriginalHeight;
				}
				else
				{
					Height = BannerHeight;
				}
				BannerControl.IsExpanded = Expand;
			}
			catch (Exception error)
			{
				MainForm.ShowError(error);
			}
			finally
			{
				Tools.EndUpdate(this);
				Parent.ResumeLayout();
				Parent.Invalidate();
			}
		}
		/// <summary>
		/// 该函数会在界面触发值改变的时候被调用
		/// 用于实现某些需要根据界面值序列之间进行关联的时候进行状态改变等
		/// </summary>
		public virtual void OnValueChanged() { }

		/// <summary>
		/// 该函数会在界面发起保存之前被调用
		/// 用于实现
		/// 某些需要根据界面其他值来计算当前值
		/// 某些需要批量修改值的场景 ⬇function()
		/// {
		///   if (ckSign.Checked) {
		///     x.y = 1 或后台生成
		///   } else {
		///     保持原样
		///   }
		/// }
		/// </summary>
		public virtual void OnBeforeValueSaved() { }

		public static Dictionary<string, Dictionary<string, CommConfigView.ConfKey>> ConfKeys => CommConfigView.ConfKeys;

		public static Dictionary<string, string> Values = new Dictionary<string, string> { }; // 设备接收到的值
		public static Dictionary<string, string> NewValues = new Dictionary<string, string> { }; // 需要保存到设备的新值

		public static Dictionary<string, string> StatusInfos = new Dictionary<string, string> { }; // 设备发过来的状态信息

		public static Dictionary<uint, string> F9pSettings = new Dictionary<uint, string> { };
		public static Dictionary<uint, string> F9pNewSettings = new Dictionary<uint, string> { };
		public virtual void OnF9pSettingsChanged(bool Success) { }
		public virtual void OnF9pSettingsSaved(bool Success) { }

		#region 一些便捷函数
		/// <param name="checkBox">控制状态的checkbox</param>
		/// <param name="control">需要被影响到的相关联的控件</param>
		protected void SetCheckRelation(CheckBox checkBox, Control control)
		{
			// The handler keeps the control in sync later; the next line applies the current state
			// right away.
			checkBox.CheckedChanged += (s, e) => { control.Enabled = checkBox.Checked; };
			control.Enabled = checkBox.Checked;
		}
		/// <param name="radioButton">需要响应的radiobutton</param>
		/// <param name="control">需要被影响到的相关联的控件</param>
		/// <param name="Not">是否需要反转</param>
		protected void SetRadioRelation(RadioButton radioButton, Control control, bool Not = false)
		{
			// With Not true the control is enabled only while the radio button is unchecked.
			radioButton.CheckedChanged += (s, e) => { control.Enabled = Not ? !radioButton.Checked : radioButton.Checked; };
			control.Enabled = Not ? !radioButton.Checked : radioButton.Checked;
		}
		protected string GetIntValue(string ItemName, int DefaultValue)
		{
			if (Values.ContainsKey(ItemName))
				return int.Parse(Values[ItemName]).ToString();
			return DefaultValue.ToString();
		}
		protected string GetStringValue(string ItemName, string DefaultValue)
		{
			if (Values.ContainsKey(ItemName))
				return Values[ItemName];
			return DefaultValue;
		}

		protected bool GetCheckValue(string ItemName, bool defValue = false)
		{
			if (Values.ContainsKey(ItemName))
				return int.Parse(Values[ItemName]) != 0;
			return defValue;
		}

		protected int GetRadioValue(RadioButton[] RadioButtons, int defValue = 0)
		{
			// Returns the index of the first checked button, or defValue when none is checked.
			for (int i = 0; i < RadioButtons.Length; i++)
				if (RadioButtons[i].Checked)
					return i;
			return defValue;
		}

		protected string GetIntValue(uint Key, int DefaultValue)
		{
			// Unlike the string-keyed overload, text that is not an integer falls back to the
			// default instead of throwing.
			if (F9pSettings.ContainsKey(Key) && int.TryParse(F9pSettings[Key], out int Value))
				return Value.ToString();
			return DefaultValue.ToString();
		}
		protected string GetStringValue(uint Key, string DefaultValue)
		{
			if (F9pSettings.ContainsKey(Key))
				return F9pSettings[Key];
			return DefaultValue;
		}

		protected string GetStatusValue(string Key, string DefaultValue = "")
		{
			if (!StatusInfos.ContainsKey(Key))
				return DefaultValue;
			return StatusInfos[Key];
		}
		private bool GetDesignMode(Control control)
		{
			if (control == null)
				return false;
			// The non-short-circuit | still recurses to the top; any ancestor sited in a designer
			// makes the result true.
			return (control.Site != null && control.Site.DesignMode) | GetDesignMode(control.Parent);
		}
		public bool DesignMode => GetDesignMode(this);
		#endregion
	}
}
