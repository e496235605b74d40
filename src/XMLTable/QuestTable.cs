/*
 * Holds one quest row and pairs its numbered columns into two-element arrays, built anew on every
 * read.
 */
using FenbeNia;

namespace XMLTable
{
  public class QuestTable
  {
    public QuestTable()
    {
      Lumi.InitTableStringProperty(this);
    }

    public virtual int idx { get; set; }
    public virtual int type0 { get; set; }
    public virtual int type1 { get; set; }
    public virtual int[] Type { get { return new int[] {type0, type1}; } }
    public virtual int value0 { get; set; }
    public virtual int value0_detail { get; set; }
    /// <summary>
    /// Value0 is {value0, value0_detail} and Value1 follows the same layout, so index 0 holds the
    /// value and index 1 its detail.
    /// </summary>
    public virtual int[] Value0 {get{return new int[] { value0, value0_detail};}}
    public virtual int value1 { get; set; }
    public virtual int value1_detail { get; set; }
    public virtual int[] Value1 {get{return new int[] { value1, value1_detail};}}
    public virtual string reward { get; set; }
    /// <summary>
    /// Reward parses the reward text on each read and throws if the text is not an integer.
    /// </summary>
    public virtual int Reward { get { return int.Parse(reward); } }
    public virtual string desc0 { get; set; }
    public virtual string desc1 { get; set; }
    public virtual string[] Desc { get { return new string[] {desc0, desc1}; } }
    public virtual string ment { get; set; }
  }
}
