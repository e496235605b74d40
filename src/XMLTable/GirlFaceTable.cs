/*
 * Holds one row of face text columns, with the four numbered nose fields also served as an array.
 */
using UnityEngine;
using FenbeNia;

namespace XMLTable
{
  public class GirlFaceTable
  {
    public GirlFaceTable()
    {
      Lumi.InitTableStringProperty(this);
    }

    public virtual string idx { get; set; }
    public virtual string eyebrow { get; set; }
    public virtual string eye { get; set; }
    public virtual string nose0 { get; set; }
    public virtual string nose1 { get; set; }
    public virtual string nose2 { get; set; }
    public virtual string nose3 { get; set; }
    /// <summary>
    /// Index order follows the field suffix, so Nose[2] is nose2. A new array is built on each
    /// read.
    /// </summary>
    public virtual string[] Nose { get { return new string[] {nose0, nose1, nose2, nose3}; } }
    public virtual string mouth { get; set; }
    public virtual string blusher { get; set; }
    public virtual string tear { get; set; }
  }
}
