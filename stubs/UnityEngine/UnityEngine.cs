// Stand-in for the Unity engine: what the scripts call, and in Engine the frames they rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    public static List<Action> scenes = new();
    public static List<GameObject> objects = new();
    public static Dictionary<IEnumerator, DateTime> routines = new();
    public static HashSet<Component> started = new();
    public static KeyCode? key;
    public static bool quit;

    public static void Frame()
    {
        for (int i = 0; i < objects.Count; i++)
        {
            foreach (Component c in objects[i].components)
            {
                if (objects[i].activeSelf)
                {
                    if (started.Add(c))
                    {
                        Call(c, "Start");
                    }
                    Call(c, "Update");
                }
            }
        }
        foreach (IEnumerator routine in routines.Keys.ToArray())
        {
            if (DateTime.Now >= routines[routine])
            {
                Resume(routine);
            }
        }
        key = null;
    }

    public static void Resume(IEnumerator routine)
    {
        routines.Remove(routine);
        if (routine.MoveNext())
        {
            routines[routine] = DateTime.Now.AddSeconds((routine.Current as WaitForSeconds)?.seconds ?? 0);
        }
    }

    /// <summary>
    /// Only non-public Start and Update are found here; Unity also calls public ones.
    /// </summary>
    static void Call(Component c, string name) => c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(c, null);
}

public class Object
{
    public string name;

    public static T Instantiate<T>(T original)
    {
        // The copy gets a new Transform at the origin, while Unity copies the original's position.
        GameObject copy = new GameObject();
        foreach (Component c in (original as Component).gameObject.components)
        {
            Component component = (Component)c.MemberwiseClone();
            component.gameObject = copy;
            copy.components.Add(component);
        }
        return copy.components.OfType<T>().First();
    }

    public static T FindObjectOfType<T>() => Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
}

public class GameObject : Object
{
    public List<Component> components = new();
    public Transform transform = new();
    public bool activeSelf = true;

    public GameObject() => Engine.objects.Add(this);

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T();
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public void SetActive(bool value) => activeSelf = value;
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
}

public class Transform
{
    public Vector3 position;
}

public record struct Vector3(float x, float y, float z);

public class Sprite : Object { }

public class SpriteRenderer : Component
{
    public Sprite sprite;
}

public record WaitForSeconds(float seconds);

public enum KeyCode { Escape }

public static class Input
{
    public static bool GetKeyDown(KeyCode key) => Engine.key == key;
}

public static class Application
{
    public static void Quit() => Engine.quit = true;
}

public static class Debug
{
    public static void Log(object message) => Console.Error.WriteLine(message);
}

public static class Random
{
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}
