/*
 * Holds one row of part text columns and groups the numbered ones into arrays built fresh on every
 * read.
 */
using UnityEngine;
using FenbeNia;

namespace XMLTable
{
  public class GirlPartsTable
  {
    public GirlPartsTable()
    {
      Lumi.InitTableStringProperty(this);
    }

    public virtual string idx { get; set; }
    public virtual string eyebrow { get; set; }
    public virtual string eye0 { get; set; }
    public virtual string eye1 { get; set; }
    public virtual string eye2 { get; set; }
    /// <summary>
    /// Eye, Blusher and Acc each hold three entries in suffix order, for example Eye[0] is eye0.
    /// </summary>
    public virtual string[] Eye { get { return new string[] {eye0, eye1, eye2 }; } }
    public virtual string nose { get; set; }
    public virtual string mouth { get; set; }
    public virtual string blusher0 { get; set; }
    public virtual string blusher1 { get; set; }
    public virtual string blusher2 { get; set; }
    public virtual string[] Blusher { get { return new string[] { blusher0, blusher1, blusher2 }; } }

    public virtual string face { get; set; }

    public virtual string hair0_0 { get; set; }
    public virtual string hair0_1 { get; set; }
    public virtual string hair0_2 { get; set; }
    public virtual string hair1_0 { get; set; }
    public virtual string hair1_1 { get; set; }
    public virtual string hair1_2 { get; set; }

    /// <summary>
    /// The first index is the last digit of the field name and the second index is the first digit,
    /// so Hair[2, 1] returns hair1_2. The result is a 3 by 2 array.
    /// </summary>
    public virtual string[,] Hair
    {
      get
      {
        return new string[,] {
          {hair0_0, hair1_0},
          {hair0_1, hair1_1},
          {hair0_2, hair1_2}
        };
      }
    }
    public virtual string acc0 { get; set; }
    public virtual string acc1 { get; set; }
    public virtual string acc2 { get; set; }
    public virtual string[] Acc { get { return new string[] { acc0, acc1, acc2 }; } }
  }  
}
