/*
 * Holds one listed item's current name, proposed new name, extension text and three timestamps
 * taken when the item was read. It derives from DependencyObject so that NewName can be a
 * dependency property, while the other values are plain auto-properties set once by the
 * constructor.
 */
using System;
using System.Windows;

namespace BRIVAVIK.Parameters
{
    /// <summary>
    /// リストで表示するアイテムの入れ物
    /// </summary>
    internal class ItemPack : DependencyObject
    {
        /// <summary>
        /// NowName, Extension and the timestamps are ordinary properties, so changing them after
        /// construction notifies no bindings.
        /// </summary>
        public string NowName
        {
            get; set;
        }

        /// <summary>
        /// Registering NewName as a dependency property with a default of null lets WPF bindings
        /// observe edits to it.
        /// </summary>
        public static readonly DependencyProperty NewNameProperty =
            DependencyProperty.Register(nameof(NewName), typeof(string), typeof(ItemPack), new PropertyMetadata(null));
        public string NewName
        {
            get => (string)GetValue(NewNameProperty);
            set => SetValue(NewNameProperty, value);
        }

        public string Extension
        {
            get; set;
        }

        public DateTime LastCreationTime
        {
            get; set;
        }

        public DateTime LastWriteTime
        {
            get; set;
        }

        public DateTime LastAccessTime
        {
            get; set;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="nowName">入力値</param>
        /// <param name="newName">出力値</param>
        /// <param name="extension">頭と尾以外の名前</param>
        /// <param name="lastCreationTime">本事業内で初めて読み込んだ最終作成日時</param>
        /// <param name="lastWriteTime">本事業内で初めて読み込んだ最終更新日時</param>
        /// <param name="lastAccessTime">本事業内で初めて読み込んだ最終アクセス日時</param>
        public ItemPack(string nowName, string newName, string extension, DateTime lastCreationTime, DateTime lastWriteTime, DateTime lastAccessTime)
        {
            NowName = nowName;
            NewName = newName;
            Extension = extension;
            LastCreationTime = lastCreationTime;
            LastWriteTime = lastWriteTime;
            LastAccessTime = lastAccessTime;
        }
    }
}
