// Stand-in for ShortcutBadger (ME.Leolin.Shortcutbadger) on the phone: the launcher icon's badge, shown through
// Phone.PhoneDevice.Show ("[badge] N", or "[badge] cleared" for a count of 0 or less).
using Android.Content;
using Phone;

namespace ME.Leolin.Shortcutbadger
{
    public class ShortcutBadger : Java.Lang.Object
    {
        public static bool ApplyCount(Context context, int badgeCount)
        {
            PhoneDevice.Show(badgeCount <= 0 ? "[badge] cleared" : "[badge] " + badgeCount);
            return true;
        }
    }
}
