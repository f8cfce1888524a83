using System;

namespace Brimelio.MobileApp.Beauty.Helpers
{
    /// <summary>
    /// Detaches every subscriber of an event by clearing its delegate.
    /// </summary>
    public static class EventDisposer
    {
        public static void DisposeEventHandler(ref EventHandler handler)
        {
            handler = null;
        }
    }
}
