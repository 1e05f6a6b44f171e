using System.Windows;
using System.Windows.Media;

using ASF_WPF.UsefulControls;

namespace BRIVAVIK;

public partial class AboutWindow : Window {
	public AboutWindow(ImageSource? icon, string title, Version version, string copyright, string company, Uri link) {
		InitializeComponent();
		// Profile is created by InitializeComponent, so it can only be filled afterwards.
		Profile.Fill(icon, title, version, copyright, company, link);
	}
}
