// A stand-in for the Unity engine: objects, the scene hierarchy, components and behaviours.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		string objectName = "";

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		/// <summary>A destroyed object equals null.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed;
			bool bNull = b is null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other && this == other; }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// A GameObject or one of its components clones the whole object with children and components, placed
		/// at position and rotation with no parent; the clone of the same kind is returned. A Material gives a copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (original is Material material) return material.Copy();
			// Any other Object, such as a Texture2D, fails this cast with an InvalidCastException,
			// where Unity would return a copy of it.
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var clones = new Dictionary<Component, Component>();
			GameObject clone = CloneTree(source, clones);
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return original is GameObject ? clone : clones[(Component)original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Component, Component> clones)
		{
			var clone = new GameObject(source.name);
			clone.layer = source.layer;
			clone.activeSelf = source.activeSelf;
			Transform from = source.transform, to = clone.transform;
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			clones[from] = to;
			foreach (Component component in source.components)
			{
				if (component is Transform) continue;
				var copy = (Component)Activator.CreateInstance(component.GetType(), true);
				// Every instance field of any access is copied unless it is marked NonSerialized,
				// while Unity copies only public or SerializeField fields. References to objects
				// inside the cloned tree still point at the originals, where Unity redirects them
				// to the clones. Arrays are copied one level deep.
				for (Type t = component.GetType(); t != typeof(Object); t = t.BaseType)
				{
					foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (field.IsDefined(typeof(NonSerializedAttribute), false)) continue;
						object value = field.GetValue(component);
						if (value is Array array) value = array.Clone();
						else if (value is Material m) value = m.Copy();
						field.SetValue(copy, value);
					}
				}
				clone.Attach(copy);
				clones[component] = copy;
			}
			foreach (Transform child in from.children)
			{
				GameObject childClone = CloneTree(child.gameObject, clones);
				childClone.transform.SetParentLocal(to);
			}
			return clone;
		}

		/// <summary>A GameObject (with its children) or a component is gone at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			Engine.destroyQueue.Add(obj);
		}
	}

	public class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] Transform ownTransform;

		public int layer;
		public bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			ownTransform = new Transform();
			Attach(ownTransform);
			Engine.objects.Add(this);
		}

		internal void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour) Engine.behaviours.Add(behaviour);
		}

		public Transform transform { get { return ownTransform; } }
		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }

		internal bool activeInHierarchy
		{
			get { return activeSelf && (ownTransform.parent is null || ownTransform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>Unity 4: the state in the hierarchy.</summary>
		public bool active
		{
			get { return activeInHierarchy; }
		}

		public void SetActive(bool value) { activeSelf = value; }

		public void SetActiveRecursively(bool value)
		{
			activeSelf = value;
			foreach (Transform child in ownTransform.children) child.gameObject.SetActiveRecursively(value);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			return component;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public Component GetComponent(string typeName)
		{
			foreach (Component c in components)
				if (!c.destroyed && c.GetType().Name == typeName) return c;
			return null;
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject gameObjectField;

		public GameObject gameObject
		{
			get { return gameObjectField; }
			internal set { gameObjectField = value; }
		}

		public Transform transform { get { return gameObjectField.transform; } }
		public Renderer renderer { get { return gameObjectField.renderer; } }

		public override string name
		{
			get { return gameObjectField.name; }
			set { gameObjectField.name = value; }
		}

		public Component GetComponent(Type type) { return gameObjectField.GetComponent(type); }
		public Component GetComponent(string typeName) { return gameObjectField.GetComponent(typeName); }

		/// <summary>Components of type T on this object and its descendants that are active in the hierarchy.</summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			var found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, List<T> found) where T : Component
		{
			if (!t.gameObject.activeInHierarchy) return;
			foreach (Component c in t.gameObject.components)
				if (!c.destroyed && c is T typed) found.Add(typed);
			foreach (Transform child in t.children) Collect(child, found);
		}

		/// <summary>Calls the named method, whatever its access, on every MonoBehaviour of the object.</summary>
		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (Component c in gameObjectField.components.ToArray())
			{
				if (c.destroyed || !(c is MonoBehaviour behaviour)) continue;
				if (Engine.Invoke(behaviour, methodName)) received = true;
			}
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool started;
	}
}
