namespace FenneVan.CommConfig
{
    partial class CommMeasModePanel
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
            this.PortableRadio = new System.Windows.Forms.RadioButton();
            this.StationaryRadio = new System.Windows.Forms.RadioButton();
            this.PedestrainRadio = new System.Windows.Forms.RadioButton();
            this.AutomotiveRadio = new System.Windows.Forms.RadioButton();
            this.SeaRadio = new System.Windows.Forms.RadioButton();
            this.Air1gRadio = new System.Windows.Forms.RadioButton();
            this.Air2gRadio = new System.Windows.Forms.RadioButton();
            this.Air4gRadio = new System.Windows.Forms.RadioButton();
            this.WristRadio = new System.Windows.Forms.RadioButton();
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
            this.panelHeaderLabel1.Size = new System.Drawing.Size(605, 24);
            this.panelHeaderLabel1.TabIndex = 0;
            this.panelHeaderLabel1.Text = "測位モード設定";
            this.panelHeaderLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PortableRadio
            // 
            this.PortableRadio.AutoSize = true;
            this.PortableRadio.Location = new System.Drawing.Point(15, 39);
            this.PortableRadio.Name = "PortableRadio";
            this.PortableRadio.Size = new System.Drawing.Size(89, 24);
            this.PortableRadio.TabIndex = 9;
            this.PortableRadio.TabStop = true;
            this.PortableRadio.Text = "ポータブル";
            this.PortableRadio.UseVisualStyleBackColor = true;
            // 
            // StationaryRadio
            // 
            this.StationaryRadio.AutoSize = true;
            this.StationaryRadio.Location = new System.Drawing.Point(116, 39);
            this.StationaryRadio.Name = "StationaryRadio";
            this.StationaryRadio.Size = new System.Drawing.Size(75, 24);
            this.StationaryRadio.TabIndex = 10;
            this.StationaryRadio.TabStop = true;
            this.StationaryRadio.Text = "静止物";
            this.StationaryRadio.UseVisualStyleBackColor = true;
            // 
            // PedestrainRadio
            // 
            this.PedestrainRadio.AutoSize = true;
            this.PedestrainRadio.Location = new System.Drawing.Point(217, 39);
            this.PedestrainRadio.Name = "PedestrainRadio";
            this.PedestrainRadio.Size = new System.Drawing.Size(75, 24);
            this.PedestrainRadio.TabIndex = 11;
            this.PedestrainRadio.TabStop = true;
            this.PedestrainRadio.Text = "歩行者";
            this.PedestrainRadio.UseVisualStyleBackColor = true;
            // 
            // AutomotiveRadio
            // 
            this.AutomotiveRadio.AutoSize = true;
            this.AutomotiveRadio.Location = new System.Drawing.Point(318, 39);
            this.AutomotiveRadio.Name = "AutomotiveRadio";
            this.AutomotiveRadio.Size = new System.Drawing.Size(59, 24);
            this.AutomotiveRadio.TabIndex = 12;
            this.AutomotiveRadio.TabStop = true;
            this.AutomotiveRadio.Text = "車両";
            this.AutomotiveRadio.UseVisualStyleBackColor = true;
            // 
            // SeaRadio
            // 
            this.SeaRadio.AutoSize = true;
            this.SeaRadio.Location = new System.Drawing.Point(404, 39);
            this.SeaRadio.Name = "SeaRadio";
            this.SeaRadio.Size = new System.Drawing.Size(59, 24);
            this.SeaRadio.TabIndex = 13;
            this.SeaRadio.TabStop = true;
            this.SeaRadio.Text = "海上";
            this.SeaRadio.UseVisualStyleBackColor = true;
            // 
            // Air1gRadio
            // 
            this.Air1gRadio.AutoSize = true;
            this.Air1gRadio.Location = new System.Drawing.Point(15, 69);
            this.Air1gRadio.Name = "Air1gRadio";
            this.Air1gRadio.Size = new System.Drawing.Size(95, 24);
            this.Air1gRadio.TabIndex = 14;
            this.Air1gRadio.TabStop = true;
            this.Air1gRadio.Text = "空中(1G)";
            this.Air1gRadio.UseVisualStyleBackColor = true;
            // 
            // Air2gRadio
            // 
            this.Air2gRadio.AutoSize = true;
            this.Air2gRadio.Location = new System.Drawing.Point(116, 69);
            this.Air2gRadio.Name = "Air2gRadio";
            this.Air2gRadio.Size = new System.Drawing.Size(95, 24);
            this.Air2gRadio.TabIndex = 15;
            this.Air2gRadio.TabStop = true;
            this.Air2gRadio.Text = "空中(2G)";
            this.Air2gRadio.UseVisualStyleBackColor = true;
            // 
            // Air4gRadio
            // 
            this.Air4gRadio.AutoSize = true;
            this.Air4gRadio.Location = new System.Drawing.Point(217, 69);
            this.Air4gRadio.Name = "Air4gRadio";
            this.Air4gRadio.Size = new System.Drawing.Size(95, 24);
            this.Air4gRadio.TabIndex = 16;
            this.Air4gRadio.TabStop = true;
            this.Air4gRadio.Text = "空中(4G)";
            this.Air4gRadio.UseVisualStyleBackColor = true;
            // 
            // WristRadio
            // 
            this.WristRadio.AutoSize = true;
            this.WristRadio.Location = new System.Drawing.Point(318, 69);
            this.WristRadio.Name = "WristRadio";
            this.WristRadio.Size = new System.Drawing.Size(75, 24);
            this.WristRadio.TabIndex = 17;
            this.WristRadio.TabStop = true;
            this.WristRadio.Text = "腕時計";
            this.WristRadio.UseVisualStyleBackColor = true;
            // 
            // CommMeasModePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.PortableRadio);
            this.Controls.Add(this.StationaryRadio);
            this.Controls.Add(this.PedestrainRadio);
            this.Controls.Add(this.AutomotiveRadio);
            this.Controls.Add(this.SeaRadio);
            this.Controls.Add(this.Air1gRadio);
            this.Controls.Add(this.Air2gRadio);
            this.Controls.Add(this.Air4gRadio);
            this.Controls.Add(this.WristRadio);
            this.Controls.Add(this.panelHeaderLabel1);
            this.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "CommMeasModePanel";
            this.Size = new System.Drawing.Size(605, 116);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private PanelHeaderLabel panelHeaderLabel1;
        private System.Windows.Forms.RadioButton PortableRadio;
        private System.Windows.Forms.RadioButton StationaryRadio;
        private System.Windows.Forms.RadioButton PedestrainRadio;
        private System.Windows.Forms.RadioButton AutomotiveRadio;
        private System.Windows.Forms.RadioButton SeaRadio;
        private System.Windows.Forms.RadioButton Air1gRadio;
        private System.Windows.Forms.RadioButton Air2gRadio;
        private System.Windows.Forms.RadioButton Air4gRadio;
        private System.Windows.Forms.RadioButton WristRadio;
    }
}
