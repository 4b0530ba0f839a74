// Stand-in for Cyotek's ColorCollection (Cyotek.Windows.Forms.ColorPicker), which is not
// available here: a plain collection of colours, which is all IPaletteSerializer needs.
using System.Collections.ObjectModel;
using System.Drawing;

namespace Cyotek.Windows.Forms
{
    public class ColorCollection : Collection<Color>
    {
    }
}
