/*
 * Holds one character row: numeric idx, age and style, text fields, and getters that build a price
 * and two-element image arrays on each read.
 */
using FenbeNia;

namespace XMLTable
{
  public class BoyTable
  {
    public BoyTable()
    {
      Lumi.InitTableStringProperty(this);
    }

    public virtual int idx { get; set; }
    public virtual string name { get; set; }
    public virtual int age { get; set; }
    public virtual int style { get; set; }
    public virtual string desc { get; set; }
    public virtual string dressName { get; set; }
    public virtual string dressPrice { get; set; }
    /// <summary>
    /// Parses dressPrice on every read and wraps it as a cash amount, so "300" gives cash 300. A
    /// non-numeric value makes int.Parse throw.
    /// </summary>
    public virtual WealthInfo DressPriceInfo { get { return new WealthInfo(WealthInfo.Type.cash, int.Parse(dressPrice)); } }
    public virtual string dressNameImg0 { get; set; }
    public virtual string dressNameImg1 { get; set; }
    /// <summary>
    /// Returns a new array each time, so changing the array leaves the row's fields unchanged;
    /// HairNameImg works the same way.
    /// </summary>
    public virtual string[] DressNameImg { get { return new string[] { dressNameImg0, dressNameImg1 }; } }
    public virtual string hairNameImg0 { get; set; }
    public virtual string hairNameImg1 { get; set; }
    public virtual string[] HairNameImg { get { return new string[] { hairNameImg0, hairNameImg1 }; } }
  }
}
