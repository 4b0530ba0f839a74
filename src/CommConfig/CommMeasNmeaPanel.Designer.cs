namespace FenneVan.CommConfig
{
    partial class CommMeasNmeaPanel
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
            this.NmeaCheckList = new FenneVan.Controls.MyCheckedListBox();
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
            this.panelHeaderLabel1.Size = new System.Drawing.Size(700, 24);
            this.panelHeaderLabel1.TabIndex = 0;
            this.panelHeaderLabel1.Text = "出力NMEA設定";
            this.panelHeaderLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // NmeaCheckList
            // 
            this.NmeaCheckList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.NmeaCheckList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.NmeaCheckList.CheckOnClick = true;
            this.NmeaCheckList.ColumnWidth = 350;
            this.NmeaCheckList.FormattingEnabled = true;
            this.NmeaCheckList.Location = new System.Drawing.Point(14, 27);
            this.NmeaCheckList.MultiColumn = true;
            this.NmeaCheckList.Name = "NmeaCheckList";
            this.NmeaCheckList.Size = new System.Drawing.Size(683, 180);
            this.NmeaCheckList.TabIndex = 1;
            // 
            // CommMeasNmeaPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.NmeaCheckList);
            this.Controls.Add(this.panelHeaderLabel1);
            this.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "CommMeasNmeaPanel";
            this.Size = new System.Drawing.Size(700, 215);
            this.ResumeLayout(false);

        }

        #endregion

        private PanelHeaderLabel panelHeaderLabel1;
        private FenneVan.Controls.MyCheckedListBox NmeaCheckList;
    }
}
