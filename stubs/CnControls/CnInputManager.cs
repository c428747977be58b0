// Stand-in for the CnControls asset, outside code that cannot be had here: the on-screen
// joystick's axes, which the host sets as a player's thumb would.
using System.Collections.Generic;

namespace CnControls
{
    public static class CnInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
    }
}
