/*
 * Holds one shop upgrade row and converts its price strings into a WealthInfo and its coord text
 * into points when read.
 */
using UnityEngine;
using FenbeNia;

namespace XMLTable
{
  public class ShopUpgradeTable
  {
    public ShopUpgradeTable()
    {
      Lumi.InitTableStringProperty(this);
    }

    public virtual int idx { get; set; }
    public virtual int mainType { get; set; }
    public virtual int subType { get; set; }
    public virtual string name { get; set; }
    public virtual string value { get; set; }
    public virtual string priceType { get; set; }
    public virtual string priceValue { get; set; }
    /// <summary>
    /// Both priceType and priceValue are parsed on each read, so the currency type comes from the
    /// table as a number rather than being fixed to cash.
    /// </summary>
    public virtual WealthInfo PriceInfo { get { return new WealthInfo(int.Parse(priceType), int.Parse(priceValue)); } }
    public virtual string coord { get; set; }
    /// <summary>
    /// Conversion is done by Lumi.StringToVector2 and repeated on every read.
    /// </summary>
    public virtual Vector2[] Coord{ get { return Lumi.StringToVector2(coord); } }
    public virtual string desc { get; set; }
    public virtual string puMent { get; set; }
    public virtual string nameImg { get; set; }
  }
}
