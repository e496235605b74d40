/*
 * String table rows grouped by type, each holding one message.
 */
namespace XMLTable
{
    using System.Linq;
    using UnityEngine;
    using FenbeNia;

    public class StringTable
    {
        public StringTable()
        {
            Lumi.InitTableStringProperty(this);
        }

        public virtual int idx { get; set; }
        public virtual int type { get; set; }
        public virtual string ment { get; set; }

        /// <summary>
        /// Counts only rows of the given type, in table order, and returns the idx-th one's ment;
        /// ElementAt throws when idx is past them.
        /// </summary>
        public static string GetMent(Enums.StringTableType type, int idx = 0)
        {
            return XMLTableManager.stringTable.Where(t => t.type == (int)type).ElementAt(idx).ment;
        }
    }
    
}
