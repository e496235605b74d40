namespace FenbeNia
{
    using System.IO;
    using System.Xml.Serialization;
    using UnityEngine;
    using XMLTable;

    /// <summary>
    /// The game's tables, each read once from Resources/xml/&lt;RowType&gt;.xml (an XmlSerializer row array).
    /// </summary>
    public static class XMLTableManager
    {
        public static AdjustCodeTable[] adjustCodeTable;
        public static BoyFaceTable[] boyFaceTable;
        public static BoyTable[] boyTable;
        public static ChargeTable[] chargeTable;
        public static ConstantsTable[] constantsTable;
        public static DressTable[] dressTable;
        public static GirlFaceTable[] girlFaceTable;
        public static GirlPartsTable[] girlPartsTable;
        public static PotionTable[] potionTable;
        public static QuestTable[] questTable;
        public static ShopUpgradeTable[] shopUpgradeTable;
        public static SpecialItemTable[] specialItemTable;
        public static StoryFilePathTable[] storyFilePathTable;
        public static StringTable[] stringTable;
        /// <summary>
        /// Stays null until Scene_ingame loads it for the first tutorial.
        /// </summary>
        public static TutorialTable[] tutorialTable;

        static XMLTableManager()
        {
            adjustCodeTable = Load<AdjustCodeTable>(null);
            boyFaceTable = Load<BoyFaceTable>(null);
            boyTable = Load<BoyTable>(null);
            chargeTable = Load<ChargeTable>(null);
            constantsTable = Load<ConstantsTable>(null);
            dressTable = Load<DressTable>(null);
            girlFaceTable = Load<GirlFaceTable>(null);
            girlPartsTable = Load<GirlPartsTable>(null);
            potionTable = Load<PotionTable>(null);
            questTable = Load<QuestTable>(null);
            shopUpgradeTable = Load<ShopUpgradeTable>(null);
            specialItemTable = Load<SpecialItemTable>(null);
            storyFilePathTable = Load<StoryFilePathTable>(null);
            stringTable = Load<StringTable>(null);
        }

        /// <summary>
        /// Reads a row array from the Resources text asset at path; null means "xml/" + the row type's name.
        /// </summary>
        public static T[] Load<T>(string path)
        {
            string text = Resources.Load<TextAsset>(path ?? "xml/" + typeof(T).Name).text;
            return new XmlSerializer(typeof(T[])).Deserialize(new StringReader(text)) as T[];
        }
    }
}
