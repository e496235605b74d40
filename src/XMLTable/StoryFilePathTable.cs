/*
 * Story file path rows, one per character story; fields start with descriptive default texts.
 */
namespace XMLTable
{
    using System.Linq;
    using FenbeNia;

    public class StoryFilePathTable
    {
        public int idx;
        public int chr;
        public int type;
        public string title = string.Empty;
        public string ment = string.Empty;
        public string filePath = "폴더명/파일명";
        public string SNSimg = "파일명(SNS)";
        public string SNSment = "SNS 공유 멘트";
        public string adjustToken = "Adjust Token";
        public string note = "누구 무슨 스토리(기획자참고용)";

        /// <summary>
        /// Takes the storyIdx-th row among rows whose chr matches, in table order, and throws if
        /// there are fewer; StartDialog uses the same lookup.
        /// </summary>
        public static StoryFilePathTable GetTable(Enums.ChrList chrIdx, int storyIdx)
        {
            return XMLTableManager.storyFilePathTable.Where(t => t.chr == (int)chrIdx).ElementAt(storyIdx);
        }
    }
    
}
