// Stand-in for ASF_WPF's RestrictionTextBox: a TextBox that, in file-name mode, refuses typed or
// pasted text holding a character that a file name cannot hold.
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ASF_WPF.UsefulControls;

public class RestrictionTextBox : TextBox {
	public void SetupFileNameMode() {
		PreviewTextInput += (sender, e) => e.Handled = !IsFileName(e.Text);
		DataObject.AddPastingHandler(this, (sender, e) => {
			if (e.DataObject.GetData(DataFormats.UnicodeText) is not string text || !IsFileName(text)) e.CancelCommand();
		});
	}

	private static bool IsFileName(string text) => text.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
}
