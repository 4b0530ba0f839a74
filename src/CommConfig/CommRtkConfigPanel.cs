/*
 * Loads RTK positioning settings into radio buttons and text boxes, and writes them back both as
 * application values (NewValues) and as receiver configuration keys (F9pNewSettings). The
 * constructor links each mode radio or check box to the controls it enables and registers the
 * TMODE keys in F9pSettings. OnValueChanged maps stored integers onto the controls, turning the
 * receiver's integer units into degrees and metres for display. OnBeforeValueSaved reverses that
 * scaling and picks one of two UART1 protocol layouts: a base layout, or a non-base layout for
 * every other mode.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FenneVan.CommConfig
{
	/// <summary>
	/// Settings panel built on CommConfigPanelBase, which provides GetIntValue, GetStringValue,
	/// ConfKeys, NewValues, F9pSettings, F9pNewSettings and the relation helpers used below.
	/// </summary>
	public class CommRtkConfigPanel : CommConfigPanelBase
	{
		private System.ComponentModel.IContainer components;

		private PanelHeaderLabel panelHeaderLabel1;

		private System.Windows.Forms.RadioButton NoRtkRadio;

		private System.Windows.Forms.GroupBox RtkBaseGroup;

		private System.Windows.Forms.RadioButton UseFixedValueRadio;

		private System.Windows.Forms.RadioButton UseMeasuredValueRadio;

		private System.Windows.Forms.TextBox RtkBasePortNoEdit;

		private System.Windows.Forms.Label label1;

		private System.Windows.Forms.RadioButton RtkBaseRadio;

		private System.Windows.Forms.TextBox ValidMeasureAccuracyEdit;

		private System.Windows.Forms.TextBox BaseAccuracyEdit;

		private System.Windows.Forms.TextBox BaseAltEdit;

		private System.Windows.Forms.TextBox BaseLngEdit;

		private System.Windows.Forms.TextBox BaseLatEdit;

		private System.Windows.Forms.Label label13;

		private System.Windows.Forms.TextBox MinMeasureTimeEdit;

		private System.Windows.Forms.Label label11;

		private System.Windows.Forms.Label label9;

		private System.Windows.Forms.Label label12;

		private System.Windows.Forms.Label label15;

		private System.Windows.Forms.Label label14;

		private System.Windows.Forms.Label label3;

		private System.Windows.Forms.Label label10;

		private System.Windows.Forms.Label label7;

		private System.Windows.Forms.Label label8;

		private System.Windows.Forms.Label label5;

		private System.Windows.Forms.Label label6;

		private System.Windows.Forms.Label label4;

		private System.Windows.Forms.Label label2;

		private System.Windows.Forms.GroupBox RtkRoverGroup;

		private System.Windows.Forms.RadioButton RtkRoverRadio;

		private System.Windows.Forms.Label label17;

		private System.Windows.Forms.Label label16;

		private System.Windows.Forms.TextBox RtkRoverPortNoEdit;

		private System.Windows.Forms.TextBox RtkRoverAddressEdit;

		private System.Windows.Forms.GroupBox RtkNtripGroup;

		private System.Windows.Forms.RadioButton RtkNtripRadio;

		private System.Windows.Forms.Label label18;

		private System.Windows.Forms.Label label19;

		private System.Windows.Forms.TextBox RtkNtripPortNoEdit;

		private System.Windows.Forms.TextBox RtkNtripAddressEdit;

		private System.Windows.Forms.Label label24;

		private System.Windows.Forms.CheckBox RtkNtripSendGgaCheck;

		private System.Windows.Forms.Label label23;

		private System.Windows.Forms.Label label22;

		private System.Windows.Forms.Label label21;

		private System.Windows.Forms.Label label20;

		private System.Windows.Forms.TextBox RtkNtripSendGgaTimeEdit;

		private System.Windows.Forms.TextBox RtkNtripPasswordEdit;

		private System.Windows.Forms.TextBox RtkNtripUserNameEdit;

		private System.Windows.Forms.TextBox RtkNtripMountPointEdit;

		public CommRtkConfigPanel()
		{
			this.InitializeComponent();
			try
			{
				// The measured-value radio governs two edit boxes and the fixed-value radio
				// governs four, so each radio/control pair is registered with its own call.
				SetRadioRelation(this.RtkBaseRadio, this.RtkBaseGroup, false);
				SetRadioRelation(this.RtkRoverRadio, this.RtkRoverGroup, false);
				SetRadioRelation(this.RtkNtripRadio, this.RtkNtripGroup, false);
				SetRadioRelation(this.UseMeasuredValueRadio, this.MinMeasureTimeEdit, false);
				SetRadioRelation(this.UseMeasuredValueRadio, this.ValidMeasureAccuracyEdit, false);
				SetRadioRelation(this.UseFixedValueRadio, this.BaseLatEdit, false);
				SetRadioRelation(this.UseFixedValueRadio, this.BaseLngEdit, false);
				SetRadioRelation(this.UseFixedValueRadio, this.BaseAltEdit, false);
				SetRadioRelation(this.UseFixedValueRadio, this.BaseAccuracyEdit, false);
				SetCheckRelation(this.RtkNtripSendGgaCheck, this.RtkNtripSendGgaTimeEdit);
				// The seven TMODE keys that OnValueChanged reads back are entered with null
				// values. An exception here or in the wiring above is shown through
				// MainForm.ShowError and does not leave the constructor.
				F9pSettings.Add(ConfKeys["TMODE"]["MODE"].Key, null);
				F9pSettings.Add(ConfKeys["TMODE"]["SVIN_MIN_DUR"].Key, null);
				F9pSettings.Add(ConfKeys["TMODE"]["SVIN_ACC_LIMIT"].Key, null);
				F9pSettings.Add(ConfKeys["TMODE"]["LAT"].Key, null);
				F9pSettings.Add(ConfKeys["TMODE"]["LON"].Key, null);
				F9pSettings.Add(ConfKeys["TMODE"]["HEIGHT"].Key, null);
				F9pSettings.Add(ConfKeys["TMODE"]["FIXED_POS_ACC"].Key, null);
			}
			catch (Exception ex)
			{
				MainForm.ShowError(ex);
			}
		}

		public override void OnValueChanged()
		{
			// GetIntValue returns a string, so it is parsed here. 0 = standalone, 1 = base, 2 =
			// NTRIP rover, 3 = TCP rover. Any other value leaves the radios as they were, and
			// non-numeric text makes int.Parse throw.
			int mode = int.Parse(GetIntValue("RtkMode", 0));
			switch (mode)
			{
			case 0:
				this.NoRtkRadio.Checked = true;
				break;
			case 1:
				this.RtkBaseRadio.Checked = true;
				break;
			case 2:
				this.RtkNtripRadio.Checked = true;
				break;
			case 3:
				this.RtkRoverRadio.Checked = true;
				break;
			}
			// On an F9R module the base mode is not offered. A stored base mode falls back to
			// standalone, the base radio is disabled, and none of the base fields below are
			// loaded.
			if (CommConfigView.CurrentModule == CommConfigView.GnssModuleType.F9R)
			{
				if (this.RtkBaseRadio.Checked)
				{
					this.NoRtkRadio.Checked = true;
				}
				this.RtkBaseRadio.Enabled = false;
			}
			else
			{
				this.RtkBasePortNoEdit.Text = GetIntValue("RtkBasePortNo", 4000);
				// TMODE MODE 1 selects the measured-value radio and 2 the fixed-value radio. Any
				// other value, including the default 0, clears both radios.
				mode = int.Parse(GetIntValue(ConfKeys["TMODE"]["MODE"].Key, 0));
				switch (mode)
				{
				case 1:
					this.UseMeasuredValueRadio.Checked = true;
					break;
				case 2:
					this.UseFixedValueRadio.Checked = true;
					break;
				default:
					this.UseFixedValueRadio.Checked = false;
					this.UseMeasuredValueRadio.Checked = false;
					break;
				}
				this.MinMeasureTimeEdit.Text = GetIntValue(ConfKeys["TMODE"]["SVIN_MIN_DUR"].Key, 300);
				// SVIN_ACC_LIMIT is held in units of 1/10000 m and shown in metres: 50000 gives 5, and
				// 5000 gives 0.5.
				this.ValidMeasureAccuracyEdit.Text = (int.Parse(GetIntValue(ConfKeys["TMODE"]["SVIN_ACC_LIMIT"].Key, 50000)) / 10000.0).ToString();
				// LAT and LON are stored in units of 1e-7 degree, so 350000000 shows as 35. HEIGHT
				// is in centimetres, so 1234 shows as 12.34. FIXED_POS_ACC uses 1/10000 m, so its
				// default 1000 shows as 0.1.
				this.BaseLatEdit.Text = (int.Parse(GetIntValue(ConfKeys["TMODE"]["LAT"].Key, 0)) / 10000000.0).ToString();
				this.BaseLngEdit.Text = (int.Parse(GetIntValue(ConfKeys["TMODE"]["LON"].Key, 0)) / 10000000.0).ToString();
				this.BaseAltEdit.Text = (int.Parse(GetIntValue(ConfKeys["TMODE"]["HEIGHT"].Key, 0)) / 100.0).ToString();
				this.BaseAccuracyEdit.Text = (int.Parse(GetIntValue(ConfKeys["TMODE"]["FIXED_POS_ACC"].Key, 1000)) / 10000.0).ToString();
			}
			// The rover and NTRIP fields are loaded for every module type, F9R included.
			this.RtkRoverAddressEdit.Text = GetStringValue("RtkRoverServer", "192.168.100.1");
			this.RtkRoverPortNoEdit.Text = GetIntValue("RtkRoverPortNo", 4000);
			this.RtkNtripAddressEdit.Text = GetStringValue("RtkNtripCaster", "");
			this.RtkNtripPortNoEdit.Text = GetIntValue("RtkNtripPortNo", 2101);
			this.RtkNtripMountPointEdit.Text = GetStringValue("RtkNtripMountPoint", "");
			this.RtkNtripUserNameEdit.Text = GetStringValue("RtkNtripUserName", "");
			this.RtkNtripPasswordEdit.Text = GetStringValue("RtkNtripPassword", "");
			// Any stored value other than "0" checks the box; saving writes back only "1" or "0".
			this.RtkNtripSendGgaCheck.Checked = (GetIntValue("RtkNtripSendGga", 0) != "0");
			this.RtkNtripSendGgaTimeEdit.Text = GetIntValue("RtkNtripSendGgaInterval", 1);
		}

		public override void OnBeforeValueSaved()
		{
			// The text of each box is stored as typed, with no parsing or range check.
			NewValues["RtkBasePortNo"] = this.RtkBasePortNoEdit.Text;
			NewValues["RtkRoverServer"] = this.RtkRoverAddressEdit.Text;
			NewValues["RtkRoverPortNo"] = this.RtkRoverPortNoEdit.Text;
			NewValues["RtkNtripCaster"] = this.RtkNtripAddressEdit.Text;
			NewValues["RtkNtripPortNo"] = this.RtkNtripPortNoEdit.Text;
			NewValues["RtkNtripMountPoint"] = this.RtkNtripMountPointEdit.Text;
			NewValues["RtkNtripUserName"] = this.RtkNtripUserNameEdit.Text;
			NewValues["RtkNtripPassword"] = this.RtkNtripPasswordEdit.Text;
			NewValues["RtkNtripSendGga"] = (this.RtkNtripSendGgaCheck.Checked ? "1" : "0");
			NewValues["RtkNtripSendGgaInterval"] = this.RtkNtripSendGgaTimeEdit.Text;
			// isBase is set only in the base branch. Every other choice, including no mode radio
			// checked at all, reaches the non-base protocol block at the end.
			bool isBase = false;
			if (this.NoRtkRadio.Checked)
			{
				NewValues["RtkMode"] = "0";
			}
			else if (this.RtkBaseRadio.Checked)
			{
				isBase = true;
				NewValues["RtkMode"] = "1";
				// For the base layout, UART1 accepts only UBX input but outputs UBX, NMEA and
				// RTCM3. Each listed RTCM 3 message key on UART1 is set to "1".
				F9pNewSettings[ConfKeys["TMODE"]["POS_TYPE"].Key] = "1";
				F9pNewSettings[ConfKeys["UART1INPROT"]["UBX"].Key] = "1";
				F9pNewSettings[ConfKeys["UART1INPROT"]["NMEA"].Key] = "0";
				F9pNewSettings[ConfKeys["UART1INPROT"]["RTCM3X"].Key] = "0";
				F9pNewSettings[ConfKeys["UART1OUTPROT"]["UBX"].Key] = "1";
				F9pNewSettings[ConfKeys["UART1OUTPROT"]["NMEA"].Key] = "1";
				F9pNewSettings[ConfKeys["UART1OUTPROT"]["RTCM3X"].Key] = "1";
				F9pNewSettings[ConfKeys["MSGOUT"]["RTCM_3X_TYPE1005_UART1"].Key] = "1";
				F9pNewSettings[ConfKeys["MSGOUT"]["RTCM_3X_TYPE1074_UART1"].Key] = "1";
				F9pNewSettings[ConfKeys["MSGOUT"]["RTCM_3X_TYPE1077_UART1"].Key] = "1";
				F9pNewSettings[ConfKeys["MSGOUT"]["RTCM_3X_TYPE1084_UART1"].Key] = "1";
				F9pNewSettings[ConfKeys["MSGOUT"]["RTCM_3X_TYPE1087_UART1"].Key] = "1";
				F9pNewSettings[ConfKeys["MSGOUT"]["RTCM_3X_TYPE1094_UART1"].Key] = "1";
				F9pNewSettings[ConfKeys["MSGOUT"]["RTCM_3X_TYPE1097_UART1"].Key] = "1";
				F9pNewSettings[ConfKeys["MSGOUT"]["RTCM_3X_TYPE1124_UART1"].Key] = "1";
				F9pNewSettings[ConfKeys["MSGOUT"]["RTCM_3X_TYPE1127_UART1"].Key] = "1";
				F9pNewSettings[ConfKeys["MSGOUT"]["RTCM_3X_TYPE1230_UART1"].Key] = "1";
				F9pNewSettings[ConfKeys["MSGOUT"]["RTCM_3X_TYPE4072_0_UART1"].Key] = "1";
				F9pNewSettings[ConfKeys["MSGOUT"]["RTCM_3X_TYPE4072_1_UART1"].Key] = "1";
				// If neither the measured nor the fixed radio is checked, no TMODE value is
				// written for a base save.
				if (this.UseMeasuredValueRadio.Checked)
				{
					F9pNewSettings[ConfKeys["TMODE"]["MODE"].Key] = "1";
					F9pNewSettings[ConfKeys["TMODE"]["SVIN_MIN_DUR"].Key] = this.MinMeasureTimeEdit.Text;
					// Metres become 1/10000 m and are truncated by the cast: 5 gives 50000, and
					// 0.55555 gives 5555. double.Parse throws on text that is not a number, and
					// the exception leaves this method.
					F9pNewSettings[ConfKeys["TMODE"]["SVIN_ACC_LIMIT"].Key] = ((uint)(double.Parse(this.ValidMeasureAccuracyEdit.Text) * 10000.0)).ToString();
				}
				else if (this.UseFixedValueRadio.Checked)
				{
					F9pNewSettings[ConfKeys["TMODE"]["MODE"].Key] = "2";
					// Degrees are multiplied by 1e7 and truncated to int, so 35.5 gives 355000000.
					// Height in metres is multiplied by 100, so 12.345 gives 1234.
					F9pNewSettings[ConfKeys["TMODE"]["LAT"].Key] = ((int)(double.Parse(this.BaseLatEdit.Text) * 1E+07)).ToString();
					F9pNewSettings[ConfKeys["TMODE"]["LON"].Key] = ((int)(double.Parse(this.BaseLngEdit.Text) * 1E+07)).ToString();
					F9pNewSettings[ConfKeys["TMODE"]["HEIGHT"].Key] = ((int)(double.Parse(this.BaseAltEdit.Text) * 100.0)).ToString();
					F9pNewSettings[ConfKeys["TMODE"]["FIXED_POS_ACC"].Key] = ((uint)(double.Parse(this.BaseAccuracyEdit.Text) * 10000.0)).ToString();
				}
			}
			else if (this.RtkNtripRadio.Checked)
			{
				NewValues["RtkMode"] = "2";
			}
			else if (this.RtkRoverRadio.Checked)
			{
				NewValues["RtkMode"] = "3";
			}
			// For the non-base layout, TMODE MODE is set to 0 and UART1 accepts UBX, NMEA and
			// RTCM3 input. RTCM3 output is turned off, while UBX and NMEA output stay on.
			if (!isBase)
			{
				F9pNewSettings[ConfKeys["TMODE"]["MODE"].Key] = "0";
				F9pNewSettings[ConfKeys["UART1INPROT"]["UBX"].Key] = "1";
				F9pNewSettings[ConfKeys["UART1INPROT"]["NMEA"].Key] = "1";
				F9pNewSettings[ConfKeys["UART1INPROT"]["RTCM3X"].Key] = "1";
				F9pNewSettings[ConfKeys["UART1OUTPROT"]["UBX"].Key] = "1";
				F9pNewSettings[ConfKeys["UART1OUTPROT"]["NMEA"].Key] = "1";
				F9pNewSettings[ConfKeys["UART1OUTPROT"]["RTCM3X"].Key] = "0";
			}
		}

		/// <summary>
		/// The components container holds the header label; it is disposed only when disposing is
		/// true, before the base class cleans up.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout. RtkBaseGroup starts disabled, and the group boxes suspend layout
		/// while their children are added and resume at the end. Some initial texts, such as 4000,
		/// 300, 5, 2101 and 1, equal the defaults OnValueChanged passes to GetIntValue. BaseLat,
		/// BaseLng and BaseAlt start at 35, 135 and 0, while the LAT and LON load defaults of 0
		/// show as 0.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panelHeaderLabel1 = new FenneVan.CommConfig.PanelHeaderLabel(this.components);
			this.NoRtkRadio = new System.Windows.Forms.RadioButton();
			this.RtkBaseGroup = new System.Windows.Forms.GroupBox();
			this.UseFixedValueRadio = new System.Windows.Forms.RadioButton();
			this.UseMeasuredValueRadio = new System.Windows.Forms.RadioButton();
			this.ValidMeasureAccuracyEdit = new System.Windows.Forms.TextBox();
			this.BaseAccuracyEdit = new System.Windows.Forms.TextBox();
			this.BaseAltEdit = new System.Windows.Forms.TextBox();
			this.BaseLngEdit = new System.Windows.Forms.TextBox();
			this.BaseLatEdit = new System.Windows.Forms.TextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.MinMeasureTimeEdit = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.RtkBasePortNoEdit = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.RtkBaseRadio = new System.Windows.Forms.RadioButton();
			this.RtkRoverGroup = new System.Windows.Forms.GroupBox();
			this.RtkRoverRadio = new System.Windows.Forms.RadioButton();
			this.label17 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.RtkRoverPortNoEdit = new System.Windows.Forms.TextBox();
			this.RtkRoverAddressEdit = new System.Windows.Forms.TextBox();
			this.RtkNtripGroup = new System.Windows.Forms.GroupBox();
			this.label24 = new System.Windows.Forms.Label();
			this.RtkNtripSendGgaCheck = new System.Windows.Forms.CheckBox();
			this.RtkNtripRadio = new System.Windows.Forms.RadioButton();
			this.label23 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.label22 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.RtkNtripSendGgaTimeEdit = new System.Windows.Forms.TextBox();
			this.RtkNtripPortNoEdit = new System.Windows.Forms.TextBox();
			this.RtkNtripPasswordEdit = new System.Windows.Forms.TextBox();
			this.RtkNtripUserNameEdit = new System.Windows.Forms.TextBox();
			this.RtkNtripMountPointEdit = new System.Windows.Forms.TextBox();
			this.RtkNtripAddressEdit = new System.Windows.Forms.TextBox();
			this.RtkBaseGroup.SuspendLayout();
			this.RtkRoverGroup.SuspendLayout();
			this.RtkNtripGroup.SuspendLayout();
			this.SuspendLayout();
			this.panelHeaderLabel1.ActiveBackColor = System.Drawing.SystemColors.Highlight;
			this.panelHeaderLabel1.ActiveForeColor = System.Drawing.SystemColors.HighlightText;
			this.panelHeaderLabel1.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.panelHeaderLabel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelHeaderLabel1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.panelHeaderLabel1.IsExpanded = false;
			this.panelHeaderLabel1.LineColor = System.Drawing.Color.DimGray;
			this.panelHeaderLabel1.Location = new System.Drawing.Point(0, 0);
			this.panelHeaderLabel1.MaximumSize = new System.Drawing.Size(0, 24);
			this.panelHeaderLabel1.MinimumSize = new System.Drawing.Size(0, 24);
			this.panelHeaderLabel1.Name = "panelHeaderLabel1";
			this.panelHeaderLabel1.Size = new System.Drawing.Size(982, 24);
			this.panelHeaderLabel1.TabIndex = 7;
			this.panelHeaderLabel1.Text = "RTK測位設定";
			this.panelHeaderLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.NoRtkRadio.AutoSize = true;
			this.NoRtkRadio.Location = new System.Drawing.Point(20, 37);
			this.NoRtkRadio.Name = "NoRtkRadio";
			this.NoRtkRadio.Size = new System.Drawing.Size(91, 24);
			this.NoRtkRadio.TabIndex = 0;
			this.NoRtkRadio.TabStop = true;
			this.NoRtkRadio.Text = "単独測位";
			this.NoRtkRadio.UseVisualStyleBackColor = true;
			this.RtkBaseGroup.Controls.Add(this.UseFixedValueRadio);
			this.RtkBaseGroup.Controls.Add(this.UseMeasuredValueRadio);
			this.RtkBaseGroup.Controls.Add(this.ValidMeasureAccuracyEdit);
			this.RtkBaseGroup.Controls.Add(this.BaseAccuracyEdit);
			this.RtkBaseGroup.Controls.Add(this.BaseAltEdit);
			this.RtkBaseGroup.Controls.Add(this.BaseLngEdit);
			this.RtkBaseGroup.Controls.Add(this.BaseLatEdit);
			this.RtkBaseGroup.Controls.Add(this.label13);
			this.RtkBaseGroup.Controls.Add(this.MinMeasureTimeEdit);
			this.RtkBaseGroup.Controls.Add(this.label11);
			this.RtkBaseGroup.Controls.Add(this.RtkBasePortNoEdit);
			this.RtkBaseGroup.Controls.Add(this.label9);
			this.RtkBaseGroup.Controls.Add(this.label12);
			this.RtkBaseGroup.Controls.Add(this.label15);
			this.RtkBaseGroup.Controls.Add(this.label14);
			this.RtkBaseGroup.Controls.Add(this.label3);
			this.RtkBaseGroup.Controls.Add(this.label10);
			this.RtkBaseGroup.Controls.Add(this.label7);
			this.RtkBaseGroup.Controls.Add(this.label8);
			this.RtkBaseGroup.Controls.Add(this.label5);
			this.RtkBaseGroup.Controls.Add(this.label6);
			this.RtkBaseGroup.Controls.Add(this.label4);
			this.RtkBaseGroup.Controls.Add(this.label2);
			this.RtkBaseGroup.Controls.Add(this.label1);
			this.RtkBaseGroup.Enabled = false;
			this.RtkBaseGroup.Location = new System.Drawing.Point(14, 67);
			this.RtkBaseGroup.Name = "RtkBaseGroup";
			this.RtkBaseGroup.Size = new System.Drawing.Size(447, 275);
			this.RtkBaseGroup.TabIndex = 4;
			this.RtkBaseGroup.TabStop = false;
			this.UseFixedValueRadio.AutoSize = true;
			this.UseFixedValueRadio.Location = new System.Drawing.Point(229, 77);
			this.UseFixedValueRadio.Name = "UseFixedValueRadio";
			this.UseFixedValueRadio.Size = new System.Drawing.Size(119, 24);
			this.UseFixedValueRadio.TabIndex = 3;
			this.UseFixedValueRadio.TabStop = true;
			this.UseFixedValueRadio.Text = "固定値を使用";
			this.UseFixedValueRadio.UseVisualStyleBackColor = true;
			this.UseMeasuredValueRadio.AutoSize = true;
			this.UseMeasuredValueRadio.Location = new System.Drawing.Point(19, 77);
			this.UseMeasuredValueRadio.Name = "UseMeasuredValueRadio";
			this.UseMeasuredValueRadio.Size = new System.Drawing.Size(119, 24);
			this.UseMeasuredValueRadio.TabIndex = 2;
			this.UseMeasuredValueRadio.TabStop = true;
			this.UseMeasuredValueRadio.Text = "実測値を使用";
			this.UseMeasuredValueRadio.UseVisualStyleBackColor = true;
			this.ValidMeasureAccuracyEdit.Location = new System.Drawing.Point(135, 143);
			this.ValidMeasureAccuracyEdit.Name = "ValidMeasureAccuracyEdit";
			this.ValidMeasureAccuracyEdit.Size = new System.Drawing.Size(55, 28);
			this.ValidMeasureAccuracyEdit.TabIndex = 8;
			this.ValidMeasureAccuracyEdit.Text = "5";
			this.ValidMeasureAccuracyEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.BaseAccuracyEdit.Location = new System.Drawing.Point(335, 214);
			this.BaseAccuracyEdit.Name = "BaseAccuracyEdit";
			this.BaseAccuracyEdit.Size = new System.Drawing.Size(70, 28);
			this.BaseAccuracyEdit.TabIndex = 21;
			this.BaseAccuracyEdit.Text = "0.1";
			this.BaseAccuracyEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.BaseAltEdit.Location = new System.Drawing.Point(335, 177);
			this.BaseAltEdit.Name = "BaseAltEdit";
			this.BaseAltEdit.Size = new System.Drawing.Size(70, 28);
			this.BaseAltEdit.TabIndex = 18;
			this.BaseAltEdit.Text = "0";
			this.BaseAltEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.BaseLngEdit.Location = new System.Drawing.Point(284, 143);
			this.BaseLngEdit.Name = "BaseLngEdit";
			this.BaseLngEdit.Size = new System.Drawing.Size(121, 28);
			this.BaseLngEdit.TabIndex = 15;
			this.BaseLngEdit.Text = "135.00000000";
			this.BaseLngEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.BaseLatEdit.Location = new System.Drawing.Point(284, 109);
			this.BaseLatEdit.Name = "BaseLatEdit";
			this.BaseLatEdit.Size = new System.Drawing.Size(121, 28);
			this.BaseLatEdit.TabIndex = 12;
			this.BaseLatEdit.Text = "35.00000000";
			this.BaseLatEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(411, 214);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(25, 20);
			this.label13.TabIndex = 22;
			this.label13.Text = "ｍ";
			this.MinMeasureTimeEdit.Location = new System.Drawing.Point(135, 109);
			this.MinMeasureTimeEdit.Name = "MinMeasureTimeEdit";
			this.MinMeasureTimeEdit.Size = new System.Drawing.Size(55, 28);
			this.MinMeasureTimeEdit.TabIndex = 5;
			this.MinMeasureTimeEdit.Text = "300";
			this.MinMeasureTimeEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(411, 180);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(25, 20);
			this.label11.TabIndex = 19;
			this.label11.Text = "ｍ";
			this.RtkBasePortNoEdit.Location = new System.Drawing.Point(135, 34);
			this.RtkBasePortNoEdit.Name = "RtkBasePortNoEdit";
			this.RtkBasePortNoEdit.Size = new System.Drawing.Size(55, 28);
			this.RtkBasePortNoEdit.TabIndex = 1;
			this.RtkBasePortNoEdit.Text = "4000";
			this.RtkBasePortNoEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(411, 146);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(25, 20);
			this.label9.TabIndex = 16;
			this.label9.Text = "度";
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(237, 214);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(41, 20);
			this.label12.TabIndex = 20;
			this.label12.Text = "精度";
			this.label15.AutoSize = true;
			this.label15.Font = new System.Drawing.Font("Meiryo UI", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.label15.Location = new System.Drawing.Point(270, 245);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(166, 20);
			this.label15.TabIndex = 23;
			this.label15.Text = "※推奨値は0.1mです。";
			this.label14.AutoSize = true;
			this.label14.Font = new System.Drawing.Font("Meiryo UI", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.label14.Location = new System.Drawing.Point(14, 175);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(207, 20);
			this.label14.TabIndex = 10;
			this.label14.Text = "※推奨値は300秒、5mです。";
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(24, 146);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(105, 20);
			this.label3.TabIndex = 7;
			this.label3.Text = "有効位置精度";
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(237, 180);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(41, 20);
			this.label10.TabIndex = 17;
			this.label10.Text = "高度";
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(411, 112);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(25, 20);
			this.label7.TabIndex = 13;
			this.label7.Text = "度";
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(237, 146);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(41, 20);
			this.label8.TabIndex = 14;
			this.label8.Text = "経度";
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(196, 146);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(25, 20);
			this.label5.TabIndex = 9;
			this.label5.Text = "ｍ";
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(237, 112);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(41, 20);
			this.label6.TabIndex = 11;
			this.label6.Text = "緯度";
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(196, 112);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(25, 20);
			this.label4.TabIndex = 6;
			this.label4.Text = "秒";
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(24, 112);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(105, 20);
			this.label2.TabIndex = 4;
			this.label2.Text = "最小観測時間";
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(24, 37);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(78, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "ポート番号";
			this.RtkBaseRadio.AutoSize = true;
			this.RtkBaseRadio.Location = new System.Drawing.Point(20, 65);
			this.RtkBaseRadio.Name = "RtkBaseRadio";
			this.RtkBaseRadio.Size = new System.Drawing.Size(173, 24);
			this.RtkBaseRadio.TabIndex = 1;
			this.RtkBaseRadio.TabStop = true;
			this.RtkBaseRadio.Text = "基準局(TCPサーバー)";
			this.RtkBaseRadio.UseVisualStyleBackColor = true;
			this.RtkRoverGroup.Controls.Add(this.label17);
			this.RtkRoverGroup.Controls.Add(this.label16);
			this.RtkRoverGroup.Controls.Add(this.RtkRoverPortNoEdit);
			this.RtkRoverGroup.Controls.Add(this.RtkRoverAddressEdit);
			this.RtkRoverGroup.Location = new System.Drawing.Point(467, 67);
			this.RtkRoverGroup.Name = "RtkRoverGroup";
			this.RtkRoverGroup.Size = new System.Drawing.Size(483, 81);
			this.RtkRoverGroup.TabIndex = 5;
			this.RtkRoverGroup.TabStop = false;
			this.RtkRoverRadio.AutoSize = true;
			this.RtkRoverRadio.Location = new System.Drawing.Point(473, 66);
			this.RtkRoverRadio.Name = "RtkRoverRadio";
			this.RtkRoverRadio.Size = new System.Drawing.Size(189, 24);
			this.RtkRoverRadio.TabIndex = 2;
			this.RtkRoverRadio.TabStop = true;
			this.RtkRoverRadio.Text = "移動局(TCPクライアント)";
			this.RtkRoverRadio.UseVisualStyleBackColor = true;
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(298, 37);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(78, 20);
			this.label17.TabIndex = 2;
			this.label17.Text = "ポート番号";
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(6, 37);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(109, 20);
			this.label16.TabIndex = 0;
			this.label16.Text = "サーバーアドレス";
			this.RtkRoverPortNoEdit.Location = new System.Drawing.Point(403, 34);
			this.RtkRoverPortNoEdit.Name = "RtkRoverPortNoEdit";
			this.RtkRoverPortNoEdit.Size = new System.Drawing.Size(70, 28);
			this.RtkRoverPortNoEdit.TabIndex = 3;
			this.RtkRoverPortNoEdit.Text = "4000";
			this.RtkRoverPortNoEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.RtkRoverAddressEdit.Location = new System.Drawing.Point(128, 34);
			this.RtkRoverAddressEdit.Name = "RtkRoverAddressEdit";
			this.RtkRoverAddressEdit.Size = new System.Drawing.Size(155, 28);
			this.RtkRoverAddressEdit.TabIndex = 1;
			this.RtkRoverAddressEdit.Text = "192.168.100.1";
			this.RtkNtripGroup.Controls.Add(this.label24);
			this.RtkNtripGroup.Controls.Add(this.RtkNtripSendGgaCheck);
			this.RtkNtripGroup.Controls.Add(this.label23);
			this.RtkNtripGroup.Controls.Add(this.label18);
			this.RtkNtripGroup.Controls.Add(this.label22);
			this.RtkNtripGroup.Controls.Add(this.label21);
			this.RtkNtripGroup.Controls.Add(this.label20);
			this.RtkNtripGroup.Controls.Add(this.label19);
			this.RtkNtripGroup.Controls.Add(this.RtkNtripSendGgaTimeEdit);
			this.RtkNtripGroup.Controls.Add(this.RtkNtripPortNoEdit);
			this.RtkNtripGroup.Controls.Add(this.RtkNtripPasswordEdit);
			this.RtkNtripGroup.Controls.Add(this.RtkNtripUserNameEdit);
			this.RtkNtripGroup.Controls.Add(this.RtkNtripMountPointEdit);
			this.RtkNtripGroup.Controls.Add(this.RtkNtripAddressEdit);
			this.RtkNtripGroup.Location = new System.Drawing.Point(467, 154);
			this.RtkNtripGroup.Name = "RtkNtripGroup";
			this.RtkNtripGroup.Size = new System.Drawing.Size(483, 188);
			this.RtkNtripGroup.TabIndex = 6;
			this.RtkNtripGroup.TabStop = false;
			this.label24.AutoSize = true;
			this.label24.Location = new System.Drawing.Point(448, 120);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(25, 20);
			this.label24.TabIndex = 13;
			this.label24.Text = "秒";
			this.RtkNtripSendGgaCheck.AutoSize = true;
			this.RtkNtripSendGgaCheck.Location = new System.Drawing.Point(302, 86);
			this.RtkNtripSendGgaCheck.Name = "RtkNtripSendGgaCheck";
			this.RtkNtripSendGgaCheck.Size = new System.Drawing.Size(136, 24);
			this.RtkNtripSendGgaCheck.TabIndex = 10;
			this.RtkNtripSendGgaCheck.Text = "概略位置を送信";
			this.RtkNtripSendGgaCheck.UseVisualStyleBackColor = true;
			this.RtkNtripRadio.AutoSize = true;
			this.RtkNtripRadio.Location = new System.Drawing.Point(473, 152);
			this.RtkNtripRadio.Name = "RtkNtripRadio";
			this.RtkNtripRadio.Size = new System.Drawing.Size(207, 24);
			this.RtkNtripRadio.TabIndex = 3;
			this.RtkNtripRadio.TabStop = true;
			this.RtkNtripRadio.Text = "移動局(NTRIPクライアント)";
			this.RtkNtripRadio.UseVisualStyleBackColor = true;
			this.label23.AutoSize = true;
			this.label23.Location = new System.Drawing.Point(324, 120);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(73, 20);
			this.label23.TabIndex = 11;
			this.label23.Text = "送信間隔";
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(298, 39);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(78, 20);
			this.label18.TabIndex = 2;
			this.label18.Text = "ポート番号";
			this.label22.AutoSize = true;
			this.label22.Location = new System.Drawing.Point(6, 155);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(71, 20);
			this.label22.TabIndex = 8;
			this.label22.Text = "パスワード";
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(6, 121);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(77, 20);
			this.label21.TabIndex = 6;
			this.label21.Text = "ユーザー名";
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(6, 87);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(104, 20);
			this.label20.TabIndex = 4;
			this.label20.Text = "マウントポイント";
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(6, 39);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(116, 20);
			this.label19.TabIndex = 0;
			this.label19.Text = "キャスターアドレス";
			this.RtkNtripSendGgaTimeEdit.Location = new System.Drawing.Point(403, 115);
			this.RtkNtripSendGgaTimeEdit.Name = "RtkNtripSendGgaTimeEdit";
			this.RtkNtripSendGgaTimeEdit.Size = new System.Drawing.Size(39, 28);
			this.RtkNtripSendGgaTimeEdit.TabIndex = 12;
			this.RtkNtripSendGgaTimeEdit.Text = "1";
			this.RtkNtripSendGgaTimeEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.RtkNtripPortNoEdit.Location = new System.Drawing.Point(403, 36);
			this.RtkNtripPortNoEdit.Name = "RtkNtripPortNoEdit";
			this.RtkNtripPortNoEdit.Size = new System.Drawing.Size(70, 28);
			this.RtkNtripPortNoEdit.TabIndex = 3;
			this.RtkNtripPortNoEdit.Text = "2101";
			this.RtkNtripPortNoEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.RtkNtripPasswordEdit.Location = new System.Drawing.Point(128, 152);
			this.RtkNtripPasswordEdit.Name = "RtkNtripPasswordEdit";
			this.RtkNtripPasswordEdit.Size = new System.Drawing.Size(155, 28);
			this.RtkNtripPasswordEdit.TabIndex = 9;
			this.RtkNtripUserNameEdit.Location = new System.Drawing.Point(128, 118);
			this.RtkNtripUserNameEdit.Name = "RtkNtripUserNameEdit";
			this.RtkNtripUserNameEdit.Size = new System.Drawing.Size(155, 28);
			this.RtkNtripUserNameEdit.TabIndex = 7;
			this.RtkNtripMountPointEdit.Location = new System.Drawing.Point(128, 84);
			this.RtkNtripMountPointEdit.Name = "RtkNtripMountPointEdit";
			this.RtkNtripMountPointEdit.Size = new System.Drawing.Size(155, 28);
			this.RtkNtripMountPointEdit.TabIndex = 5;
			this.RtkNtripAddressEdit.Location = new System.Drawing.Point(128, 36);
			this.RtkNtripAddressEdit.Name = "RtkNtripAddressEdit";
			this.RtkNtripAddressEdit.Size = new System.Drawing.Size(155, 28);
			this.RtkNtripAddressEdit.TabIndex = 1;
			this.AutoScaleDimensions = new System.Drawing.SizeF(10f, 20f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.RtkBaseRadio);
			this.Controls.Add(this.RtkRoverRadio);
			this.Controls.Add(this.RtkNtripRadio);
			this.Controls.Add(this.RtkNtripGroup);
			this.Controls.Add(this.RtkRoverGroup);
			this.Controls.Add(this.RtkBaseGroup);
			this.Controls.Add(this.NoRtkRadio);
			this.Controls.Add(this.panelHeaderLabel1);
			this.Font = new System.Drawing.Font("Meiryo UI", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			this.Margin = new System.Windows.Forms.Padding(5);
			this.Name = "CommRtkConfigPanel";
			this.Size = new System.Drawing.Size(982, 356);
			this.RtkBaseGroup.ResumeLayout(false);
			this.RtkBaseGroup.PerformLayout();
			this.RtkRoverGroup.ResumeLayout(false);
			this.RtkRoverGroup.PerformLayout();
			this.RtkNtripGroup.ResumeLayout(false);
			this.RtkNtripGroup.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
