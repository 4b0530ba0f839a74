namespace FenneVan.CommConfig
{
    partial class CommMeasSatellitePanel
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelHeaderLabel1 = new FenneVan.CommConfig.PanelHeaderLabel(this.components);
            this.GpsCheck = new System.Windows.Forms.CheckBox();
            this.SbasCheck = new System.Windows.Forms.CheckBox();
            this.GalileoCheck = new System.Windows.Forms.CheckBox();
            this.BeiDouCheck = new System.Windows.Forms.CheckBox();
            this.QzssCheck = new System.Windows.Forms.CheckBox();
            this.GlonassCheck = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // panelHeaderLabel1
            // 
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
            this.panelHeaderLabel1.Size = new System.Drawing.Size(497, 24);
            this.panelHeaderLabel1.TabIndex = 0;
            this.panelHeaderLabel1.Text = "測位衛星設定";
            this.panelHeaderLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // GpsCheck
            // 
            this.GpsCheck.AutoSize = true;
            this.GpsCheck.Location = new System.Drawing.Point(15, 38);
            this.GpsCheck.Name = "GpsCheck";
            this.GpsCheck.Size = new System.Drawing.Size(60, 24);
            this.GpsCheck.TabIndex = 1;
            this.GpsCheck.Text = "GPS";
            this.GpsCheck.UseVisualStyleBackColor = true;
            // 
            // SbasCheck
            // 
            this.SbasCheck.AutoSize = true;
            this.SbasCheck.Location = new System.Drawing.Point(100, 38);
            this.SbasCheck.Name = "SbasCheck";
            this.SbasCheck.Size = new System.Drawing.Size(70, 24);
            this.SbasCheck.TabIndex = 1;
            this.SbasCheck.Text = "SBAS";
            this.SbasCheck.UseVisualStyleBackColor = true;
            // 
            // GalileoCheck
            // 
            this.GalileoCheck.AutoSize = true;
            this.GalileoCheck.Location = new System.Drawing.Point(192, 38);
            this.GalileoCheck.Name = "GalileoCheck";
            this.GalileoCheck.Size = new System.Drawing.Size(80, 24);
            this.GalileoCheck.TabIndex = 1;
            this.GalileoCheck.Text = "Galileo";
            this.GalileoCheck.UseVisualStyleBackColor = true;
            // 
            // BeiDouCheck
            // 
            this.BeiDouCheck.AutoSize = true;
            this.BeiDouCheck.Location = new System.Drawing.Point(288, 38);
            this.BeiDouCheck.Name = "BeiDouCheck";
            this.BeiDouCheck.Size = new System.Drawing.Size(84, 24);
            this.BeiDouCheck.TabIndex = 1;
            this.BeiDouCheck.Text = "BeiDou";
            this.BeiDouCheck.UseVisualStyleBackColor = true;
            // 
            // QzssCheck
            // 
            this.QzssCheck.AutoSize = true;
            this.QzssCheck.Location = new System.Drawing.Point(15, 68);
            this.QzssCheck.Name = "QzssCheck";
            this.QzssCheck.Size = new System.Drawing.Size(70, 24);
            this.QzssCheck.TabIndex = 1;
            this.QzssCheck.Text = "QZSS";
            this.QzssCheck.UseVisualStyleBackColor = true;
            // 
            // GlonassCheck
            // 
            this.GlonassCheck.AutoSize = true;
            this.GlonassCheck.Location = new System.Drawing.Point(100, 68);
            this.GlonassCheck.Name = "GlonassCheck";
            this.GlonassCheck.Size = new System.Drawing.Size(104, 24);
            this.GlonassCheck.TabIndex = 1;
            this.GlonassCheck.Text = "GLONASS";
            this.GlonassCheck.UseVisualStyleBackColor = true;
            // 
            // CommMeasSatellitePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.GlonassCheck);
            this.Controls.Add(this.QzssCheck);
            this.Controls.Add(this.BeiDouCheck);
            this.Controls.Add(this.GalileoCheck);
            this.Controls.Add(this.SbasCheck);
            this.Controls.Add(this.GpsCheck);
            this.Controls.Add(this.panelHeaderLabel1);
            this.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "CommMeasSatellitePanel";
            this.Size = new System.Drawing.Size(497, 111);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private PanelHeaderLabel panelHeaderLabel1;
        private System.Windows.Forms.CheckBox GpsCheck;
        private System.Windows.Forms.CheckBox SbasCheck;
        private System.Windows.Forms.CheckBox GalileoCheck;
        private System.Windows.Forms.CheckBox BeiDouCheck;
        private System.Windows.Forms.CheckBox QzssCheck;
        private System.Windows.Forms.CheckBox GlonassCheck;
    }
}
