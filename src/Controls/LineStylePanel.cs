/*
 * One row of KML line settings. A check box's text is the line's name and its tick sets
 * visibility, and a flat button's back colour is the line colour. A width box is limited to 0–100,
 * and a right-aligned label shows the count. Properties read and write the controls directly,
 * except Count, which also keeps its own value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FenneVan.Controls
{
    /// <summary>
    /// KMLの線1本分の表示・色・幅と、その件数を示すパネル
    /// </summary>
    public class LineStylePanel : UserControl
    {
        private CheckBox VisibleCheck;
        private Button ColorButton;
        private NumericUpDown WidthEdit;
        private Label CountLabel;
        private int _Count;

        public LineStylePanel()
        {
            VisibleCheck = new CheckBox() { Bounds = new Rectangle(0, 2, 170, 24) };
            ColorButton = new Button() { Bounds = new Rectangle(175, 2, 60, 24), FlatStyle = FlatStyle.Flat };
            ColorButton.Click += ColorButton_Click;
            WidthEdit = new NumericUpDown() { Bounds = new Rectangle(240, 2, 50, 24), Minimum = 0, Maximum = 100 };
            CountLabel = new Label() { Bounds = new Rectangle(295, 2, 110, 24), TextAlign = ContentAlignment.MiddleRight };
            Controls.AddRange(new Control[] { VisibleCheck, ColorButton, WidthEdit, CountLabel });
            Size = new Size(407, 28);
        }

        /// <summary>線の名前</summary>
        public string Title
        {
            get => VisibleCheck.Text;
            set => VisibleCheck.Text = value;
        }

        /// <summary>KMLで表示するか</summary>
        public bool Visibility
        {
            get => VisibleCheck.Checked;
            set => VisibleCheck.Checked = value;
        }

        /// <summary>線の色</summary>
        public Color Color
        {
            get => ColorButton.BackColor;
            set => ColorButton.BackColor = value;
        }

        /// <summary>線の幅</summary>
        public int LineWidth
        {
            get => (int)WidthEdit.Value;
            // Out-of-range widths are clamped rather than rejected, since NumericUpDown throws for
            // values outside its limits. For example, 150 becomes 100 and -3 becomes 0.
            set => WidthEdit.Value = Math.Min(Math.Max(value, WidthEdit.Minimum), WidthEdit.Maximum);
        }

        /// <summary>件数</summary>
        public int Count
        {
            get => _Count;
            set
            {
                _Count = value;
                // Shown with group separators, for example 12345 as 12,345 in a culture that uses
                // commas.
                CountLabel.Text = value.ToString("#,0");
            }
        }

        private void ColorButton_Click(object sender, EventArgs e)
        {
            // The dialog opens on the current colour and changes it only when closed with OK.
            using (var dialog = new ColorDialog() { Color = Color })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    Color = dialog.Color;
                }
            }
        }
    }
}
