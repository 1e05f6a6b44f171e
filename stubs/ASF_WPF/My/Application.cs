// Stand-in for ASF_WPF's My.Application.Info: the entry assembly's title and version.
using System.Reflection;

namespace ASF_WPF.My;

public static class Application {
	public static class Info {
		private static Assembly Entry => Assembly.GetEntryAssembly()!;

		public static string Title => Entry.GetCustomAttribute<AssemblyTitleAttribute>()?.Title ?? Entry.GetName().Name!;
		public static Version Version => Entry.GetName().Version!;
	}
}
