// Stand-in for the Unity engine (UnityEngine): what Object.Instantiate does — a deep copy of a GameObject tree
// with its components' serialisable fields; references inside the tree point at the copies.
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
		static readonly Assembly stubs = typeof(Cloner).Assembly;

		internal static Object Clone(Object original, Transform parent, bool worldStays, (Vector3, Quaternion)? at)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
			if (srcRoot == null) return original.CloneShallow();
			var map = new Dictionary<Object, Object>();
			bool wasBuilding = UnityHost.buildingAsset;
			UnityHost.buildingAsset = false;
			GameObject root;
			UnityHost.Suppress(+1);
			try
			{
				root = CopyTree(srcRoot, map);
				root.name = srcRoot.name + "(Clone)";
				foreach (var pair in map.ToList())
					if (pair.Key is Component sc) CopyFields(sc, (Component)pair.Value, map);
				if (parent != null) root.transform.SetParent(parent, worldStays);
				if (at.HasValue) { root.transform.position = at.Value.Item1; root.transform.rotation = at.Value.Item2; }
			}
			finally { UnityHost.Suppress(-1); UnityHost.buildingAsset = wasBuilding; }
			if (root.activeInHierarchy) UnityHost.Activate(root);
			return original is Component ? map[original] : root;
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			go._activeSelf = src._activeSelf;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (var c in src.components.Skip(1))
			{
				if (c.destroyed) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.gameObject = go;
				go.components.Add(nc);
				UnityHost.ComponentAdded(nc);
				map[c] = nc;
			}
			foreach (var ch in src.transform.children)
			{
				var cc = CopyTree(ch.gameObject, map);
				cc.transform._parent = go.transform;
				go.transform.children.Add(cc.transform);
				UnityHost.roots.Remove(cc);
			}
			return go;
		}

		static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour sb) ((Behaviour)dst).enabled = sb.enabled;
			if (src is Transform st)
			{
				var dt = (Transform)dst;
				dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale;
				if (st is RectTransform sr && dt is RectTransform dr) { dr.sizeDelta = sr.sizeDelta; dr.anchorMin = sr.anchorMin; dr.anchorMax = sr.anchorMax; dr.pivot = sr.pivot; }
				return;
			}
			for (var t = src.GetType(); t != null && !engineBases.Contains(t); t = t.BaseType)
			{
				bool engine = t.Assembly == stubs;
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (TryCloneValue(f.GetValue(src), f.FieldType, map, engine, out var v)) f.SetValue(dst, v);
				}
			}
		}

		static bool TryCloneValue(object value, Type type, Dictionary<Object, Object> map, bool engine, out object result)
		{
			result = null;
			if (value == null) return engine || !(typeof(IList).IsAssignableFrom(type) || IsSerializableClass(type));
			if (value is Object o) { result = map.TryGetValue(o, out var m) ? m : o; return true; }
			var vt = value.GetType();
			if (vt.IsPrimitive || vt.IsEnum || value is string || value is decimal) { result = value; return true; }
			// Every other struct is copied whole here, even one not marked Serializable, which
			// Unity leaves at its default in the copy. Object references inside such a struct also
			// keep pointing at the originals here, whereas Unity points references to objects in
			// the copied tree at their copies.
			if (vt.IsValueType) { result = value; return true; }
			if (value is Delegate) return false;
			if (value is UnityEventBase ev) { result = ev.CloneEmpty(x => map.TryGetValue(x, out var m) ? m : x); return true; }
			if (vt.IsArray)
			{
				var arr = (Array)value; var et = vt.GetElementType();
				var na = Array.CreateInstance(et, arr.Length);
				for (int i = 0; i < arr.Length; i++) if (TryCloneValue(arr.GetValue(i), et, map, engine, out var e)) na.SetValue(e, i);
				result = na; return true;
			}
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				var et = vt.GetGenericArguments()[0];
				var nl = (IList)Activator.CreateInstance(vt);
				foreach (var item in (IList)value) nl.Add(TryCloneValue(item, et, map, engine, out var e) ? e : null);
				result = nl; return true;
			}
			if (IsSerializableClass(vt))
			{
				var nobj = Activator.CreateInstance(vt, true);
				foreach (var f in vt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
					if (TryCloneValue(f.GetValue(value), f.FieldType, map, engine, out var e)) f.SetValue(nobj, e);
				}
				result = nobj; return true;
			}
			if (engine) { result = value; return true; }
			return false;
		}

		/// <summary>As Unity's serialiser does for a new component: the game's serialised string, array and list
		/// fields left null start as "", empty array and empty list.</summary>
		internal static void SerializedDefaults(Component c)
		{
			for (var t = c.GetType(); t != null && t.Assembly != stubs; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(c) != null) continue;
					if (f.FieldType == typeof(string)) f.SetValue(c, "");
					else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
				}
		}

		static bool IsSerializableClass(Type t) => t.IsClass && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && t != typeof(string)
			&& t.Assembly != typeof(object).Assembly;
	}
}
