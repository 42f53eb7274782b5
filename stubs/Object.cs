// Engine stand-in: a plain replacement for the Unity engine, which cannot run here, written from what the
// game's scripts call. This file holds the object model: objects, components, transforms and behaviours.
// Runner.cs drives them frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// Passing a component throws InvalidCastException here, unlike Unity, which copies the
			// component's object and returns the copied component.
			GameObject copy = ((GameObject)original).copy (null);
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.awake ();
			return copy;
		}

		public static void Destroy (Object obj) {
			Destroy (obj, 0);
		}

		public static void Destroy (Object obj, float t) {
			// Destroying a component does nothing in this stub, unlike Unity, which removes it
			// from its object.
			if (obj is GameObject g) {
				Runner.doomed.Add (new KeyValuePair<GameObject, double> (g, Time.now + t));
			}
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> parts = new List<Component> ();
		internal bool active = true;
		internal bool alive = true;

		public GameObject (string name) : this (name, true) {
		}

		internal GameObject (string name, bool inScene) {
			this.name = name;
			transform = add (new Transform ());
			if (inScene) {
				Runner.scene.Add (this);
			}
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			active = value;
		}

		public T AddComponent<T> () where T : Component, new () {
			T c = add (new T ());
			if (c is MonoBehaviour b && Runner.scene.Contains (this)) {
				Runner.awake (b);
			}
			return c;
		}

		public T GetComponent<T> () where T : class {
			foreach (Component c in parts) {
				if (c is T t) {
					return t;
				}
			}
			return null;
		}

		public static GameObject FindWithTag (string tag) {
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			return Runner.scene.Find (g => g.tag == tag && g.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return FindWithTag (tag);
		}

		T add<T> (T c) where T : Component {
			c.gameObject = this;
			parts.Add (c);
			return c;
		}

		// A copy of this object and its children for the scene; each component's fields as they are,
		// with arrays of their own.
		internal GameObject copy (Transform parent) {
			GameObject g = new GameObject (name) { tag = tag, active = active };
			g.transform.SetParent (parent);
			g.transform.localPosition = transform.localPosition;
			g.transform.localRotation = transform.localRotation;
			g.transform.localScale = transform.localScale;
			foreach (Component c in parts) {
				if (!(c is Transform)) {
					g.add (c.copy ());
				}
			}
			foreach (Transform child in transform.children) {
				child.gameObject.copy (g.transform);
			}
			return g;
		}

		internal void awake () {
			foreach (Component c in parts) {
				if (c is MonoBehaviour b) {
					Runner.awake (b);
				}
			}
			foreach (Transform child in transform.children) {
				child.gameObject.awake ();
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public string tag {
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T> () where T : class {
			return gameObject.GetComponent<T> ();
		}

		internal Component copy () {
			// References to objects inside the copied hierarchy still point at the original's,
			// unlike Unity, which points them at the copies.
			Component c = (Component)MemberwiseClone ();
			for (Type t = GetType (); t != null; t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.GetValue (c) is Array a) {
						f.SetValue (c, a.Clone ());
					}
				}
			}
			return c;
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void StartCoroutine (IEnumerator routine) {
			Runner.run (this, routine);
		}
	}

	public class Transform : Component, IEnumerable {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal readonly List<Transform> children = new List<Transform> ();
		Transform up;

		public Transform parent {
			get { return up; }
			set { SetParent (value); }
		}

		// Keeps the world position and rotation, as the engine does.
		public void SetParent (Transform p) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			up?.children.Remove (this);
			up = p;
			p?.children.Add (this);
			position = pos;
			rotation = rot;
		}

		public Vector3 position {
			get { return up == null ? localPosition : up.toWorld (localPosition); }
			set { localPosition = up == null ? value : up.toLocal (value); }
		}

		public Quaternion rotation {
			get { return up == null ? localRotation : up.rotation * localRotation; }
			set { localRotation = up == null ? value : Quaternion.inverse (up.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 eulerAngles { get { return Quaternion.angles (rotation); } }

		internal Vector3 lossyScale {
			get { return up == null ? localScale : Vector3.scale (up.lossyScale, localScale); }
		}

		Vector3 toWorld (Vector3 p) {
			Vector3 q = localPosition + localRotation * Vector3.scale (localScale, p);
			return up == null ? q : up.toWorld (q);
		}

		Vector3 toLocal (Vector3 p) {
			Vector3 q = Quaternion.inverse (localRotation) * ((up == null ? p : up.toLocal (p)) - localPosition);
			return new Vector3 (q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
		}

		// Goes over a copy, so that a child may be moved to another parent during the loop.
		public IEnumerator GetEnumerator () {
			return children.ToArray ().GetEnumerator ();
		}
	}
}
