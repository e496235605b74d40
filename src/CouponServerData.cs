/*
 * Holds the reward list that CouponManager parses from a coupon-check response and hands to
 * OnReward. Rewards come either ready-made or from the response's data array.
 */
using System.Collections.Generic;
using UnityEngine;

public class CouponServerData {
    public Reward[] data;

    public CouponServerData(Reward[] _data) {
        data = _data;
    }

    public CouponServerData(JSONObject json) {
        if (json["data"].list == null)
        {
            Debug.Log(" json [data].list is null");

        }

        // One Reward per element of the data array, kept in server order.
        List<JSONObject> tmpList = json["data"].list;
        data = new Reward[tmpList.Count];
        for (int i = 0; i < tmpList.Count; i++)
        {
            data[i] = new Reward(tmpList[i]);
        }
    }

    public class Reward {
        public enum Type { Material, Purple100, Purple200, Purple600, Purple1400, Purple3000, InAppAdParkStarter, InAppQuickStarter, InAppSpeedStarter, InAppCostumeStarter }

        public int compIdx { get; private set; }
        public int compCnt { get; private set; }
        public string compDesc { get; private set; }

        public Reward(int _compIdx, int _compCnt, string _compDesc) {
            compIdx = _compIdx;
            compCnt = _compCnt;
            compDesc = _compDesc;
        }

        /// <summary>
        /// The numeric fields are cast to int, which drops any fraction, so 2.7 becomes 2; compDesc
        /// is kept as the string sent.
        /// </summary>
        public Reward(JSONObject json)
        {
            compIdx = (int)json["compIdx"].n;
            compCnt = (int)json["compCnt"].n;
            compDesc = json["compDesc"].str;
        }
    }

}
