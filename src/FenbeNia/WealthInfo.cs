namespace FenbeNia
{
    using System;

    /// <summary>
    /// An amount of one currency; the balances are PDataBase.wealth[(int)Type].
    /// </summary>
    [Serializable]
    public class WealthInfo
    {
        public enum Type
        {
            BP,
            cash,
        }

        public Type type;
        public ulong Value;

        /// <summary>
        /// XmlSerializer needs it for the tables' price properties.
        /// </summary>
        public WealthInfo() { }
        public WealthInfo(int type, long value)
        {
            this.type = (Type)type;
            this.Value = (ulong)value;
        }
        public WealthInfo(int type, int value) : this(type, (long)value) { }
        public WealthInfo(Type type, int value) : this((int)type, (long)value) { }
        /// <summary>
        /// The amount is the value of that constants table row.
        /// </summary>
        public WealthInfo(Type type, Enums.ConstantsTableType constant) : this(type, XMLTableManager.constantsTable[(int)constant].Value) { }

        /// <summary>
        /// S_OK when the balance of price.type covers price, and then pays it when pay is set.
        /// Otherwise E_NoBP or E_NoCash, after calling onFail(null).
        /// </summary>
        public static Enums.ErrorCode CheckWealth(WealthInfo price, bool pay = true, Action<object> onFail = null)
        {
            if (PDataBase.wealth[(int)price.type].Value < price.Value)
            {
                if (onFail != null)
                    onFail(null);
                return price.type == Type.BP ? Enums.ErrorCode.E_NoBP : Enums.ErrorCode.E_NoCash;
            }

            if (pay)
            {
                PDataBase.wealth[(int)price.type].Value -= price.Value;
                PDataBase.SaveWealth();
            }
            return Enums.ErrorCode.S_OK;
        }
    }
}
