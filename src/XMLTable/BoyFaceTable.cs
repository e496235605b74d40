/*
 * Holds one row of four text columns, idx included as a string, for a boy character's face. The
 * constructor passes the new row to Lumi.InitTableStringProperty.
 */
using UnityEngine;
using FenbeNia;

namespace XMLTable
{
  public class BoyFaceTable
  {
    public BoyFaceTable()
    {
      Lumi.InitTableStringProperty(this);
    }
  
    public virtual string idx { get; set; }
    public virtual string eyebrow { get; set; }
    public virtual string face { get; set; }
    public virtual string ear { get; set; }
  }
}
