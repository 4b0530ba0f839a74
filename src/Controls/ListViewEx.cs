/*
 * Extends ListView with in-place cell editing, clipboard and key shortcuts, drag reordering,
 * delayed selection notice, text search, per-item tooltips, columns and rows built from an
 * object's properties, and nested update suspension. Editing works through ColumnOptions, which
 * maps a header to an EditModes value: StartEdit lays the shared TextBox or ComboBox over a cell
 * and records EditingMode, EditingRow and EditingColumn. EndEdit reads that state, raises
 * OnEditCompleted, writes the text back and resets the state to None and -1. Tab, F2, double-click
 * and AddNewItem all reach an editable cell through MoveNext or MovePrev. Exceptions caught in the
 * event handlers go to NotifyError.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using FenneVan.Controls;

namespace FenneVan.Controls
{
    public class ListViewEx : ListView
    {


        /// <summary>
        /// When false, ListViewEx_KeyDown returns at once, so Insert, Delete and F3 are ignored
        /// along with the Ctrl shortcuts; the public methods can still be called directly.
        /// </summary>
        public bool EnableClipboardByShortCutKey { get; set; } = true;
        /// <summary>
        /// PasteItems and AddNewItem check this themselves too, so calling them from code also does
        /// nothing while it is false.
        /// </summary>
        public bool EnableAddItems { get; set; } = true;
        public bool EnableDeleteItems { get; set; } = true;
        /// <summary>
        /// Read only by the plain Delete key; Ctrl+X always deletes without asking.
        /// </summary>
        public bool ConfirmToDelete { get; set; } = true;
        /// <summary>
        /// Checked only when a drag starts; a drop begun elsewhere is still handled.
        /// </summary>
        public bool EnableChangeOrderbyDrag { get; set; } = true;
        /// <summary>
        /// Copied into the timer's Interval on every selection change, so a new value applies from
        /// the next change.
        /// </summary>
        public int DelayedSelectChangeTime { get; set; } = 200;



        /// <summary>
        /// The two editors are single instances reused for every cell. Parenting them to the list
        /// lets subitem bounds, which are in list client coordinates, be used directly as their
        /// Bounds.
        /// </summary>
        readonly TextBox EditTextBox = new TextBox();
        readonly ComboBox EditComboBox = new ComboBox();
        readonly Timer DelayNotifyTimer = new Timer();
        /// <summary>
        /// One search window kept for the control's lifetime; its FindString and IgnoreCase also
        /// feed F3 and Shift+F3.
        /// </summary>
        readonly FindForm findForm = new FindForm();

        /// <summary>
        /// None (the enum's default) means no edit is in progress, which makes EndEdit a no-op that
        /// returns true.
        /// </summary>
        EditModes EditingMode;
        /// <summary>
        /// Both are -1 whenever no edit is open; EndEdit resets them after each commit or cancel.
        /// </summary>
        int EditingColumn = -1, EditingRow = -1;
        /// <summary>
        /// Remembered so the tooltip is rebuilt only when the pointer moves onto a different item.
        /// </summary>
        ListViewItem LastListItemForToolTip = null;
        /// <summary>
        /// Set by InitializeColumnsByTargetObjectType; while it is null CanBeUseTargetObject
        /// rejects every object.
        /// </summary>
        Type TargetObjectType = null;

        /// <summary>
        /// Keyed by header instance; a column with no entry, or with Mode None, cannot be edited.
        /// </summary>
        readonly Dictionary<ColumnHeader, ColumnOption> ColumnOptions = new Dictionary<ColumnHeader, ColumnOption>();

        /// <summary>
        /// Depth of nested BeginUpdate calls; only the step from 0 to 1 and back to 0 touches the
        /// base methods.
        /// </summary>
        public int StopUpdatingCounter = 0;

        /// <summary>
        /// Per-column edit setting stored in ColumnOptions through SetColumnOption.
        /// </summary>
        public class ColumnOption
        {
            public EditModes Mode;

            public ColumnOption()
            {

            }
            public ColumnOption(EditModes mode)
            {
                Mode = mode;
            }
        }



        /// <summary>
        /// Each Initialize step hooks this control's own events or builds a helper, so the features
        /// work without outside wiring.
        /// </summary>
        public ListViewEx()
        {
            this.DoubleBuffered = true;
            InitializeEditTextBox();
            InitializeEditComboBox();
            InitializeClipboardFunction();
            InitializeDnDChangeOrder();
            InitializeDelaySelectChangeNotify();
            InitializeFind();
            InitializeToolTip();
        }


        public event EventHandler<Exception> OnError;
        /// <summary>
        /// With no OnError subscriber, the exception message is shown in a message box.
        /// </summary>
        private void NotifyError(Exception ex)
        {
            if (OnError != null)
            {
                OnError(this, ex);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
        #region EditFeature
        /// <summary>
        /// The editor stays hidden until StartEdit positions and shows it.
        /// </summary>
        private void InitializeEditTextBox()
        {
            EditTextBox.Parent = this;
            EditTextBox.Leave += EditControl_Leave;
            EditTextBox.KeyDown += EditControl_KeyDown;
            EditTextBox.PreviewKeyDown += EditControl_PreviewKeyDown;
            EditTextBox.Visible = false;
        }

        private void InitializeEditComboBox()
        {
            EditComboBox.Parent = this;
            EditComboBox.KeyDown += EditControl_KeyDown;
            EditComboBox.PreviewKeyDown += EditControl_PreviewKeyDown;
            EditComboBox.Leave += EditControl_Leave;
            EditComboBox.Visible = false;
        }
        /// <summary>
        /// Return commits and Escape cancels; both keys are marked handled so they go no further.
        /// If a handler cancels the commit, EndEdit refocuses the editor and the edit stays open.
        /// </summary>
        private void EditControl_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                switch (e.KeyCode)
                {
                    case Keys.Return:
                        EndEdit();

                        e.SuppressKeyPress = true;
                        e.Handled = true;
                        break;
                    case Keys.Escape:
                        EndEdit(true);

                        e.SuppressKeyPress = true;
                        e.Handled = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                NotifyError(ex);
            }
        }
        /// <summary>
        /// Tab moves to the next editable cell, and Shift+Tab to the previous one, wrapping across
        /// rows.
        /// </summary>
        private void EditControl_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Tab)
                {
                    // Copies are taken first because EndEdit resets EditingRow and EditingColumn
                    // to -1.
                    var col = EditingColumn;
                    var row = EditingRow;
                    if (col == -1 || row == -1) return;

                    // A commit rejected by an OnEditCompleted handler keeps the current editor
                    // open and stops the move.
                    if (!EndEdit()) return;

                    if (!e.Shift)
                    {
                        if (!MoveNext(ref row, ref col)) return;
                    }
                    else
                    {
                        if (!MovePrev(ref row, ref col)) return;
                    }
                    // Deferred with BeginInvoke so the new edit starts after the current key
                    // processing has finished.
                    BeginInvoke(new Action(() => { StartEdit(row, col); }));
                }
            }
            catch (Exception ex)
            {
                NotifyError(ex);
            }
        }


        /// <summary>
        /// Leaving an editor commits it, deferred through BeginInvoke. If the edit has already
        /// ended, EditingMode is None and EndEdit does nothing.
        /// </summary>
        private void EditControl_Leave(object sender, EventArgs e)
        {
            try
            {
                System.Console.WriteLine("Leave {0}", sender.ToString());
                BeginInvoke(new MethodInvoker(() =>
                {
                    EndEdit();
                }));
            }
            catch (Exception ex)
            {
                NotifyError(ex);
            }
        }
        /// <summary>
        /// Steps one cell right, wrapping to column 0 of the next row, and recurses until IsForEdit
        /// accepts a column. It returns false once it passes the last row. Example with 3 columns
        /// where only column 1 is editable, starting at (0,1): column 2 is rejected, then it wraps
        /// to (1,0), which is rejected, then (1,1) is accepted. Callers pass col -1 to test a row's
        /// column 0 first.
        /// </summary>
        private bool MoveNext(ref int row, ref int col)
        {
            col++;
            if (col < Columns.Count)
            {
                if (IsForEdit(col)) return true;

                return MoveNext(ref row, ref col);
            }
            col = 0;
            row++;
            if (row < Items.Count)
            {
                if (IsForEdit(col)) return true;
                return MoveNext(ref row, ref col);
            }
            return false;
        }
        /// <summary>
        /// Mirror of MoveNext: it steps left and wraps to the last column of the previous row,
        /// returning false before row 0.
        /// </summary>
        private bool MovePrev(ref int row, ref int col)
        {
            col--;
            if (col >= 0)
            {
                if (IsForEdit(col)) return true;
                return MovePrev(ref row, ref col);
            }
            col = Columns.Count - 1;
            row--;
            if (row >= 0)
            {
                if (IsForEdit(col)) return true;
                return MovePrev(ref row, ref col);
            }
            return false;
        }

        /// <summary>
        /// A column is editable only when it has a ColumnOption whose Mode is not None.
        /// </summary>
        private bool IsForEdit(int col)
        {
            var header = Columns[col];
            if (!ColumnOptions.ContainsKey(header)) return false;

            var option = ColumnOptions[header];
            if (option.Mode == EditModes.None) return false;

            return true;
        }
        /// <summary>
        /// Passing null removes the header's entry, which makes the column read-only.
        /// </summary>
        public void SetColumnOption(ColumnHeader header, ColumnOption option)
        {
            if (option == null)
            {
                ColumnOptions.Remove(header);
            }
            else
            {
                ColumnOptions[header] = option;
            }
        }
        /// <summary>
        /// ComboBox allows free text as well as the listed choices, while DropDownList uses the
        /// non-editable DropDownList style.
        /// </summary>
        public enum EditModes
        {
            None,
            TextBox,
            ComboBox,
            DropDownList,
        }
        /// <summary>
        /// Raised each time a combo edit starts, right after Items is cleared, so the handler
        /// supplies the choices for that particular cell.
        /// </summary>
        public delegate void EditComboBoxDropDownOpening(object sender, int row, int column, ComboBox combo);
        public event EditComboBoxDropDownOpening OnEditComboBoxDropDownOpening;

        /// <summary>
        /// Setting Cancel to true rejects the value; the cell keeps its old text and the editor
        /// stays focused.
        /// </summary>
        public delegate void EditCompleted(object sender, int row, int column, string value, ref bool Cancel);
        public event EditCompleted OnEditCompleted;


        /// <summary>
        /// Opens the editor for one cell. Columns without an option, or with Mode None, return
        /// before the selection is touched.
        /// </summary>
        private void StartEdit(int Row, int Column)
        {

            var item = this.Items[Row];
            var text = item.SubItems[Column].Text;

            var header = Columns[Column];
            if (!ColumnOptions.ContainsKey(header)) return;
            var mode = ColumnOptions[header].Mode;
            Control ctrl = null;
            switch (mode)
            {
                case EditModes.TextBox:
                    EditTextBox.Enabled = true;
                    EditTextBox.Text = text;
                    EditTextBox.TextAlign = header.TextAlign;
                    ctrl = EditTextBox;
                    break;
                case EditModes.ComboBox:
                    EditComboBox.Enabled = true;
                    // The choices are filled before Text is assigned, so the handler's list is
                    // already present when the cell text is set.
                    UpdateComboBoxFor(Row, Column);
                    EditComboBox.DropDownStyle = ComboBoxStyle.DropDown;
                    EditComboBox.Text = text;
                    ctrl = EditComboBox;
                    break;
                case EditModes.DropDownList:
                    EditComboBox.Enabled = true;
                    UpdateComboBoxFor(Row, Column);
                    EditComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                    EditComboBox.Text = text;
                    ctrl = EditComboBox;
                    break;
                default:
                    return;
            }

            // The edited row becomes the only selected and focused row and is scrolled into view.
            FocusedItem = item;
            SelectedItems.Clear();
            item.Selected = true;
            item.EnsureVisible();

            ctrl.Bounds = item.SubItems[Column].Bounds;

            // The first subitem's bounds cover the whole row, so for column 0 the width is cut to
            // the first header's width; OnMouseDoubleClick builds the same rectangle.
            if (Column == 0)
            {
                ctrl.Bounds = new Rectangle(ctrl.Bounds.Location, new Size(Columns[0].Width, ctrl.Bounds.Height));
            }

            ctrl.Show();
            ctrl.Focus();

            // Edit state is recorded only after the editor is shown, so EndEdit sees an open edit
            // only once setup has completed.
            EditingMode = mode;
            EditingRow = Row;
            EditingColumn = Column;
        }

        /// <summary>
        /// Returns false only when a handler cancels; Escape (Cancel true) skips the event and
        /// discards the editor's text, leaving the cell as it was.
        /// </summary>
        private bool EndEdit(bool Cancel = false)
        {
            Control ctrl;
            string text;
            // EditingMode decides which editor holds the text; None means there is nothing to end.
            switch (EditingMode)
            {
                case EditModes.TextBox:
                    ctrl = EditTextBox;
                    text = EditTextBox.Text;
                    break;
                case EditModes.ComboBox:
                    ctrl = EditComboBox;
                    text = EditComboBox.Text;
                    break;
                case EditModes.DropDownList:
                    ctrl = EditComboBox;
                    text = EditComboBox.Text;
                    break;
                default:
                    return true;
            }

            if (!Cancel)
            {
                // Handlers receive the row, column and new text before the cell changes, and can
                // veto through the ref flag.
                OnEditCompleted?.Invoke(this, EditingRow, EditingColumn, text, ref Cancel);

                if (Cancel)
                {
                    ctrl.Focus();
                    return false;
                }
            }

            ctrl.Hide();
            // A completed edit puts the editor's text into the cell, which for a DropDownList may
            // be empty when nothing is chosen.
            if (!Cancel) this.Items[EditingRow].SubItems[EditingColumn].Text = text;
            // Resetting the state lets later Leave or Tab events find no open edit.
            EditingMode = EditModes.None;
            EditingRow = -1;
            EditingColumn = -1;
            // Focus goes back to the list so keyboard navigation continues from the edited row.
            Focus();

            return true;
        }

        /// <summary>
        /// Clears the previous choices, then lets the handler refill the combo for this row and
        /// column.
        /// </summary>
        private void UpdateComboBoxFor(int row, int column)
        {
            EditComboBox.Items.Clear();
            OnEditComboBoxDropDownOpening?.Invoke(this, row, column, EditComboBox);
        }
        #endregion

        /// <summary>
        /// Finds the subitem under the pointer, scanning from the last column down to the first,
        /// and edits it. If that column is not editable, StartEdit returns and nothing else is
        /// tried.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            try
            {
                base.OnMouseDoubleClick(e);

                var item = FocusedItem;
                if (item == null) return;

                var rect = new Rectangle(item.SubItems[0].Bounds.Location, new Size(Columns[0].Width, item.SubItems[0].Bounds.Height));

                for (int i = item.SubItems.Count - 1; i >= 0; i--)
                {
                    // For column 0 the narrowed rectangle is tested, because its own bounds span
                    // the full row and would match any click.
                    if (i == 0 && rect.Contains(e.Location) == false) continue;
                    if (i != 0 && item.SubItems[i].Bounds.Contains(e.Location) == false) continue;

                    StartEdit(item.Index, i);
                    break;
                }
            }
            catch (Exception ex)
            {
                NotifyError(ex);
            }
        }

        /// <summary>
        /// F2 edits the first editable cell of the focused row; base.OnKeyDown runs first and
        /// raises KeyDown for ListViewEx_KeyDown.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            try
            {
                base.OnKeyDown(e);

                if (e.KeyCode == Keys.F2)
                {
                    StartEdit();
                }
            }
            catch (Exception ex)
            {
                NotifyError(ex);
            }
        }


        /// <summary>
        /// With col -1, MoveNext tests column 0 first. If the focused row has no editable column,
        /// the search goes on into later rows, and the edit opens there.
        /// </summary>
        public void StartEdit()
        {
            var item = FocusedItem;
            if (item != null)
            {
                int row = item.Index;
                int col = -1;

                if (MoveNext(ref row, ref col))
                {
                    StartEdit(row, col);
                }
            }
        }

        public event EventHandler OnCopyItems;
        public event EventHandler OnPasteItems;
        public event EventHandler OnDeleteItems;
        public event EventHandler<ListViewItem> OnAddNewItem;
        public event EventHandler OnOrderChanged;

        /// <summary>
        /// Default values for AddNewItem when it is called without arguments: the first element
        /// becomes the item text and the rest become subitems.
        /// </summary>
        public string[] NewItemValues { get; set; }

        private void InitializeClipboardFunction()
        {
            this.KeyDown += ListViewEx_KeyDown;
        }

        /// <summary>
        /// Keys are grouped into Ctrl shortcuts, Shift shortcuts and plain keys. Ctrl+X copies and
        /// then deletes without confirmation; F3 and Shift+F3 repeat the search window's last text
        /// forward and backward.
        /// </summary>
        private void ListViewEx_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (!EnableClipboardByShortCutKey) return;

                if (e.Control)
                {
                    switch (e.KeyCode)
                    {
                        case Keys.C:
                            CopyItems();
                            break;
                        case Keys.X:
                            CopyItems();
                            DeleteItems(false);
                            break;
                        case Keys.V:
                            if (!EnableAddItems) break;
                            PasteItems();
                            break;
                        case Keys.A:
                            // In virtual mode there are no Items to walk, so every index up to
                            // VirtualListSize is added.
                            if (VirtualMode)
                            {
                                for (int i = 0; i < VirtualListSize; i++)
                                {
                                    SelectedIndices.Add(i);
                                }
                            }
                            else
                            {
                                foreach (ListViewItem item in Items)
                                {
                                    item.Selected = true;
                                }
                            }
                            break;
                        case Keys.F:
                            Find();
                            break;
                    }
                }
                else if (e.Shift)
                {
                    switch (e.KeyCode)
                    {
                        // Shift+Insert inserts before the focused row, because AddNewItem checks
                        // ModifierKeys for Shift.
                        case Keys.Insert:
                            if (!EnableAddItems) break;
                            AddNewItem();
                            break;
                        case Keys.F3:
                            FindPrev(findForm.FindString, findForm.IgnoreCase);
                            break;
                    }
                }
                else
                {
                    switch (e.KeyCode)
                    {
                        case Keys.Insert:
                            if (!EnableAddItems) break;
                            AddNewItem();
                            break;
                        case Keys.Delete:
                            if (!EnableDeleteItems) break;
                            DeleteItems(ConfirmToDelete);
                            break;
                        case Keys.F3:
                            FindNext(findForm.FindString, findForm.IgnoreCase);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                NotifyError(ex);
            }
        }

        /// <summary>
        /// Returns the focused row's index, 0 for an empty list, and -1 when rows exist but none is
        /// focused; PasteItems treats -1 as a reason to stop.
        /// </summary>
        private int GetTargetIndex()
        {
            if (FocusedItem != null)
            {
                return FocusedItem.Index;
            }
            else if (Items.Count == 0)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }
        /// <summary>
        /// Each selected row becomes one tab-separated line ending in CRLF; an empty selection
        /// empties the clipboard, since SetText does not take an empty string.
        /// </summary>
        public void CopyItems()
        {
            string cb = "";
            var items = new List<string>();
            foreach (ListViewItem item in SelectedItems)
            {
                // The field list is reused per row, so it is cleared before each row's subitems
                // are collected.
                items.Clear();
                for (int i = 0, iend = item.SubItems.Count; i < iend; i++)
                {
                    items.Add(item.SubItems[i].Text);
                }
                cb += Tools.CreateDelimiteredString(items.ToArray(), '\t') + "\r\n";
            }
            if (cb.Length == 0) Clipboard.Clear(); else Clipboard.SetText(cb);
            OnCopyItems?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Each parsed line becomes a row whose first field is the item text. Rows are inserted at
        /// InsertIndex, which then advances so the pasted rows keep clipboard order. Example: with
        /// row 2 focused and three lines, the new rows become 2, 3 and 4, and the old row 2 moves
        /// to 5.
        /// </summary>
        public void PasteItems(int InsertIndex = -1)
        {
            if (!EnableAddItems) return;
            if (!Clipboard.ContainsText()) return;
            if (InsertIndex == -1) InsertIndex = GetTargetIndex();
            if (InsertIndex == -1) return;

            foreach (var line in Tools.ParseDelimiteredString(Clipboard.GetText(), '\t'))
            {
                ListViewItem item = new ListViewItem();
                for (int i = 0; i < line.Length; i++)
                {
                    if (i == 0)
                    {
                        item.Text = line[i];
                    }
                    else
                    {
                        item.SubItems.Add(line[i]);
                    }
                }
                Items.Insert(InsertIndex, item);
                InsertIndex++;
            }
            OnPasteItems?.Invoke(this, new EventArgs());
        }


        /// <summary>
        /// Prompts first unless Confirm is false; answering No leaves everything unchanged and
        /// raises no event.
        /// </summary>
        public void DeleteItems(bool Confirm = true)
        {
            if (!EnableDeleteItems) return;

            if (SelectedItems.Count == 0) return;

            if (Confirm)
            {
                if (MessageBox.Show("選択されているアイテムを削除します。よろしいですか。", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;
            }


            // Walking from the end means each removal shifts only indices that have already been
            // visited.
            for (int i = Items.Count - 1; i >= 0; i--)
            {
                if ((Items[i].Selected))
                {
                    Items[i].Remove();
                }
            }

            OnDeleteItems?.Invoke(this, new EventArgs());
        }
        /// <summary>
        /// Inserts after the focused row, or at it while Shift is held, and appends when nothing is
        /// focused or the list is empty. Example: with 5 rows, row 2 focused and no Shift, the new
        /// row goes to index 3; with Shift it goes to 2; with no focus it goes to 5. The edit then
        /// opens on the new row's first editable cell.
        /// </summary>
        public ListViewItem AddNewItem(string[] DefaultValues = null)
        {
            if (!EnableAddItems) return null;
            int row = GetTargetIndex();
            if (Items.Count == 0 || row == -1)
            {
                row = Items.Count;
            }
            else if ((ModifierKeys & Keys.Shift) != Keys.Shift)
            {
                row++;
            }

            if (DefaultValues == null)
            {
                DefaultValues = NewItemValues;
            }
            ListViewItem item;

            if (DefaultValues == null)
            {
                item = new ListViewItem("新しいアイテム");
                // Loops Columns.Count - 1 times, so together with the text the placeholder row has
                // one cell per column; 4 columns give 3 empty subitems.
                for (int i = Columns.Count - 2; i >= 0; i--)
                {
                    item.SubItems.Add("");
                }
            }
            else
            {
                item = new ListViewItem(DefaultValues[0]);
                for (int i = 1; i < DefaultValues.Length; i++)
                {
                    item.SubItems.Add(DefaultValues[i]);
                }
            }
            Items.Insert(row, item);

            OnAddNewItem?.Invoke(this, item);

            int col = -1;
            if (MoveNext(ref row, ref col))
            {
                StartEdit(row, col);
            }
            return item;
        }

        #region ドラッグアンドドロップで順序変更
        private void InitializeDnDChangeOrder()
        {
            AllowDrop = true;
            ItemDrag += ListViewEx_ItemDrag;
            DragEnter += ListViewEx_DragEnter;
            DragOver += ListViewEx_DragOver;
            DragLeave += ListViewEx_DragLeave;
            DragDrop += ListViewEx_DragDrop;
        }

        /// <summary>
        /// The dragged ListViewItem itself is the drag data, and DragDrop reads it back by type.
        /// </summary>
        private void ListViewEx_ItemDrag(object sender, ItemDragEventArgs e)
        {
            try
            {
                if (!EnableChangeOrderbyDrag) return;
                DoDragDrop(e.Item, DragDropEffects.Move);
            }
            catch (Exception ex)
            {
                NotifyError(ex);
            }
        }

        private void ListViewEx_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                Console.WriteLine("DragEnter");
                // Accepts whatever effect the source allows, including drags that start outside
                // this list.
                e.Effect = e.AllowedEffect;
            }
            catch (Exception ex)
            {
                NotifyError(ex);
            }
        }

        /// <summary>
        /// Tracks the insertion mark under the pointer. The mark goes after the nearest item when
        /// the pointer is right of that item's horizontal midpoint. Example: an item at left 0 with
        /// width 100 and the pointer at x 60 puts the mark after it. An index of -1 hides the mark.
        /// </summary>
        private void ListViewEx_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                Point pt = PointToClient(new Point(e.X, e.Y));
                var idx = InsertionMark.NearestIndex(pt);
                if (idx > (-1))
                {
                    Rectangle itemBounds = GetItemRect(idx);
                    InsertionMark.AppearsAfterItem = pt.X > itemBounds.Left + (itemBounds.Width / 2);
                }
                InsertionMark.Index = idx;
            }
            catch (Exception ex)
            {
                NotifyError(ex);
            }
        }
        private void ListViewEx_DragLeave(object sender, EventArgs e)
        {
            try
            {
                InsertionMark.Index = -1;
            }
            catch (Exception ex)
            {
                NotifyError(ex);
            }
        }
        /// <summary>
        /// Turns the mark into a target index, inserts a clone there, then removes the original.
        /// Example: dragging row 0 to after row 2 gives target 3; the clone is inserted at 3, and
        /// removing row 0 leaves it at index 2. Data that is not a ListViewItem is ignored.
        /// </summary>
        private void ListViewEx_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                Console.WriteLine("DragDrop");
                var targetIndex = InsertionMark.Index;
                if (targetIndex == -1) return;
                if (InsertionMark.AppearsAfterItem) targetIndex++;
                var sourceItem = (ListViewItem)e.Data.GetData(typeof(ListViewItem));
                if (sourceItem == null) return;
                var cloneSourceItem = (ListViewItem)sourceItem.Clone();
                Items.Insert(targetIndex, cloneSourceItem);
                Items.Remove(sourceItem);

                // Only the moved clone is left selected and focused, and OnOrderChanged follows.
                this.SelectedItems.Clear();
                cloneSourceItem.Focused = true;
                cloneSourceItem.Selected = true;

                OnOrderChanged?.Invoke(this, new EventArgs());
            }
            catch (Exception ex)
            {
                NotifyError(ex);
            }
        }
        #endregion
        #region 選択変更通知の待機
        /// <summary>
        /// Raised once selection has stopped changing for DelayedSelectChangeTime milliseconds,
        /// with the timer, not the list, as sender.
        /// </summary>
        public event EventHandler DelayedSelectedIndexChanged;

        private void InitializeDelaySelectChangeNotify()
        {
            SelectedIndexChanged += ListViewEx_SelectedIndexChanged;
            DelayNotifyTimer.Tick += DelayNotifyTimer_Tick;
        }

        private void ListViewEx_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // A change that empties the selection does not start or restart the countdown, and
                // with no subscriber the timer is never started.
                if (SelectedIndices.Count == 0) return;
                if (DelayedSelectedIndexChanged == null) return;
                // Stop then Start restarts the countdown, so each quick change pushes the notice
                // back and only the last one is reported.
                DelayNotifyTimer.Stop();
                DelayNotifyTimer.Interval = DelayedSelectChangeTime;
                DelayNotifyTimer.Start();
            }
            catch (Exception ex)
            {
                NotifyError(ex);
            }
        }

        private void DelayNotifyTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Stopping on the first tick makes the notice fire once per burst of changes.
                DelayNotifyTimer.Stop();
                DelayedSelectedIndexChanged?.Invoke(sender, e);
            }
            catch (Exception ex)
            {
                NotifyError(ex);
            }
        }
        #endregion

        #region 検索
        /// <summary>
        /// Called by the constructor; calling it again would subscribe both handlers a second time,
        /// running each search twice.
        /// </summary>
        public void InitializeFind()
        {
            findForm.OnFindNext += FindForm_OnFindNext;
            findForm.OnFindPrev += FindForm_OnFindPrev;
        }

        private void FindForm_OnFindPrev(object sender, EventArgs e)
        {
            FindPrev(findForm.FindString, findForm.IgnoreCase);
        }

        private void FindForm_OnFindNext(object sender, EventArgs e)
        {
            FindNext(findForm.FindString, findForm.IgnoreCase);
        }

        public void Find()
        {
            findForm.Show(this);
        }

        /// <summary>
        /// Searches the second column's text for FindText, starting after the focused row. If the
        /// end is reached, it asks whether to wrap; on Yes the next pass scans every row from 0.
        /// Example: with 10 rows and row 7 focused, rows 8 and 9 are checked, then the prompt
        /// appears, then rows 0 through 9. The loop runs at most two passes.
        /// </summary>
        public void FindNext(string FindText, bool IgnoreCase)
        {
            if (FocusedItem == null) return;

            int idx = FocusedItem.Index + 1;
            for (int i = 0; i < 2; i++)
            {
                for (int j = idx; j < Items.Count; j++)
                {
                    if (Items[j].SubItems[1].Text.IndexOf(FindText, IgnoreCase ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture) != -1)
                    {
                        SelectedItems.Clear();
                        Items[j].Focused = true;
                        Items[j].Selected = true;
                        Items[j].EnsureVisible();
                        return;
                    }
                }

                if (MessageBox.Show(this, "最後尾まで検索しました。先頭から検索しますか。", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                idx = 0;
            }
        }

        /// <summary>
        /// Mirror of FindNext: it starts above the focused row, scans upward, and on Yes rescans
        /// from the last row.
        /// </summary>
        public void FindPrev(string FindText, bool IgnoreCase)
        {
            if (FocusedItem == null) return;

            int idx = FocusedItem.Index - 1;
            for (int i = 0; i < 2; i++)
            {
                for (int j = idx; j >= 0; j--)
                {
                    if (Items[j].SubItems[1].Text.IndexOf(FindText, IgnoreCase ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture) != -1)
                    {
                        SelectedItems.Clear();
                        Items[j].Focused = true;
                        Items[j].Selected = true;
                        Items[j].EnsureVisible();
                        return;
                    }
                }
                if (MessageBox.Show(this, "先頭まで検索しました。最後尾から検索しますか。", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                idx = Items.Count - 1;
            }
        }
        #endregion

        #region Hover
        /// <summary>
        /// A new ToolTip is created for each item shown and disposed when it is replaced or hidden.
        /// </summary>
        public ToolTip ItemToolTip { get; private set; }
        /// <summary>
        /// Passed to the ToolTip's InitialDelay and AutoPopDelay; both stay 0 unless set.
        /// </summary>
        public int DelayAppearTooltip { get; set; }
        public int DelayDisappearTooltip { get; set; }

        /// <summary>
        /// Filled by the OnItemToolTipText handler; a null Message means no tooltip for that item.
        /// </summary>
        public class ItemToolTipData
        {
            public ListViewItem Item;
            public string Title;
            public string Message;
        }

        public event EventHandler<ItemToolTipData> OnItemToolTipText;

        private void InitializeToolTip()
        {
            MouseMove += ListViewEx_MouseMove;
        }

        /// <summary>
        /// Does nothing without a subscriber. Moving onto a new item requests its text, and moving
        /// off all items hides the tooltip; staying on the same item changes nothing.
        /// </summary>
        private void ListViewEx_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (OnItemToolTipText == null) return;

                var item = GetItemAt(e.X, e.Y);
                if (item == null)
                {
                    HideItemToolTip();
                }
                else if (item != LastListItemForToolTip)
                {
                    ShowItemToolTip(item);
                }
                LastListItemForToolTip = item;
            }
            catch (Exception ex)
            {
                NotifyError(ex);
            }
        }

        private void ShowItemToolTip(ListViewItem item)
        {
            if (OnItemToolTipText == null) return;

            var data = new ItemToolTipData() { Item = item };
            OnItemToolTipText.Invoke(this, data);
            // When the handler gives no message, the earlier tooltip is left in place rather than
            // hidden.
            if (data.Message == null) return;

            HideItemToolTip();

            ItemToolTip = new ToolTip()
            {
                InitialDelay = this.DelayAppearTooltip,
                AutoPopDelay = this.DelayDisappearTooltip
            };
            if (data.Title != null) ItemToolTip.ToolTipTitle = data.Title;
            ItemToolTip.SetToolTip(this, data.Message);
            ItemToolTip.Active = true;
        }

        private void HideItemToolTip()
        {
            if (ItemToolTip == null) return;
            ItemToolTip.Active = false;
            ItemToolTip.Dispose();
            ItemToolTip = null;
        }
        #endregion


        #region オブジェクトデータ連携
        /// <summary>
        /// Rebuilds the columns from the type's public properties, skipping those marked
        /// Browsable(false). DisplayNameAttribute sets the header text and WidthAttribute sets the
        /// width, which defaults to 100. Each header's Tag keeps its PropertyInfo, which
        /// CreateListViewItemByTargetObject reads back.
        /// </summary>
        public void InitializeColumnsByTargetObjectType(Type TargetObjectType)
        {
            Columns.Clear();
            foreach (PropertyInfo p in TargetObjectType.GetProperties())
            {
                string Name = p.Name;
                int Width = 100;
                BrowsableAttribute Browsable = (BrowsableAttribute)p.GetCustomAttribute(typeof(BrowsableAttribute));

                if (Browsable == null || Browsable.Browsable == true)
                {
                    DisplayNameAttribute DisplayName = (DisplayNameAttribute)p.GetCustomAttribute(typeof(DisplayNameAttribute));
                    if (DisplayName != null)
                    {
                        Name = DisplayName.DisplayName;
                    }
                    WidthAttribute WidthRange = (WidthAttribute)p.GetCustomAttribute(typeof(WidthAttribute));
                    if (WidthRange != null)
                    {
                        Width = WidthRange.Width;
                    }

                    Columns.Add(new ColumnHeader() { Text = Name, Width = Width, Tag = p });
                }
            }

            this.TargetObjectType = TargetObjectType;
        }

        /// <summary>
        /// Throws ApplicationException for null, when no type is bound, or when the runtime type is
        /// not exactly the bound type, so derived types are rejected too.
        /// </summary>
        public void CanBeUseTargetObject(object Target)
        {
            if (Target == null)
            {
                throw new ApplicationException("指定されたデータは不正です。");
            }

            if (TargetObjectType == null)
            {
                throw new ApplicationException("オブジェクト連携が無効です。");
            }

            if (Target.GetType() != TargetObjectType)
            {
                throw new ApplicationException("列を初期化したクラスと異なるクラスが指定されました。");
            }
        }

        public ListViewItem InsertItemByTargetObject(int Index, object Target)
        {
            CanBeUseTargetObject(Target);

            return Items.Insert(Index, CreateListViewItemByTargetObject(Target));
        }
        public ListViewItem AddItemByTargetObject(object Target)
        {
            CanBeUseTargetObject(Target);

            return Items.Add(CreateListViewItemByTargetObject(Target));
        }
        /// <summary>
        /// Rewrites the existing row in place and, unlike the insert and add methods, does not
        /// check the object first.
        /// </summary>
        public ListViewItem SetItemByTargetObject(int Index, object Target)
        {
            return CreateListViewItemByTargetObject(Target, Items[Index]);
        }
        /// <summary>
        /// Reads every column's PropertyInfo from its Tag, so the columns must come from
        /// InitializeColumnsByTargetObjectType. Each value is turned into text with ToString, so a
        /// property returning null throws.
        /// </summary>
        private ListViewItem CreateListViewItemByTargetObject(object Target, ListViewItem Item = null)
        {
            if (Item == null)
            {
                Item = new ListViewItem();
            }
            else
            {
                Item.SubItems.Clear();
            }

            Item.Text = ((PropertyInfo)Columns[0].Tag).GetValue(Target).ToString();
            for (int i = Columns.Count, j = 1; j < i; j++)
            {
                Item.SubItems.Add(((PropertyInfo)Columns[j].Tag).GetValue(Target).ToString());
            }
            return Item;
        }
        #endregion


        #region ヘルパーメソッド

        /// <summary>
        /// Nestable version of BeginUpdate that runs on the control's thread through Invoke. Only
        /// the outermost call suspends painting. Example: Begin, Begin, End, End calls
        /// base.BeginUpdate once as the counter goes from 0 to 1, and base.EndUpdate once as it
        /// returns to 0.
        /// </summary>
        public void BeginUpdate()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => { BeginUpdate(); }));
                return;
            }

            if (StopUpdatingCounter == 0)
            {
                base.BeginUpdate();
            }
            StopUpdatingCounter++;
        }

        /// <summary>
        /// Each call must match an earlier BeginUpdate; the base is resumed only when the counter
        /// returns to 0.
        /// </summary>
        public void EndUpdate()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => { EndUpdate(); }));
                return;
            }

            StopUpdatingCounter--;
            if (StopUpdatingCounter == 0)
            {
                base.EndUpdate();
            }
        }
        #endregion



        public bool DisableWheelScrollWithoutFocus { get; set; }

        /// <summary>
        /// When the flag is set and the list lacks focus, a message with code 0x20a gets the
        /// parent's window handle before base handling runs.
        /// </summary>
        protected override void WndProc(ref Message m)
        {

            if (DisableWheelScrollWithoutFocus)
            {
                if (!this.Focused && m.Msg == 0x20a)
                {
                    m.HWnd = this.Parent.Handle;
                }
            }
            base.WndProc(ref m);
        }
    }




    public static class ListViewItemExtensions
    {
        /// <summary>
        /// Pads the item with empty subitems up to the header's index, then sets that cell.
        /// Example: an item with only its text and a header at index 3 gets empty cells 1 through
        /// 3, and cell 3 is then set.
        /// </summary>
        public static void SetSubItem(this ListViewItem item, ColumnHeader header, string text)
        {
            for (int i = item.SubItems.Count; i <= header.Index; i++)
            {
                item.SubItems.Add("");
            }
            item.SubItems[header.Index].Text = text;
        }
    }

}
