/*
 * Lets up and down repeat buttons step the run of digits around the caret or selection in the name
 * box, then returns focus to that box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace BRIVAVIK;

public partial class FileNameNUD {
	public FileNameNUD() {
		InitializeComponent();
	}

	private void UpDown_PreviewMouseUp(object sender, MouseButtonEventArgs e) => NameBox.Focus();

	private void UpDown_Click(object sender, RoutedEventArgs e) {
		int startPosition = NameBox.SelectionStart;
		int endPosition = startPosition + NameBox.SelectionLength;

		// Widen the selection outward to cover the whole run of digits. For example, with the
		// caret inside "ab12cd", the selection becomes "12".
		while (startPosition > 0) {
			if (!char.IsAsciiDigit(NameBox.Text[--startPosition])) {
				++startPosition;
				break;
			}
		}
		while (endPosition < NameBox.Text.Length && char.IsAsciiDigit(NameBox.Text[endPosition])) ++endPosition;

		NameBox.SelectionStart = startPosition;
		NameBox.SelectionLength = endPosition - startPosition;

		uint value;
		try {
			value = uint.Parse(NameBox.SelectedText);
			// With Ctrl held, values wrap within the current digit count. For "07", stepping runs
			// from 99 back to 00. Without Ctrl, they wrap at uint.MaxValue.
			uint maxValue = (Keyboard.Modifiers & ModifierKeys.Control) == 0 ? uint.MaxValue : ((uint)Math.Pow(10.0, NameBox.SelectedText.Length)) - 1U;
			// The sign of the button's int Tag picks the direction. A zero or non-int Tag gives 0.
			value = ((RepeatButton)e.Source).Tag is int increment ? increment > 0 ? value == maxValue ? 0U : value + 1U : increment < 0 ? value == 0U ? maxValue : value - 1U : 0U : 0U;
		}
		catch (OverflowException) {
			// A digit run too large for uint resets to 0.
			value = 0U;
		}
		catch (Exception) {
			// An empty selection or any other failure beeps and leaves the text unchanged.
			System.Media.SystemSounds.Exclamation.Play();
			return;
		}
		// Zero-pad to the old width, so "009" plus one becomes "010".
		string toSet = value.ToString($"D{NameBox.SelectionLength}");
		NameBox.SelectedText = toSet;
		NameBox.SelectionLength = toSet.Length;
	}
}
