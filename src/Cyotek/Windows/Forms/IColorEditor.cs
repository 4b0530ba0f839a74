/*
 * Lets a control expose one editable color and announce when it changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cyotek.Windows.Forms
{
    public interface IColorEditor
    {
        event EventHandler ColorChanged;

        Color Color { get; set; }
    }
}
