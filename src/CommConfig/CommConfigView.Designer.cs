namespace FenneVan.CommConfig
{
    partial class CommConfigView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommConfigView));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.ExpandButton = new System.Windows.Forms.ToolStripButton();
            this.CollapseButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.PortList = new System.Windows.Forms.ToolStripComboBox();
            this.ShowHelpButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.GetConfigButton = new System.Windows.Forms.ToolStripButton();
            this.SetConfigButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.ResetButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.OpenFileButton = new System.Windows.Forms.ToolStripButton();
            this.SaveFileButton = new System.Windows.Forms.ToolStripButton();
            this.OwnerPanel = new CommConfigPanel();
            this.DumpPanel = new CommDumpPanel();
            this.commLocClientPanel1 = new CommLocClientPanel();
            this.commF9pConfigPanel1 = new CommF9pConfigPanel();
            this.commLocHisConfigPanel1 = new CommLocHisConfigPanel();
            this.commSdLoggingConfigPanel1 = new CommSdLoggingConfigPanel();
            this.commRtkConfigPanel1 = new CommRtkConfigPanel();
            this.commTransConfigPanel1 = new CommTransConfigPanel();
            this.commWiFiConfigPanel1 = new CommWiFiConfigPanel();
            this.commMeasNmeaPanel1 = new CommMeasNmeaPanel();
            this.commMeasOptions1 = new CommMeasOptions();
            this.commMeasSatellitePanel1 = new CommMeasSatellitePanel();
            this.commMeasModePanel1 = new CommMeasModePanel();
            this.commWiFiStatusPanel1 = new CommWiFiStatusPanel();
            this.commGeneralConfigPanel1 = new CommGeneralConfigPanel();
            this.toolStrip1.SuspendLayout();
            this.OwnerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.Font = new System.Drawing.Font("Yu Gothic UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ExpandButton,
            this.CollapseButton,
            this.toolStripSeparator4,
            this.toolStripLabel1,
            this.PortList,
            this.ShowHelpButton,
            this.toolStripSeparator1,
            this.GetConfigButton,
            this.SetConfigButton,
            this.toolStripSeparator3,
            this.ResetButton,
            this.toolStripSeparator2,
            this.OpenFileButton,
            this.SaveFileButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(882, 44);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // ExpandButton
            // 
            this.ExpandButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ExpandButton.Image = ((System.Drawing.Image)(resources.GetObject("ExpandButton.Image")));
            this.ExpandButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExpandButton.Name = "ExpandButton";
            this.ExpandButton.Size = new System.Drawing.Size(23, 41);
            this.ExpandButton.Text = "すべての設定パネルを開きます。";
            this.ExpandButton.Click += new System.EventHandler(this.ExpandButton_Click);
            // 
            // CollapseButton
            // 
            this.CollapseButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.CollapseButton.Image = ((System.Drawing.Image)(resources.GetObject("CollapseButton.Image")));
            this.CollapseButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CollapseButton.Name = "CollapseButton";
            this.CollapseButton.Size = new System.Drawing.Size(23, 41);
            this.CollapseButton.Text = "すべての設定パネルを閉じます。";
            this.CollapseButton.Click += new System.EventHandler(this.CollapseButton_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 44);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(74, 41);
            this.toolStripLabel1.Text = "接続先：";
            // 
            // PortList
            // 
            this.PortList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PortList.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.PortList.Font = new System.Drawing.Font("Yu Gothic UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.PortList.Name = "PortList";
            this.PortList.Size = new System.Drawing.Size(90, 44);
            this.PortList.ToolTipText = "この接続先はQZNEOの予備端子とPCをUSBケーブルで接続した際のポートとなります。";
            this.PortList.DropDown += new System.EventHandler(this.PortList_DropDown);
            this.PortList.SelectedIndexChanged += new System.EventHandler(this.PortList_SelectedIndexChanged);
            // 
            // ShowHelpButton
            // 
            this.ShowHelpButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ShowHelpButton.Image = ((System.Drawing.Image)(resources.GetObject("ShowHelpButton.Image")));
            this.ShowHelpButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ShowHelpButton.Name = "ShowHelpButton";
            this.ShowHelpButton.Size = new System.Drawing.Size(23, 41);
            this.ShowHelpButton.Text = "toolStripButton1";
            this.ShowHelpButton.Click += new System.EventHandler(this.ShowHelpButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 44);
            // 
            // GetConfigButton
            // 
            this.GetConfigButton.Image = ((System.Drawing.Image)(resources.GetObject("GetConfigButton.Image")));
            this.GetConfigButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GetConfigButton.Name = "GetConfigButton";
            this.GetConfigButton.Size = new System.Drawing.Size(106, 41);
            this.GetConfigButton.Text = "設定を取得";
            this.GetConfigButton.Click += new System.EventHandler(this.GetConfigButton_Click);
            // 
            // SetConfigButton
            // 
            this.SetConfigButton.Image = ((System.Drawing.Image)(resources.GetObject("SetConfigButton.Image")));
            this.SetConfigButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SetConfigButton.Name = "SetConfigButton";
            this.SetConfigButton.Size = new System.Drawing.Size(106, 41);
            this.SetConfigButton.Text = "設定を反映";
            this.SetConfigButton.Click += new System.EventHandler(this.SetConfigButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 44);
            // 
            // ResetButton
            // 
            this.ResetButton.Image = ((System.Drawing.Image)(resources.GetObject("ResetButton.Image")));
            this.ResetButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ResetButton.Name = "ResetButton";
            this.ResetButton.Size = new System.Drawing.Size(78, 41);
            this.ResetButton.Text = "再起動";
            this.ResetButton.Click += new System.EventHandler(this.ResetButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 44);
            // 
            // OpenFileButton
            // 
            this.OpenFileButton.Image = ((System.Drawing.Image)(resources.GetObject("OpenFileButton.Image")));
            this.OpenFileButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.OpenFileButton.Name = "OpenFileButton";
            this.OpenFileButton.Size = new System.Drawing.Size(145, 41);
            this.OpenFileButton.Text = "設定ファイルを開く";
            this.OpenFileButton.ToolTipText = "設定ファイルを開く";
            this.OpenFileButton.Click += new System.EventHandler(this.OpenFileButton_Click);
            // 
            // SaveFileButton
            // 
            this.SaveFileButton.Image = ((System.Drawing.Image)(resources.GetObject("SaveFileButton.Image")));
            this.SaveFileButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SaveFileButton.Name = "SaveFileButton";
            this.SaveFileButton.Size = new System.Drawing.Size(152, 41);
            this.SaveFileButton.Text = "設定ファイルへ保存";
            this.SaveFileButton.ToolTipText = "設定ファイルへ保存する";
            this.SaveFileButton.Click += new System.EventHandler(this.SaveFileButton_Click);
            // 
            // OwnerPanel
            // 
            this.OwnerPanel.AutoScroll = true;
            this.OwnerPanel.AutoSize = true;
            this.OwnerPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.OwnerPanel.Controls.Add(this.DumpPanel);
            this.OwnerPanel.Controls.Add(this.commLocClientPanel1);
            this.OwnerPanel.Controls.Add(this.commF9pConfigPanel1);
            this.OwnerPanel.Controls.Add(this.commLocHisConfigPanel1);
            this.OwnerPanel.Controls.Add(this.commSdLoggingConfigPanel1);
            this.OwnerPanel.Controls.Add(this.commRtkConfigPanel1);
            this.OwnerPanel.Controls.Add(this.commTransConfigPanel1);
            this.OwnerPanel.Controls.Add(this.commWiFiConfigPanel1);
            this.OwnerPanel.Controls.Add(this.commMeasNmeaPanel1);
            this.OwnerPanel.Controls.Add(this.commMeasOptions1);
            this.OwnerPanel.Controls.Add(this.commMeasSatellitePanel1);
            this.OwnerPanel.Controls.Add(this.commMeasModePanel1);
            this.OwnerPanel.Controls.Add(this.commWiFiStatusPanel1);
            this.OwnerPanel.Controls.Add(this.commGeneralConfigPanel1);
            this.OwnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OwnerPanel.Location = new System.Drawing.Point(0, 44);
            this.OwnerPanel.Name = "OwnerPanel";
            this.OwnerPanel.Size = new System.Drawing.Size(882, 508);
            this.OwnerPanel.TabIndex = 1;
            // 
            // DumpPanel
            // 
            this.DumpPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.DumpPanel.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.DumpPanel.Location = new System.Drawing.Point(0, 2417);
            this.DumpPanel.Margin = new System.Windows.Forms.Padding(4);
            this.DumpPanel.Name = "DumpPanel";
            this.DumpPanel.Size = new System.Drawing.Size(865, 400);
            this.DumpPanel.TabIndex = 11;
            // 
            // commLocClientPanel1
            // 
            this.commLocClientPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.commLocClientPanel1.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.commLocClientPanel1.Location = new System.Drawing.Point(0, 2264);
            this.commLocClientPanel1.Margin = new System.Windows.Forms.Padding(5);
            this.commLocClientPanel1.Name = "commLocClientPanel1";
            this.commLocClientPanel1.Size = new System.Drawing.Size(865, 153);
            this.commLocClientPanel1.TabIndex = 18;
            // 
            // commF9pConfigPanel1
            // 
            this.commF9pConfigPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.commF9pConfigPanel1.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.commF9pConfigPanel1.Location = new System.Drawing.Point(0, 1970);
            this.commF9pConfigPanel1.Margin = new System.Windows.Forms.Padding(4);
            this.commF9pConfigPanel1.Name = "commF9pConfigPanel1";
            this.commF9pConfigPanel1.Size = new System.Drawing.Size(865, 294);
            this.commF9pConfigPanel1.TabIndex = 10;
            // 
            // commLocHisConfigPanel1
            // 
            this.commLocHisConfigPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.commLocHisConfigPanel1.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.commLocHisConfigPanel1.Location = new System.Drawing.Point(0, 1857);
            this.commLocHisConfigPanel1.Margin = new System.Windows.Forms.Padding(4);
            this.commLocHisConfigPanel1.Name = "commLocHisConfigPanel1";
            this.commLocHisConfigPanel1.Size = new System.Drawing.Size(865, 113);
            this.commLocHisConfigPanel1.TabIndex = 9;
            // 
            // commSdLoggingConfigPanel1
            // 
            this.commSdLoggingConfigPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.commSdLoggingConfigPanel1.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.commSdLoggingConfigPanel1.Location = new System.Drawing.Point(0, 1745);
            this.commSdLoggingConfigPanel1.Margin = new System.Windows.Forms.Padding(4);
            this.commSdLoggingConfigPanel1.Name = "commSdLoggingConfigPanel1";
            this.commSdLoggingConfigPanel1.Size = new System.Drawing.Size(865, 112);
            this.commSdLoggingConfigPanel1.TabIndex = 8;
            // 
            // commRtkConfigPanel1
            // 
            this.commRtkConfigPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.commRtkConfigPanel1.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.commRtkConfigPanel1.Location = new System.Drawing.Point(0, 1389);
            this.commRtkConfigPanel1.Margin = new System.Windows.Forms.Padding(5);
            this.commRtkConfigPanel1.Name = "commRtkConfigPanel1";
            this.commRtkConfigPanel1.Size = new System.Drawing.Size(865, 356);
            this.commRtkConfigPanel1.TabIndex = 17;
            // 
            // commTransConfigPanel1
            // 
            this.commTransConfigPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.commTransConfigPanel1.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.commTransConfigPanel1.Location = new System.Drawing.Point(0, 1059);
            this.commTransConfigPanel1.Margin = new System.Windows.Forms.Padding(4);
            this.commTransConfigPanel1.Name = "commTransConfigPanel1";
            this.commTransConfigPanel1.Size = new System.Drawing.Size(865, 330);
            this.commTransConfigPanel1.TabIndex = 7;
            // 
            // commWiFiConfigPanel1
            // 
            this.commWiFiConfigPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.commWiFiConfigPanel1.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.commWiFiConfigPanel1.Location = new System.Drawing.Point(0, 840);
            this.commWiFiConfigPanel1.Margin = new System.Windows.Forms.Padding(4);
            this.commWiFiConfigPanel1.Name = "commWiFiConfigPanel1";
            this.commWiFiConfigPanel1.Size = new System.Drawing.Size(865, 219);
            this.commWiFiConfigPanel1.TabIndex = 6;
            // 
            // commMeasNmeaPanel1
            // 
            this.commMeasNmeaPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.commMeasNmeaPanel1.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.commMeasNmeaPanel1.Location = new System.Drawing.Point(0, 553);
            this.commMeasNmeaPanel1.Margin = new System.Windows.Forms.Padding(4);
            this.commMeasNmeaPanel1.Name = "commMeasNmeaPanel1";
            this.commMeasNmeaPanel1.Size = new System.Drawing.Size(865, 287);
            this.commMeasNmeaPanel1.TabIndex = 15;
            // 
            // commMeasOptions1
            // 
            this.commMeasOptions1.Dock = System.Windows.Forms.DockStyle.Top;
            this.commMeasOptions1.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.commMeasOptions1.Location = new System.Drawing.Point(0, 473);
            this.commMeasOptions1.Margin = new System.Windows.Forms.Padding(4);
            this.commMeasOptions1.Name = "commMeasOptions1";
            this.commMeasOptions1.Size = new System.Drawing.Size(865, 80);
            this.commMeasOptions1.TabIndex = 16;
            // 
            // commMeasSatellitePanel1
            // 
            this.commMeasSatellitePanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.commMeasSatellitePanel1.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.commMeasSatellitePanel1.Location = new System.Drawing.Point(0, 369);
            this.commMeasSatellitePanel1.Margin = new System.Windows.Forms.Padding(4);
            this.commMeasSatellitePanel1.Name = "commMeasSatellitePanel1";
            this.commMeasSatellitePanel1.Size = new System.Drawing.Size(865, 104);
            this.commMeasSatellitePanel1.TabIndex = 14;
            // 
            // commMeasModePanel1
            // 
            this.commMeasModePanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.commMeasModePanel1.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.commMeasModePanel1.Location = new System.Drawing.Point(0, 257);
            this.commMeasModePanel1.Margin = new System.Windows.Forms.Padding(4);
            this.commMeasModePanel1.Name = "commMeasModePanel1";
            this.commMeasModePanel1.Size = new System.Drawing.Size(865, 112);
            this.commMeasModePanel1.TabIndex = 13;
            // 
            // commWiFiStatusPanel1
            // 
            this.commWiFiStatusPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.commWiFiStatusPanel1.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.commWiFiStatusPanel1.Location = new System.Drawing.Point(0, 72);
            this.commWiFiStatusPanel1.Margin = new System.Windows.Forms.Padding(4);
            this.commWiFiStatusPanel1.Name = "commWiFiStatusPanel1";
            this.commWiFiStatusPanel1.Size = new System.Drawing.Size(865, 185);
            this.commWiFiStatusPanel1.TabIndex = 0;
            // 
            // commGeneralConfigPanel1
            // 
            this.commGeneralConfigPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.commGeneralConfigPanel1.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.commGeneralConfigPanel1.Location = new System.Drawing.Point(0, 0);
            this.commGeneralConfigPanel1.Margin = new System.Windows.Forms.Padding(4);
            this.commGeneralConfigPanel1.Name = "commGeneralConfigPanel1";
            this.commGeneralConfigPanel1.Size = new System.Drawing.Size(865, 72);
            this.commGeneralConfigPanel1.TabIndex = 12;
            // 
            // CommConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.OwnerPanel);
            this.Controls.Add(this.toolStrip1);
            this.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "CommConfigView";
            this.Size = new System.Drawing.Size(882, 552);
            this.Load += new System.EventHandler(this.CommConfigView_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.OwnerPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripComboBox PortList;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton GetConfigButton;
        private System.Windows.Forms.ToolStripButton SetConfigButton;
        private CommConfigPanel OwnerPanel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton OpenFileButton;
        private System.Windows.Forms.ToolStripButton SaveFileButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton ResetButton;
        private CommF9pConfigPanel commF9pConfigPanel1;
        private CommLocHisConfigPanel commLocHisConfigPanel1;
        private CommSdLoggingConfigPanel commSdLoggingConfigPanel1;
        private CommTransConfigPanel commTransConfigPanel1;
        private CommWiFiConfigPanel commWiFiConfigPanel1;
        private CommWiFiStatusPanel commWiFiStatusPanel1;
        private CommDumpPanel DumpPanel;
        private CommGeneralConfigPanel commGeneralConfigPanel1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private CommMeasModePanel commMeasModePanel1;
        private CommMeasOptions commMeasOptions1;
        private CommMeasNmeaPanel commMeasNmeaPanel1;
        private CommMeasSatellitePanel commMeasSatellitePanel1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton CollapseButton;
        private System.Windows.Forms.ToolStripButton ExpandButton;
        private CommRtkConfigPanel commRtkConfigPanel1;
        private System.Windows.Forms.ToolStripButton ShowHelpButton;
        private CommLocClientPanel commLocClientPanel1;
    }
}
