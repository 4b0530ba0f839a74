/*
 * Declares option enums for color channels, palette choices, swatch file formats and the drawing
 * styles of color controls.
 */
namespace Cyotek.Windows.Forms
{
    public enum RgbaChannel
    {
        Red,
        Green,
        Blue,
        Alpha
    }

    public enum NavigationOrigin
    {
        Begin,
        Current,
        End
    }

    public enum ColorPalette
    {
        None,
        Named,
        Office2010,
        Paint,
        Standard,
        WebSafe,
        Standard256
    }

    /// <summary>
    /// Values are fixed and skip 3 to 6, so a stored number outside 0, 1, 2, 7 and 8 casts to an
    /// unnamed value without any error.
    /// </summary>
    public enum AdobePhotoshopColorSwatchColorSpace
    {
        Rgb = 0,
        Hsb = 1,
        Cmyk = 2,
        Lab = 7,
        Grayscale = 8
    }

    public enum AdobePhotoshopColorSwatchFileVersion
    {
        /// <summary>
        /// Numbering starts at 1, so this enum's default value 0 matches no member.
        /// </summary>
        Version1 = 1,
        Version2 = 2
    }

    public enum ColorBarStyle
    {
        TwoColor,
        ThreeColor,
        Custom
    }

    public enum ColorCellBorderStyle
    {
        None,
        FixedSingle,
        DoubleSoft
    }

    public enum ColorCollectionSortOrder
    {
        Hue,
        Brightness,
        Value
    }

    public enum ColorEditingMode
    {
        None,
        CustomOnly,
        Both
    }

    public enum ColorGridSelectedCellStyle
    {
        None,
        Standard,
        Zoomed
    }

    public enum ColorSliderNubStyle
    {
        None,
        TopLeft,
        BottomRight
    }

    public enum ColorSource
    {
        None,
        Standard,
        Custom
    }
}
