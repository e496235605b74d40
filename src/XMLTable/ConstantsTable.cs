/*
 * One constants row: value stays a string, and Value parses it as an int each time it is read,
 * throwing if the text is not an integer.
 */
namespace XMLTable
{
    using UnityEngine;
    using FenbeNia;

    public class ConstantsTable
    {
        public ConstantsTable()
        {
            Lumi.InitTableStringProperty(this);
        }

        public virtual int idx { get; set; }
        public virtual string value { get; set; }
        public virtual int Value { get { return int.Parse(this.value); } }
        public virtual string valueDisplay { get; set; }
        public virtual string desc { get; set; }
    }
    
}
