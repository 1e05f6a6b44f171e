/*
 * Keeps at most Capacity items, newest first, in a linked list. When a push goes over the limit,
 * the oldest item is dropped.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace BRIVAVIK;

internal class LimitedStack<T> : IEnumerable<T> {
	public int Capacity { get; }
	public int Count => stock.Count;

	public LimitedStack(int capacity) {
		stock = [];
		Capacity = capacity;
	}

	public void Clear() => stock.Clear();
	public void Push(T item) {
		stock.AddFirst(item);
		if (stock.Count > Capacity) stock.RemoveLast();
	}
	/// <summary>
	/// Peek and Pop throw on an empty stack, because First() throws on an empty sequence.
	/// </summary>
	public T Peek() => stock.First();
	public T Pop() {
		T item = stock.First();
		stock.RemoveFirst();
		return item;
	}
	private readonly LinkedList<T> stock;

	public IEnumerator<T> GetEnumerator() => stock.GetEnumerator();
	IEnumerator IEnumerable.GetEnumerator() => stock.GetEnumerator();
}
