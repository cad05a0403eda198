// Stand-in for the Boo and UnityScript runtime libraries that the converted scripts call
// (Boo.Lang.Runtime.RuntimeServices, UnityScript.Lang.Array, UnityScript.Lang.UnityBuiltins).
// Numbers are read and written in the invariant culture.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static int UnboxInt32(object value) { return Convert.ToInt32(value, CultureInfo.InvariantCulture); }

		// Takes a boxed int as well as a boxed float.
		public static float UnboxSingle(object value) { return Convert.ToSingle(value, CultureInfo.InvariantCulture); }

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (toType == typeof(UnityScript.Lang.Array) && value is IEnumerable items) return new UnityScript.Lang.Array(items);
			throw new InvalidCastException("cannot coerce " + value.GetType() + " to " + toType);
		}
	}
}

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items = new List<object>();

		public Array(IEnumerable items) { foreach (object o in items) this.items.Add(o); }

		// A table of rows, each row an object[].
		public static implicit operator Array(object[][] rows) { return new Array(rows); }

		public int length { get { return items.Count; } }

		public object this[int index]
		{
			get { return items[index]; }
			set { items[index] = value; }
		}

		public string Join(string separator)
		{
			return string.Join(separator, items.ConvertAll(o => Convert.ToString(o, CultureInfo.InvariantCulture)));
		}
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value) { return int.Parse(value.Trim(), CultureInfo.InvariantCulture); }
		public static float parseFloat(string value) { return float.Parse(value.Trim(), CultureInfo.InvariantCulture); }
	}
}
