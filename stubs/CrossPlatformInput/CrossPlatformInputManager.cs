// Stand-in for Unity Standard Assets' CrossPlatformInput: named virtual axes that keep the last value they were given.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, VirtualAxis> axes = new Dictionary<string, VirtualAxis>();

        public class VirtualAxis
        {
            public string name { get; }
            public float GetValue { get; private set; }
            public VirtualAxis(string name) { this.name = name; }
            public void Update(float value) => GetValue = value;
        }

        public static void RegisterVirtualAxis(VirtualAxis axis) => axes[axis.name] = axis;
        public static float GetAxis(string name) => axes.TryGetValue(name, out var a) ? a.GetValue : 0f;
    }
}
