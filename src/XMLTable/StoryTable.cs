/*
 * One story dialog row as loaded from XML, with every cell kept as a string. Typed accessors turn
 * those strings into ints and arrays. DialogManager treats "-" in scene, name, bgm and sfx as
 * meaning none.
 */
namespace XMLTable
{
    using System;
    using UnityEngine;
    using FenbeNia;

    public class StoryTable
    {
        public StoryTable()
        {
            // The new row is passed to Lumi.InitTableStringProperty before any fields are filled.
            Lumi.InitTableStringProperty(this);
        }

        public virtual int idx { get; set; }                    // Index
        public virtual string ani0 { get; set; }                // 컷씬 명령(0:기존출력조합/1:특수효과)                                               ×-
        public virtual string ani1 { get; set; }                // 컷씬 명령 상세(1:텍스트문자비특수효과/2:일부조합비사용/3:Ment대비선택지/4:선택지/5:일부조합비사용/6:일부조합비사용)
        /// <summary>
        /// Parses ani0 and ani1 with TryParse, so empty or non-numeric text yields 0; for example,
        /// ani0 "4" with ani1 "x" gives {4, 0}. DialogManager compares ani[0] with StoryAniType
        /// values to detect question and inapp rows.
        /// </summary>
        public virtual int[] ani { 
            get {
                int[] ints = new int[2];
                int.TryParse(this.ani0, out ints[0]);
                int.TryParse(this.ani1, out ints[1]);
                return new int[] { ints[0], ints[1] };
            }
        }
        public virtual string scene { get; set; }               // Scene                                                                           △○
        public virtual string chr { get; set; }                 // 캐릭터A                                                                         △○
        public virtual string face { get; set; }                // 캐릭터Aface                                                                     -○
        public virtual string pos { get; set; }                 // 위치(1:종결/2:좌/3:중/4:우/5:전체)                                              △○
        /// <summary>
        /// Parses pos in the same way, returning 0 when the text is not a number.
        /// </summary>
        public virtual int Pos { get { int n = 0; int.TryParse(this.pos, out n); return n; } }
        public virtual string name { get; set; }                // 화자명                                                                          △○
        public virtual string line0 { get; set; }               // 선택지인 경우 Ment, 일반시Ment(채팅11줄:11줄이 넘을경우 짤림,스크립트:6줄)               ×-
        public virtual string line1 { get; set; }               // 선택지1                                                                         ×-
        public virtual string line2 { get; set; }               // 선택지2                                                                         ×-
        /// <summary>
        /// Builds a new three-element array on each read, in the order line0, line1, line2, so
        /// index n matches choice n; DialogManager's lastChoiceIdx indexes into it.
        /// </summary>
        public virtual string[] Line { get { return new string[] { this.line0, this.line1, this.line2 }; } }
        public virtual string lineDetail0 { get; set; }          // --                                                                             ×-
        public virtual string lineDetail1 { get; set; }          // 선택지1상세내용(1줄,전체11줄짜리면더얻을수있음)                                    ×-
        public virtual string lineDetail2 { get; set; }          // 선택지3상세내용(1줄,전체11줄짜리면더얻을수있음                                     ×-
        /// <summary>
        /// Builds a new array on each read, with index n matching lineDetailn.
        /// </summary>
        public virtual string[] LineDetail { get { return new string[] { this.lineDetail0, this.lineDetail1, this.lineDetail2 }; } }
        public virtual string bgm { get; set; }                 // BGM명                                                                           △○
        public virtual string sfx { get; set; }                 // 효과음명                                                                         △○
        public virtual string img { get; set; }                 // 이미지명                                                                         △○
    }

}
