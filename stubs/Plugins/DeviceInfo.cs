// Stand-in for Plugin.DeviceInfo: one fixed device id.
namespace Plugin.DeviceInfo.Abstractions
{
    public interface IDeviceInfo
    {
        string Id { get; }
    }
}

namespace Plugin.DeviceInfo
{
    using Plugin.DeviceInfo.Abstractions;

    public static class CrossDeviceInfo
    {
        public static IDeviceInfo Current { get; } = new FixedDevice();

        private sealed class FixedDevice : IDeviceInfo
        {
            /// <summary>
            /// Fixed here; Plugin.DeviceInfo gives each device's own id.
            /// </summary>
            public string Id => "5f1c0a9e7b3d4e21";
        }
    }
}
