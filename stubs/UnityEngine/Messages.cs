// Part of the engine stand-in: finds and calls a behaviour's messages by name, as the engine does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	internal static class Messages {
		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Find(Type type, string name) {
			var key = (type, name);
			MethodInfo method;
			if (cache.TryGetValue(key, out method)) return method;
			for (var t = type; t != null && method == null; t = t.BaseType) {
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsAbstract) { method = m; break; }
				}
			}
			cache[key] = method;
			return method;
		}

		/// <summary>
		/// Calls the named method if there is one; a message that returns an enumerator starts as a coroutine.
		/// </summary>
		internal static bool Send(Component c, string name, object value = null) {
			var m = Find(c.GetType(), name);
			if (m == null) return false;
			object result;
			try {
				result = m.Invoke(c, m.GetParameters().Length == 1 ? new object[] { value } : null);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
				return true;
			}
			if (result is System.Collections.IEnumerator && c is MonoBehaviour) {
				((MonoBehaviour)c).StartCoroutine((System.Collections.IEnumerator)result);
			}
			return true;
		}
	}
}
