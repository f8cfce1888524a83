// Stand-in for DLToolkit.Forms.Controls (not served by NuGet): only FlowListView.Init, which this app calls.
namespace DLToolkit.Forms.Controls
{
    public static class FlowListView
    {
        public static bool IsInitialized { get; private set; }

        public static void Init() => IsInitialized = true;
    }
}
