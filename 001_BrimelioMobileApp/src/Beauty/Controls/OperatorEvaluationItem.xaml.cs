/*
 * A rating row made of a title label and five star images, with five tap targets that carry a
 * skill id and a star position. Each bindable property has a static change callback that copies
 * the new value straight into the matching named child from the XAML. The child elements exist
 * only after InitializeComponent has run in the constructor.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Brimelio.MobileApp.Beauty.ViewModels;

namespace Brimelio.MobileApp.Beauty.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OperatorEvaluationItem : ContentView
    {
        public int SkillId
        {
            set {
                // Write-only: each tap target gets the string "id;position", so SkillId 7 gives
                // "7;1" up to "7;5", and the command receives both the skill and the chosen star
                // in one parameter.
                tap01.CommandParameter = string.Format("{0};1", value);
                tap02.CommandParameter = string.Format("{0};2", value);
                tap03.CommandParameter = string.Format("{0};3", value);
                tap04.CommandParameter = string.Format("{0};4", value);
                tap05.CommandParameter = string.Format("{0};5", value);
            }
        }

        public OperatorEvaluationItem ()
        {
            // A failure here is written to the console and swallowed, so the view is still created
            // but its named children may be null, and the setters and callbacks below would then
            // throw when they use them.
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// The default is string.Empty, and change callbacks run only when the value actually
        /// changes, so an unset Title leaves lblTitle with the text from the XAML.
        /// </summary>
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create("Title", typeof(string), typeof(OperatorEvaluationItem), string.Empty, BindingMode.OneWay, null, OnTitleChanged);
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
        /// <summary>
        /// The callback is static, so it gets the instance from the bindable argument and writes
        /// the new text into lblTitle.
        /// </summary>
        private static void OnTitleChanged(BindableObject bindable, Object oldValue, Object newValue)
        {
            (bindable as OperatorEvaluationItem).lblTitle.Text = (string)newValue;
        }

        /// <summary>
        /// The view does not work out which stars are filled; the caller supplies each of the five
        /// image sources separately, and each defaults to null.
        /// </summary>
        public static readonly BindableProperty Star1SourceProperty =
            BindableProperty.Create("Star1Source", typeof(ImageSource), typeof(OperatorEvaluationItem), null, BindingMode.OneWay, null, OnStar1SourceChanged);
        public ImageSource Star1Source
        {
            get { return (ImageSource)GetValue(Star1SourceProperty); }
            set { SetValue(Star1SourceProperty, value); }
        }
        /// <summary>
        /// Forwards the source to star01 unchanged, so setting null clears that image.
        /// </summary>
        private static void OnStar1SourceChanged(BindableObject bindable, Object oldValue, Object newValue)
        {
            (bindable as OperatorEvaluationItem).star01.Source = (ImageSource)newValue;
        }

        public static readonly BindableProperty Star2SourceProperty =
            BindableProperty.Create("Star2Source", typeof(ImageSource), typeof(OperatorEvaluationItem), null, BindingMode.OneWay, null, OnStar2SourceChanged);
        public ImageSource Star2Source
        {
            get { return (ImageSource)GetValue(Star2SourceProperty); }
            set { SetValue(Star2SourceProperty, value); }
        }
        private static void OnStar2SourceChanged(BindableObject bindable, Object oldValue, Object newValue)
        {
            (bindable as OperatorEvaluationItem).star02.Source = (ImageSource)newValue;
        }

        public static readonly BindableProperty Star3SourceProperty =
            BindableProperty.Create("Star3Source", typeof(ImageSource), typeof(OperatorEvaluationItem), null, BindingMode.OneWay, null, OnStar3SourceChanged);
        public ImageSource Star3Source
        {
            get { return (ImageSource)GetValue(Star3SourceProperty); }
            set { SetValue(Star3SourceProperty, value); }
        }
        private static void OnStar3SourceChanged(BindableObject bindable, Object oldValue, Object newValue)
        {
            (bindable as OperatorEvaluationItem).star03.Source = (ImageSource)newValue;
        }

        public static readonly BindableProperty Star4SourceProperty =
            BindableProperty.Create("Star4Source", typeof(ImageSource), typeof(OperatorEvaluationItem), null, BindingMode.OneWay, null, OnStar4SourceChanged);
        public ImageSource Star4Source
        {
            get { return (ImageSource)GetValue(Star4SourceProperty); }
            set { SetValue(Star4SourceProperty, value); }
        }
        private static void OnStar4SourceChanged(BindableObject bindable, Object oldValue, Object newValue)
        {
            (bindable as OperatorEvaluationItem).star04.Source = (ImageSource)newValue;
        }

        public static readonly BindableProperty Star5SourceProperty =
            BindableProperty.Create("Star5Source", typeof(ImageSource), typeof(OperatorEvaluationItem), null, BindingMode.OneWay, null, OnStar5SourceChanged);
        public ImageSource Star5Source
        {
            get { return (ImageSource)GetValue(Star5SourceProperty); }
            set { SetValue(Star5SourceProperty, value); }
        }
        /// <summary>
        /// Same forwarding as the other star callbacks, here for the fifth image, star05.
        /// </summary>
        private static void OnStar5SourceChanged(BindableObject bindable, Object oldValue, Object newValue)
        {
            (bindable as OperatorEvaluationItem).star05.Source = (ImageSource)newValue;
        }
    }
}
