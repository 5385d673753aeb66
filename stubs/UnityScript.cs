// Stand-ins for the language runtimes the scripts were compiled against: UnityScript's Array and
// type lookup, and Boo's runtime services. Neither is served as a package; only the members the
// game calls are here.
using System;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	/// <summary>
	/// UnityScript's growable array of objects.
	/// </summary>
	public class Array
	{
		List<object> items = new List<object>();

		public int length { get { return items.Count; } }

		public object this[int index] { get { return items[index]; } set { items[index] = value; } }

		public void Add(object value) { items.Add(value); }

		/// <summary>
		/// Removes the first element and returns it.
		/// </summary>
		public object Shift()
		{
			object first = items[0];
			items.RemoveAt(0);
			return first;
		}
	}

	public static class UnityRuntimeServices
	{
		public static Type GetTypeOf(object o) { return o.GetType(); }
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Coerce(object value, Type toType)
		{
			return value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
		}

		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
	}
}
