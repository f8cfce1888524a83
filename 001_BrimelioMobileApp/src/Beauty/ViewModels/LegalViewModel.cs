namespace Brimelio.MobileApp.Beauty.ViewModels
{
    /// <summary>
    /// The legal page shows a fixed text and needs no state of its own.
    /// </summary>
    public class LegalViewModel : BaseViewModel
    {
    }
}
