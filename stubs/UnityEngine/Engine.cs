// Unity 엔진 대역(stand-in): 씬과 프레임

namespace UnityEngine;

public static class Engine
{
    public static List<GameObject> objects = new();
    internal static List<(float due, MonoBehaviour script, string method)> invokes = new();

    public static void Clear()
    {
        objects.Clear();
        invokes.Clear();
        Physics.contacts.Clear();
        Time.time = Time.fixedTime = 0f;
    }

    /// <summary>
    /// FixedUpdate here sees the frame's Time.time and deltaTime; Unity reports fixedTime and
    /// fixedDeltaTime inside FixedUpdate.
    /// </summary>
    public static void Frame(float deltaTime = 0.02f)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        foreach (MonoBehaviour script in Scripts().Where(s => !s.started))
        {
            script.started = true;
            script.Call("Start");
        }
        for (; Time.fixedTime + Time.fixedDeltaTime <= Time.time + 0.0001f; Time.fixedTime += Time.fixedDeltaTime)
        {
            Scripts().ForEach(s => s.Call("FixedUpdate"));
            Physics.Step(Time.fixedDeltaTime);
        }
        Scripts().ForEach(s => s.Call("Update"));
        foreach (var due in invokes.Where(i => i.due <= Time.time + 0.0001f).ToList())
        {
            invokes.Remove(due);
            due.script.Call(due.method);
        }
        Input.pressed.Clear();
    }

    private static List<MonoBehaviour> Scripts() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

    internal static List<T> Active<T>() where T : Component => objects.Where(o => o.activeSelf).Select(o => o.GetComponent<T>()).Where(c => c != null).ToList();
}

public static class Time
{
    public static float time, deltaTime, fixedTime, fixedDeltaTime = 0.02f;
}

public enum KeyCode
{
    LeftShift
}

// 누름은 한 프레임만 간다
public static class Input
{
    private static Dictionary<string, float> axes = new();
    internal static HashSet<string> pressed = new();

    public static void SetAxis(string axisName, float value) => axes[axisName] = Math.Clamp(value, -1f, 1f);

    public static void Press(string name) => pressed.Add(name);

    /// <summary>
    /// Returns the set value at once; Unity smooths GetAxis over time.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

    public static bool GetKeyDown(KeyCode key) => pressed.Contains(key.ToString());

    public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
}

public static class Screen
{
    public static int width, height;
}

public static class Debug
{
    public static void Log(object message) => Console.Error.WriteLine(message);
}
