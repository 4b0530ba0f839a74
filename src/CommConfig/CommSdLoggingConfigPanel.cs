/*
 * Edits the SD card logging settings: an enable switch, a minimum free-space amount in KB and an
 * NMEA-only switch. OnValueChanged fills the controls from stored keys, and OnBeforeValueSaved
 * validates the number before writing the same three keys into NewValues as strings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FenneVan.CommConfig
{
	public class CommSdLoggingConfigPanel : CommConfigPanelBase
	{
		private IContainer components;

		private CheckBox UseSdLoggingCheck;

		private TextBox SdLoggingFreeSizeEdit;

		private Label label4;

		private Label label1;

		private CheckBox SdLoggingNmeaOnlyCheck;

		private PanelHeaderLabel panelHeaderLabel1;

		public CommSdLoggingConfigPanel()
		{
			InitializeComponent();
			// Must run after InitializeComponent, because the controls are null before it; both
			// dependent controls are linked to the one enable box.
			SetCheckRelation(UseSdLoggingCheck, SdLoggingFreeSizeEdit);
			SetCheckRelation(UseSdLoggingCheck, SdLoggingNmeaOnlyCheck);
		}

		public override void OnValueChanged()
		{
			UseSdLoggingCheck.Checked = GetCheckValue("SdLoggerEnabled");
			// GetIntValue returns text, with 10 as the fallback when the key has no value.
			SdLoggingFreeSizeEdit.Text = GetIntValue("SdLoggerMinDiskFreeKBytes", 10);
			SdLoggingNmeaOnlyCheck.Checked = GetCheckValue("SdLoggerNmeaOnly", defValue: true);
		}

		public override void OnBeforeValueSaved()
		{
			// The free size is checked before anything is stored, so empty or non-numeric text
			// leaves every new value untouched.
			if (!int.TryParse(SdLoggingFreeSizeEdit.Text, out _))
			{
				throw new ApplicationException("空き容量の値が不正です。");
			}
			NewValues["SdLoggerEnabled"] = (UseSdLoggingCheck.Checked ? "1" : "0");
			// int.Parse accepts surrounding spaces, so " 0050 " is stored as "50".
			NewValues["SdLoggerMinDiskFreeKBytes"] = int.Parse(SdLoggingFreeSizeEdit.Text).ToString();
			NewValues["SdLoggerNmeaOnly"] = (SdLoggingNmeaOnlyCheck.Checked ? "1" : "0");
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		/// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Builds and places the controls. The NMEA-only box starts checked here, but
		/// OnValueChanged overwrites that state from the stored value.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.UseSdLoggingCheck = new System.Windows.Forms.CheckBox();
			this.SdLoggingFreeSizeEdit = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.SdLoggingNmeaOnlyCheck = new System.Windows.Forms.CheckBox();
			this.panelHeaderLabel1 = new FenneVan.CommConfig.PanelHeaderLabel(this.components);
			this.SuspendLayout();
			// 
			// UseSdLoggingCheck
			// 
			this.UseSdLoggingCheck.AutoSize = true;
			this.UseSdLoggingCheck.Location = new System.Drawing.Point(7, 39);
			this.UseSdLoggingCheck.Name = "UseSdLoggingCheck";
			this.UseSdLoggingCheck.Size = new System.Drawing.Size(214, 24);
			this.UseSdLoggingCheck.TabIndex = 1;
			this.UseSdLoggingCheck.Text = "SDカードにNMEAを保存する";
			this.UseSdLoggingCheck.UseVisualStyleBackColor = true;
			// 
			// SdLoggingFreeSizeEdit
			// 
			this.SdLoggingFreeSizeEdit.Location = new System.Drawing.Point(157, 72);
			this.SdLoggingFreeSizeEdit.Name = "SdLoggingFreeSizeEdit";
			this.SdLoggingFreeSizeEdit.Size = new System.Drawing.Size(76, 28);
			this.SdLoggingFreeSizeEdit.TabIndex = 3;
			this.SdLoggingFreeSizeEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(24, 75);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(118, 20);
			this.label4.TabIndex = 2;
			this.label4.Text = "最小ディスク残量";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(239, 75);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(31, 20);
			this.label1.TabIndex = 4;
			this.label1.Text = "KB";
			// 
			// SdLoggingNmeaOnlyCheck
			// 
			this.SdLoggingNmeaOnlyCheck.AutoSize = true;
			this.SdLoggingNmeaOnlyCheck.Checked = true;
			this.SdLoggingNmeaOnlyCheck.CheckState = System.Windows.Forms.CheckState.Checked;
			this.SdLoggingNmeaOnlyCheck.Location = new System.Drawing.Point(320, 74);
			this.SdLoggingNmeaOnlyCheck.Name = "SdLoggingNmeaOnlyCheck";
			this.SdLoggingNmeaOnlyCheck.Size = new System.Drawing.Size(189, 24);
			this.SdLoggingNmeaOnlyCheck.TabIndex = 1;
			this.SdLoggingNmeaOnlyCheck.Text = "NMEA以外を保存しない";
			this.SdLoggingNmeaOnlyCheck.UseVisualStyleBackColor = true;
			// 
			// panelHeaderLabel1
			// 
			this.panelHeaderLabel1.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.panelHeaderLabel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelHeaderLabel1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.panelHeaderLabel1.Location = new System.Drawing.Point(0, 0);
			this.panelHeaderLabel1.MaximumSize = new System.Drawing.Size(0, 24);
			this.panelHeaderLabel1.MinimumSize = new System.Drawing.Size(0, 24);
			this.panelHeaderLabel1.Name = "panelHeaderLabel1";
			this.panelHeaderLabel1.Size = new System.Drawing.Size(566, 24);
			this.panelHeaderLabel1.TabIndex = 5;
			this.panelHeaderLabel1.Text = "SDカードロギング";
			// 
			// CommSdLoggingConfigPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 20F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelHeaderLabel1);
			this.Controls.Add(this.SdLoggingFreeSizeEdit);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.SdLoggingNmeaOnlyCheck);
			this.Controls.Add(this.UseSdLoggingCheck);
			this.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.Margin = new System.Windows.Forms.Padding(5);
			this.Name = "CommSdLoggingConfigPanel";
			this.Size = new System.Drawing.Size(566, 118);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
