/*
 * Example listener that subscribes to CouponManager while enabled, starts a redemption from a
 * code, and turns each reward into logged grants.
 */
using UnityEngine;
using UnityEngine.Events;


public class RewardSample : MonoBehaviour {

	void OnEnable() {
		CouponManager.Instance.OnReward += getReward;
		CouponManager.Instance.OnFailed += Onfailed;
	}
	void OnDisable() {
		if(CouponManager.Instance != null) {
			CouponManager.Instance.OnReward -= getReward;
			CouponManager.Instance.OnFailed -= Onfailed;
		}
	}

    /// <summary>
    /// Redeems only when online and a user ID is already stored; otherwise it just logs a message
    /// and never fetches an ID.
    /// </summary>
    public void checkCoupon(string code)
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (CouponID.Instance.UserID == string.Empty)
            {
                Debug.Log("통신이 실패 하였습니다. 잠시 후 다시 시도해 주세요.");
            }
            else {
                CouponManager.Instance.CouponCheck(code);
            }
        }
        else {
            Debug.Log ("네트워크 환경이 원활하지 않습니다.");
        }
    }

    void getReward(CouponServerData.Reward[] rewards) {
		for(int i=0; i<rewards.Length; i++) {
			getReward(rewards[i]);
		}
		closePopup();
	}

	void getReward(CouponServerData.Reward reward) {

		int itemType = reward.compIdx;
		string itemID = string.Empty;
		int compCnt = 0;

		// compIdx selects the grant: 0 gives compCnt gold, 1 gives a fixed item plus a fixed 2000
		// gold whatever compCnt is, and other values grant nothing. For example, compIdx 1 with
		// compCnt 5 still gives 2000 gold.
		switch (itemType)
		{
			case 0:
				compCnt = reward.compCnt;
				getGold(compCnt);
				Debug.Log(string.Format("{0} 엽전을 획득했습니다.", compCnt));
				break;
			case 1:
				itemID = "100024";
				compCnt = 2000;
				getItem(itemID);
				getGold(compCnt);
				Debug.Log(string.Format("축하합니다!\n보상이 지급되었습니다.\ngold : {0} item : {1}", compCnt, itemID));
				break;
		}
	}

	void Onfailed(string code, string des) {

        // Description first, with the code in parentheses on the line below it.
        string str = string.Format("{0}\n({1})", des, code);
        Debug.Log(str);
		closePopup();
	}

	void getGold(int gold) {

		Debug.Log("골드 지급 : " + gold);
	}

	void getItem(string itemID) {

		Debug.Log("아이템 지급 : " + itemID);
	}

	void closePopup() {

		Debug.Log("close");
	}
}
