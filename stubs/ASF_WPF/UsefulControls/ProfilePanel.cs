// Stand-in for ASF_WPF's ProfilePanel: a panel that shows a program's icon, title, version,
// copyright, company and a link that opens in the shell.
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace ASF_WPF.UsefulControls;

public class ProfilePanel : StackPanel {
	public void Fill(ImageSource? icon, string title, Version version, string copyright, string company, Uri link) {
		Children.Clear();
		Margin = new Thickness(12);
		if (icon is not null) Children.Add(new Image { Source = icon, Width = 48, Height = 48, Margin = new Thickness(4) });
		Children.Add(new TextBlock { Text = title, FontSize = 18, FontWeight = FontWeights.Bold, Margin = new Thickness(4) });
		Children.Add(new TextBlock { Text = $"Ver.{version}", Margin = new Thickness(4) });
		Children.Add(new TextBlock { Text = copyright, Margin = new Thickness(4) });
		Children.Add(new TextBlock { Text = company, Margin = new Thickness(4) });
		string target = link.IsFile ? link.LocalPath : link.AbsoluteUri;
		Hyperlink hyperlink = new(new Run(target)) { NavigateUri = link };
		hyperlink.Click += (sender, e) => Process.Start(new ProcessStartInfo(target) { UseShellExecute = true });
		Children.Add(new TextBlock(hyperlink) { Margin = new Thickness(4) });
	}
}
