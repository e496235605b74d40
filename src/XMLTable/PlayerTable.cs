/*
 * Holds one row of integer settings. Unlike the other row classes here, its constructor runs no
 * initialisation.
 */
using FenbeNia;

namespace XMLTable
{
  public class PlayerTable
  {

    public PlayerTable() { }

    public virtual int blessBP { get; set; }
    public virtual int dressBuffBP { get; set; }
    public virtual int storyChoiceSP { get; set; }
    public virtual int hintPrice { get; set; }
    public virtual int storyItemPuPrice { get; set; }
    public virtual int minicutShareReward { get; set; }
    public virtual int dateSP0 { get; set; }
    public virtual int dateSP1 { get; set; }
    public virtual int dateSP2 { get; set; }
    /// <summary>
    /// DateSP and AlbumReward are plain settable arrays, not built from the numbered fields, and
    /// they stay null until something assigns them.
    /// </summary>
    public virtual int[] DateSP { get; set; }
    public virtual int albumReward0 { get; set; }
    public virtual int albumReward1 { get; set; }
    public virtual int albumReward2 { get; set; }
    public virtual int albumReward3 { get; set; }
    public virtual int[] AlbumReward { get; set; }
  }
}
