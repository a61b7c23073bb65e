// Unity 엔진 대역(stand-in): 오브젝트와 컴포넌트
using System.Reflection;

namespace UnityEngine;

public class Object
{
    /// <summary>
    /// The clone gets a fresh Transform at the origin and shallow-copied components; Unity also
    /// copies position and children.
    /// </summary>
    public static GameObject Instantiate(GameObject original)
    {
        GameObject clone = new GameObject(original.name + "(Clone)") { activeSelf = original.activeSelf };
        foreach (Component c in original.components.Where(c => !(c is Transform)))
        {
            clone.Add(c.Copy());
        }
        return clone;
    }

    /// <summary>
    /// Removes the object at once; Unity destroys it after the current Update loop.
    /// </summary>
    public static void Destroy(GameObject obj) => Engine.objects.Remove(obj);
}

public class GameObject : Object
{
    public string name, tag = "Untagged";
    public int layer;
    public bool activeSelf = true;
    public Transform transform;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

    internal Component Add(Component c)
    {
        c.gameObject = this;
        components.Add(c);
        if (c is MonoBehaviour script)
        {
            script.awoken = script.started = false;
        }
        SetActive(activeSelf);
        return c;
    }

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    public bool CompareTag(string tag) => this.tag == tag;

    /// <summary>
    /// Only Awake is called; Unity also sends OnEnable and OnDisable.
    /// </summary>
    public void SetActive(bool value)
    {
        activeSelf = value;
        foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().Where(s => value && !s.awoken).ToList())
        {
            script.awoken = true;
            script.Call("Awake");
        }
    }

    public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

    internal Component Copy() => (Component)MemberwiseClone();
}

public class Transform : Component
{
    public Vector3 position;
    public Transform parent;
}

public class MonoBehaviour : Component
{
    internal bool awoken, started;

    // private 메서드도 이름으로 찾는다
    internal void Call(string method, params object[] args)
    {
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public void Invoke(string methodName, float time) => Engine.invokes.Add((Time.time + time, this, methodName));
}

public class Camera : Component
{
    public Rect rect = new(0f, 0f, 1f, 1f);

    public static Camera[] allCameras => Engine.Active<Camera>().ToArray();
}

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;

    public static Vector3 zero => new(0f, 0f, 0f);
    public static Vector3 up => new(0f, 1f, 0f);
    public static Vector3 down => new(0f, -1f, 0f);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
}

public struct Rect(float x, float y, float width, float height)
{
    public float x = x, y = y, width = width, height = height;
}
