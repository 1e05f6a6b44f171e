/*
 * One queued rename from NowName to NewName; RenameWindow overwrites NewName with a temporary name
 * when the target is taken, and queues a follow-up pack with Avoided set.
 */
namespace BRIVAVIK.Parameters
{
    /// <summary>
    /// 改名動作を管理するキューの入れ物
    /// </summary>
    internal class RenamePack
    {
        public string NowName
        {
            get; set;
        }

        public string NewName
        {
            get; set;
        }

        /// <summary>
        /// 「名前の衝突」で改名されたなら「真」
        /// </summary>
        public bool Avoided
        {
            get; set;
        }

        public RenamePack(string nowName, string newName)
        {
            NowName = nowName;
            NewName = newName;
        }
    }
}
