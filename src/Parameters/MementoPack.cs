/*
 * Stores a snapshot of naming inputs held back from the current list: head and tail text, each
 * with its selection start and length, the digit and count values, the item itself and its new
 * name. All members are settable properties that the single constructor fills in parameter order,
 * and nothing here validates them.
 */
namespace BRIVAVIK.Parameters
{
    /// <summary>
    /// 現行リストで保留された項目の入れ物
    /// </summary>
    internal class MementoPack
    {
        public string NameHead
        {
            get; set;
        }

        public int NameHeadSelectionStart
        {
            get; set;
        }

        public int NameHeadSelectionLength
        {
            get; set;
        }

        public decimal NameDigits
        {
            get; set;
        }

        public decimal NameCount
        {
            get; set;
        }

        public string NameTail
        {
            get; set;
        }

        public int NameTailSelectionStart
        {
            get; set;
        }

        public int NameTailSelectionLength
        {
            get; set;
        }

        public ItemPack Item
        {
            get; set;
        }

        /// <summary>
        /// Because strings are immutable, this saved name stays as captured even if Item.NewName is
        /// assigned later, and the reverse also holds.
        /// </summary>
        public string ItemNewName
        {
            get; set;
        }

        public MementoPack(string head, int headSelectionStart, int headSelectionLength, decimal digits, decimal count, string tail, int tailSelectionStart, int tailSelectionLength, ItemPack item, string newName)
        {
            NameHead = head;
            NameHeadSelectionStart = headSelectionStart;
            NameHeadSelectionLength = headSelectionLength;
            NameDigits = digits;
            NameCount = count;
            NameTail = tail;
            NameTailSelectionStart = tailSelectionStart;
            NameTailSelectionLength = tailSelectionLength;
            Item = item;
            ItemNewName = newName;
        }
    }
}
