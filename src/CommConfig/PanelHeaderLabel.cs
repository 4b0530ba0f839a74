using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FenneVan.CommConfig
{
  /// <summary>
  /// Represents an UIPanel label title bar.
  /// </summary>
  public class PanelHeaderLabel : System.Windows.Forms.Label
  {
    #region Private Fields

    /// <summary>
    /// The <see cref="IsExpanded"/> value.
    /// </summary>
    private bool _IsExpanded;

    /// <summary>
    /// Indicates if the mouse is hovering over the label.
    /// </summary>
    private bool IsMouseHover;

    /// <summary>
    /// The components container.
    /// </summary>
    private IContainer components;

    #endregion

    #region Events

    /// <summary>
    /// Occurs when the expand button area of the label is clicked.
    /// </summary>
    public event EventHandler ClickButton;

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets a value indicating whether the panel is expanded.
    /// </summary>
    public bool IsExpanded
    {
      get { return _IsExpanded; }
      set
      {
        _IsExpanded = value;
        // Repaints at once so the sign and background follow the new state.
        Refresh();
      }
    }

    /// <summary>
    /// Gets or sets the color of the border lines.
    /// </summary>
    public Color LineColor { get; set; } = Color.DimGray;

    /// <summary>
    /// Gets or sets the background color used when expanded.
    /// </summary>
    public Color ActiveBackColor { get; set; } = SystemColors.Highlight;

    /// <summary>
    /// Gets or sets the foreground color used when expanded or hovered.
    /// </summary>
    public Color ActiveForeColor { get; set; } = SystemColors.HighlightText;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="PanelHeaderLabel"/> class.
    /// </summary>
    public PanelHeaderLabel()
    {
      // Buffering keeps the immediate repaints on hover and expand from flickering.
      DoubleBuffered = true;
      InitializeComponent();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PanelHeaderLabel"/> class and adds it to the given container.
    /// </summary>
    /// <param name="container">The container to add this component to.</param>
    public PanelHeaderLabel(IContainer container)
    {
      // The container disposes this label when it is itself disposed.
      container.Add(this);
      InitializeComponent();
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Creates the handle for the <see cref="PanelHeaderLabel" /> control and sets up its initial state.
    /// </summary>
    protected override void OnCreateControl()
    {
      base.OnCreateControl();

      // Runs once the control is created, so these values replace any set before, such as in the
      // designer.
      BackColor = SystemColors.ActiveCaption;
      ForeColor = SystemColors.ActiveCaptionText;
      Dock = DockStyle.Top;
      AutoSize = false;
      Height = 24;
      // Equal minimum and maximum heights pin the bar at 24 pixels; width 0 leaves width
      // unconstrained.
      MinimumSize = new Size(0, Height);
      MaximumSize = new Size(0, Height);
      this.TextAlign = ContentAlignment.MiddleLeft;
    }

    /// <summary>
    /// Raises the <see cref="Control.MouseEnter"/> event.
    /// </summary>
    /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
    protected override void OnMouseEnter(EventArgs e)
    {
      base.OnMouseEnter(e);

      IsMouseHover = true;
      Refresh();
    }

    /// <summary>
    /// Raises the <see cref="Control.MouseLeave"/> event.
    /// </summary>
    /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
    protected override void OnMouseLeave(EventArgs e)
    {
      base.OnMouseLeave(e);

      IsMouseHover = false;
      Refresh();
    }

    /// <summary>
    /// Raises the <see cref="Control.Click"/> event.
    /// </summary>
    /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
    protected override void OnClick(EventArgs e)
    {
      base.OnClick(e);

      // MousePosition is in screen coordinates, so the client rectangle is converted before the
      // test.
      var r = RectangleToScreen(ClientRectangle);

      // Only a strip one font height wide at the left, where the sign is drawn, counts as the
      // button.
      r.Width = this.Font.Height;

      if (r.Contains(Control.MousePosition))
      {
        // Fires after the ordinary Click, and only for the button strip.
        ClickButton?.Invoke(this, new EventArgs());
      }
    }

    /// <summary>
    /// Paints the background of the control.
    /// </summary>
    /// <param name="pevent">A <see cref="PaintEventArgs"/> that contains the event data.</param>
    protected override void OnPaintBackground(PaintEventArgs pevent)
    {
      // Base is not called, so this fill is the whole background, highlighted only when expanded.
      var b = IsExpanded ? ActiveBackColor : this.BackColor;

      using (var brush = new SolidBrush(b))
        pevent.Graphics.FillRectangle(brush, this.ClientRectangle);
    }

    /// <summary>
    /// Raises the <see cref="Control.Paint"/> event.
    /// </summary>
    /// <param name="e">An <see cref="PaintEventArgs"/> that contains the event data.</param>
    protected override void OnPaint(PaintEventArgs e)
    {
      // Disposed when OnPaint returns, so no native format is left for the finalizer.
      using var s = new StringFormat();
      s.Alignment = StringAlignment.Near;
      s.LineAlignment = StringAlignment.Center;

      // Hover changes only the text colour, not the background.
      var f = IsExpanded || IsMouseHover ? ActiveForeColor : this.ForeColor;

      using (var brush = new SolidBrush(f))
      {
        var r = (RectangleF)this.ClientRectangle;

        e.Graphics.DrawString(IsExpanded ? "－" : "＋", this.Font, brush, r, s);
        // Drawn at the same origin as the sign, so the two overlap.
        e.Graphics.DrawString(IsExpanded ? "□" : "□", this.Font, brush, r, s);

        // Text starts one font height in, after the sign; with a 12-pixel font it begins 12 pixels
        // right.
        r.Offset(this.Font.Height, 0);
        e.Graphics.DrawString(this.Text, this.Font, brush, r, s);
      }

      using (var pen = new Pen(LineColor, 2))
      {
        var r = (RectangleF)this.ClientRectangle;

        // Moves the bottom line up one pixel so more of the 2-pixel pen falls inside the control.
        r.Height -= 1;

        // Only the bottom and left edges get a border.
        e.Graphics.DrawLine(pen, r.Left, r.Bottom, r.Right, r.Bottom);
        e.Graphics.DrawLine(pen, r.Left, r.Top, r.Left, r.Bottom);
      }
    }

    #endregion

    #region IDisposable Support

    /// <summary>
    /// Releases unmanaged and - optionally - managed resources.
    /// </summary>
    /// <param name="disposing">
    /// <c>true</c> to release both managed and unmanaged resources;
    /// <c>false</c> to release only unmanaged resources.
    /// </param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Initializes the components of the control.
    /// </summary>
    private void InitializeComponent()
    {
      components = new Container();
    }

    #endregion

  }
}
