// A plain stand-in for the Unity engine: only what src/ and example/ call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class SerializeFieldAttribute : Attribute
{
}

public class Object
{
    public static readonly List<GameObject> scene = new();

    /// <summary>
    /// Unlike Unity's, this copy gets fresh components of the original's types, so field values
    /// such as a sprite or collider size are not cloned, and the rotation is ignored.
    /// </summary>
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Component
    {
        GameObject copy = new GameObject(original.gameObject.components.Select(component => component.GetType()).ToArray());
        copy.transform.position = position;
        scene.Add(copy);
        return copy.GetComponent<T>();
    }
}

public class GameObject
{
    internal readonly List<Component> components = new();

    public GameObject(params Type[] componentTypes)
    {
        foreach (Type type in componentTypes.Prepend(typeof(Transform)).Distinct())
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
        }
    }

    public Transform transform => GetComponent<Transform>();

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
}

public class Component : Object
{
    public GameObject gameObject;
}

public class MonoBehaviour : Component
{
}

public class Transform : Component
{
    public Vector3 position;
}

public class SpriteRenderer : Component
{
    public Sprite sprite;
}

public class BoxCollider2D : Component
{
    public Vector2 size;
}

public class Texture2D
{
    public readonly int width, height;
    readonly Color[] pixels;

    public Texture2D(int width, int height) => (this.width, this.height, pixels) = (width, height, new Color[width * height]);

    public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;

    // Row by row from the block's bottom-left, as Unity does.
    public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight) =>
        Enumerable.Range(y, blockHeight).SelectMany(row => pixels.Skip(row * width + x).Take(blockWidth)).ToArray();
}

public class Sprite
{
    public Rect rect;
    public Bounds bounds;

    /// <summary>
    /// Unity keeps the texture and offsets the bounds by the pivot; this stub ignores both and sets
    /// only the bounds size.
    /// </summary>
    public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
        new Sprite { rect = rect, bounds = new Bounds { size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0) } };
}

public struct Bounds
{
    public Vector3 size;
}

public struct Color
{
    public float a;
}

public struct Quaternion
{
    public static Quaternion identity;
}

public struct Rect
{
    public float x, y, width, height;

    public Rect(float x, float y, float width, float height) => (this.x, this.y, this.width, this.height) = (x, y, width, height);
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) => (this.x, this.y) = (x, y);

    public static implicit operator Vector2(Vector3 vector) => new Vector2(vector.x, vector.y);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
}
