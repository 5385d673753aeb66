// Stand-in for the language runtime the scripts were compiled against: UnityScript's Array. It is
// not served as a package; only the members the game calls are here.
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
}
