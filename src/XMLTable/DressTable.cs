/*
 * Holds one dress row whose text prices and sp value are parsed into numbers by getters on every
 * read.
 */
using FenbeNia;

namespace XMLTable
{
  public class DressTable
  {
    public DressTable()
    {
      Lumi.InitTableStringProperty(this);
    }

    public virtual int idx { get; set; }
    public virtual int style { get; set; }
    public virtual int lv { get; set; }
    public virtual string name { get; set; }
    public virtual string sp { get; set; }
    public virtual int SP { get { return int.Parse(sp); } }
    public virtual string price { get; set; }
    /// <summary>
    /// Each price string becomes a cash WealthInfo, and the bundle and sale prices work the same
    /// way. An empty or non-numeric string makes int.Parse throw.
    /// </summary>
    public virtual WealthInfo PriceInfo { get { return new WealthInfo(WealthInfo.Type.cash, int.Parse(price)); } }
    public virtual string bundlePrice { get; set; }
    public virtual WealthInfo BundlePriceInfo { get { return new WealthInfo(WealthInfo.Type.cash, int.Parse(bundlePrice)); } }
    public virtual string salePrice { get; set; }
    public virtual WealthInfo SalePriceInfo { get { return new WealthInfo(WealthInfo.Type.cash, int.Parse(salePrice)); } }
    public virtual string desc { get; set; }
    public virtual string puMent       { get; set; }
  }   
}
