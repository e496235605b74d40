/*
 * Holds one potion row, exposing style and grade as enums and turning its three price type and
 * value string pairs into WealthInfo entries.
 */
using static Enums;
using FenbeNia;

namespace XMLTable
{
  public class PotionTable
  {
    public PotionTable()
    {
      Lumi.InitTableStringProperty(this);
    }

    public virtual int idx { get; set; }
    public virtual int style { get; set; }
    public virtual StyleType Style { get { return (StyleType) style; } }
    public virtual int grade { get; set; }
    public virtual GradeType Grade { get { return (GradeType)grade; } }
    public virtual string name { get; set; }
    public virtual string priceType0 { get; set; }
    public virtual string priceValue0 { get; set; }
    public virtual string priceType1 { get; set; }
    public virtual string priceValue1 { get; set; }
    public virtual string priceType2 { get; set; }
    public virtual string priceValue2 { get; set; }
    public virtual string priceDisposable { get; set; }
    /// <summary>
    /// The storyList scene shows the priceDisposable text on its price labels and checks this
    /// parsed value as cash.
    /// </summary>
    public virtual int PriceDisposable { get { return int.Parse(priceDisposable); } }
    public virtual int[] PriceType { get { return new int[] { int.Parse(priceType0), int.Parse(priceType1), int.Parse(priceType2) }; } }
    public virtual int[] PriceValue { get { return new int[] {int.Parse(priceValue0), int.Parse(priceValue1), int.Parse(priceValue2)}; }}
    /// <summary>
    /// Element i pairs PriceType[i] with PriceValue[i]. Each element calls both getters again, and
    /// each call re-parses all three strings, so any non-numeric field throws.
    /// </summary>
    public virtual WealthInfo[] PriceInfo { get { return new WealthInfo[] { new WealthInfo(PriceType[0], PriceValue[0]), new WealthInfo(PriceType[1], PriceValue[1]), new WealthInfo(PriceType[2], PriceValue[2])}; } }
    public virtual string desc { get; set; }
    public virtual string nameImg { get; set; }
  }
}
