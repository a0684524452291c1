// Stand-in for the game engine: objects, components, behaviours and transforms, with only what
// the game's scripts use. State only: nothing is drawn.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>False once the object is destroyed, as the scripts' "if (obj)" checks expect.</summary>
        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

        public static GameObject Instantiate(GameObject original)
        {
            return Instantiate(original, original.transform.position, original.transform.rotation);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = Copy(original, null, original.name + "(Clone)");
            copy.transform.position = position;
            copy.transform.Angle = rotation.Angle;
            Engine.Awaken();
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Transform parent, bool instantiateInWorldSpace)
        {
            var copy = Copy(original, parent, original.name + "(Clone)");
            if (instantiateInWorldSpace)
            {
                copy.transform.position = original.transform.position;
                copy.transform.Angle = original.transform.Angle;
            }
            Engine.Awaken();
            return copy;
        }

        /// <summary>Copies the object with its children, each component field by field.</summary>
        static GameObject Copy(GameObject original, Transform parent, string name)
        {
            var copy = new GameObject(name) { tag = original.tag };
            copy.activeSelf = original.activeSelf;
            copy.transform.Place(parent, original.transform);
            foreach (var component in original.components)
            {
                // The clone is shallow: fields that point at objects inside the original still
                // point at them. Unity's Instantiate instead redirects such references to the
                // matching parts of the copy.
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.awoken = behaviour.started = false;
                }
                copy.components.Add(clone);
            }
            foreach (var child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform, child.gameObject.name);
            }
            return copy;
        }

        /// <summary>The object goes at the end of the frame, a GameObject with its children.</summary>
        public static void Destroy(Object obj)
        {
            // Only a GameObject can be destroyed in this stub; passing a component throws
            // InvalidCastException at the cast, whereas Unity removes just that component.
            Engine.doomed.Add((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws for a tag that is not defined
        /// in the project.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Awaken();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Engine.Awaken();
            return component;
        }

        public T GetComponent<T>()
        {
            // The Transform is not in components, so GetComponent<Transform>() gives null here,
            // unlike Unity.
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>The object, then its children depth first; active ones only.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject obj, List<T> found)
        {
            if (!obj.activeInHierarchy)
            {
                return;
            }
            found.AddRange(obj.components.OfType<T>());
            foreach (var child in obj.transform.children)
            {
                Collect(child.gameObject, found);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.components.OfType<T>().ToArray();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Calls the named method once after that much game time.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Later(this, methodName, null, Engine.time + time));
        }

        /// <summary>Runs to the first yield now, then on in later frames.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(new Engine.Later(this, null, routine, 0));
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    /// <summary>Turns only about z: a position and an angle in degrees, both relative to the parent.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 local;
        float localAngle;

        internal float Angle
        {
            get => (parentTransform?.Angle ?? 0) + localAngle;
            set => localAngle = value - (parentTransform?.Angle ?? 0);
        }

        public Vector3 position
        {
            get => parentTransform == null ? local : parentTransform.position + Vector3.Turn(local, parentTransform.Angle);
            set => local = parentTransform == null ? value : Vector3.Turn(value - parentTransform.position, -parentTransform.Angle);
        }

        public Quaternion rotation => Quaternion.AboutZ(Angle);

        public Vector3 eulerAngles => new Vector3(0, 0, (Angle % 360 + 360) % 360);

        /// <summary>Setting it keeps the world position and turn.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var worldPosition = position;
                var worldAngle = Angle;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = worldPosition;
                Angle = worldAngle;
            }
        }

        /// <summary>Puts a copy under its parent with the original's local position and turn.</summary>
        internal void Place(Transform parent, Transform original)
        {
            parentTransform = parent;
            parent?.children.Add(this);
            local = original.local;
            localAngle = original.localAngle;
        }

        public Transform Find(string name)
        {
            // Only direct children match, by exact name; Unity's Find also follows a path such as
            // a/b.
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }

        public void Rotate(Vector3 eulers)
        {
            // Only the z part is used and x and y are ignored, unlike Unity, which turns about all
            // three axes.
            localAngle += eulers.z;
        }
    }
}
