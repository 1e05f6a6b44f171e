/*
 * Text box restricted to file-name input, with the shared context menu and a 50-character cap.
 */
using ASF_WPF.UsefulControls;

namespace BRIVAVIK;

internal class FileNameBox : RestrictionTextBox {
	public FileNameBox() : base() {
		SetupFileNameMode();
		ContextMenu = (System.Windows.Controls.ContextMenu)FindResource("TextBoxsStandardMenu");
		MaxLength = 50;
	}
}
