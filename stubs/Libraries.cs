// Stand-in for an outside library of the scripts' old compiler, which no registry serves:
// UnityScript's Array, with only the members that the scripts call.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		List<object> items = new List<object>();

		public int Count => items.Count;

		public void push(object value) => items.Add(value);

		public object shift()
		{
			var first = items[0];
			items.RemoveAt(0);
			return first;
		}
	}
}
