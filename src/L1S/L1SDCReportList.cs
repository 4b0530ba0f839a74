/*
 * A Windows Forms control that lists DC reports pulled from u-blox receiver data, either live or
 * read from a .ubx file. Ublox_OnUbxMessage takes RXM messages: RAWX updates the receiver time,
 * and SFRBX words are byte-reversed into a subframe that goes through OnRbxSubframe to Add. Add
 * decodes the subframe with L1SMessage, keeps only DC reports, builds a row and puts it through
 * AddItem into the "all" list and, for some reports, a per-category list. The ListView runs in
 * virtual mode and draws rows from whichever category list the combo box has selected, held in
 * DisplayedItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace FenneVan.L1S
{
	/// <summary>
	/// DC報を管理するリストビュー
	/// </summary>
	public class L1SDCReportList : UserControl
	{
		/// <summary>
		/// One combo box entry and its row buffer; the same ListViewItem object can sit in both the
		/// "all" buffer and a category buffer.
		/// </summary>
		public class DisasterType
		{
			public string Name;
			public int ID;
			/// <summary>
			/// Oldest row first, since AddItem trims from index 0 and appends at the end.
			/// </summary>
			public List<ListViewItem> Items = new List<ListViewItem> ();

			public DisasterType (string Name, int Value)
			{
				this.Name = Name;
				this.ID = Value;
			}

			public override string ToString ()
			{
				return Name;
			}
		}

		/// <summary>
		/// The category whose Items list backs the virtual ListView; RetrieveVirtualItem and
		/// AddItem both read it.
		/// </summary>
		DisasterType DisplayedItem;
		private System.ComponentModel.IContainer components;
		private ToolStrip toolStrip1;
		private ToolStripLabel toolStripLabel1;
		private ToolStripComboBox TargetDisasterTypeCombo;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton ShowNewLineButton;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripButton ReadFromFileButton;
		private ListView DcReportList;
		private ColumnHeader RecvTimeColumn;
		private ColumnHeader SatelliteNoColumn;
		private ColumnHeader ReportClassColumn;
		private ColumnHeader DisasterCategoryColumn;
		private ColumnHeader ReportTimeColumn;
		private ColumnHeader InfoTypeColumn;
		/// <summary>
		/// Receiver time from the last RXM-RAWX, or MinValue until one arrives, in which case Add
		/// stamps rows with the PC clock instead.
		/// </summary>
		public DateTime LastRecievedTime = DateTime.MinValue;

		/// <summary>
		/// Keyed by category ID, with -1 for "all"; an empty dictionary means Initialize has not
		/// run yet, which both Load and Add check.
		/// </summary>
		Dictionary<int, DisasterType> Items = new Dictionary<int, DisasterType> ();

		public L1SDCReportList ()
		{
			InitializeComponent ();
		}

		private void L1SDCReportList_Load (object sender, EventArgs e)
		{
			try {
				// Add can run before Load (for example when data is pushed in early), so setup is
				// guarded by the count to avoid adding duplicate keys.
				if (Items.Count == 0) {
					Initialize ();
				}
			} catch (Exception ex) {
				MainForm.ShowError (ex);
			}
		}

		private void Initialize ()
		{
			//ダブルバッファの有効化
			DcReportList.GetType ().InvokeMember (
				"DoubleBuffered",
				System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance |
				System.Reflection.BindingFlags.SetProperty, null,
				DcReportList, new object[] { true });

			// The -1 entry is added before the category codes so every row has somewhere to go
			// even when its category is absent from the definitions.
			Items.Add (-1, new DisasterType ("すべて", -1));
			foreach (string Key in L1SMessage.CodesDefinitionList["JMADC_DisasterCategory"].Keys) {
				string Caption = L1SMessage.CodesDefinitionList["JMADC_DisasterCategory"][Key];
				// Codes are stored as strings; int.Parse throws on a non-numeric key and Load
				// reports that through MainForm.ShowError.
				int DisasterID = int.Parse (Key);
				Items.Add (DisasterID, new DisasterType (Caption, DisasterID));
			}

			foreach (int Key in Items.Keys) {
				TargetDisasterTypeCombo.Items.Add (Items[Key]);
			}
			// Setting the index raises SelectedIndexChanged, which already looks up Items; that
			// works because Items is filled above.
			TargetDisasterTypeCombo.SelectedIndex = 0;
			DisplayedItem = Items[-1];
		}

		public void Ublox_OnUbxMessage (
			object sender,
			byte Class,
			byte ID,
			byte[] Payload,
			byte[] RawData)
		{
			//RXM以外は無視
			if (Class != 0x02) {
				return;
			}

			//ここのTryで例外が発生するとデータ解析エラーになるため、ここでは例外を拾わず詰める
			if (this.InvokeRequired) {
				// Invoke blocks until the UI thread has rerun this handler, so the list and
				// LastRecievedTime are only touched on the UI thread.
				this.Invoke ((MethodInvoker)delegate {
					Ublox_OnUbxMessage (sender, Class, ID, Payload, RawData);
				});
				return;
			}

			switch (ID) {
				case 0x15: //RXM-RAWX
					double RcvTow = BitConverter.ToDouble (Payload, 0);
					// Little-endian 16-bit week, e.g. bytes 0x02,0x00 give week 2.
					int Week = Payload[8] + (Payload[9] << 8);
					DateTime time = new DateTime (1980, 1, 6, 0, 0, 0, DateTimeKind.Utc);
					// Week 2 with RcvTow 3600.7 adds 2*604800+3600 = 1213200 seconds to the GPS
					// epoch; the cast drops the fraction, then the result is converted to local
					// time.
					LastRecievedTime = time.AddSeconds (Week * 7 * 86400 + (int)RcvTow).ToLocalTime ();
					break;

				case 0x13: //RXM-SFRBX
					byte gnssID = Payload[0];
					byte SvID = Payload[1];
					// Data words start at payload offset 8, four bytes each, so NumWords also sets
					// the subframe length.
					int NumWords = Payload[4];
					Byte[] Subframe = new Byte[NumWords * 4];
					for (int i = 0; i < NumWords; i++) {
						int Pos = i * 4;
						int RawPos = Pos + 8;
						// Each word is reversed, so payload bytes 11 22 33 44 become 44 33 22 11
						// in the subframe.
						Subframe[Pos] = Payload[RawPos + 3];
						Subframe[Pos + 1] = Payload[RawPos + 2];
						Subframe[Pos + 2] = Payload[RawPos + 1];
						Subframe[Pos + 3] = Payload[RawPos];
					}
					OnRbxSubframe (gnssID, SvID, Subframe);
					break;
			}
		}

		/// <summary>
		/// SFRBXサブフレームを受信
		/// </summary>
		private void OnRbxSubframe (
			byte GnssID,
			byte SatelliteNo,
			byte[] Message)
		{
			try {
				if (GnssID != 5) { //準天頂以外は無視
					return;
				}

				//メッセージを追加
				Add (GnssID, SatelliteNo, Message);

			} catch (Exception ex) {
				MainForm.ShowError (ex);
			}
		}

		public void Add (byte GnssID, byte SatelliteID, byte[] Message)
		{
			if (Items.Count == 0) {
				Initialize ();
			}

			// Checked again here because Add is public and can be called without passing through
			// OnRbxSubframe.
			if (GnssID != 5) {
				return;
			}

			//メッセージの解読
			L1SMessage msg = new L1SMessage (Message);
			if (!msg.IsSupportedFormat) {
				return;
			}

			//DC報でなければ無視
			if ((msg.Items[1] != 43) && (msg.Items[1] != 44)) {
				return;
			}

			//表示用項目を作成
			ListViewItem item = new ListViewItem ();
			// A new ListViewItem already holds one subitem, so this makes Columns.Count+1 cells,
			// enough to index by any column's Index.
			for (int i = DcReportList.Columns.Count - 1; i >= 0; i--) {
				item.SubItems.Add ("");
			}
			item.SubItems[RecvTimeColumn.Index].Text = ((LastRecievedTime == DateTime.MinValue) ? DateTime.Now : LastRecievedTime).ToString ("yyyy/MM/dd HH:mm:ss");
			item.SubItems[SatelliteNoColumn.Index].Text = ((GnssIDs)GnssID).ToString () + SatelliteID.ToString ();
			item.SubItems[ReportClassColumn.Index].Text = msg.Descriptions[2];
			item.SubItems[DisasterCategoryColumn.Index].Text = msg.Descriptions[3];
			// Items 4 to 7 give month, day, hour and minute, zero-padded: 3,5,14,7 becomes
			// 03月05日14時07分.
			item.SubItems[ReportTimeColumn.Index].Text =
				msg.Items[4].ToString ("00") + "月" +
				msg.Items[5].ToString ("00") + "日" +
				msg.Items[6].ToString ("00") + "時" +
				msg.Items[7].ToString ("00") + "分";
			item.SubItems[InfoTypeColumn.Index].Text = msg.Descriptions[8];
			// The decoded message stays on the row for later use.
			item.Tag = msg;

			//すべて表示用リストへ追加
			AddItem (-1, item);
			//災害種別ごとの表示用リストへ追加
			if (msg.Items[1] == 43) {
				// Only type 43 goes into a category list, keyed by Items[3]; Items must contain
				// that key or the lookup throws, which OnRbxSubframe then reports.
				AddItem ((int)msg.Items[3], item);
			}

		}

		private void AddItem (int ID, ListViewItem item)
		{
			DisasterType Dc = Items[ID];
			// Keeps each buffer at the configured line count: with a limit of 3, [a,b,c] plus d
			// becomes [b,c,d].
			if (Dc.Items.Count >= Program.Config.DcReportOutputLineCount) {
				Dc.Items.RemoveAt (0);
			}

			Dc.Items.Add (item);

			// Rows for a category that is not shown are only stored; the view picks them up when
			// the combo switches to it.
			if (ID == DisplayedItem.ID) {
				try {
					// Errors from resizing the virtual list are swallowed so that one failed
					// redraw does not stop incoming data.
					DcReportList.VirtualListSize = Dc.Items.Count;
					DcReportList.Invalidate ();
				} catch (Exception) { }
				// With the toggle on, the newest row is selected and scrolled into view each time
				// a row arrives.
				if (ShowNewLineButton.Checked) {
					DcReportList.SelectedIndices.Clear ();
					DcReportList.SelectedIndices.Add (Dc.Items.Count - 1);
					DcReportList.EnsureVisible (Dc.Items.Count - 1);
				}
			}
		}

		private void TargetDisasterTypeCombo_SelectedIndexChanged (object sender, EventArgs e)
		{
			try {
				int ID = ((DisasterType)TargetDisasterTypeCombo.SelectedItem).ID;
				DisplayedItem = Items[ID];

				// The virtual size must match the new list's count before redraw, or
				// RetrieveVirtualItem would be asked for indexes from the old list.
				DcReportList.VirtualListSize = DisplayedItem.Items.Count;
				DcReportList.Invalidate ();
			} catch (Exception ex) {
				MainForm.ShowError (ex);
			}
		}

		private void DcReportList_RetrieveVirtualItem (object sender, RetrieveVirtualItemEventArgs e)
		{
			try {
				// An index outside the range gets a placeholder row that shows the count and the
				// asked-for index instead of throwing.
				if (e.ItemIndex < 0 || e.ItemIndex > DisplayedItem.Items.Count) {
					e.Item = new ListViewItem (DisplayedItem.Items.Count.ToString () +
						"に対し" + e.ItemIndex.ToString () + "が指定されました。");
					// The message text fills the first cell, so Columns.Count-1 dashes fill the
					// rest.
					for (int i = 0; i < DcReportList.Columns.Count - 1; i++) {
						e.Item.SubItems.Add ("----");
					}
				} else {
					e.Item = DisplayedItem.Items[e.ItemIndex];
				}
			} catch (Exception ex) {
				MainForm.ShowError (ex);
			}
		}

		private void DcReportList_DoubleClick (object sender, EventArgs e)
		{
			try {
				// MultiSelect is off, so this mostly skips double-clicks that land on no row.
				if (DcReportList.SelectedIndices.Count != 1) {
					return;
				}

				DisasterType Type = (DisasterType)TargetDisasterTypeCombo.SelectedItem;
				int Index = DcReportList.SelectedIndices[0];
				// The detail form gets the selected category's row list and the clicked position
				// within it.
				DcReportDetailForm DetailForm = new DcReportDetailForm (Type.Items, Index);
				DetailForm.CateogryName.Text = Type.Name;
				DetailForm.Show (this);

			} catch (Exception ex) {
				MainForm.ShowError (ex);
			}
		}

		private void ReadFromFileButton_Click (object sender, EventArgs e)
		{
			try {
				OpenFileDialog Dialog = new OpenFileDialog () { Filter = "Ubloxファイル|*.ubx|すべてのファイル|*.*", ShowHelp = false };
				if (Dialog.ShowDialog () == DialogResult.Cancel) {
					return;
				}
				// The same RXM handler is used, so file data goes through exactly the path live
				// data takes, including RAWX time updates.
				FenneVan.Comm.UBloxMessageParser Parser = new FenneVan.Comm.UBloxMessageParser ();
				Parser.OnUbxMessage += new FenneVan.Comm.UBloxMessageParser.UbxMessageDelegate (Ublox_OnUbxMessage);
				// ReadWrite sharing lets a file open that another process still has open for
				// writing.
				using (System.IO.FileStream fs = new System.IO.FileStream (
						Dialog.FileName, System.IO.FileMode.Open,
						System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite)) {
					using (System.IO.BinaryReader br = new System.IO.BinaryReader (fs)) {
						// Reads in 1000-byte chunks until the end; the last chunk may be shorter,
						// and the parser receives the stream as it arrives.
						while (br.BaseStream.Position != br.BaseStream.Length) {
							Parser.Parse (br.ReadBytes (1000));
						}
					}
				}
			} catch (Exception ex) {
				MainForm.ShowError (ex);
			}
		}

		#region コンポーネント デザイナーで生成されたコード

		/// <summary> 
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定して
		/// オーバーライドします。</param>
		protected override void Dispose (bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose ();
			}
			base.Dispose (disposing);
		}

		/// <summary> 
		/// デザイナー サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディターで変更しないでください。
		/// </summary>
		private void InitializeComponent ()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (L1SDCReportList));
			this.toolStrip1 = new System.Windows.Forms.ToolStrip ();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel ();
			this.TargetDisasterTypeCombo = new System.Windows.Forms.ToolStripComboBox ();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator ();
			this.ShowNewLineButton = new System.Windows.Forms.ToolStripButton ();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator ();
			this.ReadFromFileButton = new System.Windows.Forms.ToolStripButton ();
			this.DcReportList = new System.Windows.Forms.ListView ();
			this.RecvTimeColumn = new System.Windows.Forms.ColumnHeader ();
			this.SatelliteNoColumn = new System.Windows.Forms.ColumnHeader ();
			this.ReportClassColumn = new System.Windows.Forms.ColumnHeader ();
			this.DisasterCategoryColumn = new System.Windows.Forms.ColumnHeader ();
			this.ReportTimeColumn = new System.Windows.Forms.ColumnHeader ();
			this.InfoTypeColumn = new System.Windows.Forms.ColumnHeader ();
			this.toolStrip1.SuspendLayout ();
			this.SuspendLayout ();
			// 
			// toolStrip1
			// 
			this.toolStrip1.AutoSize = false;
			this.toolStrip1.Font = new System.Drawing.Font ("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.toolStrip1.Items.AddRange (new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.TargetDisasterTypeCombo,
            this.toolStripSeparator1,
            this.ShowNewLineButton,
            this.toolStripSeparator2,
            this.ReadFromFileButton});
			this.toolStrip1.Location = new System.Drawing.Point (0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size (940, 45);
			this.toolStrip1.TabIndex = 2;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size (150, 42);
			this.toolStripLabel1.Text = "表示対象の災害種別";
			// 
			// TargetDisasterTypeCombo
			// 
			this.TargetDisasterTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.TargetDisasterTypeCombo.Font = new System.Drawing.Font ("Yu Gothic UI", 12F);
			this.TargetDisasterTypeCombo.Name = "TargetDisasterTypeCombo";
			this.TargetDisasterTypeCombo.Size = new System.Drawing.Size (284, 45);
			this.TargetDisasterTypeCombo.SelectedIndexChanged += new System.EventHandler (this.TargetDisasterTypeCombo_SelectedIndexChanged);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size (6, 45);
			// 
			// ShowNewLineButton
			// 
			this.ShowNewLineButton.Checked = true;
			this.ShowNewLineButton.CheckOnClick = true;
			this.ShowNewLineButton.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ShowNewLineButton.Image = ((System.Drawing.Image)(resources.GetObject ("ShowNewLineButton.Image")));
			this.ShowNewLineButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ShowNewLineButton.Name = "ShowNewLineButton";
			this.ShowNewLineButton.Size = new System.Drawing.Size (153, 42);
			this.ShowNewLineButton.Text = "最新行を選択表示";
			this.ShowNewLineButton.ToolTipText = "常に最新行が表示されるようにスクロールを行います";
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size (6, 45);
			// 
			// ReadFromFileButton
			// 
			this.ReadFromFileButton.Image = ((System.Drawing.Image)(resources.GetObject ("ReadFromFileButton.Image")));
			this.ReadFromFileButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ReadFromFileButton.Name = "ReadFromFileButton";
			this.ReadFromFileButton.Size = new System.Drawing.Size (157, 42);
			this.ReadFromFileButton.Text = "ファイルから読み込む";
			this.ReadFromFileButton.Click += new System.EventHandler (this.ReadFromFileButton_Click);
			// 
			// DcReportList
			// 
			this.DcReportList.Columns.AddRange (new System.Windows.Forms.ColumnHeader[] {
            this.RecvTimeColumn,
            this.SatelliteNoColumn,
            this.ReportClassColumn,
            this.DisasterCategoryColumn,
            this.ReportTimeColumn,
            this.InfoTypeColumn});
			this.DcReportList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DcReportList.FullRowSelect = true;
			this.DcReportList.GridLines = true;
			this.DcReportList.HideSelection = false;
			this.DcReportList.Location = new System.Drawing.Point (0, 45);
			this.DcReportList.Margin = new System.Windows.Forms.Padding (4, 5, 4, 5);
			this.DcReportList.MultiSelect = false;
			this.DcReportList.Name = "DcReportList";
			this.DcReportList.Size = new System.Drawing.Size (940, 387);
			this.DcReportList.TabIndex = 3;
			this.DcReportList.UseCompatibleStateImageBehavior = false;
			this.DcReportList.View = System.Windows.Forms.View.Details;
			// In virtual mode rows come only from RetrieveVirtualItem, so VirtualListSize must be
			// kept in step with DisplayedItem.Items.
			this.DcReportList.VirtualMode = true;
			this.DcReportList.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler (this.DcReportList_RetrieveVirtualItem);
			this.DcReportList.DoubleClick += new System.EventHandler (this.DcReportList_DoubleClick);
			// 
			// RecvTimeColumn
			// 
			this.RecvTimeColumn.Text = "受信日時";
			this.RecvTimeColumn.Width = 200;
			// 
			// SatelliteNoColumn
			// 
			this.SatelliteNoColumn.Text = "衛星";
			this.SatelliteNoColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.SatelliteNoColumn.Width = 84;
			// 
			// ReportClassColumn
			// 
			this.ReportClassColumn.Text = "通報区分";
			this.ReportClassColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.ReportClassColumn.Width = 79;
			// 
			// DisasterCategoryColumn
			// 
			this.DisasterCategoryColumn.Text = "災害種別";
			this.DisasterCategoryColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.DisasterCategoryColumn.Width = 171;
			// 
			// ReportTimeColumn
			// 
			this.ReportTimeColumn.Text = "発表時間";
			this.ReportTimeColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.ReportTimeColumn.Width = 180;
			// 
			// InfoTypeColumn
			// 
			this.InfoTypeColumn.Text = "情報形態";
			this.InfoTypeColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.InfoTypeColumn.Width = 110;
			// 
			// L1SDCReportList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF (10F, 20F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add (this.DcReportList);
			this.Controls.Add (this.toolStrip1);
			this.Font = new System.Drawing.Font ("Meiryo UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.Margin = new System.Windows.Forms.Padding (4, 5, 4, 5);
			this.Name = "L1SDCReportList";
			this.Size = new System.Drawing.Size (940, 432);
			this.Load += new System.EventHandler (this.L1SDCReportList_Load);
			this.toolStrip1.ResumeLayout (false);
			this.toolStrip1.PerformLayout ();
			this.ResumeLayout (false);

		}

		#endregion
	}
}
