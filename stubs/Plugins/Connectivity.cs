// Stand-in for Plugin.Connectivity: the device is connected unless CrossConnectivity.Connected is
// set false (the phone's `offline on`).
namespace Plugin.Connectivity.Abstractions
{
    public interface IConnectivity
    {
        bool IsConnected { get; }
    }
}

namespace Plugin.Connectivity
{
    using Plugin.Connectivity.Abstractions;

    public static class CrossConnectivity
    {
        // What IsConnected answers; the phone sets it.
        public static bool Connected { get; set; } = true;

        public static IConnectivity Current { get; } = new ConnectivityState();

        private sealed class ConnectivityState : IConnectivity
        {
            public bool IsConnected => Connected;
        }
    }
}
