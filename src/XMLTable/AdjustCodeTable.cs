namespace XMLTable
{
    using System.Linq;
    using FenbeNia;

    /// <summary>
    /// Adjust코드 테이블.
    /// 현재 코드 타입 : Enums.AdjustCodeTableType
    /// </summary>
    public class AdjustCodeTable
    {
        public AdjustCodeTable()
        {
            Lumi.InitTableStringProperty(this);
        }

        public virtual int idx { get; set; }
        public virtual int type { get; set; }
        public virtual string value { get; set; }
        public virtual string note { get; set; }

        /// <summary>
        /// Filters lazily, so the table is read each time the result is enumerated.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<XMLTable.AdjustCodeTable> Where(Enums.AdjustCodeTableType type)
        {
            return XMLTableManager.adjustCodeTable.Where(t => t.type == (int)type);
        }

        public static string GetValue(Enums.AdjustCodeTableType type, int idx)
        {
            string value;
            try {
                // idx is a position within the rows of the given type, not the row's own idx
                // column.
                value = XMLTableManager.adjustCodeTable.Where(t => t.type == (int)type).ElementAt(idx).value;
            } catch (System.Exception e) {
                // Any lookup failure, such as an index past the filtered rows, is logged and
                // returns no value instead of throwing.
                UnityEngine.Debug.LogError(e.Message);
                value = null;
            }
            return value;
        }
    }

}
