// Stand-in for Mono.Android (no Android here): Android.Media EXIF reading (a JPEG's image size and IFD0 tags) and orientation values.
using System.Collections.Generic;
using System.IO;

namespace Android.Media
{
    public enum Orientation
    {
        Normal = 1, Rotate180 = 3, Rotate90 = 6, Rotate270 = 8
    }

    public class ExifInterface : Java.Lang.Object
    {
        public const string TagImageWidth = "ImageWidth";
        public const string TagImageLength = "ImageLength";
        public const string TagOrientation = "Orientation";

        readonly Dictionary<string, int> attributes = new Dictionary<string, int>();

        /// <summary>Reads a JPEG's segments up to its image data, as Android does, and leaves the stream there
        /// (a stream that is not a JPEG is read for its first two bytes only). The frame header gives the size.</summary>
        public ExifInterface(Stream inputStream)
        {
            foreach (var (marker, data) in Jpeg.Segments(inputStream))
            {
                if (marker == 0xE1 && data.Length > 14 && System.Text.Encoding.ASCII.GetString(data, 0, 6) == "Exif\0\0")
                    ReadTiff(data[6..]);
                else if (Jpeg.IsFrame(marker) && data.Length >= 5)
                    (attributes[TagImageLength], attributes[TagImageWidth]) = (data[1] << 8 | data[2], data[3] << 8 | data[4]);
            }
        }

        /// <summary>Reads the SHORT and LONG tags it knows of the first IFD.</summary>
        void ReadTiff(byte[] t)
        {
            bool le = t[0] == 'I';
            int U16(int o) => le ? t[o] | t[o + 1] << 8 : t[o] << 8 | t[o + 1];
            int U32(int o) => le ? U16(o) | U16(o + 2) << 16 : U16(o) << 16 | U16(o + 2);
            int ifd = U32(4);
            if (ifd < 8 || ifd + 2 > t.Length)
                return;
            for (int i = 0, n = U16(ifd); i < n && ifd + 14 + 12 * i <= t.Length; i++)
            {
                int e = ifd + 2 + 12 * i, type = U16(e + 2);
                var name = U16(e) switch { 0x100 => TagImageWidth, 0x101 => TagImageLength, 0x112 => TagOrientation, _ => null };
                if (name != null && (type == 3 || type == 4))
                    attributes[name] = type == 3 ? U16(e + 8) : U32(e + 8);
            }
        }

        public int GetAttributeInt(string tag, int defaultValue) =>
            tag != null && attributes.TryGetValue(tag, out var value) ? value : defaultValue;
    }

    /// <summary>JPEG segment reading shared with BitmapFactory.</summary>
    internal static class Jpeg
    {
        /// <summary>The segments (marker, data) before the image data; reads the stream only as far as them.</summary>
        public static IEnumerable<(int Marker, byte[] Data)> Segments(Stream s)
        {
            if (s.ReadByte() != 0xFF || s.ReadByte() != 0xD8)
                yield break;
            while (s.ReadByte() == 0xFF)
            {
                int marker;
                do marker = s.ReadByte(); while (marker == 0xFF);
                if (marker < 0 || marker == 0xD9 || marker == 0xDA)
                    yield break;
                int hi = s.ReadByte(), lo = s.ReadByte();
                if (lo < 0 || (hi << 8 | lo) < 2)
                    yield break;
                var data = new byte[(hi << 8 | lo) - 2];
                if (s.ReadAtLeast(data, data.Length, false) < data.Length)
                    yield break;
                yield return (marker, data);
            }
        }

        /// <summary>Start-of-frame markers (the frame header holds the image size).</summary>
        public static bool IsFrame(int marker) => marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
    }
}
