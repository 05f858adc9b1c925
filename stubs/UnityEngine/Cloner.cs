// Stand-in for the Unity engine's Instantiate: deep-clones a GameObject with its children and
// components, copying what Unity serializes, with references inside the original pointing at the
// clone's own parts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly object Skip = new object();
        static readonly Assembly EngineAssembly = typeof(Object).Assembly;

        internal static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject g) return CloneGameObject(g, parent, worldStays, pos, rot);
            if (original is Component c)
            {
                GameObject clone = CloneGameObject(c.gameObject, parent, worldStays, pos, rot);
                return clone.components[c.gameObject.components.IndexOf(c)];
            }
            Object copy = original.CloneAsset();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static GameObject CloneGameObject(GameObject src, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            var map = new Dictionary<object, object>();
            GameObject root;
            Runtime.AssetDepth++;
            try { root = CloneTree(src, map); }
            finally { Runtime.AssetDepth--; }
            foreach (var pair in map.ToArray())
                if (pair.Key is Component sc) CopyFields(sc, pair.Value, map);
            root.name = src.name + "(Clone)";

            Transform t = root.transform;
            Vector3 worldPos = src.transform.position;
            Quaternion worldRot = src.transform.rotation;
            if (parent != null)
            {
                t.m_Parent = parent;
                parent.children.Add(t);
                if (worldStays)
                {
                    t.position = worldPos;
                    t.rotation = worldRot;
                }
            }
            else
            {
                root.sceneRecord = SceneManagement.SceneManager.ActiveRecord;
                t.localPosition = worldPos;
                t.localRotation = worldRot;
            }
            if (pos.HasValue) t.position = pos.Value;
            if (rot.HasValue) t.rotation = rot.Value;

            if (!root.IsAsset) Runtime.Adopt(root);
            return root;
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform);
            go.m_Active = src.m_Active;
            go.layer = src.layer;
            go.tag = src.tag;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.go = go;
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.m_Parent = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == EngineAssembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    object v = CloneValue(f.GetValue(src), f.FieldType, map);
                    if (v != Skip) f.SetValue(dst, v);
                }
            }
        }

        static object CloneValue(object value, Type declared, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (value is Object uo) return map.TryGetValue(uo, out object mapped) ? mapped : uo;
            Type type = value.GetType();
            // Structs are returned as they are, so Object references held inside a struct field
            // keep pointing at the original's parts. Unity remaps them to the clone.
            if (type.IsPrimitive || type.IsEnum || value is string || type.IsValueType) return value;
            if (value is Array arr)
            {
                Type et = type.GetElementType();
                Array copy = Array.CreateInstance(et, arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    object v = CloneValue(arr.GetValue(i), et, map);
                    copy.SetValue(v == Skip ? null : v, i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    object v = CloneValue(item, type.GetGenericArguments()[0], map);
                    list.Add(v == Skip ? null : v);
                }
                return list;
            }
            if (value is UnityEventBase ev) return ev.CloneFor(map);
            if (type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type) && !(type.Namespace ?? "").StartsWith("System"))
            {
                object copy = Activator.CreateInstance(type, true);
                CopyFields(value, copy, map);
                return copy;
            }
            return Skip;
        }
    }
}
