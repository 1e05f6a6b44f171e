/*
 * Checks RenameFactorPack for both kinds against a real temporary folder: the kind's display name,
 * Exists matching only its own kind, the extension split, and Move carrying the item's contents
 * along. xUnit builds a new instance for each test, so each test gets a fresh folder from the
 * field initializer. Dispose then deletes that folder with everything in it.
 */
using System.IO;

using BRIVAVIK.Parameters.Kind;

using Xunit;

namespace BRIVAVIK.Tests;

public sealed class RenameFactorPackTests : IDisposable {
	private readonly string folder = Directory.CreateTempSubdirectory("BRIVAVIK.Tests.").FullName;

	public void Dispose() => Directory.Delete(folder, true);

	[Fact]
	public void FilesAreFoundAndMovedWithTheirExtension() {
		RenameFactorPack aid = new(Kinds.File);
		string before = Path.Combine(folder, "a.txt");
		string after = Path.Combine(folder, "b.txt");
		File.WriteAllText(before, "a");
		Directory.CreateDirectory(Path.Combine(folder, "sub"));

		Assert.Equal("ファイル", aid.KindsName);
		Assert.True(aid.Exists(before));
		// A subfolder at the path must not count as a file, so Exists checks the kind, not just
		// that something is there.
		Assert.False(aid.Exists(Path.Combine(folder, "sub")));
		Assert.Equal(".txt", aid.GetExtension("a.txt"));
		aid.Move(before, after);
		Assert.False(File.Exists(before));
		Assert.Equal("a", File.ReadAllText(after));
	}

	[Fact]
	public void FoldersAreFoundAndMovedWithNoExtension() {
		RenameFactorPack aid = new(Kinds.Directory);
		string before = Path.Combine(folder, "a.d");
		string after = Path.Combine(folder, "b");
		Directory.CreateDirectory(before);
		File.WriteAllText(Path.Combine(before, "inner.txt"), "x");
		File.WriteAllText(Path.Combine(folder, "file"), "");

		Assert.Equal("フォルダ", aid.KindsName);
		Assert.True(aid.Exists(before));
		Assert.False(aid.Exists(Path.Combine(folder, "file")));
		// A dot in a folder's name is not split off as an extension, so the whole name stays the
		// name.
		Assert.Null(aid.GetExtension("a.d"));
		aid.Move(before, after);
		Assert.False(Directory.Exists(before));
		// The inner file showing up under the new path proves the folder itself was moved, not
		// copied empty.
		Assert.True(File.Exists(Path.Combine(after, "inner.txt")));
	}
}
