/*
 * Maps each of the two item kinds, folder or file, to the Japanese label shown for it, using a
 * static lookup table.
 */
using System.Collections.Generic;

namespace BRIVAVIK.Parameters.Kind
{
    /// <summary>
    /// リストで表示するアイテムの種別
    /// </summary>
    internal enum Kinds
    {
        Directory, File
    }

    internal readonly struct ItemKind
    {
        private static readonly Dictionary<Kinds, string> name = new() {
            { Kinds.Directory, "フォルダ" }, { Kinds.File, "ファイル" }
        };

        internal static string ToName(Kinds kind)
        {
            // Any value outside the two enum members throws KeyNotFoundException.
            return name[kind];
        }

    }
}
