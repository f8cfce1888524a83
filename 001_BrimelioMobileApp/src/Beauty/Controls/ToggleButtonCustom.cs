/*
 * A Xamarin.Forms button that flips a bindable Checked flag on each click and paints its
 * background with one of two bindable colours to match. A click raises Clicked, which forwards to
 * the protected ClickHandler delegate. Its first subscriber negates Checked, and the
 * CheckedChanged callback then applies CheckedBackgroundColor or UncheckedBackgroundColor.
 * Changing UncheckedBackgroundColor resets Checked to false and applies the new colour. Dispose
 * strips every delegate from ClickHandler, so later clicks no longer toggle.
 */
using System;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.Controls
{
    public class ToggleButtonCustom : Button, IDisposable
    {
        #region BindableProperties
        /// <summary>
        /// This property has no change callback, so a new value shows only the next time Checked
        /// changes.
        /// </summary>
        public static readonly BindableProperty CheckedBackgroundColorProperty = BindableProperty.Create(
            nameof(CheckedBackgroundColor),
            typeof(Color),
            typeof(ToggleButtonCustom),
            defaultValue: Color.Black);

        public static readonly BindableProperty UncheckedBackgroundColorProperty = BindableProperty.Create(
            nameof(UncheckedBackgroundColor),
            typeof(Color),
            typeof(ToggleButtonCustom),
            defaultValue: Color.White,
            propertyChanged: UncheckedBackgroundColorChanged);


        public static readonly BindableProperty CheckedProperty = BindableProperty.Create(
            nameof(Checked),
            typeof(bool),
            typeof(ToggleButtonCustom),
            defaultValue: false,
            propertyChanged: CheckedChanged);
        #endregion

        #region Settings

        public Color CheckedBackgroundColor
        {
            get { return (Color)GetValue(CheckedBackgroundColorProperty); }
            set { SetValue(CheckedBackgroundColorProperty, value); }
        }

        public Color UncheckedBackgroundColor
        {
            get { return (Color)GetValue(UncheckedBackgroundColorProperty); }
            set { SetValue(UncheckedBackgroundColorProperty, value); }
        }

        /// <summary>
        /// The first assignment repaints through CheckedChanged when Checked was true, because that
        /// callback reads the already-stored new colour. The explicit assignment covers the case
        /// where Checked was already false and no repaint fired.
        /// </summary>
        static void UncheckedBackgroundColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (((Color)oldValue) != ((Color)newValue))
            {
                (bindable as ToggleButtonCustom).Checked = false;
                (bindable as ToggleButtonCustom).BackgroundColor = (Color)newValue;
            }
        }

        public bool Checked
        {
            get => (bool)GetValue(CheckedProperty);
            set => SetValue(CheckedProperty, value);
        }

        static void CheckedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if ((bool)oldValue != (bool)newValue)
            {
                var checkbox = (bindable as ToggleButtonCustom);
                // This reads Checked, which already holds the new value. For example, going from
                // false to true picks CheckedBackgroundColor.
                checkbox.BackgroundColor = checkbox.Checked ? checkbox.CheckedBackgroundColor : checkbox.UncheckedBackgroundColor;
            }
        }
        #endregion

        public ToggleButtonCustom()
        {
            // This is the toggle subscriber. Subclasses can add more handlers through the
            // protected field.
            ClickHandler += (sender, e) =>
            {
                (sender as ToggleButtonCustom).Checked = !(sender as ToggleButtonCustom).Checked;
            };
            // Clicked forwards through a null-conditional call, so once Dispose clears
            // ClickHandler, clicks still fire Clicked but change nothing.
            Clicked += (sender, e) => ClickHandler?.Invoke(sender, e);
        }

        protected EventHandler<EventArgs> ClickHandler;

        #region IDisposable Support
        private bool disposedValue = false;

        /// <summary>
        /// This follows the dispose pattern: disposedValue makes repeated calls do nothing. If
        /// ClickHandler is already null, the method returns before that flag is set.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    if (ClickHandler == null) return;

                    // GetInvocationList returns a snapshot array, so removing delegates inside the
                    // loop does not disturb the iteration.
                    foreach (EventHandler<EventArgs> d in ClickHandler.GetInvocationList())
                    {
                        if (d != null)
                        {
                            ClickHandler -= d;
                        }
                    }

                    ClickHandler = null;
                }
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
