/*
 * A composite button view whose XAML children, `button` and `label`, are driven by the bindable
 * properties below; each property's change callback pushes its new value onto one of those
 * children. The enabled state ties the pieces together: OnIsEnabledCustomChanged greys the button
 * and label when disabled, restores BackgroundColorCustom and TextColor when enabled, and swaps
 * between the Source and SourceDisabled images. Presses on the inner button are re-raised as this
 * view's Pressed event. Dispose removes the Text binding and releases Pressed handlers through
 * EventDisposer.
 */
using Brimelio.MobileApp.Beauty.Helpers;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Brimelio.MobileApp.Beauty.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RoundedButton : ContentView, IDisposable
    {                     
        /// <summary>
        /// Change callbacks run only when the value actually changes, so the default of -1 never
        /// reaches the label; the label keeps its XAML bottom margin until this property is set.
        /// </summary>
        public static readonly BindableProperty LabelBottomMarginProperty = BindableProperty.Create("LabelBottomMargin", typeof(int), typeof(RoundedButton), -1, propertyChanged: OnLabelBottomMarginChanged, defaultBindingMode: BindingMode.TwoWay);
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(RoundedButton), string.Empty, propertyChanged: OnTextChanged, defaultBindingMode: BindingMode.TwoWay);
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(string), typeof(RoundedButton), null, propertyChanged: OnSourceChanged, defaultBindingMode: BindingMode.TwoWay);
        /// <summary>
        /// This property has no change callback. Only the CLR setter below refreshes the image, so
        /// a value assigned straight through SetValue or a binding changes nothing on screen until
        /// the enabled state or Source is applied again.
        /// </summary>
        public static readonly BindableProperty SourceDisabledProperty = BindableProperty.Create(nameof(SourceDisabled), typeof(string), typeof(RoundedButton), null, propertyChanged: null, defaultBindingMode: BindingMode.TwoWay);        
        /// <summary>
        /// Nullable so the property can be left unset; OnIsEnabledCustomChanged treats null as
        /// enabled.
        /// </summary>
        public static readonly BindableProperty IsEnabledCustomProperty = BindableProperty.Create(nameof(IsEnabledCustom), typeof(bool?), typeof(RoundedButton), null, propertyChanged: OnIsEnabledCustomChanged, defaultBindingMode: BindingMode.TwoWay);
        public static readonly BindableProperty BackgroundColorCustomProperty = BindableProperty.Create(nameof(BackgroundColorCustom), typeof(Color), typeof(RoundedButton), Color.White, propertyChanged: OnBackgroundColorCustomChanged, defaultBindingMode: BindingMode.TwoWay);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(RoundedButton), Color.Black, propertyChanged: OnTextColorCustomChanged, defaultBindingMode: BindingMode.TwoWay);
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(RoundedButton), 12d, propertyChanged: OnFontSizeChanged, defaultBindingMode: BindingMode.TwoWay);


        /// <summary>
        /// Raised with this view as sender, not the inner button.
        /// </summary>
        public event EventHandler Pressed;

        public RoundedButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Removes the binding on Text only, then releases Pressed handlers through EventDisposer
        /// so subscribers are no longer held by this view.
        /// </summary>
        public void Dispose()
        {            
            RemoveBinding(TextProperty);            
            EventDisposer.DisposeEventHandler(ref Pressed);
        }

        public int LabelBottomMargin
        {
            get => (int)GetValue(LabelBottomMarginProperty);
            set => SetValue(LabelBottomMarginProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public string Source
        {
            get => (string)GetValue(SourceProperty);
            set
            {
                SetValue(SourceProperty, value);
                // SetValue has already set the image through OnSourceChanged. This call re-runs
                // the enabled logic with the current IsEnabled, so colours are re-applied and the
                // image is chosen between Source and SourceDisabled.
                OnIsEnabledCustomChanged(this, null, IsEnabled);
            }
        }

        public string SourceDisabled
        {
            get => (string)GetValue(SourceDisabledProperty);
            set
            {
                SetValue(SourceDisabledProperty, value);
                OnIsEnabledCustomChanged(this, null, IsEnabled);
            }
        }

        public bool? IsEnabledCustom
        {
            get => (bool?)GetValue(IsEnabledCustomProperty);
            set => SetValue(IsEnabledCustomProperty, value);
        }

        public Color BackgroundColorCustom
        {
            get => (Color)GetValue(BackgroundColorCustomProperty);
            set => SetValue(BackgroundColorCustomProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }

        void button_Pressed(object sender, EventArgs e)
        {
            Pressed?.Invoke(this, e);
        }

        static void OnIsEnabledCustomChanged(object bindable, object oldValue, object newValue)
        {
            var roundedButton = bindable as RoundedButton;
            // An unset value counts as enabled: null gives true, false stays false.
            var isEnabled = (bool?)newValue ?? true;
            roundedButton.IsEnabled = isEnabled;
            roundedButton.button.IsEnabled = isEnabled;
            roundedButton.label.IsEnabled = isEnabled;

            // Disabled, the button turns grey; enabled, it takes its own colours again.
            roundedButton.button.BackgroundColor = isEnabled ? roundedButton.BackgroundColorCustom : Color.LightGray;
            roundedButton.label.TextColor = isEnabled ? roundedButton.TextColor : Color.Gray;

            // The image is swapped only when both sources are set. With either one empty, the
            // current image is left as it is.
            if (!string.IsNullOrEmpty(roundedButton.SourceDisabled) && !string.IsNullOrEmpty(roundedButton.Source))
            {                                                
                roundedButton.button.ImageSource = isEnabled ?  ImageSource.FromFile(roundedButton.Source) :  ImageSource.FromFile(roundedButton.SourceDisabled);               
            }                       
        }

        static void OnSourceChanged(object bindable, object oldValue, object newValue)
        {
            // IsEnabled here is the view's own flag, which OnIsEnabledCustomChanged keeps in step
            // with the inner button.
            var roundedButton = bindable as RoundedButton;
            // A disabled button with a disabled image keeps showing that one.
            roundedButton.button.ImageSource = ImageSource.FromFile(!roundedButton.IsEnabled && !string.IsNullOrEmpty(roundedButton.SourceDisabled) ? roundedButton.SourceDisabled : roundedButton.Source);
        }

        static void OnTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as RoundedButton).label.Text = (string)newValue;
        }

        static void OnLabelBottomMarginChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var roundedButton = bindable as RoundedButton;

            // Only the bottom edge is replaced. For example, a margin of (4,2,4,0) with newValue
            // 10 becomes (4,2,4,10).
            roundedButton.label.Margin = new Thickness(roundedButton.label.Margin.Left, roundedButton.label.Margin.Top, roundedButton.label.Margin.Right, (int)newValue);
        }

        /// <summary>
        /// The colour is written without checking the enabled state. The grey disabled colour comes
        /// back only when OnIsEnabledCustomChanged runs again.
        /// </summary>
        static void OnBackgroundColorCustomChanged(object bindable, object oldValue, object newValue)
        {            
            (bindable as RoundedButton).button.BackgroundColor = (Color)newValue;           
        }

        /// <summary>
        /// As with the background, the label's grey disabled colour is re-applied only by
        /// OnIsEnabledCustomChanged.
        /// </summary>
        static void OnTextColorCustomChanged(object bindable, object oldValue, object newValue)
        {
            (bindable as RoundedButton).label.TextColor = (Color)newValue;
        }

        /// <summary>
        /// The value is applied to the label only; the inner button's size is not affected.
        /// </summary>
        static void OnFontSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as RoundedButton).label.FontSize = (double)newValue;
        }
    }
}
