/*
 * Pairs a caption with a value in one row: a label docked left shows ItemName, and a borderless,
 * read-only, multiline TextBox fills the remaining width with Value, so the value text can be
 * selected but not edited.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace FenneVan.CommConfig
{
    /// <summary>
    /// 項目名と値表示のパネル
    /// </summary>
    public class ItemValueLabel : UserControl
    {
        /// <summary>
        /// 項目名ラベルの文字列
        /// </summary>
        public string ItemName
        {
            get => ItemLabel.Text;
            set => ItemLabel.Text = value;
        }

        /// <summary>
        /// 値ラベルの文字列
        /// </summary>
        public string Value
        {
            get => ValueLabel.Text;
            set => ValueLabel.Text = value;
        }

        /// <summary>
        /// 項目名の表示幅
        /// </summary>
        public int ItemWidth
        {
            // Widening the caption narrows the value box, since the box fills whatever width is
            // left.
            get => ItemLabel.Width;
            set => ItemLabel.Width = value;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ItemValueLabel()
        {
            InitializeComponent();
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
        /// ValueLabel is added before ItemLabel, so the fill-docked box is laid out last and takes
        /// only the space the left-docked caption leaves.
        /// </summary>
        private void InitializeComponent()
        {
            this.ItemLabel = new System.Windows.Forms.Label();
            this.ValueLabel = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // ItemLabel
            // 
            this.ItemLabel.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.ItemLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this.ItemLabel.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.ItemLabel.Location = new System.Drawing.Point(0, 0);
            this.ItemLabel.Name = "ItemLabel";
            this.ItemLabel.Size = new System.Drawing.Size(131, 39);
            this.ItemLabel.TabIndex = 0;
            this.ItemLabel.Text = "label1";
            this.ItemLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ValueLabel
            // 
            this.ValueLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ValueLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ValueLabel.Location = new System.Drawing.Point(131, 0);
            this.ValueLabel.Multiline = true;
            this.ValueLabel.Name = "ValueLabel";
            this.ValueLabel.ReadOnly = true;
            this.ValueLabel.Size = new System.Drawing.Size(208, 39);
            this.ValueLabel.TabIndex = 1;
            // 
            // ItemValueLabel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ValueLabel);
            this.Controls.Add(this.ItemLabel);
            this.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "ItemValueLabel";
            this.Size = new System.Drawing.Size(339, 39);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label ItemLabel;
        private System.Windows.Forms.TextBox ValueLabel;
    }
}
