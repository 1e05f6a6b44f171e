using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

using BRIVAVIK.Parameters;
using BRIVAVIK.Parameters.Kind;

namespace BRIVAVIK;

public partial class MainWindow : Window {
	/// <summary>
	/// The folder where RenameWindow saves its logs.
	/// </summary>
	public static string LogDirectory { get; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BRIVAVIK", "Logs");

	private string? folder;

	public MainWindow() {
		InitializeComponent();
		OpenLogDirectory.IsEnabled = Directory.Exists(LogDirectory);
		foreach (Kinds kind in Enum.GetValues<Kinds>()) KindBox.Items.Add(new ComboBoxItem { Content = ItemKind.ToName(kind), Tag = kind });
		KindBox.SelectedIndex = 0;
	}

	private void ChooseFolder_Click(object sender, RoutedEventArgs e) {
		OpenFolderDialog dialog = new() { Title = "フォルダを選択" };
		if (dialog.ShowDialog(this) != true) return;
		folder = dialog.FolderName;
		FolderPath.Text = folder;
		ListUp();
	}

	private void KindBox_SelectionChanged(object sender, SelectionChangedEventArgs e) => ListUp();

	/// <summary>
	/// Lists the chosen folder's items of the chosen kind; an error leaves the list empty.
	/// </summary>
	private void ListUp() {
		if (folder is null) return;
		PickUpFactorPack pickUp = new((Kinds)((ComboBoxItem)KindBox.SelectedItem).Tag);
		List<ItemPack> items = [];
		try {
			foreach (string path in pickUp.Enumerate(folder)) items.Add(pickUp.ItemPacking(path));
		}
		catch (Exception error) {
			items.Clear();
			MessageBox.Show(error.Message, Title, MessageBoxButton.OK, MessageBoxImage.Error);
		}
		ExtensionColumn.Visibility = pickUp.ExtensionColumnVisibility;
		ItemList.ItemsSource = items;
		ListHeader.Text = $"{pickUp.KindsName} {items.Count}件";
	}

	private void OpenLogDirectory_Click(object sender, RoutedEventArgs e) => Process.Start(new ProcessStartInfo(LogDirectory) { UseShellExecute = true });

	private void About_Click(object sender, RoutedEventArgs e) {
		Assembly assembly = Assembly.GetExecutingAssembly();
		new AboutWindow(Icon,
			assembly.GetCustomAttribute<AssemblyTitleAttribute>()!.Title,
			assembly.GetName().Version!,
			assembly.GetCustomAttribute<AssemblyCopyrightAttribute>()!.Copyright,
			assembly.GetCustomAttribute<AssemblyCompanyAttribute>()!.Company,
			new Uri(AppContext.BaseDirectory)) { Owner = this }.ShowDialog();
	}
}
