/*
 * Panel that lists every GNSS module configuration key from ConfKeys with its ID, name, type,
 * scale, unit and description, plus an editable value column. Get asks CommConfigView to read all
 * listed keys into F9pSettings. The read, write and save completion callbacks then repaint the
 * value column from GetStringValue. Apply collects only edited, non-empty values into
 * F9pNewSettings and starts a write. Both buttons are enabled only while the port is open.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FenneVan.Controls;

namespace FenneVan.CommConfig
{
    /// <summary>
    /// GNSSモジュールのコンフィギュレーションキー一覧パネル。値の列を編集して反映できる。
    /// </summary>
    public class CommF9pConfigPanel : CommConfigPanelBase
    {
        // 値の列の位置
        private const int ValueColumnIndex = 2;

        private PanelHeaderLabel panelHeaderLabel1;
        /// <summary>
        /// Each row's Tag holds the key ID as a uint, and every value lookup casts it back.
        /// </summary>
        private ListViewEx KeyList;
        private Button GetButton;
        private Button SetButton;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommF9pConfigPanel()
        {
            panelHeaderLabel1 = new PanelHeaderLabel() { Text = "GNSSモジュールの設定", Dock = DockStyle.Top, BackColor = SystemColors.ActiveCaption, ForeColor = SystemColors.ActiveCaptionText, MinimumSize = new Size(0, 24), MaximumSize = new Size(0, 24), Height = 24 };
            KeyList = new ListViewEx()
            {
                View = View.Details, FullRowSelect = true, GridLines = true, Dock = DockStyle.Fill,
                EnableAddItems = false, EnableDeleteItems = false, EnableChangeOrderbyDrag = false,
            };
            KeyList.Columns.Add("キーID", 100);
            KeyList.Columns.Add("名前", 260);
            var valueColumn = KeyList.Columns.Add("値", 100);
            KeyList.Columns.Add("型", 90);
            KeyList.Columns.Add("倍率", 60);
            KeyList.Columns.Add("単位", 50);
            KeyList.Columns.Add("説明", 400);
            // Only the value column gets a text-box edit option. Its position, third, must stay in
            // step with ValueColumnIndex.
            KeyList.SetColumnOption(valueColumn, new ListViewEx.ColumnOption(ListViewEx.EditModes.TextBox));
            KeyList.OnError += (s, ex) => MainForm.ShowError(ex);

            var buttons = new FlowLayoutPanel() { Dock = DockStyle.Bottom, Height = 36 };
            GetButton = new Button() { Text = "取得", AutoSize = true, Enabled = false };
            SetButton = new Button() { Text = "反映", AutoSize = true, Enabled = false };
            GetButton.Click += GetButton_Click;
            SetButton.Click += SetButton_Click;
            buttons.Controls.Add(GetButton);
            buttons.Controls.Add(SetButton);

            // 折りたたみ時に見出しだけが残るよう、本体は一つのパネルにまとめる
            var body = new Panel() { Dock = DockStyle.Fill };
            body.Controls.Add(KeyList);
            body.Controls.Add(buttons);
            Controls.Add(body);
            Controls.Add(panelHeaderLabel1);
            Size = new Size(865, 294);

            // キーの一覧を作る
            foreach (var section in ConfKeys.OrderBy(s => s.Key))
            {
                // Rows are ordered by section name, then by numeric key ID. The name is built as
                // CFG-section-item, and the ID is shown as eight hex digits, for example 0x1A
                // becomes 0000001A. The value cell stays empty until a read completes.
                foreach (var item in section.Value.OrderBy(i => i.Value.Key))
                {
                    var key = item.Value;
                    KeyList.Items.Add(new ListViewItem(new[]
                    {
                        key.Key.ToString("X8"), "CFG-" + section.Key + "-" + item.Key, "", key.Type, key.Scale, key.Unit, key.Description
                    }) { Tag = key.Key });
                }
            }
        }

        /// <summary>
        /// ポートが開いている時だけ取得・反映できる
        /// </summary>
        public override void OnPortStateChanged(bool IsOpened)
        {
            GetButton.Enabled = IsOpened;
            SetButton.Enabled = IsOpened;
        }

        /// <summary>
        /// 読み出した値を表示する
        /// </summary>
        public override void OnValueChanged()
        {
            foreach (ListViewItem item in KeyList.Items)
            {
                // A key with no value yet shows as empty: GetStringValue is given an empty
                // default, and a null result is also mapped to empty.
                item.SubItems[ValueColumnIndex].Text = GetStringValue((uint)item.Tag, "") ?? "";
            }
        }

        /// <summary>
        /// The Success flag is not used. After any write or save completes, the whole value column
        /// is refreshed from the stored settings.
        /// </summary>
        public override void OnF9pSettingsChanged(bool Success)
        {
            OnValueChanged();
        }

        public override void OnF9pSettingsSaved(bool Success)
        {
            OnValueChanged();
        }

        /// <summary>
        /// 全てのキーの値を取得する
        /// </summary>
        private void GetButton_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (ListViewItem item in KeyList.Items)
                {
                    // Keys not yet in F9pSettings are added with a null value, so the whole list
                    // is present before the read starts. Keys already present keep their values.
                    if (!F9pSettings.ContainsKey((uint)item.Tag))
                    {
                        F9pSettings[(uint)item.Tag] = null;
                    }
                }
                CommConfigView.instance.StartGetF9pSettings();
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
            }
        }

        /// <summary>
        /// 値を変更したキーだけを反映する
        /// </summary>
        private void SetButton_Click(object sender, EventArgs e)
        {
            try
            {
                F9pNewSettings.Clear();
                foreach (ListViewItem item in KeyList.Items)
                {
                    var value = item.SubItems[ValueColumnIndex].Text.Trim();
                    // A row counts as changed only when its trimmed text is non-empty and differs
                    // from the current string value, so clearing a cell never queues a write.
                    if (value.Length > 0 && value != GetStringValue((uint)item.Tag, ""))
                    {
                        F9pNewSettings[(uint)item.Tag] = value;
                    }
                }
                // With nothing changed, no write is started.
                if (F9pNewSettings.Count == 0)
                {
                    return;
                }
                CommConfigView.instance.StartSetF9pSettings();
            }
            catch (Exception ex)
            {
                MainForm.ShowError(ex);
            }
        }
    }
}
