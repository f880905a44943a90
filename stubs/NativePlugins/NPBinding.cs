// Stand-in for VoxelBusters Native Plugins (NPBinding): the entry point to the game services, toasts and notifications.
namespace VoxelBusters.NativePlugins
{
    /// <summary>Static access to the stand-in services.</summary>
    public static class NPBinding
    {
        public static GameServices GameServices { get; } = new GameServices();
        public static UserInterface UI { get; } = new UserInterface();
        public static NotificationService NotificationService { get; } = new NotificationService();

        /// <summary>Stand-in switch for tests: the next sign-in fails with this error text.</summary>
        public static void FailNextSignIn(string error)
        {
            GameServices.LocalUser.NextSignInError = error;
        }
    }
}
