// Stand-in for Xamarin.Forms.Platform.Android (headless, no Android here): the legacy ImageRenderer, a ViewGroup
// whose child is the native image view showing the Image's source.
using System.ComponentModel;
using Android.Content;
using Android.Graphics;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>The native image view: what it shows (the Image's source) and how (aspect); drawn as its source.</summary>
    public class FormsImageView : global::Android.Views.View
    {
        public FormsImageView(Context context) : base(context)
        {
        }

        public ImageSource Source { get; set; }

        public Aspect Aspect { get; set; }

        /// <summary>Records "draw image" and the source, e.g. "draw image File: logo.png".</summary>
        public override void Draw(Canvas canvas) => canvas.Operations.Add("draw image " + (Source?.ToString() ?? "(none)"));
    }

    public class ImageRenderer : ViewRenderer<Image, FormsImageView>
    {
        public ImageRenderer(Context context) : base(context)
        {
        }

        protected override FormsImageView CreateNativeControl() => new FormsImageView(Context);

        protected override void OnElementChanged(ElementChangedEventArgs<Image> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement == null)
                return;
            if (Control == null)
                SetNativeControl(CreateNativeControl());
            UpdateSource();
            UpdateAspect();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == Image.SourceProperty.PropertyName)
                UpdateSource();
            else if (e.PropertyName == Image.AspectProperty.PropertyName)
                UpdateAspect();
        }

        void UpdateSource()
        {
            if (Control != null && Element != null)
                Control.Source = Element.Source;
        }

        void UpdateAspect()
        {
            if (Control != null && Element != null)
                Control.Aspect = Element.Aspect;
        }
    }
}
