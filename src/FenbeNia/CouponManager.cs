/*
 * Redeems a coupon code through a chain of server requests. ChkCoupon stores the code and first
 * makes sure a user ID exists, creating one through GenUserID if needed. It then checks the
 * coupon, and the reply codes NUC or CTBU lead to UseCoupon. A "Y" from UseCoupon leads to
 * UseCouponConf, which grants the rewards and passes "Y" to the callback. Network errors and
 * failure replies open a popup and end the chain without calling the callback. All three requests
 * read the shared coupon field, so a new ChkCoupon during a chain changes the code that later
 * steps send.
 */
namespace FenbeNia
{
    using System;
    using System.Collections;
    using UnityEngine;

    public partial class CouponManager : MonoBehaviour
    {
        
        private static CouponManager instance;
        /// <summary>
        /// Looks up an existing CouponManager in the scene on first use, or creates a GameObject
        /// named CouponManager to hold one, and caches the result.
        /// </summary>
        public static CouponManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType(typeof(CouponManager)) as CouponManager;
                    if (instance != null)
                    {
                        Debug.Log(instance.name + "(GameObject) instance found.");
                    }
                    else
                    {
                        instance = new GameObject("CouponManager").AddComponent<CouponManager>();
                        Debug.Log(instance.name + "(GameObject) instance created.");
                    }
                }
                return instance;
            }
        }

        // On & Off
        private State state;

        // Diffusion
        private int idx;
        private string coupon;

        public GameObject go;

        /// <summary>
        /// 초기화
        /// </summary>
        private void Awake()
        {

        }

        /// <summary>
        /// 시작.
        /// </summary>
        private void Start()
        {
            this.Init();
            this.InitUI();
        }

        /// <summary>
        /// 매 프레임마다 실행.
        /// </summary>
        private void Update()
        {
        }

        private void Init()
        {

        }

        /// <summary>
        /// Builds the form shared by the check, use and confirm requests from the current UserID,
        /// the app's bundle identifier and the stored coupon.
        /// </summary>
        private WWWForm CreateWWWForm()
        {
            WWWForm form = new WWWForm();
            form.AddField("userId", PDataBase.UserID);
            form.AddField("packageNm", Application.bundleIdentifier);
            form.AddField("couponNum", this.coupon);
            return form;
        }

        private void InitUI()
        {
        }

        /// <summary>
        /// A "code" of "Y" stores "desc" as the new UserID; any other code shows "desc" in a popup
        /// and leaves UserID null.
        /// </summary>
        private IEnumerator GenUserID()
        {
            WWWForm form = new WWWForm();
            form.AddField("packageNm", Application.bundleIdentifier);

            WWW www = new WWW(Constants.urlCouponGenUser, form);
            yield return www;

            if (www.error != null)
            {
                Debug.LogError(www.error);
                PrinoToSingletonGameObject<UIFramework>.Instance.OpenPopup(www.error);
                yield break;
            }

            JSONObject json = new JSONObject(www.text);
            if (json["code"].str == "Y")
            {
                PDataBase.UserID = json["desc"].str;
            }
            else
            {
                PrinoToSingletonGameObject<UIFramework>.Instance.OpenPopup(json["desc"].str);
            }
        }

        public void ChkCoupon(string coupon, Action<object> act)
        {
            this.coupon = coupon;
            StartCoroutine(_ChkCoupon(act));
        }


        private IEnumerator _ChkCoupon(Action<object> act)
        {
            if (PDataBase.UserID == null)
            {
                // Waits for ID creation to finish; a UserID that is still null means creation
                // failed and a popup was shown, so the chain stops here.
                yield return StartCoroutine(GenUserID());
                if (PDataBase.UserID == null)
                    yield break;
            }

            MonoBehaviour.print(PDataBase.UserID);

            WWWForm form = this.CreateWWWForm();
            WWW www = new WWW(Constants.urlCouponChkCoupon, form);
            yield return www;

            if (www.error != null)
            {
                Debug.LogError(www.error);
                PrinoToSingletonGameObject<UIFramework>.Instance.OpenPopup(www.error);
                yield break;
            }

            JSONObject json = new JSONObject(www.text);
            // Only these two codes go on to redemption; any other code is handed to the callback
            // as a string, so the caller learns why the coupon was refused.
            if (json["code"].str == "NUC" || json["code"].str == "CTBU")
            {
                StartCoroutine(this.UseCoupon(act));
            }
            else
            {
                act(json["code"].str);
            }
        }

        private IEnumerator UseCoupon(Action<object> act)
        {
            WWWForm form = this.CreateWWWForm();
            form.AddField("certFlag", "Y");
            WWW www = new WWW(Constants.urlCouponUseCoupon, form);
            yield return www;

            if (www.error != null)
            {
                Debug.LogError(www.error);
                PrinoToSingletonGameObject<UIFramework>.Instance.OpenPopup(www.error);
                yield break;
            }

            JSONObject json = new JSONObject(www.text);
            MonoBehaviour.print(www.text);
            if (json["code"].str == "Y")
            {
                StartCoroutine(this.UseCouponConf(act));
            }
            else
            {
                PrinoToSingletonGameObject<UIFramework>.Instance.OpenPopup(json["desc"].str);
            }

        }
        
        private IEnumerator UseCouponConf(Action<object> act)
        {
            WWWForm form = this.CreateWWWForm();
            WWW www = new WWW(Constants.urlCouponUseCouponConf, form);
            yield return www;

            if (www.error != null)
            {
                Debug.LogError(www.error);
                PrinoToSingletonGameObject<UIFramework>.Instance.OpenPopup(www.error);
                yield break;
            }

            JSONObject json = new JSONObject(www.text);
            if (json["code"].str == "Y")
            {
                // The array position doubles as the wealth type, so CpnReward[0] is added as type
                // 0 and CpnReward[1] as type 1, each cast to ulong.
                for (int i = 0; i < Constants.CpnReward.Length; i++)
                {
                    PDataBase.AddWealth((ulong)Constants.CpnReward[i], (WealthInfo.Type)i);
                }
                // The callback receives "Y" only after every reward has been added.
                act(json["code"].str);
            }
            else
            {
                PrinoToSingletonGameObject<UIFramework>.Instance.OpenPopup(json["desc"].str);
            }
        }
    }
}
