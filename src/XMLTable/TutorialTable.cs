/*
 * One tutorial step row, combining a type, a button name, a message with its delay, and a speech
 * bubble Y offset.
 */
namespace XMLTable
{
    using UnityEngine;
    using FenbeNia;

    public class TutorialTable
    {
        public TutorialTable()
        {
            Lumi.InitTableStringProperty(this);
        }

        public virtual int idx { get; set; }
        public virtual int type { get; set; }                       // 적용팅 시점 타입(예정)
        public virtual string chr_btnName { get; set; }
        public virtual string ment_delay { get; set; }
        public virtual int posY { get; set; }                       // 말풍선 상대Y좌표
    }
    
}
