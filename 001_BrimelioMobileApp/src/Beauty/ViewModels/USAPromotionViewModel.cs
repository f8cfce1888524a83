/*
 * Exposes the current user's contest chances for the promotion screen, plus a command that opens
 * the campaign page.
 */
using Brimelio.MobileApp.Shared.Models;
using System.Windows.Input;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.ViewModels
{
    public class USAPromotionViewModel : BaseViewModel
    {
        /// <summary>
        /// Both chances read as 0 while Static.CurrentUser is null.
        /// </summary>
        public decimal LastTransactionChances => Static.CurrentUser?.LastTransactionChances ?? 0;
        public decimal ContestChances => Static.CurrentUser?.ContestChances ?? 0;

        
        public ICommand NavigateToUSACampaignCommand { get; private set; }

        public USAPromotionViewModel()
        {
        }

        public override void InitializeCommands()
        {
            NavigateToUSACampaignCommand = new Command(async () => { await Static.NavigationService.NavigateToUSACampaign(); });
        }
    }
}
