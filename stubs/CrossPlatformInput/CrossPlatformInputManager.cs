// Stand-in for Unity Standard Assets' CrossPlatformInput: the game registers, feeds and unregisters its
// virtual axes, and nothing in it reads them back, so they hold nothing.
namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public class VirtualAxis
        {
            public VirtualAxis(string name) { }
            public void Update(float value) { }
        }

        public static void RegisterVirtualAxis(VirtualAxis axis) { }
        public static void UnRegisterVirtualAxis(string name) { }
    }
}
