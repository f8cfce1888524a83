using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.Controls
{
	/// <summary>
	/// Adds no members, so it can be targeted by type elsewhere.
	/// </summary>
	public class JustifiedLabel : Label
	{
	}
}
