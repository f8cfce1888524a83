/*
 * Gives a menu entry three bindable values, a title, a subtitle and an image, for its template to
 * show. Each property reads and writes through GetValue and SetValue, so values set from XAML,
 * styles or bindings and values set from code land in the same store. Both texts start as empty
 * strings and the image starts as null.
 */
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.Controls
{
    /// <summary>
    /// Main menu entry with no content of its own: its ControlTemplate binds to Title, Subtitle
    /// and ImageSource.
    /// </summary>
    public class MainMenuItem : ContentView
    {
        /// <summary>
        /// Because the default is string.Empty rather than null, a label bound to a title or
        /// subtitle that was never set shows nothing.
        /// </summary>
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(MainMenuItem), string.Empty);
        public static readonly BindableProperty SubtitleProperty = BindableProperty.Create(nameof(Subtitle), typeof(string), typeof(MainMenuItem), string.Empty);
        public static readonly BindableProperty ImageSourceProperty = BindableProperty.Create(nameof(ImageSource), typeof(ImageSource), typeof(MainMenuItem), null);

        /// <summary>
        /// XAML and bindings set the value through TitleProperty directly and do not call this
        /// setter, so logic added here would not run for them.
        /// </summary>
        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public string Subtitle
        {
            get => (string)GetValue(SubtitleProperty);
            set => SetValue(SubtitleProperty, value);
        }

        public ImageSource ImageSource
        {
            get => (ImageSource)GetValue(ImageSourceProperty);
            set => SetValue(ImageSourceProperty, value);
        }
    }
}
