/*
 * An image that slides itself one full width to the left or right and then raises a callback. A
 * caller invokes OnSwipeLeft or OnSwipeRight. Each one first asks its CanSwipe predicate, then
 * moves the bounds by the image's width over 250 ms. It invokes the matching SwipeLeft or
 * SwipeRight action only after that animation completes. Dispose clears both action fields, so the
 * control stops referencing their targets.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.Controls
{
    public class ImageSwipeCustom : Image, IDisposable
    {
        public Action SwipeLeft;
        public Action SwipeRight;
        public Func<bool> CanSwipeLeft { get; set; }
        public Func<bool> CanSwipeRight { get; set; }

        public ImageSwipeCustom()
        {
            Aspect = Aspect.AspectFit;
        }

        public async void OnSwipeLeft()
        {
            // CanSwipeLeft must be assigned before this is called, because a null predicate throws
            // here; a false result skips both the animation and the callback.
            if (CanSwipeLeft() == true)
            {
                // For an image at X 0 and 300 wide, the target X becomes -300, which moves it
                // fully off to the left.
                var rect = new Rectangle(Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height);
                rect.X -= this.Width;
                await this.LayoutTo(rect, 250, Easing.Linear);

                SwipeLeft?.Invoke();
            }
        }

        public void InvalidateMeasureAction()
        {
            this.InvalidateMeasure();
        }

        public async void OnSwipeRight()
        {
            if (CanSwipeRight() == true)
            {
                var rect = new Rectangle(Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height);
                rect.X += this.Width;
                await this.LayoutTo(rect, 250, Easing.Linear);

                SwipeRight?.Invoke();
            }
        }

        #region IDisposable Support
        private bool disposedValue = false;

        /// <summary>
        /// Removes each delegate from the chain and then nulls the field itself through ref, so the
        /// caller's field is cleared.
        /// </summary>
        private static void DisposeAction(ref Action action)
        {
            if (action == null)
                return;

            foreach (var d in action.GetInvocationList())
            {
                if (d != null)
                    action = (Action)Delegate.Remove(action, d);
            }

            action = null;
        }

        protected virtual void Dispose(bool disposing)
        {
            // This flag makes repeated Dispose calls harmless.
            if (!disposedValue)
            {
                if (disposing)
                {
                    DisposeAction(ref SwipeLeft);
                    DisposeAction(ref SwipeRight);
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
