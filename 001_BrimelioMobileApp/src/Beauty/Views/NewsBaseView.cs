/*
 * Empty view that binds BaseView to NewsViewModel and inherits all behavior.
 */
using Brimelio.MobileApp.Beauty.ViewModels;

namespace Brimelio.MobileApp.Beauty.Views
{
    public class NewsBaseView : BaseView<NewsViewModel>
    {
    }
}
