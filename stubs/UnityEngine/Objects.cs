// Stand-in for Unity's engine API: game objects, components, transforms, materials and resources.
// Nothing is rendered; materials only keep the values set on them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                Host.objects.Remove(gameObject);
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; private set; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = attach(new Transform());
            Host.objects.Add(this);
        }

        /// <summary>
        /// Runs the component's Awake before it returns, as Unity does.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = attach(new T());
            Host.send(component, "Awake");
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }

            return null;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>
        /// The first live object of that name.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Host.objects.Find(gameObject => gameObject.name == name && gameObject.activeInHierarchy);
        }

        private T attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            if (component is Transform newTransform)
            {
                // A RectTransform takes the place of the plain Transform, as in Unity.
                components.Remove(transform);
                transform = newTransform;
            }

            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        /// <summary>
        /// A component is named as its game object.
        /// </summary>
        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    /// <summary>
    /// Keeps a local pose; the world position adds the parents' positions and the world rotation
    /// their angles, without scaling.
    /// </summary>
    public class Transform : Component
    {
        public Transform parent { get; set; }

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : euler(parent.rotation.eulerAngles + localRotation.eulerAngles);
            set => localRotation = parent == null ? value : euler(value.eulerAngles - parent.rotation.eulerAngles);
        }

        private static Quaternion euler(Vector3 angles) => Quaternion.Euler(angles.x, angles.y, angles.z);
    }

    public class RectTransform : Transform
    {
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
    }

    public class Renderer : Component
    {
        public Material sharedMaterial { get; set; }
    }

    /// <summary>
    /// Lets the object receive mouse clicks (OnMouseUpAsButton); nothing else collides here.
    /// </summary>
    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
    }

    public class Shader : Object
    {
        /// <summary>
        /// The stand-in holds no shader files, so every name is found.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> myFloats = new Dictionary<string, float>();
        private readonly Dictionary<string, Color> myColors = new Dictionary<string, Color>();
        private readonly Dictionary<string, Vector4> myVectors = new Dictionary<string, Vector4>();
        private readonly Dictionary<string, Texture> myTextures = new Dictionary<string, Texture>();

        public Shader shader { get; }

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader?.name;
        }

        public void SetFloat(string property, float value) => myFloats[property] = value;

        public float GetFloat(string property) => myFloats.GetValueOrDefault(property);

        public void SetColor(string property, Color value) => myColors[property] = value;

        public Color GetColor(string property) => myColors.GetValueOrDefault(property);

        public void SetVector(string property, Vector4 value) => myVectors[property] = value;

        public Vector4 GetVector(string property) => myVectors.GetValueOrDefault(property);

        public void SetTexture(string property, Texture value) => myTextures[property] = value;

        public Texture GetTexture(string property) => myTextures.GetValueOrDefault(property);
    }

    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Reads Assets/Resources/&lt;path&gt;.txt under the working folder as a TextAsset, or finds
        /// &lt;path&gt;.png as a Texture; null when it is missing.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            bool text = typeof(T) == typeof(TextAsset);
            string file = Path.Combine("Assets", "Resources", path + (text ? ".txt" : ".png"));
            if (!File.Exists(file))
            {
                return null;
            }

            Object asset = text ? new TextAsset(File.ReadAllText(file)) : new Texture();
            asset.name = Path.GetFileName(path);
            return asset as T;
        }
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class PropertyAttribute : Attribute
    {
    }

    public class RangeAttribute : PropertyAttribute
    {
        public readonly float min, max;

        public RangeAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditModeAttribute : Attribute
    {
    }
}
