namespace FenneVan.CommConfig
{
    partial class CommMeasOptions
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
            this.label1 = new System.Windows.Forms.Label();
            this.IntervalEdit = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.HighPrecCheck = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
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
            this.panelHeaderLabel1.Size = new System.Drawing.Size(534, 24);
            this.panelHeaderLabel1.TabIndex = 0;
            this.panelHeaderLabel1.Text = "測位設定";
            this.panelHeaderLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 20);
            this.label1.TabIndex = 1;
            this.label1.Text = "測位間隔";
            // 
            // IntervalEdit
            // 
            this.IntervalEdit.Location = new System.Drawing.Point(91, 37);
            this.IntervalEdit.Name = "IntervalEdit";
            this.IntervalEdit.Size = new System.Drawing.Size(66, 28);
            this.IntervalEdit.TabIndex = 2;
            this.IntervalEdit.Text = "1000";
            this.IntervalEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(163, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 20);
            this.label2.TabIndex = 1;
            this.label2.Text = "ミリ秒";
            // 
            // HighPrecCheck
            // 
            this.HighPrecCheck.AutoSize = true;
            this.HighPrecCheck.Location = new System.Drawing.Point(238, 39);
            this.HighPrecCheck.Name = "HighPrecCheck";
            this.HighPrecCheck.Size = new System.Drawing.Size(154, 24);
            this.HighPrecCheck.TabIndex = 3;
            this.HighPrecCheck.Text = "高精度NMEA出力";
            this.HighPrecCheck.UseVisualStyleBackColor = true;
            // 
            // CommMeasOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.HighPrecCheck);
            this.Controls.Add(this.IntervalEdit);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panelHeaderLabel1);
            this.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "CommMeasOptions";
            this.Size = new System.Drawing.Size(534, 82);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private PanelHeaderLabel panelHeaderLabel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox IntervalEdit;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox HighPrecCheck;
    }
}
