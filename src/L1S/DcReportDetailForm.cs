/*
 * Shows one DC report from a caller-supplied list of list-view items, with Previous and Next
 * buttons that step through the list. Each item's Tag must hold an L1SMessage. ShowItem formats it
 * with L1SDcReportDisplay.Create and updates the position label and the button states. Index
 * tracks the shown item so the buttons can step from it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FenneVan.L1S
{
	/// <summary>
	/// DC報の詳細を表示するウィンドウ。渡された一覧の前後の報へ移動できる。
	/// </summary>
	public class DcReportDetailForm : Form
	{
		/// <summary>
		/// 災害種別名
		/// </summary>
		public Label CateogryName;
		private TextBox ReportText;
		private Button PrevButton;
		private Button NextButton;
		private Label PositionLabel;

		private readonly List<ListViewItem> Items;
		private int Index;

		public DcReportDetailForm (List<ListViewItem> items, int index)
		{
			Items = items;
			Index = index;

			Text = "DC報の詳細";
			ClientSize = new Size (560, 420);
			CateogryName = new Label () { Bounds = new Rectangle (10, 10, 300, 24), Font = new Font (Font.FontFamily, 12F, FontStyle.Bold) };
			PositionLabel = new Label () { Bounds = new Rectangle (320, 10, 230, 24), TextAlign = ContentAlignment.MiddleRight, Anchor = AnchorStyles.Top | AnchorStyles.Right };
			ReportText = new TextBox () {
				Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Bounds = new Rectangle (10, 40, 540, 330),
				Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
			};
			PrevButton = new Button () { Text = "前へ", Bounds = new Rectangle (10, 380, 100, 30), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
			NextButton = new Button () { Text = "次へ", Bounds = new Rectangle (450, 380, 100, 30), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			PrevButton.Click += (s, e) => ShowItem (Index - 1);
			NextButton.Click += (s, e) => ShowItem (Index + 1);
			Controls.AddRange (new Control[] { CateogryName, PositionLabel, ReportText, PrevButton, NextButton });

			// Called last because ShowItem writes to the controls created above.
			ShowItem (index);
		}

		/// <summary>
		/// 指定した位置の報を表示する
		/// </summary>
		private void ShowItem (int index)
		{
			try {
				// Out-of-range indexes are ignored and leave Index unchanged.
				if (index < 0 || index >= Items.Count) {
					return;
				}
				Index = index;
				L1SMessage Message = (L1SMessage)Items[index].Tag;
				ReportText.Text = L1SDcReportDisplay.Create (Message);
				ReportText.SelectionStart = 0;
				// The position is one-based: with three items and index 2, the label reads 3 / 3
				// and Next is disabled.
				PositionLabel.Text = $"{index + 1} / {Items.Count}";
				PrevButton.Enabled = index > 0;
				NextButton.Enabled = index < Items.Count - 1;
			} catch (Exception ex) {
				// Any failure, such as a Tag of another type, is reported here instead of being
				// thrown out of the click handler.
				MainForm.ShowError (ex);
			}
		}
	}
}
