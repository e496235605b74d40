/*
 * Describes an event record and its reward list read from JSON. Create it with the parameterless
 * constructor and then call Parse; until then every field is null.
 */
using System.Collections.Generic;

public class DataServerEvent {
	public string evtId;
	public string evtName;
	public string evtStartTime;
    public string evtEndTime;
    public string appId;
	public Reward[] compList;

	#region JSON
	public DataServerEvent() {

	}
	public void Parse(JSONObject json) {

		this.evtId = json["evtId"].str;
		this.evtName = json["evtName"].str;
		this.evtStartTime = json["evtStartTime"].str;
		this.evtEndTime = json["evtEndTime"].str;
		this.appId = json["appId"].str;

		// Expects compList to be an array; each element is parsed into its own Reward, in order,
		// with its numbers cast to int.
		List<JSONObject> jsonArr = json["compList"].list;
		this.compList = new Reward[jsonArr.Count];
		for (int i = 0; i < jsonArr.Count; i++)
		{
			this.compList[i] = new Reward();
			this.compList[i].Parse(jsonArr[i]);
		}
	}

	public class Reward {
		public enum Type { Purple, Trophy }

		public int compIdx;
		public int compCnt;
		public string compDesc;

		public Reward() {

		}

		public void Parse(JSONObject json) {

			this.compIdx = (int)json["compIdx"].n;
			this.compCnt = (int)json["compCnt"].n;
			this.compDesc = json["compDesc"].str;
		}
	}

	#endregion JSON
}
