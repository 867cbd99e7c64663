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
	/// Fills every inspector field of c that is still empty. Arrays get the lengths given as
	/// "name=length"; an array not named keeps what it has.
	/// </summary>
	public static T Fill<T>(T c, params string[] arrays) where T : Component
	{
		var lengths = arrays.Select(a => a.Split('=')).ToDictionary(a => a[0], a => int.Parse(a[1]));
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(HideInInspector))) continue;
			Type type = f.FieldType;
			if (type.IsArray)
			{
				if (!lengths.TryGetValue(f.Name, out int n)) continue;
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
			{
				object made = Make(type, f.Name, c.gameObject);
				if (made != null) f.SetValue(c, made);
			}
		}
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
