// Stand-in for Unity's UnityEngine.Object: names, fake null once destroyed, Instantiate (a real
// clone of a GameObject hierarchy with its serialized fields), Destroy at the end of the frame,
// DontDestroyOnLoad and FindObjectOfType over the loaded objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int nextId;
        private readonly int instanceId = ++nextId;
        private string objectName = string.Empty;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public HideFlags hideFlags { get; set; }

        public override string ToString()
        {
            // Unity prints the type's full name, such as UnityEngine.GameObject. This uses the
            // short name without the namespace.
            return name + " (" + GetType().Name + ")";
        }

        public override bool Equals(object other)
        {
            if (ReferenceEquals(this, other)) return true;
            return other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        // ---- Instantiate ----

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)CloneObject(original, null, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)CloneObject(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)CloneObject(original, null, true, position, rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return CloneObject(original, null, true, position, rotation);
        }

        private static Object CloneObject(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject sourceGo = original as GameObject ?? (original as Component != null ? ((Component)original).gameObject : null);
            if (sourceGo == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                SerializedCopy.CopyFields(original, copy, new Dictionary<Object, Object>(), true);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<Object, Object>();
            Engine.Suspend();
            GameObject clone;
            try
            {
                clone = SerializedCopy.CloneHierarchy(sourceGo, map);
                clone.name = sourceGo.name + "(Clone)";
                foreach (var pair in map.ToList())
                {
                    if (pair.Key is Component && !(pair.Key is Transform))
                        SerializedCopy.CopyFields(pair.Key, pair.Value, map, false);
                }
            }
            finally
            {
                Engine.Resume();
            }

            if (parent != null)
            {
                clone.transform.SetParent(parent, false);
            }
            else
            {
                clone.transform.localPosition = place ? position : sourceGo.transform.position;
                clone.transform.localRotation = place ? rotation : sourceGo.transform.rotation;
                clone.transform.localScale = sourceGo.transform.lossyScale;
            }
            Engine.Wake(clone);
            return map[original];
        }

        // ---- Destroy ----

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.QueueDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            Engine.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component != null ? ((Component)target).gameObject : null);
            if (go == null) return;
            go.transform.root.gameObject.persistent = true;
        }

        // ---- Find ----

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var result = new List<T>();
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T) result.Add(go as T);
                foreach (Component c in go.components)
                {
                    if (!c.destroyed && c is T) result.Add(c as T);
                }
            }
            return result.ToArray();
        }
    }

    // How Unity's serializer copies an object when it is instantiated: serialized fields (public or
    // [SerializeField], not [NonSerialized]) are copied, references into the cloned hierarchy point
    // at the clones, lists, arrays and [Serializable] classes are copied deeply; everything else
    // keeps what the new object's constructor gave it.
    internal static class SerializedCopy
    {
        private static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        private static readonly Assembly engineAssembly = typeof(Object).Assembly;

        internal static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name);
            go.activeSelfField = source.activeSelfField;
            go.tag = source.tag;
            go.layer = source.layer;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = go.AttachComponent(c.GetType());
                if (c is Behaviour) ((Behaviour)copy).enabledField = ((Behaviour)c).enabledField;
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children.ToList())
            {
                GameObject childCopy = CloneHierarchy(child.gameObject, map);
                childCopy.transform.SetParent(go.transform, false);
            }
            return go;
        }

        private static FieldInfo[] FieldsOf(Type type)
        {
            FieldInfo[] fields;
            if (fieldCache.TryGetValue(type, out fields)) return fields;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(Behaviour) || t == typeof(MonoBehaviour)) continue;
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            }
            fields = list.ToArray();
            fieldCache[type] = fields;
            return fields;
        }

        private static bool IsSerialized(FieldInfo f, bool engineType)
        {
            if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
            if (typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            if (engineType) return true;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        internal static void CopyFields(object source, object target, Dictionary<Object, Object> map, bool all)
        {
            bool engineType = all || source.GetType().Assembly == engineAssembly;
            foreach (FieldInfo f in FieldsOf(source.GetType()))
            {
                if (!IsSerialized(f, engineType)) continue;
                object value = f.GetValue(source);
                if (!engineType && !IsSerializableType(f.FieldType)) continue;
                f.SetValue(target, engineType && !(value is Object) && !(value is IList) ? value : CopyValue(value, map, 0));
            }
        }

        private static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsGenericType;
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null) return null;
            Object unityObject = value as Object;
            if (!ReferenceEquals(unityObject, null))
            {
                Object mapped;
                return map.TryGetValue(unityObject, out mapped) ? mapped : value;
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) return value;
            if (depth > 7) return null;
            if (t.IsArray)
            {
                var array = (Array)value;
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (value is IList && t.IsGenericType)
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) list.Add(CopyValue(item, map, depth + 1));
                return list;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = Activator.CreateInstance(t, true);
                foreach (FieldInfo f in FieldsOf(t))
                {
                    if (!IsSerialized(f, false) || !IsSerializableType(f.FieldType)) continue;
                    f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
                }
                return copy;
            }
            return value;
        }
    }
}
