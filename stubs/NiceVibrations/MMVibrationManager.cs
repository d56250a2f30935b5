// Stand-in for NiceVibrations: there is no vibration motor here; a haptic does nothing.
namespace MoreMountains.NiceVibrations
{
    public static class MMVibrationManager
    {
        public static void Haptic(HapticTypes type) { }
    }
}
