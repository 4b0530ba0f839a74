namespace FenneVan.CommConfig
{
    partial class CommLocHisConfigPanel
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
            this.LocHisHoursEdit = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.UseLocHisCheck = new System.Windows.Forms.CheckBox();
            this.panelHeaderLabel1 = new FenneVan.CommConfig.PanelHeaderLabel(this.components);
            this.SuspendLayout();
            // 
            // LocHisHoursEdit
            // 
            this.LocHisHoursEdit.Location = new System.Drawing.Point(157, 72);
            this.LocHisHoursEdit.Name = "LocHisHoursEdit";
            this.LocHisHoursEdit.Size = new System.Drawing.Size(76, 28);
            this.LocHisHoursEdit.TabIndex = 3;
            this.LocHisHoursEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(239, 75);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 20);
            this.label1.TabIndex = 4;
            this.label1.Text = "時間";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(24, 75);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(73, 20);
            this.label4.TabIndex = 2;
            this.label4.Text = "保存期間";
            // 
            // UseLocHisCheck
            // 
            this.UseLocHisCheck.AutoSize = true;
            this.UseLocHisCheck.Location = new System.Drawing.Point(7, 39);
            this.UseLocHisCheck.Name = "UseLocHisCheck";
            this.UseLocHisCheck.Size = new System.Drawing.Size(194, 24);
            this.UseLocHisCheck.TabIndex = 1;
            this.UseLocHisCheck.Text = "測位結果履歴を保存する";
            this.UseLocHisCheck.UseVisualStyleBackColor = true;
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
            this.panelHeaderLabel1.Size = new System.Drawing.Size(305, 24);
            this.panelHeaderLabel1.TabIndex = 5;
            this.panelHeaderLabel1.Text = "測位結果履歴";
            // 
            // CommLocHisConfigPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelHeaderLabel1);
            this.Controls.Add(this.LocHisHoursEdit);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.UseLocHisCheck);
            this.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "CommLocHisConfigPanel";
            this.Size = new System.Drawing.Size(305, 118);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox LocHisHoursEdit;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox UseLocHisCheck;
        private PanelHeaderLabel panelHeaderLabel1;
    }
}
