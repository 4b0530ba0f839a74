/*
 * Describes a palette format handler: capability flags, extension, size limits, a stream probe,
 * and reading or writing a ColorCollection.
 */
using System.IO;

namespace Cyotek.Windows.Forms
{
    public interface IPaletteSerializer
    {
        bool CanRead { get; }
        bool CanWrite { get; }
        string DefaultExtension { get; }
        int Maximum { get; }
        int Minimum { get; }
        string Name { get; }
        bool CanReadFrom(Stream stream);
        ColorCollection Deserialize(Stream stream);
        void Serialize(Stream stream, ColorCollection palette);
    }
}
