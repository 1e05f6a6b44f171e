using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Media;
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

	/// <summary>
	/// How many namings can be undone.
	/// </summary>
	private const int HistoryCapacity = 100;

	private string? folder;
	private PickUpFactorPack? listed;
	private List<ItemPack> items = [];
	private readonly LimitedStack<MementoPack> history = new(HistoryCapacity);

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
		items = [];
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
		listed = pickUp;
		history.Clear();
		UndoButton.IsEnabled = false;
	}

	/// <summary>
	/// Names the selected item head + counter padded with zeros to the digit count + tail, then
	/// counts up and selects the next item.
	/// </summary>
	private void Name_Click(object sender, RoutedEventArgs e) {
		if (ItemList.SelectedItem is not ItemPack item) return;
		// NumberStyles.None takes digits only, so both are whole numbers of 0 or more.
		if (!decimal.TryParse(DigitsBox.Text, NumberStyles.None, CultureInfo.InvariantCulture, out decimal digits)
			|| !decimal.TryParse(CountBox.Text, NumberStyles.None, CultureInfo.InvariantCulture, out decimal count)) {
			SystemSounds.Exclamation.Play();
			return;
		}
		FileNameBox head = HeadBox.NameBox, tail = TailBox.NameBox;
		history.Push(new MementoPack(head.Text, head.SelectionStart, head.SelectionLength, digits, count, tail.Text, tail.SelectionStart, tail.SelectionLength, item, item.NewName));
		UndoButton.IsEnabled = true;
		item.NewName = head.Text + count.ToString(CultureInfo.InvariantCulture).PadLeft((int)digits, '0') + tail.Text;
		CountBox.Text = (count + 1).ToString(CultureInfo.InvariantCulture);
		ItemList.SelectedIndex++;
	}

	/// <summary>
	/// Puts back the inputs and the item's new name of the newest naming.
	/// </summary>
	private void Undo_Click(object sender, RoutedEventArgs e) {
		MementoPack memento = history.Pop();
		UndoButton.IsEnabled = history.Count != 0;
		HeadBox.NameBox.Text = memento.NameHead;
		HeadBox.NameBox.Select(memento.NameHeadSelectionStart, memento.NameHeadSelectionLength);
		DigitsBox.Text = memento.NameDigits.ToString(CultureInfo.InvariantCulture);
		CountBox.Text = memento.NameCount.ToString(CultureInfo.InvariantCulture);
		TailBox.NameBox.Text = memento.NameTail;
		TailBox.NameBox.Select(memento.NameTailSelectionStart, memento.NameTailSelectionLength);
		memento.Item.NewName = memento.ItemNewName;
		ItemList.SelectedItem = memento.Item;
	}

	/// <summary>
	/// Renames the named items in RenameWindow, in list order, then lists the folder anew.
	/// </summary>
	private void Rename_Click(object sender, RoutedEventArgs e) {
		Queue<RenamePack> tasks = new(items.Where(item => item.NewName is not null).Select(item => new RenamePack(item.NowName + item.Extension, item.NewName + item.Extension)));
		if (tasks.Count == 0) {
			MessageBox.Show("新しい名前が付いた項目がありません。", Title, MessageBoxButton.OK, MessageBoxImage.Information);
			return;
		}
		// Items are listed only from a chosen folder, so both are set here.
		new RenameWindow(folder!, listed!.Kind, tasks) { Owner = this }.ShowDialog();
		ListUp();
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
