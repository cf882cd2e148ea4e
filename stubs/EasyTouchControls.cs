// Stand-in for Easy Touch Controls: the joystick's axes, set by the host (the example or a test)
// where the on-screen joystick would set them.
using System.Collections.Generic;

public static class ETCInput
{
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static void SetAxis(string axisName, float value) => axes[axisName] = value;
}
