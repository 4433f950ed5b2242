// Stand-in for UnityScript's runtime library (UnityScript.Lang.Array and UnityBuiltins), which ships
// only inside the Unity engine: a growable list of objects and the string parsers the game calls.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		List<object> _items;

		public Array () { _items = new List<object>(); }
		public Array (params object[] items) { _items = new List<object>(items); }

		public int length { get { return _items.Count; } }
		public object this[int index] { get { return _items[index]; } set { _items[index] = value; } }
		public int Push (object value) { _items.Add(value); return _items.Count; }
		public void Add (object value) { _items.Add(value); }
		public void RemoveAt (int index) { _items.RemoveAt(index); }
		public void Clear () { _items.Clear(); }
		public IEnumerator GetEnumerator () { return _items.ToArray().GetEnumerator(); }
	}

	public static class UnityBuiltins
	{
		public static int parseInt (string value) { return int.Parse(value, CultureInfo.InvariantCulture); }
		public static float parseFloat (string value) { return float.Parse(value, CultureInfo.InvariantCulture); }
	}
}
