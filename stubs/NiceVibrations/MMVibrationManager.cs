// Stand-in for NiceVibrations: there is no vibration motor here; it counts the haptics it is asked for.
namespace MoreMountains.NiceVibrations
{
    public static class MMVibrationManager
    {
        public static int count { get; private set; }
        public static HapticTypes last { get; private set; }
        public static void Haptic(HapticTypes type) { count++; last = type; }
    }
}
