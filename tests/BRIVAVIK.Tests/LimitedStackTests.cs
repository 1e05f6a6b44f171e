/*
 * Checks LimitedStack, the bounded stack that MainWindow keeps its undo history in. Pop and
 * enumeration give the newest item first, and a push past capacity drops the oldest. A capacity of
 * zero keeps nothing, and Peek or Pop on an empty stack throws.
 */
using Xunit;

namespace BRIVAVIK.Tests;

public class LimitedStackTests {
	[Fact]
	public void NewestComesFirstAndTheOldestIsDroppedPastCapacity() {
		LimitedStack<int> stack = new(2);
		stack.Push(1);
		stack.Push(2);
		stack.Push(3);

		// Three pushes into capacity 2 drop the 1, leaving 3 then 2.
		Assert.Equal([3, 2], stack);
		Assert.Equal(3, stack.Peek());
		Assert.Equal(3, stack.Pop());
		Assert.Equal(2, stack.Pop());
		Assert.Equal(0, stack.Count);
	}

	[Fact]
	public void CapacityZeroKeepsNothing() {
		LimitedStack<int> stack = new(0);
		stack.Push(1);

		Assert.Empty(stack);
	}

	[Fact]
	public void PeekAndPopOnAnEmptyStackThrow() {
		LimitedStack<int> stack = new(3);

		Assert.Throws<InvalidOperationException>(() => stack.Peek());
		Assert.Throws<InvalidOperationException>(() => stack.Pop());
	}
}
