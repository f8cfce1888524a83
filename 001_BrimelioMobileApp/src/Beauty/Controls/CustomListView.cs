/*
 * ListView subclass whose only change is building with element-recycling caching.
 */
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.Controls
{
	public class CustomListView : ListView
	{
		public CustomListView() : base(ListViewCachingStrategy.RecycleElement)
		{
		}
	}
}
