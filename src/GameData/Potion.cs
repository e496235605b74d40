using UnityEngine;
using FenbeNia;

namespace GameData
{
	public class Potion
	{
		public virtual int idx { get; set; }
		private string lv = "0";
		public virtual int Lv{
			get {
				return int.Parse(this.lv);
			}
			set {
				this.lv = value.ToString();
			}
		}
		public virtual bool share { get; set; }
		public XMLTable.PotionTable tbl
		{
			get
			{
				return XMLTableManager.potionTable[idx];
			}
		}
		public Potion(){}
		public Potion(int i)
		{
			this.idx = i;
		}

		public void Init()
		{
		}
		
		public void Upgrade()
		{
			// Level 3 is the cap; further calls do nothing.
			if (this.Lv >= 3)
				return;
			
			this.Lv += 1;
			PData.SavePotion();

			// Maps grade and new level to a story slot of this boy's row.
			int story = PData.StoryParse(tbl.grade,this.Lv);
			if (PDataBase.storyState[tbl.style,story] == (int)Enums.StoryState.closed)
			{
				// Opens only if the slot before it is open (opened or read); after slots 3, 7 and 11 it checks
				// two back instead, so those slots are skipped as prerequisites.
				if (story==0 || (story!=0 && PDataBase.storyState[tbl.style,
				                                                   (story-1==3 || story-1==7 || story-1==11) ? 
						                                                   story-2 : story-1] != (int)Enums.StoryState.closed))
				{
					PDataBase.UpdateStoryState((Enums.ChrList)tbl.Style,story,Enums.StoryState.opened);
					PData.boy[(int)tbl.Style].nextEpisode += 1;
					Scene_ingame.nonReadPrevStory = false;
				}
				else
				{
					// Tells the in-game scene an earlier episode is still closed or this one was
					// already open.
					Scene_ingame.nonReadPrevStory = true;
				}
			}
			else
			{
				Scene_ingame.nonReadPrevStory = true;
			}
		}
		
		public void Share()
		{
			PDataBase.AddWealth((ulong)XMLTableManager.constantsTable[(int)Enums.ConstantsTableType.rewardSnsImgShare].Value,WealthInfo.Type.cash);
			this.share = true;
			PData.SavePotion();
		}
	}
}
