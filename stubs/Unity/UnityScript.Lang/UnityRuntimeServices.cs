// Stand-in for UnityScript.Lang (the UnityScript runtime): the foreach helpers that translated
// UnityScript loops call (GetEnumerator, and Update to write a loop's element back).
using System;
using System.Collections;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		// An enumerator over a collection: lists and arrays by index (so the loop can write its
		// element back and may change the list), anything else enumerable by its own enumerator
		// (a Transform gives its children).
		public static IEnumerator GetEnumerator(object obj)
		{
			if (obj == null)
				throw new NullReferenceException("Object reference not set to an instance of an object (foreach over null).");
			IList list = obj as IList;
			if (list != null)
				return new ListUpdateableEnumerator(list);
			IEnumerable enumerable = obj as IEnumerable;
			if (enumerable != null)
				return enumerable.GetEnumerator();
			IEnumerator enumerator = obj as IEnumerator;
			if (enumerator != null)
				return enumerator;
			throw new ArgumentException("Cannot iterate over an object of type '" + obj.GetType().FullName + "'.");
		}

		// Writes a foreach element back into the list it came from, when it is a different value
		// (a changed struct or a reassigned variable); for any other enumerator there is nowhere to
		// write, as in UnityScript.
		public static void Update(IEnumerator e, object newValue)
		{
			ListUpdateableEnumerator listEnumerator = e as ListUpdateableEnumerator;
			if (listEnumerator != null)
				listEnumerator.Update(newValue);
		}

		sealed class ListUpdateableEnumerator : IEnumerator
		{
			readonly IList list;
			int index = -1;
			// The element MoveNext stepped onto, to tell whether the list has moved under the loop.
			object element;

			public ListUpdateableEnumerator(IList list)
			{
				this.list = list;
			}

			public object Current
			{
				get
				{
					if (index < 0 || index >= list.Count)
						throw new InvalidOperationException("The enumerator is not positioned on an element.");
					return list[index];
				}
			}

			public bool MoveNext()
			{
				index++;
				if (index >= list.Count)
				{
					element = null;
					return false;
				}
				element = list[index];
				return true;
			}

			public void Reset()
			{
				index = -1;
				element = null;
			}

			// Writes newValue where the loop's element is, unless it is that same element, or the
			// list has changed under the loop so that the element is no longer there.
			public void Update(object newValue)
			{
				if (index < 0 || index >= list.Count || list.IsReadOnly)
					return;
				object current = list[index];
				bool same = current == null ? element == null : (current.GetType().IsValueType ? current.Equals(element) : ReferenceEquals(current, element));
				if (!same)
					return;
				bool unchanged = current == null ? newValue == null : (current.GetType().IsValueType ? current.Equals(newValue) : ReferenceEquals(current, newValue));
				if (unchanged)
					return;
				list[index] = newValue;
				element = newValue;
			}
		}
	}
}
