/*
 * Wraps a MapControl with toolbars for following the current position, choosing the track count
 * and drawing style, saving those to Program.Config, and clearing tracks. Callers feed fixes
 * through SetCurrentPos. Each valid fix updates the status line, moves the position marker, draws
 * a track from the fixes and recenters the map while following is on. LastLat and LastLng hold the
 * previous fix. When the user closes the form it is only hidden.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace FenneVan.Map
{
  public class MapForm : Form
  {
    
    private System.ComponentModel.IContainer components = null;
    private ToolStrip toolStrip1;
    private ToolStripButton ClearTracks;
    private ToolStripButton FollowCurPosButton;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripLabel toolStripLabel1;
    private ToolStripTextBox TrackCount;
    private ToolStripLabel toolStripLabel2;
    private ToolStripComboBox TrackType;
    private ToolStripButton SaveTrackSettingsButton;
    private ToolStrip toolStrip2;
    private ToolStripLabel UpdateStatus;
    private MapControl MapBrowser;
    /// <summary>
    /// 1001 is outside any real latitude, so LastLat &lt; 1000 means a previous fix has been
    /// stored.
    /// </summary>
    private double LastLat = 1001;
    private double LastLng = 1001;

    public MapForm()
    {
      this.InitializeComponent();
    }

    private void MapForm_Load(object sender, EventArgs e)
    {
      try
      {
        // 軌跡を描画する最大数をセットします。
        this.MapBrowser.SetMaxTracks(Program.Config.MaxMapTracks);
        // Only indexes 0 (points) and 1 (lines) exist. A stored value outside -1..1 throws and is
        // shown by the handler below.
        this.TrackType.SelectedIndex = Program.Config.TrackDrawType;
        this.TrackCount.Text = Program.Config.MaxMapTracks.ToString();
      }
      catch (Exception ex)
      {
        MainForm.ShowError(ex);
      }
    }

    private void MapForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Closing by the user only hides the form, so the instance, the loaded map and its tracks
      // survive for the next Show. Application exit and shutdown still close it.
      if (e.CloseReason != CloseReason.UserClosing)
        return;
      e.Cancel = true;
      Hide();
    }

    public void SetCurrentPos(double Lat, double Lng)
    {
      // Leaves the map and the last fix unchanged, so the next valid fix still connects to the
      // earlier one.
      if (Double.IsNaN(Lat) || Double.IsNaN(Lng))
      {
        this.UpdateStatus.Text = "";
        return;
      }
      // "#.00000000" drops a leading zero, so 0.5 prints as ".50000000".
      this.UpdateStatus.Text = string.Format("緯度={0:#.00000000} 経度={1:#.00000000} 更新時間={2}", Lat, Lng, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
      // 現在位置を表示します。
      this.MapBrowser.SetCurrentPos(Lat, Lng);
      // 軌跡を描画します。
      if (this.LastLat < 1000)
      {
        // Points mark the previous fix, while lines are given the new one. With fixes A then B,
        // the second call adds point A or passes B to addLines. The first fix draws nothing
        // because LastLat is still 1001.
        if (this.TrackType.SelectedIndex == 0)
          this.MapBrowser.AddTracks(LastLat, LastLng);
        else
          this.MapBrowser.AddLines(Lat, Lng);
      }
      // 追従ボタンで中心を移動します。
      if (this.FollowCurPosButton.Checked)
        this.MapBrowser.SetCenter(Lat, Lng);
      // Stored after drawing so the next call treats this fix as the previous one.
      this.LastLat = Lat;
      this.LastLng = Lng;
    }

    private void FollowCurPosButton_Click(object sender, EventArgs e)
    {
      try
      {
        // CheckOnClick flips Checked before Click fires, so this runs on the click that turns
        // following on. The map recenters only if a fix exists.
        if (this.FollowCurPosButton.Checked)
        {
          if (this.LastLat < 1000)
            this.MapBrowser.SetCenter(this.LastLat, this.LastLng);
        }
      }
      catch (Exception ex)
      {
        MainForm.ShowError(ex);
      }
    }

    private void ClearTracks_Click(object sender, EventArgs e)
    {
      try
      {
        // 軌跡を消去します。
        this.MapBrowser.RemoveTracks();
        this.MapBrowser.RemoveLines();
      }
      catch (Exception ex)
      {
        MainForm.ShowError(ex);
      }
    }

    private void SaveTrackSettingsButton_Click(object sender, EventArgs e)
    {
      try
      {
        // 軌跡の設定を保存します。
        Program.Config.TrackDrawType = this.TrackType.SelectedIndex;
        // Empty or non-numeric text makes int.Parse throw, which skips Save and the map update and
        // shows the error.
        Program.Config.MaxMapTracks = int.Parse(this.TrackCount.Text);
        Program.Config.Save();
        // 軌跡を描画する最大数をセットします。
        this.MapBrowser.SetMaxTracks(Program.Config.MaxMapTracks);
        // 軌跡を削除
        this.MapBrowser.RemoveTracks();
        this.MapBrowser.RemoveLines();
      }
      catch (Exception ex)
      {
        MainForm.ShowError(ex);
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof (MapForm));
      this.toolStrip1 = new ToolStrip();
      this.FollowCurPosButton = new ToolStripButton();
      this.toolStripSeparator2 = new ToolStripSeparator();
      this.toolStripLabel1 = new ToolStripLabel();
      this.TrackCount = new ToolStripTextBox();
      this.toolStripLabel2 = new ToolStripLabel();
      this.TrackType = new ToolStripComboBox();
      this.SaveTrackSettingsButton = new ToolStripButton();
      this.ClearTracks = new ToolStripButton();
      this.toolStrip2 = new ToolStrip();
      this.UpdateStatus = new ToolStripLabel();
      this.MapBrowser = new MapControl();
      this.toolStrip1.SuspendLayout();
      this.toolStrip2.SuspendLayout();
      this.SuspendLayout();
      this.toolStrip1.AutoSize = false;
      this.toolStrip1.Font = new Font("Meiryo UI", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 128);
      this.toolStrip1.Items.AddRange(new ToolStripItem[8]
      {
        this.FollowCurPosButton,
        this.toolStripSeparator2,
        this.toolStripLabel1,
        this.TrackCount,
        this.toolStripLabel2,
        this.TrackType,
        this.SaveTrackSettingsButton,
        this.ClearTracks
      });
      this.toolStrip1.Location = new Point(0, 0);
      this.toolStrip1.Name = "toolStrip1";
      this.toolStrip1.Size = new Size(955, 45);
      this.toolStrip1.TabIndex = 0;
      this.toolStrip1.Text = "toolStrip1";
      this.FollowCurPosButton.Checked = true;
      this.FollowCurPosButton.CheckOnClick = true;
      this.FollowCurPosButton.CheckState = CheckState.Checked;
      this.FollowCurPosButton.Image = (Image) componentResourceManager.GetObject("FollowCurPosButton.Image");
      this.FollowCurPosButton.ImageTransparentColor = Color.Magenta;
      this.FollowCurPosButton.Name = "FollowCurPosButton";
      this.FollowCurPosButton.Size = new Size(137, 42);
      this.FollowCurPosButton.Text = "現在位置を追従";
      this.FollowCurPosButton.Click += new EventHandler(this.FollowCurPosButton_Click);
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new Size(6, 45);
      this.toolStripLabel1.Name = "toolStripLabel1";
      this.toolStripLabel1.Size = new Size(86, 42);
      this.toolStripLabel1.Text = "軌跡の数：";
      this.TrackCount.Font = new Font("Meiryo UI", 12f);
      this.TrackCount.Name = "TrackCount";
      this.TrackCount.Size = new Size(70, 45);
      this.TrackCount.Text = "10";
      this.TrackCount.TextBoxTextAlign = HorizontalAlignment.Right;
      this.toolStripLabel2.Name = "toolStripLabel2";
      this.toolStripLabel2.Size = new Size(118, 42);
      this.toolStripLabel2.Text = "軌跡の描画方法";
      this.TrackType.DropDownStyle = ComboBoxStyle.DropDownList;
      this.TrackType.Font = new Font("Meiryo UI", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 128);
      this.TrackType.Items.AddRange(new object[2]{ "点", "直線" });
      this.TrackType.Name = "TrackType";
      this.TrackType.Size = new Size(105, 45);
      this.SaveTrackSettingsButton.Image = (Image) componentResourceManager.GetObject("SaveTrackSettingsButton.Image");
      this.SaveTrackSettingsButton.ImageTransparentColor = Color.Magenta;
      this.SaveTrackSettingsButton.Name = "SaveTrackSettingsButton";
      this.SaveTrackSettingsButton.Size = new Size(138, 42);
      this.SaveTrackSettingsButton.Text = "軌跡設定の反映";
      this.SaveTrackSettingsButton.Click += new EventHandler(this.SaveTrackSettingsButton_Click);
      this.ClearTracks.Font = new Font("Meiryo UI", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 128);
      this.ClearTracks.Image = (Image) componentResourceManager.GetObject("ClearTracks.Image");
      this.ClearTracks.ImageTransparentColor = Color.Magenta;
      this.ClearTracks.Name = "ClearTracks";
      this.ClearTracks.Size = new Size(105, 42);
      this.ClearTracks.Text = "軌跡を消去";
      this.ClearTracks.Click += new EventHandler(this.ClearTracks_Click);
      this.toolStrip2.AutoSize = false;
      this.toolStrip2.Font = new Font("Meiryo UI", 12f);
      this.toolStrip2.Items.AddRange(new ToolStripItem[1]
      {
        this.UpdateStatus
      });
      this.toolStrip2.Location = new Point(0, 45);
      this.toolStrip2.Name = "toolStrip2";
      this.toolStrip2.Size = new Size(955, 45);
      this.toolStrip2.TabIndex = 1;
      this.toolStrip2.Text = "toolStrip2";
      this.UpdateStatus.Name = "UpdateStatus";
      this.UpdateStatus.Size = new Size(27, 42);
      this.UpdateStatus.Text = "...";
      this.UpdateStatus.TextAlign = ContentAlignment.MiddleRight;
      this.MapBrowser.Dock = DockStyle.Fill;
      this.MapBrowser.Location = new Point(0, 90);
      this.MapBrowser.Margin = new Padding(7, 8, 7, 8);
      this.MapBrowser.Name = "MapBrowser";
      this.MapBrowser.Size = new Size(955, 391);
      this.MapBrowser.TabIndex = 2;
      this.AutoScaleDimensions = new SizeF(10f, 20f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(955, 481);
      this.Controls.Add(this.MapBrowser);
      this.Controls.Add(this.toolStrip2);
      this.Controls.Add(this.toolStrip1);
      this.Font = new Font("Meiryo UI", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 128);
      this.Margin = new Padding(4, 5, 4, 5);
      this.Name = "MapForm";
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "マップ表示";
      this.FormClosing += new FormClosingEventHandler(this.MapForm_FormClosing);
      this.Load += new EventHandler(this.MapForm_Load);
      this.toolStrip1.ResumeLayout(false);
      this.toolStrip1.PerformLayout();
      this.toolStrip2.ResumeLayout(false);
      this.toolStrip2.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
