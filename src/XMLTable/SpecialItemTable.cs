/*
 * Holds one special item row whose value and price strings are parsed into integers when read.
 */
using UnityEngine;
using FenbeNia;

namespace XMLTable
{
  public class SpecialItemTable
  {
    public SpecialItemTable()
    {
      Lumi.InitTableStringProperty(this);
    }

    public virtual int idx { get; set; }
    public virtual string name { get; set; }
    public virtual int type { get; set; }
    public virtual string value0 { get; set; }
    public virtual string value1 { get; set; }
    /// <summary>
    /// Value has two entries, value0 then value1, parsed on each read; a non-numeric entry throws.
    /// </summary>
    public virtual int[] Value { get { return new int[] { int.Parse(value0), int.Parse(value1) }; } }
    public virtual string price { get; set; }
    public virtual int Price { get { return int.Parse(price); } }
    public virtual string salePrice { get; set; }
    public virtual string desc { get; set; }
    public virtual string puMent { get; set; }
  }
}
