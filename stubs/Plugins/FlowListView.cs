// Stand-in for DLToolkit.Forms.Controls (not served by NuGet): only FlowListView.Init, which this app calls.
namespace DLToolkit.Forms.Controls
{
    public static class FlowListView
    {
        public static void Init() { }
    }
}
