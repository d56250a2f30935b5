// Stand-in for Unity Standard Assets' CrossPlatformInput: the game registers and feeds its virtual axes,
// and nothing in it reads them back, so they hold nothing.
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
    }
}
