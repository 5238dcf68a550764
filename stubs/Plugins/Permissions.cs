// Stand-in for Plugin.Permissions: every permission asked is granted, unless
// CrossPermissions.Refuse is set, when every one is denied (and, as after an earlier refusal, the
// app is told to explain why it asks).
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Plugin.Permissions.Abstractions
{
    public enum Permission
    {
        Phone
    }

    public enum PermissionStatus
    {
        Denied,
        Granted,
        Unknown
    }

    public interface IPermissions
    {
        Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission);

        Task<bool> ShouldShowRequestPermissionRationaleAsync(Permission permission);

        Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions);
    }
}

namespace Plugin.Permissions
{
    using Plugin.Permissions.Abstractions;

    public static class CrossPermissions
    {
        // True: the user refuses every permission; the phone or a test sets it.
        public static bool Refuse { get; set; }

        public static IPermissions Current { get; } = new UserAnswer();

        private sealed class UserAnswer : IPermissions
        {
            private static PermissionStatus Answer => Refuse ? PermissionStatus.Denied : PermissionStatus.Granted;

            public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission)
                => Task.FromResult(Answer);

            public Task<bool> ShouldShowRequestPermissionRationaleAsync(Permission permission)
                => Task.FromResult(Refuse);

            public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
            {
                var results = new Dictionary<Permission, PermissionStatus>();
                foreach (Permission permission in permissions)
                    results[permission] = Answer;
                return Task.FromResult(results);
            }
        }
    }
}
