using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The generic scene builder: what the Unity editor's scene and prefab files hold, made in code.
/// Make builds an object with a script and, for each public field of a component or GameObject
/// type that is still empty, a child named after the field holding that component; fields named
/// after a prefab are left to the scene. Objects made
/// under an inactive root wake when the root is activated, as a loaded Unity scene does.
/// </summary>
public static class Builder
{
	public static GameObject Obj (string name, Transform parent = null, string tag = null)
	{
		GameObject go = new GameObject (name);
		if (parent != null) {
			go.transform.parent = parent;
		} else {
			go.SetActive (false);
		}
		if (tag != null) {
			go.tag = tag;
		}
		return go;
	}

	public static T Make<T> (string name, Transform parent = null, string tag = null, Action<T> init = null) where T : Component
	{
		T c = Obj (name, parent, tag).AddComponent<T> ();
		if (init != null) {
			init (c);
		}
		Fill (c);
		return c;
	}

	/// <summary>A component of type T on a new child: a label, a sprite, a button.</summary>
	public static T Add<T> (Transform parent, string name) where T : Component
	{
		return Obj (name, parent).AddComponent<T> ();
	}

	public static GameObject Button (Transform parent, string name, string text = null)
	{
		GameObject go = Obj (name, parent);
		go.AddComponent<UIButton> ();
		go.AddComponent<BoxCollider> ();
		if (text != null) {
			Add<UILabel> (go.transform, "Label").text = text;
		}
		return go;
	}

	public static T[] Many<T> (Transform parent, string prefix, int count) where T : Component
	{
		T[] list = new T[count];
		for (int i = 0; i < count; i++) {
			list [i] = Add<T> (parent, prefix + (i + 1));
		}
		return list;
	}

	public static GameObject[] Objs (Transform parent, string prefix, int count, bool active = true)
	{
		GameObject[] list = new GameObject[count];
		for (int i = 0; i < count; i++) {
			list [i] = Obj (prefix + (i + 1), parent);
			list [i].SetActive (active);
		}
		return list;
	}

	public static void Fill (Component c)
	{
		foreach (FieldInfo f in c.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			Type t = f.FieldType;
			if (f.IsInitOnly || f.DeclaringType.Assembly == typeof(GameObject).Assembly || (UnityEngine.Object)(f.GetValue (c) as UnityEngine.Object) != null) {
				continue;
			}
			if (f.Name.IndexOf ("prefab", StringComparison.OrdinalIgnoreCase) >= 0) {
				continue;	// a prefab field: the scene states which prefab it holds
			} else if (t == typeof(GameObject)) {
				f.SetValue (c, Obj (f.Name, c.transform));
			} else if (typeof(Component).IsAssignableFrom (t) && !t.IsAbstract) {
				GameObject child = Obj (f.Name, c.transform);
				f.SetValue (c, t == typeof(Transform) ? child.transform : child.AddComponent (t));
			}
		}
	}

	/// <summary>A prefab: an asset that Instantiate copies into the scene.</summary>
	public static GameObject Prefab (string name, string tag, Action<GameObject> build)
	{
		return Engine.Prefab (name, go => {
			if (tag != null) {
				go.tag = tag;
			}
			build (go);
		});
	}

	/// <summary>A prefab whose root holds the script T, filled by the generic rule.</summary>
	public static GameObject Prefab<T> (string name, string tag = null, Action<T> init = null) where T : Component
	{
		return Prefab (name, tag, go => {
			T c = go.AddComponent<T> ();
			if (init != null) {
				init (c);
			}
			Fill (c);
		});
	}
}
