/*
 * Shows the current wireless LAN status read-only: OnValueChanged copies ten Cur* status values,
 * each with an empty default, into ItemValueLabel rows, and the panel writes nothing back.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace FenneVan.CommConfig
{
    /// <summary>
    /// WiFiステータスパネル
    /// </summary>
    public class CommWiFiStatusPanel : CommConfigPanelBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommWiFiStatusPanel() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 値が変化した
        /// </summary>
        public override void OnValueChanged()
        {
            // Every row is reassigned on each call, so no earlier value survives a refresh.
            WiFiModeLabel.Value = GetStatusValue("CurWiFiMode", "");
            SsidLabel.Value = GetStatusValue("CurWiFiSsid", "");
            EncryptTypeLabel.Value = GetStatusValue("CurWiFiEncrypt", "");
            EncryptKeyLabel.Value = GetStatusValue("CurWiFiKey", "");
            DhcpLabel.Value = GetStatusValue("CurWiFiDhcp", "");
            IpAddressLabel.Value = GetStatusValue("CurWiFiIpAddress", "");
            SubnetLabel.Value = GetStatusValue("CurWiFiSubnet", "");
            GatewayLabel.Value = GetStatusValue("CurWiFiGateway", "");
            DnsLabel.Value = GetStatusValue("CurWiFiDns", "");
            MacLabel.Value = GetStatusValue("CurWiFiMac", "");
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// The designer container is disposed only on an explicit Dispose call, not from a
        /// finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The rows sit in a top-down FlowLayoutPanel anchored on all four sides, so it resizes
        /// with the panel and rows appear in the order they are added.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.WiFiModeLabel = new FenneVan.CommConfig.ItemValueLabel();
            this.SsidLabel = new FenneVan.CommConfig.ItemValueLabel();
            this.EncryptTypeLabel = new FenneVan.CommConfig.ItemValueLabel();
            this.EncryptKeyLabel = new FenneVan.CommConfig.ItemValueLabel();
            this.DhcpLabel = new FenneVan.CommConfig.ItemValueLabel();
            this.IpAddressLabel = new FenneVan.CommConfig.ItemValueLabel();
            this.SubnetLabel = new FenneVan.CommConfig.ItemValueLabel();
            this.GatewayLabel = new FenneVan.CommConfig.ItemValueLabel();
            this.DnsLabel = new FenneVan.CommConfig.ItemValueLabel();
            this.MacLabel = new FenneVan.CommConfig.ItemValueLabel();
            this.panelHeaderLabel1 = new FenneVan.CommConfig.PanelHeaderLabel(this.components);
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.Controls.Add(this.WiFiModeLabel);
            this.flowLayoutPanel1.Controls.Add(this.SsidLabel);
            this.flowLayoutPanel1.Controls.Add(this.EncryptTypeLabel);
            this.flowLayoutPanel1.Controls.Add(this.EncryptKeyLabel);
            this.flowLayoutPanel1.Controls.Add(this.DhcpLabel);
            this.flowLayoutPanel1.Controls.Add(this.IpAddressLabel);
            this.flowLayoutPanel1.Controls.Add(this.SubnetLabel);
            this.flowLayoutPanel1.Controls.Add(this.GatewayLabel);
            this.flowLayoutPanel1.Controls.Add(this.DnsLabel);
            this.flowLayoutPanel1.Controls.Add(this.MacLabel);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 29);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(686, 303);
            this.flowLayoutPanel1.TabIndex = 3;
            // 
            // WiFiModeLabel
            // 
            this.WiFiModeLabel.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.WiFiModeLabel.ItemName = "WiFiモード";
            this.WiFiModeLabel.ItemWidth = 120;
            this.WiFiModeLabel.Location = new System.Drawing.Point(1, 1);
            this.WiFiModeLabel.Margin = new System.Windows.Forms.Padding(1);
            this.WiFiModeLabel.Name = "WiFiModeLabel";
            this.WiFiModeLabel.Size = new System.Drawing.Size(303, 27);
            this.WiFiModeLabel.TabIndex = 0;
            this.WiFiModeLabel.Value = "";
            // 
            // SsidLabel
            // 
            this.SsidLabel.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.SsidLabel.ItemName = "SSID";
            this.SsidLabel.ItemWidth = 120;
            this.SsidLabel.Location = new System.Drawing.Point(1, 30);
            this.SsidLabel.Margin = new System.Windows.Forms.Padding(1);
            this.SsidLabel.Name = "SsidLabel";
            this.SsidLabel.Size = new System.Drawing.Size(303, 27);
            this.SsidLabel.TabIndex = 1;
            this.SsidLabel.Value = "";
            // 
            // EncryptTypeLabel
            // 
            this.EncryptTypeLabel.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EncryptTypeLabel.ItemName = "暗号種別";
            this.EncryptTypeLabel.ItemWidth = 120;
            this.EncryptTypeLabel.Location = new System.Drawing.Point(1, 59);
            this.EncryptTypeLabel.Margin = new System.Windows.Forms.Padding(1);
            this.EncryptTypeLabel.Name = "EncryptTypeLabel";
            this.EncryptTypeLabel.Size = new System.Drawing.Size(303, 27);
            this.EncryptTypeLabel.TabIndex = 2;
            this.EncryptTypeLabel.Value = "";
            // 
            // EncryptKeyLabel
            // 
            this.EncryptKeyLabel.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.EncryptKeyLabel.ItemName = "暗号キー";
            this.EncryptKeyLabel.ItemWidth = 120;
            this.EncryptKeyLabel.Location = new System.Drawing.Point(1, 88);
            this.EncryptKeyLabel.Margin = new System.Windows.Forms.Padding(1);
            this.EncryptKeyLabel.Name = "EncryptKeyLabel";
            this.EncryptKeyLabel.Size = new System.Drawing.Size(303, 27);
            this.EncryptKeyLabel.TabIndex = 3;
            this.EncryptKeyLabel.Value = "";
            // 
            // DhcpLabel
            // 
            this.DhcpLabel.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.DhcpLabel.ItemName = "DHCP";
            this.DhcpLabel.ItemWidth = 120;
            this.DhcpLabel.Location = new System.Drawing.Point(1, 117);
            this.DhcpLabel.Margin = new System.Windows.Forms.Padding(1);
            this.DhcpLabel.Name = "DhcpLabel";
            this.DhcpLabel.Size = new System.Drawing.Size(303, 27);
            this.DhcpLabel.TabIndex = 4;
            this.DhcpLabel.Value = "";
            // 
            // IpAddressLabel
            // 
            this.IpAddressLabel.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.IpAddressLabel.ItemName = "IPアドレス";
            this.IpAddressLabel.ItemWidth = 120;
            this.IpAddressLabel.Location = new System.Drawing.Point(1, 146);
            this.IpAddressLabel.Margin = new System.Windows.Forms.Padding(1);
            this.IpAddressLabel.Name = "IpAddressLabel";
            this.IpAddressLabel.Size = new System.Drawing.Size(303, 27);
            this.IpAddressLabel.TabIndex = 6;
            this.IpAddressLabel.Value = "";
            // 
            // SubnetLabel
            // 
            this.SubnetLabel.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.SubnetLabel.ItemName = "サブネットマスク";
            this.SubnetLabel.ItemWidth = 120;
            this.SubnetLabel.Location = new System.Drawing.Point(1, 175);
            this.SubnetLabel.Margin = new System.Windows.Forms.Padding(1);
            this.SubnetLabel.Name = "SubnetLabel";
            this.SubnetLabel.Size = new System.Drawing.Size(303, 27);
            this.SubnetLabel.TabIndex = 7;
            this.SubnetLabel.Value = "";
            // 
            // GatewayLabel
            // 
            this.GatewayLabel.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.GatewayLabel.ItemName = "ゲートウェイ";
            this.GatewayLabel.ItemWidth = 120;
            this.GatewayLabel.Location = new System.Drawing.Point(1, 204);
            this.GatewayLabel.Margin = new System.Windows.Forms.Padding(1);
            this.GatewayLabel.Name = "GatewayLabel";
            this.GatewayLabel.Size = new System.Drawing.Size(303, 27);
            this.GatewayLabel.TabIndex = 8;
            this.GatewayLabel.Value = "";
            // 
            // DnsLabel
            // 
            this.DnsLabel.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.DnsLabel.ItemName = "DNS";
            this.DnsLabel.ItemWidth = 120;
            this.DnsLabel.Location = new System.Drawing.Point(1, 233);
            this.DnsLabel.Margin = new System.Windows.Forms.Padding(1);
            this.DnsLabel.Name = "DnsLabel";
            this.DnsLabel.Size = new System.Drawing.Size(303, 27);
            this.DnsLabel.TabIndex = 9;
            this.DnsLabel.Value = "";
            // 
            // MacLabel
            // 
            this.MacLabel.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.MacLabel.ItemName = "MACアドレス";
            this.MacLabel.ItemWidth = 120;
            this.MacLabel.Location = new System.Drawing.Point(1, 262);
            this.MacLabel.Margin = new System.Windows.Forms.Padding(1);
            this.MacLabel.Name = "MacLabel";
            this.MacLabel.Size = new System.Drawing.Size(303, 27);
            this.MacLabel.TabIndex = 10;
            this.MacLabel.Value = "";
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
            this.panelHeaderLabel1.Size = new System.Drawing.Size(692, 24);
            this.panelHeaderLabel1.TabIndex = 4;
            this.panelHeaderLabel1.Text = "無線LANステータス";
            // 
            // CommWiFiStatusPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelHeaderLabel1);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "CommWiFiStatusPanel";
            this.Size = new System.Drawing.Size(692, 335);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private ItemValueLabel WiFiModeLabel;
        private ItemValueLabel SsidLabel;
        private ItemValueLabel EncryptTypeLabel;
        private ItemValueLabel EncryptKeyLabel;
        private ItemValueLabel DhcpLabel;
        private ItemValueLabel IpAddressLabel;
        private ItemValueLabel SubnetLabel;
        private ItemValueLabel GatewayLabel;
        private ItemValueLabel DnsLabel;
        private ItemValueLabel MacLabel;
        private PanelHeaderLabel panelHeaderLabel1;
    }
}
