/*
 * Draws ImageCircle controls on Android as round images with a white ring. DrawChild clips the
 * child's drawing to a circle inset by half the stroke width and restores the canvas. It then
 * strokes the same circle, with a soft gray shadow, on top. Below Jelly Bean MR2 the view uses a
 * software layer, since clipping to a path is not hardware accelerated there.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Brimelio.MobileApp.Beauty.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Image = Xamarin.Forms.Image;

[assembly: ExportRenderer(typeof(Brimelio.MobileApp.Beauty.Controls.ImageCircle), typeof(ImageCircleRenderer))]

namespace Brimelio.MobileApp.Beauty.Droid.Renderers
{
    public class ImageCircleRenderer : ImageRenderer
    {
        private Context context;
        public ImageCircleRenderer(Context context) : base(context)
        {
            this.context = context;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Image> e)
        {
            base.OnElementChanged(e);

            // Applied only on first attachment, not when the element is replaced.
            if (e.OldElement == null && Build.VERSION.SdkInt < BuildVersionCodes.JellyBeanMr2)
            {
                SetLayerType(Android.Views.LayerType.Software, null);
            }
            
        }

        protected override bool DrawChild(Canvas canvas, global::Android.Views.View child, long drawingTime)
        {
            try
            {
                // Integer math: a 200x120 view gives a radius of 60 - 5 = 55, centred at (100,
                // 60).
                var radius = Math.Min(Width, Height) / 2;
                var strokeWidth = 10;
                radius -= strokeWidth / 2;

                Path path = new Path();
                path.AddCircle(Width / 2, Height / 2, radius, Path.Direction.Ccw);
                // Save and Restore confine the clip to the child, so the ring drawn after it is
                // not clipped.
                canvas.Save();
                canvas.ClipPath(path);

                var result = base.DrawChild(canvas, child, drawingTime);

                canvas.Restore();

                path = new Path();
                path.AddCircle(Width / 2, Height / 2, radius, Path.Direction.Ccw);

                Paint paint = new Paint();
                paint.AntiAlias = true;
                paint.StrokeWidth = 5;
                paint.SetStyle(Paint.Style.Stroke);
                paint.Color = global::Android.Graphics.Color.White;
                paint.SetShadowLayer(5, 0, 0, global::Android.Graphics.Color.LightGray);

                canvas.DrawPath(path, paint);

                paint.Dispose();
                path.Dispose();

                return result;
            }
            catch (Exception ex)
            {

            }
            // Reached only when drawing throws; it falls back to an unclipped draw of the child.
            return base.DrawChild(canvas, child, drawingTime);
        }

        
    }
}
