// Stand-in for Xam.Plugin.Media (Plugin.Media) on the phone: CrossMedia.Current.Initialize, which completes at once.
using System.Threading.Tasks;

namespace Plugin.Media.Abstractions
{
    public interface IMedia
    {
        Task<bool> Initialize();
    }
}

namespace Plugin.Media
{
    using Plugin.Media.Abstractions;

    public static class CrossMedia
    {
        static readonly IMedia s_current = new MediaImplementation();

        public static IMedia Current => s_current;

        sealed class MediaImplementation : IMedia
        {
            public Task<bool> Initialize() => Task.FromResult(true);
        }
    }
}
