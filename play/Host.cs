// The host's part of building a scene, as Unity does from a scene file: make objects with their
// components, and wire the fields. Scenes and prefabs are not files here, so builders use these.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>A new scene object with the given components.</summary>
    public static GameObject Make(string name, Vector3 position, params Type[] components)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>A child object at a local position.</summary>
    public static Transform Child(GameObject parent, string name, Vector3 local)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = local;
        return go.transform;
    }

    /// <summary>A solid box on a layer (ground, tiles, walls).</summary>
    public static GameObject Box(string name, string layer, Vector3 center, Vector2 size, string tag = "Untagged")
    {
        var go = Make(name, center, typeof(BoxCollider2D));
        go.layer = LayerMask.NameToLayer(layer);
        go.tag = tag;
        go.GetComponent<BoxCollider2D>().size = size;
        return go;
    }

    /// <summary>Sets a field by name, public or private, as the inspector does.</summary>
    public static void Set(object target, string field, object value)
    {
        FieldInfo f = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        if (f == null) throw new ArgumentException(target.GetType().Name + " has no field " + field);
        f.SetValue(target, value);
    }

    /// <summary>Gives each inspector field for UI, audio and objects that the scene left empty a plain object of
    /// its own: GameObjects start hidden (panels, buttons), Images, Texts and AudioSources sit on
    /// their own objects, Transforms are children at the script's origin.</summary>
    public static T Fill<T>(T c) where T : Component
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
            if (f.IsStatic || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(c) is UnityEngine.Object o && o) continue;
            if (f.FieldType == typeof(GameObject))
            {
                var go = new GameObject(f.Name);
                go.SetActive(false);
                f.SetValue(c, go);
            }
            else if (f.FieldType == typeof(Transform)) f.SetValue(c, Child(c.gameObject, f.Name, Vector3.zero));
            else if (f.FieldType == typeof(Image) || f.FieldType == typeof(Text) || f.FieldType == typeof(AudioSource) || f.FieldType == typeof(InputField))
                f.SetValue(c, new GameObject(f.Name).AddComponent(f.FieldType));
        }
        return c;
    }
}
