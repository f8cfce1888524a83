// Stand-in for Mono.Android (no Android here): Android.Graphics. A Bitmap holds its encoded image bytes (nothing is
// decoded or re-encoded); the Canvas records what is done on it as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Android.Media;

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;
        public Color(int argb) { this.argb = argb; }

        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color LightGray => new Color(unchecked((int)0xFFD3D3D3));

        public override string ToString() =>
            argb == White.argb ? "White" : argb == LightGray.argb ? "LightGray" : "#" + argb.ToString("X8");
    }

    public class Paint : Java.Lang.Object
    {
        public enum Style { Fill, Stroke, FillAndStroke }

        Style style;
        Color? shadow;

        public bool AntiAlias { get; set; }
        public float StrokeWidth { get; set; }
        public Color Color { get; set; } = new Color(unchecked((int)0xFF000000));

        public void SetStyle(Style style) => this.style = style;
        public void SetShadowLayer(float radius, float dx, float dy, Color shadowColor) => shadow = shadowColor;

        /// <summary>E.g. "stroke 5 White shadow LightGray".</summary>
        public override string ToString() =>
            $"{style.ToString().ToLowerInvariant()} {Path.Text(StrokeWidth)} {Color}" + (shadow == null ? "" : $" shadow {shadow}");
    }

    public class Path : Java.Lang.Object
    {
        public enum Direction { Cw, Ccw }

        readonly List<string> shapes = new List<string>();

        public void AddCircle(float x, float y, float radius, Direction dir) => shapes.Add($"circle({Text(x)},{Text(y)},{Text(radius)})");

        /// <summary>The shapes added, e.g. "circle(48,48,43)".</summary>
        public override string ToString() => string.Join(" ", shapes);

        internal static string Text(float value) => value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>A recording canvas: Operations lists what was done on it, e.g. "save", "clipPath circle(48,48,43)".</summary>
    public class Canvas : Java.Lang.Object
    {
        int saveCount = 1;

        public List<string> Operations { get; } = new List<string>();

        public int Save()
        {
            Operations.Add("save");
            return saveCount++;
        }

        public void Restore()
        {
            if (saveCount == 1)
                throw new InvalidOperationException("Underflow in restore");
            saveCount--;
            Operations.Add("restore");
        }

        public bool ClipPath(Path path)
        {
            Operations.Add("clipPath " + path);
            return true;
        }

        public void DrawPath(Path path, Paint paint) => Operations.Add($"drawPath {path} {paint}");
    }

    public class Matrix : Java.Lang.Object
    {
        internal float rotation;

        public bool PreRotate(float degrees)
        {
            rotation += degrees;
            return true;
        }
    }

    public class Rect : Java.Lang.Object
    {
    }

    public class Bitmap : Java.Lang.Object
    {
        public enum CompressFormat { Png }

        readonly byte[] data;

        internal Bitmap(byte[] data, int width, int height)
        {
            this.data = data;
            Width = width;
            Height = height;
        }

        public int Width { get; }
        public int Height { get; }

        /// <summary>A bitmap of the given size, its sides swapped when the matrix turns it a quarter; same image bytes.</summary>
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            bool turned = m != null && Math.Abs(m.rotation % 180) == 90;
            return new Bitmap(source.data, turned ? height : width, turned ? width : height);
        }

        /// <summary>Writes the image bytes the bitmap was decoded from, whatever the format and quality.</summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            stream.Write(data, 0, data.Length);
            return true;
        }
    }

    public class BitmapFactory : Java.Lang.Object
    {
        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }
            public int InSampleSize { get; set; }
            public int OutWidth { get; set; }
            public int OutHeight { get; set; }
        }

        /// <summary>Reads the rest of the stream; a PNG or JPEG gives a bitmap of its size (divided by InSampleSize),
        /// anything else null with OutWidth/OutHeight -1. With InJustDecodeBounds only the sizes are set.</summary>
        public static Bitmap DecodeStream(Stream stream, Rect outPadding, Options opts)
        {
            var bytes = new MemoryStream();
            stream.CopyTo(bytes);
            var data = bytes.ToArray();
            int width = -1, height = -1;
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
                height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            }
            else
                foreach (var (marker, segment) in Jpeg.Segments(new MemoryStream(data)))
                    if (Jpeg.IsFrame(marker) && segment.Length >= 5)
                    {
                        height = segment[1] << 8 | segment[2];
                        width = segment[3] << 8 | segment[4];
                        break;
                    }
            if (width > 0 && height > 0)
            {
                int sample = Math.Max(1, opts?.InSampleSize ?? 1);
                width = Math.Max(1, width / sample);
                height = Math.Max(1, height / sample);
            }
            else
                width = height = -1;
            if (opts != null)
            {
                opts.OutWidth = width;
                opts.OutHeight = height;
            }
            return width < 0 || opts?.InJustDecodeBounds == true ? null : new Bitmap(data, width, height);
        }
    }
}
