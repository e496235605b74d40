/*
 * One item row with integer keys and string name, value, image and note. value is kept as text, so
 * any amount stored in it must be parsed by the code that reads it. The constructor hands the new
 * row to Lumi.InitTableStringProperty.
 */
namespace XMLTable
{
    using UnityEngine;
    using FenbeNia;

    public class ItemTable 
    {
        public ItemTable()
        {
            Lumi.InitTableStringProperty(this);
        }

        public virtual int idx { get; set; }        // StoryItem ✕                                 [Timing ✕]
        public virtual int type { get; set; }       // StoryItem -1
        public virtual int id { get; set; }         // StoryItem loginIdx

        public virtual string name { get; set; }    // StoryItem ✕
        public virtual string value { get; set; }   // StoryItem Wealth 지급량
        public virtual string img { get; set; }     // StoryItem 이미지명
        public virtual string note { get; set; }    // StoryItem ✕
    }
    
}
