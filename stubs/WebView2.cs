// Stand-in for the browser engine (WebView2: Microsoft.Web.WebView2.WinForms and .Core), which
// does not run here. It is a plain control that keeps the page it was given and the scripts it
// was asked to run, writes each script to the console, and renders nothing.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.Core
{
    public class CoreWebView2Environment
    {
    }

    public class CoreWebView2Settings
    {
        public bool AreBrowserAcceleratorKeysEnabled { get; set; } = true;
    }

    public class CoreWebView2
    {
        public CoreWebView2Settings Settings { get; } = new CoreWebView2Settings();
    }
}

namespace Microsoft.Web.WebView2.WinForms
{
    public class CoreWebView2CreationProperties
    {
        public string UserDataFolder { get; set; }
    }

    public class WebView2 : Control, ISupportInitialize
    {
        private readonly List<string> _Scripts = new List<string>();

        public CoreWebView2CreationProperties CreationProperties { get; set; }
        public Color DefaultBackgroundColor { get; set; } = Color.White;
        public double ZoomFactor { get; set; } = 1;
        public CoreWebView2 CoreWebView2 { get; private set; }

        /// <summary>The last page given to NavigateToString.</summary>
        public string Page { get; private set; }

        /// <summary>Every script given to ExecuteScriptAsync, in order.</summary>
        public List<string> Scripts
        {
            get { lock (_Scripts) { return new List<string>(_Scripts); } }
        }

        public void BeginInit() { }
        public void EndInit() { }

        public Task EnsureCoreWebView2Async(CoreWebView2Environment environment)
        {
            if (CoreWebView2 == null) { CoreWebView2 = new CoreWebView2(); }
            return Task.FromResult(0);
        }

        public void NavigateToString(string htmlContent)
        {
            Page = htmlContent;
        }

        public Task<string> ExecuteScriptAsync(string javaScript)
        {
            lock (_Scripts) { _Scripts.Add(javaScript); }
            Console.WriteLine("WebView2 script: " + javaScript);
            return Task.FromResult("null");
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(DefaultBackgroundColor);
            base.OnPaint(e);
        }
    }
}
