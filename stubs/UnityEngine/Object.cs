// Stand-in for the Unity engine's Object: a named object that compares equal to null once destroyed.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Base of every engine object. Once destroyed it compares equal to null and converts to false.
	/// </summary>
	public class Object {
		string _name;
		internal bool destroyed;

		public string name { get { return _name; } set { _name = value; } }

		public static implicit operator bool(Object o) {
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull == bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object o) {
			return o is Object ? this == (Object)o : o == null && !this;
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public override string ToString() {
			return name;
		}

		/// <summary>
		/// A GameObject goes with its components and children; a component is taken off its GameObject.
		/// </summary>
		public static void Destroy(Object o) {
			if (!o) return;
			if (o is GameObject) ((GameObject)o).DestroyNow();
			else if (o is Component) ((Component)o).gameObject.RemoveComponent((Component)o);
			else o.destroyed = true;
		}

		public static Object Instantiate(Object original) {
			if (original is GameObject) return ((GameObject)original).Clone(original);
			if (original is Component) return ((Component)original).gameObject.Clone(original);
			return (Object)original.MemberwiseClone();
		}

		public static T Instantiate<T>(T original) where T : Object {
			return (T)Instantiate((Object)original);
		}

		public static Object FindObjectOfType(Type type) {
			foreach (var go in GameObject.all) {
				if (go.activeInHierarchy) {
					var c = go.GetComponent(type);
					if (c) return c;
				}
			}
			return null;
		}
	}
}
