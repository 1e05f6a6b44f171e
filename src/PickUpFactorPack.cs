/*
 * Bundles the behaviour for one item kind: its display name, whether the extension column shows, a
 * function listing child paths and a function turning one path into an ItemPack. The constructor
 * chooses directory or file behaviour once, so callers pass a folder to Enumerate and each yielded
 * path to ItemPacking.
 */
using System.IO;
using System.Windows;
using BRIVAVIK.Parameters;
using Kind = BRIVAVIK.Parameters.Kind;

namespace BRIVAVIK
{
	//【 このプログラムの意図 】
	//
	//ファクトリーメソッドパターンの紹介用として作成したものです。
	//
	//
	//【 ファクトリーメソッドパターンとは 】
	//
	//ファクトリーメソッドパターン (英: Factory method pattern) は、
	//オブジェクト指向プログラミングにおいて、実際に生成されるインスタンスのクラスを
	//
	//戻りの型に派生元の型を指定した生成用のメソッドを介して生成するデザインパターンである。
	//メソッドを介して変化する変化点を吸収するデザインパターンです。
	//
	//
	//【 このコードにおけるファクトリーメソッドパターンの利点 】
	//
	//内容が似ているが、中身が異なるもの（ファイル、ディレクトリ）を扱う時に
	//どの処理を使うかを生成部分の中に隠蔽することで、
	//もし仕様変更で別の処理を使うことになっても、
	//生成部分のみ書き換えて簡単に対応することができます。
	//
	//
	//【 デリゲードについて 】
	//
	//なお本コードはデリゲード（メソッドの安全な配管をするC#の予約語）を採用しましたので、
	//デリゲードが知らないと一見して意味が解らないのが問題です。
	//
	internal class PickUpFactorPack
	{
		public Kind.Kinds	  Kind				; 
		public string		  KindsName			; 
		public Visibility	  ExtensionColumnVisibility			; 
		public EnumerateDelegate	 Enumerate		; 
		public ItemPackingDelegate	ItemPacking		; 
		
		public PickUpFactorPack(Kind.Kinds kind)
		{
			this.Kind = kind;

			this.KindsName = Parameters.Kind.ItemKind.ToName(kind);
			switch(kind)
			{
			case Parameters.Kind.Kinds.Directory:
				this.ExtensionColumnVisibility = Visibility.Collapsed;
				this.Enumerate = Directory.EnumerateDirectories;
				// A directory keeps its whole last segment as the name and gets an empty
				// extension, so a folder named "b.c" stays "b.c".
				this.ItemPacking = path =>
				{
					DirectoryInfo directory = new DirectoryInfo(path);
					return new ItemPack
					(
						Path.GetFileName(path),
						null,
						"",
						directory.CreationTime,
						directory.LastWriteTime,
						directory.LastAccessTime
					);
				};
				break;
			
			// Any kind other than Directory falls through to the file behaviour.
			default:
			case Parameters.Kind.Kinds.File:
				this.ExtensionColumnVisibility = Visibility.Visible;
				this.Enumerate = Directory.EnumerateFiles;
				this.ItemPacking = path =>
				{
					FileInfo file = new FileInfo(path);
					return new ItemPack
					(
						Path.GetFileNameWithoutExtension(path),
						null,
						Path.GetExtension(path),
						file.CreationTime,
						file.LastWriteTime,
						file.LastAccessTime
					);
				};
				break;
			}
		}
		public delegate System.Collections.Generic.IEnumerable<string> EnumerateDelegate(string path);
		public delegate ItemPack ItemPackingDelegate(string path);
	}
}
