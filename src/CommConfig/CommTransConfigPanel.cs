/*
 * Edits the NMEA forwarding settings: a TCP server, a TCP client, UDP sending, a Bluetooth mode
 * with a device name, and an NMEA-only switch. The constructor links each transport's check box to
 * its fields, and OnValueChanged loads every key with a fallback. OnBeforeValueSaved checks the
 * five numeric boxes before writing all keys back into NewValues as strings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FenneVan.CommConfig
{
	public class CommTransConfigPanel : CommConfigPanelBase
	{
		private IContainer components;

		private CheckBox TcpServerCheck;

		private TextBox TcpServerPortEdit;

		private Label label4;

		private CheckBox TcpClientCheck;

		private Label label1;

		private TextBox TcpClientIpEdit;

		private Label label2;

		private TextBox TcpClientPortEdit;

		private CheckBox UdpCheck;

		private Label label3;

		private Label label5;

		private TextBox UdpIpEdit;

		private TextBox UdpPortEdit;

		/// <summary>
		/// The three radios stand for NmeaTransBTMode 1 (BluetoothRadio), 2 (BleRadio) and 0
		/// (NoBluetoothRadio).
		/// </summary>
		private RadioButton BluetoothRadio;

		private RadioButton BleRadio;

		private RadioButton NoBluetoothRadio;

		private Label label6;

		private TextBox BluetoothDeviceNameEdit;

		private Label label7;

		private TextBox TcpServerMaxClientEdit;

		private Label label8;

		/// <summary>
		/// The label beside this box gives milliseconds, so the fallback of 10000 is 10 seconds.
		/// </summary>
		private TextBox TcpClientIntervalEdit;

		private Label label9;

		private CheckBox TransNmeaOnlyCheck;

		private Label label10;

		private PanelHeaderLabel panelHeaderLabel1;

		public CommTransConfigPanel()
		{
			// Must follow InitializeComponent. The Bluetooth name box and the NMEA-only box are
			// not linked to any check box.
			InitializeComponent();
			SetCheckRelation(TcpServerCheck, TcpServerPortEdit);
			SetCheckRelation(TcpServerCheck, TcpServerMaxClientEdit);
			SetCheckRelation(TcpClientCheck, TcpClientIpEdit);
			SetCheckRelation(TcpClientCheck, TcpClientPortEdit);
			SetCheckRelation(TcpClientCheck, TcpClientIntervalEdit);
			SetCheckRelation(UdpCheck, UdpIpEdit);
			SetCheckRelation(UdpCheck, UdpPortEdit);
		}

		public override void OnValueChanged()
		{
			TcpServerCheck.Checked = GetCheckValue("NmeaTransTcpSrvEnable");
			TcpServerPortEdit.Text = GetIntValue("NmeaTransTcpSrvPort", 5000);
			TcpServerMaxClientEdit.Text = GetIntValue("NmeaTransTcpSrvMaxClients", 10);
			TcpClientCheck.Checked = GetCheckValue("NmeaTransTcpCliEnable");
			TcpClientIpEdit.Text = GetStringValue("NmeaTransTcpCliIp", "192.168.100.2");
			TcpClientPortEdit.Text = GetIntValue("NmeaTransTcpCliPort", 5000);
			TcpClientIntervalEdit.Text = GetIntValue("NmeaTransTcpCliRetryInt", 10000);
			UdpCheck.Checked = GetCheckValue("NmeaTransUdpEnable");
			UdpIpEdit.Text = GetStringValue("NmeaTransUdpIp", "192.168.100.2");
			UdpPortEdit.Text = GetIntValue("NmeaTransUdpPort", 5000);
			// int.Parse throws if the stored mode is not numeric text.
			int mode = int.Parse(GetIntValue("NmeaTransBTMode", 0));
			// A mode outside 0 to 2 leaves all three radios unchecked; for example, 3 makes every
			// comparison false.
			BluetoothRadio.Checked = mode == 1;
			BleRadio.Checked = mode == 2;
			NoBluetoothRadio.Checked = mode == 0;
			BluetoothDeviceNameEdit.Text = GetStringValue("NmeaTransBTSerialName", "QzNeoSerial");
			TransNmeaOnlyCheck.Checked = GetCheckValue("NmeaTransNmeaOnly", defValue: true);
		}

		public override void OnBeforeValueSaved()
		{
			// The numbers are checked before anything is stored, so empty or non-numeric text
			// leaves every new value untouched.
			foreach (TextBox edit in new[] { TcpServerPortEdit, TcpServerMaxClientEdit, TcpClientPortEdit, TcpClientIntervalEdit, UdpPortEdit })
			{
				// TryParse and Parse use the same default style and culture, so any text that
				// passes here also parses below. The IP and name fields are not checked and are
				// stored as trimmed text.
				if (!int.TryParse(edit.Text, out _))
				{
					throw new ApplicationException("NMEA送信機能の数値が不正です。");
				}
			}
			NewValues["NmeaTransTcpSrvEnable"] = (TcpServerCheck.Checked ? "1" : "0");
			// Numeric fields pass through int.Parse, which drops surrounding spaces and leading
			// zeros, so " 05000" becomes "5000".
			NewValues["NmeaTransTcpSrvPort"] = int.Parse(TcpServerPortEdit.Text).ToString();
			NewValues["NmeaTransTcpSrvMaxClients"] = int.Parse(TcpServerMaxClientEdit.Text).ToString();
			NewValues["NmeaTransTcpCliEnable"] = (TcpClientCheck.Checked ? "1" : "0");
			NewValues["NmeaTransTcpCliIp"] = TcpClientIpEdit.Text.Trim();
			NewValues["NmeaTransTcpCliPort"] = int.Parse(TcpClientPortEdit.Text).ToString();
			NewValues["NmeaTransTcpCliRetryInt"] = int.Parse(TcpClientIntervalEdit.Text).ToString();
			NewValues["NmeaTransUdpEnable"] = (UdpCheck.Checked ? "1" : "0");
			NewValues["NmeaTransUdpIp"] = UdpIpEdit.Text.Trim();
			NewValues["NmeaTransUdpPort"] = int.Parse(UdpPortEdit.Text).ToString();
			// The array order None, Classic, LE matches modes 0, 1 and 2 as read in
			// OnValueChanged.
			int mode = GetRadioValue(new RadioButton[3] { NoBluetoothRadio, BluetoothRadio, BleRadio }, defValue: 0);
			NewValues["NmeaTransBTMode"] = mode.ToString();
			NewValues["NmeaTransBTSerialName"] = BluetoothDeviceNameEdit.Text.Trim();
			NewValues["NmeaTransNmeaOnly"] = (TransNmeaOnlyCheck.Checked ? "1" : "0");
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
		/// Stacks the TCP server, TCP client and UDP groups on the left and puts the Bluetooth
		/// choices and the NMEA-only box on the right. label10 is anchored top and right, so it
		/// follows the panel's right edge.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.TcpServerCheck = new System.Windows.Forms.CheckBox();
			this.TcpServerPortEdit = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.TcpClientCheck = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.TcpClientIpEdit = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.TcpClientPortEdit = new System.Windows.Forms.TextBox();
			this.UdpCheck = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.UdpIpEdit = new System.Windows.Forms.TextBox();
			this.UdpPortEdit = new System.Windows.Forms.TextBox();
			this.BluetoothRadio = new System.Windows.Forms.RadioButton();
			this.BleRadio = new System.Windows.Forms.RadioButton();
			this.NoBluetoothRadio = new System.Windows.Forms.RadioButton();
			this.label6 = new System.Windows.Forms.Label();
			this.BluetoothDeviceNameEdit = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.TcpServerMaxClientEdit = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.TcpClientIntervalEdit = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.TransNmeaOnlyCheck = new System.Windows.Forms.CheckBox();
			this.label10 = new System.Windows.Forms.Label();
			this.panelHeaderLabel1 = new FenneVan.CommConfig.PanelHeaderLabel(this.components);
			this.SuspendLayout();
			// 
			// TcpServerCheck
			// 
			this.TcpServerCheck.AutoSize = true;
			this.TcpServerCheck.Location = new System.Drawing.Point(7, 39);
			this.TcpServerCheck.Name = "TcpServerCheck";
			this.TcpServerCheck.Size = new System.Drawing.Size(112, 24);
			this.TcpServerCheck.TabIndex = 1;
			this.TcpServerCheck.Text = "TCPサーバー";
			this.TcpServerCheck.UseVisualStyleBackColor = true;
			// 
			// TcpServerPortEdit
			// 
			this.TcpServerPortEdit.Location = new System.Drawing.Point(294, 37);
			this.TcpServerPortEdit.Name = "TcpServerPortEdit";
			this.TcpServerPortEdit.Size = new System.Drawing.Size(149, 28);
			this.TcpServerPortEdit.TabIndex = 3;
			this.TcpServerPortEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(142, 40);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(135, 20);
			this.label4.TabIndex = 2;
			this.label4.Text = "待ち受けポート番号";
			// 
			// TcpClientCheck
			// 
			this.TcpClientCheck.AutoSize = true;
			this.TcpClientCheck.Location = new System.Drawing.Point(7, 108);
			this.TcpClientCheck.Name = "TcpClientCheck";
			this.TcpClientCheck.Size = new System.Drawing.Size(128, 24);
			this.TcpClientCheck.TabIndex = 6;
			this.TcpClientCheck.Text = "TCPクライアント";
			this.TcpClientCheck.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(142, 108);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 20);
			this.label1.TabIndex = 7;
			this.label1.Text = "送信先IPアドレス";
			// 
			// TcpClientIpEdit
			// 
			this.TcpClientIpEdit.Location = new System.Drawing.Point(294, 105);
			this.TcpClientIpEdit.Name = "TcpClientIpEdit";
			this.TcpClientIpEdit.Size = new System.Drawing.Size(149, 28);
			this.TcpClientIpEdit.TabIndex = 8;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(142, 142);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(126, 20);
			this.label2.TabIndex = 9;
			this.label2.Text = "送信先ポート番号";
			// 
			// TcpClientPortEdit
			// 
			this.TcpClientPortEdit.Location = new System.Drawing.Point(294, 139);
			this.TcpClientPortEdit.Name = "TcpClientPortEdit";
			this.TcpClientPortEdit.Size = new System.Drawing.Size(149, 28);
			this.TcpClientPortEdit.TabIndex = 10;
			this.TcpClientPortEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// UdpCheck
			// 
			this.UdpCheck.AutoSize = true;
			this.UdpCheck.Location = new System.Drawing.Point(7, 209);
			this.UdpCheck.Name = "UdpCheck";
			this.UdpCheck.Size = new System.Drawing.Size(62, 24);
			this.UdpCheck.TabIndex = 14;
			this.UdpCheck.Text = "UDP";
			this.UdpCheck.UseVisualStyleBackColor = true;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(142, 210);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(120, 20);
			this.label3.TabIndex = 15;
			this.label3.Text = "送信先IPアドレス";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(142, 244);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(126, 20);
			this.label5.TabIndex = 17;
			this.label5.Text = "送信先ポート番号";
			// 
			// UdpIpEdit
			// 
			this.UdpIpEdit.Location = new System.Drawing.Point(294, 207);
			this.UdpIpEdit.Name = "UdpIpEdit";
			this.UdpIpEdit.Size = new System.Drawing.Size(149, 28);
			this.UdpIpEdit.TabIndex = 16;
			// 
			// UdpPortEdit
			// 
			this.UdpPortEdit.Location = new System.Drawing.Point(294, 241);
			this.UdpPortEdit.Name = "UdpPortEdit";
			this.UdpPortEdit.Size = new System.Drawing.Size(149, 28);
			this.UdpPortEdit.TabIndex = 18;
			this.UdpPortEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// BluetoothRadio
			// 
			this.BluetoothRadio.AutoSize = true;
			this.BluetoothRadio.Location = new System.Drawing.Point(502, 39);
			this.BluetoothRadio.Name = "BluetoothRadio";
			this.BluetoothRadio.Size = new System.Drawing.Size(160, 24);
			this.BluetoothRadio.TabIndex = 19;
			this.BluetoothRadio.TabStop = true;
			this.BluetoothRadio.Text = "Bluetooth Classic";
			this.BluetoothRadio.UseVisualStyleBackColor = true;
			// 
			// BleRadio
			// 
			this.BleRadio.AutoSize = true;
			this.BleRadio.Location = new System.Drawing.Point(502, 72);
			this.BleRadio.Name = "BleRadio";
			this.BleRadio.Size = new System.Drawing.Size(127, 24);
			this.BleRadio.TabIndex = 20;
			this.BleRadio.TabStop = true;
			this.BleRadio.Text = "Bluetooth LE";
			this.BleRadio.UseVisualStyleBackColor = true;
			// 
			// NoBluetoothRadio
			// 
			this.NoBluetoothRadio.AutoSize = true;
			this.NoBluetoothRadio.Location = new System.Drawing.Point(502, 106);
			this.NoBluetoothRadio.Name = "NoBluetoothRadio";
			this.NoBluetoothRadio.Size = new System.Drawing.Size(98, 24);
			this.NoBluetoothRadio.TabIndex = 21;
			this.NoBluetoothRadio.TabStop = true;
			this.NoBluetoothRadio.Text = "使用しない";
			this.NoBluetoothRadio.UseVisualStyleBackColor = true;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(522, 147);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(76, 20);
			this.label6.TabIndex = 22;
			this.label6.Text = "デバイス名";
			// 
			// BluetoothDeviceNameEdit
			// 
			this.BluetoothDeviceNameEdit.Location = new System.Drawing.Point(604, 144);
			this.BluetoothDeviceNameEdit.Name = "BluetoothDeviceNameEdit";
			this.BluetoothDeviceNameEdit.Size = new System.Drawing.Size(125, 28);
			this.BluetoothDeviceNameEdit.TabIndex = 23;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(142, 74);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(126, 20);
			this.label7.TabIndex = 4;
			this.label7.Text = "最大クライアント数";
			// 
			// TcpServerMaxClientEdit
			// 
			this.TcpServerMaxClientEdit.Location = new System.Drawing.Point(294, 71);
			this.TcpServerMaxClientEdit.Name = "TcpServerMaxClientEdit";
			this.TcpServerMaxClientEdit.Size = new System.Drawing.Size(149, 28);
			this.TcpServerMaxClientEdit.TabIndex = 5;
			this.TcpServerMaxClientEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(142, 176);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(116, 20);
			this.label8.TabIndex = 11;
			this.label8.Text = "接続リトライ間隔";
			// 
			// TcpClientIntervalEdit
			// 
			this.TcpClientIntervalEdit.Location = new System.Drawing.Point(294, 173);
			this.TcpClientIntervalEdit.Name = "TcpClientIntervalEdit";
			this.TcpClientIntervalEdit.Size = new System.Drawing.Size(99, 28);
			this.TcpClientIntervalEdit.TabIndex = 12;
			this.TcpClientIntervalEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(399, 176);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(44, 20);
			this.label9.TabIndex = 13;
			this.label9.Text = "ミリ秒";
			// 
			// TransNmeaOnlyCheck
			// 
			this.TransNmeaOnlyCheck.AutoSize = true;
			this.TransNmeaOnlyCheck.Location = new System.Drawing.Point(502, 220);
			this.TransNmeaOnlyCheck.Name = "TransNmeaOnlyCheck";
			this.TransNmeaOnlyCheck.Size = new System.Drawing.Size(189, 24);
			this.TransNmeaOnlyCheck.TabIndex = 1;
			this.TransNmeaOnlyCheck.Text = "NMEA以外を送信しない";
			this.TransNmeaOnlyCheck.UseVisualStyleBackColor = true;
			// 
			// label10
			// 
			this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(290, 279);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(461, 40);
			this.label10.TabIndex = 22;
			this.label10.Text = "※Wi-Fi通信とBluetooth通信は同時に使用することは推奨しません。\r\n　同時使用が必要な場合は、販売元にご相談ください。";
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
			this.panelHeaderLabel1.Size = new System.Drawing.Size(766, 24);
			this.panelHeaderLabel1.TabIndex = 24;
			this.panelHeaderLabel1.Text = "NMEA送信機能";
			// 
			// CommTransConfigPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 20F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelHeaderLabel1);
			this.Controls.Add(this.NoBluetoothRadio);
			this.Controls.Add(this.BleRadio);
			this.Controls.Add(this.BluetoothRadio);
			this.Controls.Add(this.UdpPortEdit);
			this.Controls.Add(this.TcpClientIntervalEdit);
			this.Controls.Add(this.TcpClientPortEdit);
			this.Controls.Add(this.BluetoothDeviceNameEdit);
			this.Controls.Add(this.UdpIpEdit);
			this.Controls.Add(this.TcpClientIpEdit);
			this.Controls.Add(this.TcpServerMaxClientEdit);
			this.Controls.Add(this.TcpServerPortEdit);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.UdpCheck);
			this.Controls.Add(this.TcpClientCheck);
			this.Controls.Add(this.TransNmeaOnlyCheck);
			this.Controls.Add(this.TcpServerCheck);
			this.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.Margin = new System.Windows.Forms.Padding(5);
			this.Name = "CommTransConfigPanel";
			this.Size = new System.Drawing.Size(766, 329);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
