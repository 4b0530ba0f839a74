/*
 * Hosts a WebView2 browser that shows an HTML map page embedded in the assembly, and passes
 * positions and track settings to JavaScript functions in that page. On Load, it moves the browser
 * data folder under ApplicationData and creates the browser core, offering an installer if that
 * fails. It then reads the page as Shift_JIS, puts ApiKey in place of the <GOOGLEAPIKEY> marker
 * and navigates to the resulting string. The public methods start ExecuteScriptAsync without
 * awaiting it, so callers never see script results or script errors.
 */
using Microsoft.Web.WebView2.Core;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace FenneVan.Map
{
  public class MapControl : UserControl
  {

    private IContainer components = null;
    public Microsoft.Web.WebView2.WinForms.WebView2 Browser;
    /// <summary>
    /// Track limit that SetMaxTracks sends to the page; AddTracks and AddLines send it again before
    /// each point.
    /// </summary>
    public int MaxTracks = 5;
    public string HtmlName = "FenneVan.Map.Google.html";
    /// <summary>
    /// Replaces every &lt;GOOGLEAPIKEY&gt; marker in the page before navigation.
    /// </summary>
    public string ApiKey = "YOUR_GOOGLE_API_KEY";

    public MapControl()
    {
      this.InitializeComponent();
    }

    private async void MapControl_Load(object sender, EventArgs e)
    {
      try
      {
        // Webを動作させるフォルダを移動します。
        string d = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Browser");
        Directory.CreateDirectory(d);
        // Creation properties are read when the core is created, so they must be set before the
        // await below.
        this.Browser.CreationProperties = new Microsoft.Web.WebView2.WinForms.CoreWebView2CreationProperties();
        this.Browser.CreationProperties.UserDataFolder = d;
        await this.InitializeWebView2();
        // Without the runtime there is no browser core, and the map stays blank.
        if (Browser.CoreWebView2 == null)
          return;
        // ブラウザを初期化して、<GOOGLEAPIKEY>を置換します。
        using (StreamReader r = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(this.HtmlName), Encoding.GetEncoding("shift_jis")))
        {
          string s = r.ReadToEnd();
          s = s.Replace("<GOOGLEAPIKEY>", this.ApiKey);
          Browser.NavigateToString(s);
        }
        // ブラウザのホットキーが動作しないようにします。
        Browser.CoreWebView2.Settings.AreBrowserAcceleratorKeysEnabled = false;
      }
      catch (Exception ex)
      {
        MainForm.ShowError(ex);
      }
    }

    /// <summary>
    /// Returns normally whether or not the core was created, so the caller checks CoreWebView2 for
    /// null. After running the installer it only asks for a restart and does not retry here.
    /// </summary>
    private async Task InitializeWebView2()
    {
      try
      {
        await Browser.EnsureCoreWebView2Async(null);
      }
      catch (Exception)
      {
        string s = "マップ表示に必要なコンポーネントがインストールされていません。インストールしますか。";
        if (MessageBox.Show(this, s, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
          return;
        using (System.Diagnostics.Process p = System.Diagnostics.Process.Start(Path.Combine(Program.AppDataDirectory, "MicrosoftEdgeWebview2Setup.exe")))
          p.WaitForExit();
        s = "QZTOOLSを再起動してください。";
        MessageBox.Show(this, s, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      }
    }

    public void SetCenter(double lat, double lng)
    {
      // FormattableString.Invariant keeps a dot as the decimal point. For example, 35.5 stays
      // "35.5" rather than "35,5", which JavaScript would read as two arguments.
      Browser.ExecuteScriptAsync(FormattableString.Invariant($"setCenter({lat}, {lng});"));
    }

    public void SetCurrentPos(double lat, double lng)
    {
      Browser.ExecuteScriptAsync(FormattableString.Invariant($"setCurrentPos({lat}, {lng});"));
    }

    public void SetMaxTracks(int max)
    {
      this.MaxTracks = max;
      // An int has no decimal separator, so plain interpolation is enough here.
      Browser.ExecuteScriptAsync($"setMaxTracks({max});");
    }
    
    public void AddTracks(double lat, double lng)
    {
      // Brings the page's limit in line with MaxTracks before each point is added.
      this.SetMaxTracks(this.MaxTracks);
      Browser.ExecuteScriptAsync(FormattableString.Invariant($"addTracks({lat}, {lng});"));
    }

    public void RemoveTracks()
    {
      Browser.ExecuteScriptAsync($"removeTracks();");
    }

    public void AddLines(double lat, double lng)
    {
      this.SetMaxTracks(this.MaxTracks);
      Browser.ExecuteScriptAsync(FormattableString.Invariant($"addLines({lat}, {lng});"));
    }

    public void RemoveLines()
    {
      Browser.ExecuteScriptAsync($"removeLines();");
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.Browser = new Microsoft.Web.WebView2.WinForms.WebView2();
      ((System.ComponentModel.ISupportInitialize)(this.Browser)).BeginInit();
      this.SuspendLayout();
      this.Browser.CreationProperties = null;
      this.Browser.DefaultBackgroundColor = System.Drawing.Color.White;
      this.Browser.Dock = System.Windows.Forms.DockStyle.Fill;
      this.Browser.Location = new System.Drawing.Point(0, 0);
      this.Browser.Name = "Browser";
      this.Browser.Size = new System.Drawing.Size(694, 439);
      this.Browser.TabIndex = 0;
      this.Browser.ZoomFactor = 1D;
      this.AutoScaleDimensions = new SizeF(6f, 12f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.Browser);
      this.Name = "MapControl";
      this.Size = new Size(694, 439);
      this.Load += new EventHandler(this.MapControl_Load);
      ((System.ComponentModel.ISupportInitialize)(this.Browser)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
