/*
 * Edits the wireless LAN settings: OnValueChanged loads values stored under WiFi* keys into the
 * controls, OnBeforeValueSaved writes the trimmed control contents back into NewValues as strings,
 * and CheckedChanged keeps which fields are enabled in step with the mode and DHCP choices. The
 * mode is an integer where 0 is station, 1 is access point and 2 is off, and DHCP is stored as "1"
 * or "0". OnValueChanged sets the radio and check states, so loading values can raise
 * CheckedChanged and refresh which fields are enabled.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace FenneVan.CommConfig
{
    /// <summary>
    /// 無線LAN設定パネル
    /// </summary>
    public class CommWiFiConfigPanel : CommConfigPanelBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommWiFiConfigPanel() : base()
        {
            InitializeComponent();

            // Only the off radio and the DHCP check are wired. The off radio raises CheckedChanged
            // both when it is selected and when another radio in its group takes the selection,
            // and only the off state affects which fields are enabled.
            WifiOffRadio.CheckedChanged += CheckedChanged;
            UseDhcpCheck.CheckedChanged += CheckedChanged;
        }

        /// <summary>
        /// チェック状態が変化
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">引数</param>
        private void CheckedChanged(object sender, EventArgs e)
        {
            // Example: with the mode off, every field is disabled; in station mode with DHCP
            // checked, SSID, encryption and key stay enabled but the four address fields are
            // disabled.
            bool enabled = !WifiOffRadio.Checked;
            bool dhcp = UseDhcpCheck.Checked;

            SsidEdit.Enabled = enabled;
            KeyEdit.Enabled = enabled;
            EncryptTypeCombo.Enabled = enabled;
            IpAddressEdit.Enabled = enabled && !dhcp;
            SubnetEdit.Enabled = enabled && !dhcp;
            GatewayEdit.Enabled = enabled && !dhcp;
            DnsEdit.Enabled = enabled && !dhcp;
        }

        /// <summary>
        /// 値が変化した
        /// </summary>
        public override void OnValueChanged()
        {
            // The default 1 selects access point mode; int.Parse throws if the stored text is not
            // an integer.
            int mode = int.Parse(GetIntValue("WiFiMode", 1));
            StationRadio.Checked = mode == 0;
            AccessPointRadio.Checked = mode == 1;
            WifiOffRadio.Checked = mode == 2;

            SsidEdit.Text = GetStringValue("WiFiSsid", "QZNEOAP");
            // Index 0 is none and 1 is WPA/WPA2, following the combo's item order; setting an
            // index other than -1 outside that range throws.
            EncryptTypeCombo.SelectedIndex = int.Parse(GetIntValue("WiFiEncrypt", 0));
            KeyEdit.Text = GetStringValue("WiFiKey", "");

            UseDhcpCheck.Checked = GetCheckValue("WiFiUseDhcp", false);
            IpAddressEdit.Text = GetStringValue("WiFiIpAddress", "192.168.100.1");
            SubnetEdit.Text = GetStringValue("WiFiSubnet", "255.255.255.0");
            GatewayEdit.Text = GetStringValue("WiFiGateway", "192.168.100.1");
            DnsEdit.Text = GetStringValue("WiFiDns", "");
        }

        /// <summary>
        /// 値がセーブされる前の処理
        /// </summary>
        public override void OnBeforeValueSaved()
        {
            // The radios are listed in the same 0, 1, 2 order that OnValueChanged uses for the
            // mode.
            RadioButton[] radios = { StationRadio, AccessPointRadio, WifiOffRadio };
            int mode = GetRadioValue(radios, 1);
            NewValues["WiFiMode"] = mode.ToString();

            // Fields are saved even while disabled, so address values entered before switching to
            // DHCP or turning WiFi off are kept.
            NewValues["WiFiSsid"] = SsidEdit.Text.Trim();
            NewValues["WiFiEncrypt"] = EncryptTypeCombo.SelectedIndex.ToString();
            NewValues["WiFiKey"] = KeyEdit.Text.Trim();
            NewValues["WiFiUseDhcp"] = UseDhcpCheck.Checked ? "1" : "0";
            NewValues["WiFiIpAddress"] = IpAddressEdit.Text.Trim();
            NewValues["WiFiSubnet"] = SubnetEdit.Text.Trim();
            NewValues["WiFiGateway"] = GatewayEdit.Text.Trim();
            NewValues["WiFiDns"] = DnsEdit.Text.Trim();
        }

        #region コンポーネントデザイナで生成されたコード

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of items in EncryptTypeCombo fixes the indices stored under WiFiEncrypt.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.StationRadio = new System.Windows.Forms.RadioButton();
            this.AccessPointRadio = new System.Windows.Forms.RadioButton();
            this.WifiOffRadio = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.SsidEdit = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.KeyEdit = new System.Windows.Forms.TextBox();
            this.EncryptTypeCombo = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.IpAddressEdit = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.SubnetEdit = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.GatewayEdit = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.DnsEdit = new System.Windows.Forms.TextBox();
            this.UseDhcpCheck = new System.Windows.Forms.CheckBox();
            this.panelHeaderLabel1 = new FenneVan.CommConfig.PanelHeaderLabel(this.components);
            this.SuspendLayout();
            // 
            // StationRadio
            // 
            this.StationRadio.AutoSize = true;
            this.StationRadio.Location = new System.Drawing.Point(7, 41);
            this.StationRadio.Name = "StationRadio";
            this.StationRadio.Size = new System.Drawing.Size(133, 24);
            this.StationRadio.TabIndex = 1;
            this.StationRadio.TabStop = true;
            this.StationRadio.Text = "ステーションモード";
            this.StationRadio.UseVisualStyleBackColor = true;
            // 
            // AccessPointRadio
            // 
            this.AccessPointRadio.AutoSize = true;
            this.AccessPointRadio.Location = new System.Drawing.Point(7, 71);
            this.AccessPointRadio.Name = "AccessPointRadio";
            this.AccessPointRadio.Size = new System.Drawing.Size(159, 24);
            this.AccessPointRadio.TabIndex = 2;
            this.AccessPointRadio.TabStop = true;
            this.AccessPointRadio.Text = "アクセスポイントモード";
            this.AccessPointRadio.UseVisualStyleBackColor = true;
            // 
            // WifiOffRadio
            // 
            this.WifiOffRadio.AutoSize = true;
            this.WifiOffRadio.Location = new System.Drawing.Point(7, 101);
            this.WifiOffRadio.Name = "WifiOffRadio";
            this.WifiOffRadio.Size = new System.Drawing.Size(98, 24);
            this.WifiOffRadio.TabIndex = 3;
            this.WifiOffRadio.TabStop = true;
            this.WifiOffRadio.Text = "利用しない";
            this.WifiOffRadio.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(188, 43);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 20);
            this.label1.TabIndex = 4;
            this.label1.Text = "SSID";
            // 
            // SsidEdit
            // 
            this.SsidEdit.Location = new System.Drawing.Point(271, 40);
            this.SsidEdit.Name = "SsidEdit";
            this.SsidEdit.Size = new System.Drawing.Size(167, 28);
            this.SsidEdit.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(188, 77);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(73, 20);
            this.label2.TabIndex = 6;
            this.label2.Text = "暗号種別";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(188, 111);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 20);
            this.label3.TabIndex = 8;
            this.label3.Text = "キー";
            // 
            // KeyEdit
            // 
            this.KeyEdit.Location = new System.Drawing.Point(271, 108);
            this.KeyEdit.Name = "KeyEdit";
            this.KeyEdit.Size = new System.Drawing.Size(167, 28);
            this.KeyEdit.TabIndex = 9;
            // 
            // EncryptTypeCombo
            // 
            this.EncryptTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.EncryptTypeCombo.FormattingEnabled = true;
            this.EncryptTypeCombo.Items.AddRange(new object[] {
            "なし",
            "WPA/WPA2"});
            this.EncryptTypeCombo.Location = new System.Drawing.Point(271, 74);
            this.EncryptTypeCombo.Name = "EncryptTypeCombo";
            this.EncryptTypeCombo.Size = new System.Drawing.Size(167, 28);
            this.EncryptTypeCombo.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(464, 77);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(72, 20);
            this.label4.TabIndex = 11;
            this.label4.Text = "IPアドレス";
            // 
            // IpAddressEdit
            // 
            this.IpAddressEdit.Location = new System.Drawing.Point(574, 74);
            this.IpAddressEdit.Name = "IpAddressEdit";
            this.IpAddressEdit.Size = new System.Drawing.Size(167, 28);
            this.IpAddressEdit.TabIndex = 12;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(464, 111);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(102, 20);
            this.label5.TabIndex = 13;
            this.label5.Text = "サブネットマスク";
            // 
            // SubnetEdit
            // 
            this.SubnetEdit.Location = new System.Drawing.Point(574, 108);
            this.SubnetEdit.Name = "SubnetEdit";
            this.SubnetEdit.Size = new System.Drawing.Size(167, 28);
            this.SubnetEdit.TabIndex = 14;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(464, 145);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(80, 20);
            this.label6.TabIndex = 15;
            this.label6.Text = "ゲートウェイ";
            // 
            // GatewayEdit
            // 
            this.GatewayEdit.Location = new System.Drawing.Point(574, 142);
            this.GatewayEdit.Name = "GatewayEdit";
            this.GatewayEdit.Size = new System.Drawing.Size(167, 28);
            this.GatewayEdit.TabIndex = 16;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(464, 179);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(43, 20);
            this.label7.TabIndex = 17;
            this.label7.Text = "DNS";
            // 
            // DnsEdit
            // 
            this.DnsEdit.Location = new System.Drawing.Point(574, 176);
            this.DnsEdit.Name = "DnsEdit";
            this.DnsEdit.Size = new System.Drawing.Size(167, 28);
            this.DnsEdit.TabIndex = 18;
            // 
            // UseDhcpCheck
            // 
            this.UseDhcpCheck.AutoSize = true;
            this.UseDhcpCheck.Location = new System.Drawing.Point(468, 42);
            this.UseDhcpCheck.Name = "UseDhcpCheck";
            this.UseDhcpCheck.Size = new System.Drawing.Size(230, 24);
            this.UseDhcpCheck.TabIndex = 10;
            this.UseDhcpCheck.Text = "DHCPからIPアドレスを取得する";
            this.UseDhcpCheck.UseVisualStyleBackColor = true;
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
            this.panelHeaderLabel1.Size = new System.Drawing.Size(801, 24);
            this.panelHeaderLabel1.TabIndex = 19;
            this.panelHeaderLabel1.Text = "無線LAN設定";
            // 
            // CommWiFiConfigPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelHeaderLabel1);
            this.Controls.Add(this.UseDhcpCheck);
            this.Controls.Add(this.EncryptTypeCombo);
            this.Controls.Add(this.KeyEdit);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.DnsEdit);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.GatewayEdit);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.SubnetEdit);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.IpAddressEdit);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.SsidEdit);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.WifiOffRadio);
            this.Controls.Add(this.AccessPointRadio);
            this.Controls.Add(this.StationRadio);
            this.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "CommWiFiConfigPanel";
            this.Size = new System.Drawing.Size(801, 220);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RadioButton StationRadio;
        private System.Windows.Forms.RadioButton AccessPointRadio;
        private System.Windows.Forms.RadioButton WifiOffRadio;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox SsidEdit;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox KeyEdit;
        private System.Windows.Forms.ComboBox EncryptTypeCombo;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox IpAddressEdit;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox SubnetEdit;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox GatewayEdit;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox DnsEdit;
        private System.Windows.Forms.CheckBox UseDhcpCheck;
        private PanelHeaderLabel panelHeaderLabel1;
    }
}
