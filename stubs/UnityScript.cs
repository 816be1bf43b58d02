// Stand-in for Unity's UnityScript runtime (not served by any registry): the dynamic Array and
// parseInt that the game's scripts call.
using System.Collections;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		readonly ArrayList items = new ArrayList();

		public int length { get { return items.Count; } }
		public object this[int index] { get { return items[index]; } }
		public void Add(object value) { items.Add(value); }
		public void Remove(object value) { items.Remove(value); }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}

	public static class UnityBuiltins
	{
		// Drops the fraction, toward zero.
		public static int parseInt(float value) { return (int)value; }
	}
}
