// The host's blank placeholders: fills a component's inspector fields the way a scene file would,
// with empty art (sprites, clips, animation clips) and child objects carrying the renderer, text,
// animation or sound component that the field names.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Placeholders
{
	public static GameObject Obj(string name, GameObject parent = null, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (tag != null) go.tag = tag;
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	/// <summary>
	/// Fills the named inspector fields of c that are still empty, as the scene assigns them: a
	/// name alone for one object, "name=length" for an array of that length.
	/// </summary>
	public static T Fill<T>(T c, params string[] fields) where T : Component
	{
		foreach (string spec in fields)
		{
			string[] parts = spec.Split('=');
			FieldInfo f = c.GetType().GetField(parts[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?? throw new ArgumentException(c.GetType().Name + " has no field " + parts[0]);
			Type type = f.FieldType;
			if (parts.Length == 2)
			{
				int n = int.Parse(parts[1]);
				Array old = (Array)f.GetValue(c);
				Array arr = Array.CreateInstance(type.GetElementType(), n);
				for (int i = 0; i < n; i++)
				{
					object have = old != null && i < old.Length ? old.GetValue(i) : null;
					arr.SetValue(have ?? Make(type.GetElementType(), f.Name + i, c.gameObject), i);
				}
				f.SetValue(c, arr);
			}
			else if (f.GetValue(c) == null || (f.GetValue(c) is UnityEngine.Object o && o == null))
				f.SetValue(c, Make(type, f.Name, c.gameObject));
		}
		return c;
	}

	/// <summary>
	/// Gives every public array field of c that the scene left unset an empty array, as Unity's
	/// serializer does for a component in a scene or prefab.
	/// </summary>
	public static T EmptyArrays<T>(T c) where T : Component
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			if (f.FieldType.IsArray && f.GetValue(c) == null) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
		return c;
	}

	static object Make(Type type, string name, GameObject owner)
	{
		if (type.IsValueType) return Activator.CreateInstance(type);
		if (type == typeof(GameObject))
		{
			GameObject go = Obj(name, owner);
			go.AddComponent<SpriteRenderer>();
			return go;
		}
		if (type == typeof(Transform)) return Obj(name, owner).transform;
		if (!typeof(UnityEngine.Object).IsAssignableFrom(type) || type.Assembly != typeof(GameObject).Assembly) return null;
		if (typeof(Component).IsAssignableFrom(type)) return Obj(name, owner).AddComponent(type);
		UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
		asset.name = name;
		return asset;
	}
}
