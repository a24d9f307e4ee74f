// Stand-ins for two outside libraries of the scripts' old compiler, which no registry serves:
// UnityScript's Array and Boo's RuntimeServices, with only the members that the scripts call.
using System;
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

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Coerce(object value, Type toType) =>
			toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
	}
}
