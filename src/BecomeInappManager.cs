/*
 * Loads the sellable product catalogue from a billing server, registers those product ids with the
 * Android in-app billing client, and checks each completed purchase with the same server before
 * consuming it. Init subscribes to the billing client's events and starts InitProcess, which waits
 * for the catalogue, adds the products and then connects with the public key. After a successful
 * connection, the setup callback requests product details. That step and each successful purchase
 * pass every purchase in the inventory to PurchaseVerification, which raises PurchaseSucceedEvent
 * for the matching Product and then consumes the purchase. Each server call posts a form, makes up
 * to three attempts and reads a msgcode from the first Item entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BecomeSDK;
using SA.Common.Pattern;

/// <summary>
/// Keeps the catalogue in ProductList and the package and user identity that go into server forms.
/// PackageName and UserId are read when each form is built, so they must be set before Init or
/// GetPurchasesList runs.
/// </summary>
public class BecomeInappManager : Singleton<BecomeInappManager>
{
    /// <summary>
    /// Catalogue entry filled from one element of the server's productlist array. Values are stored
    /// as strings and parsed on every read, so reading a numeric property before it has been set
    /// throws, because int.Parse rejects null.
    /// </summary>
    public class Product
    {
        private string mProduct_idx;
        private string mProduct_id;
        private string mProduct_cost;
        private string mProduct_give_cash;
        private string mProduct_bonus;

        public int product_idx
        {
            get
            {
                return int.Parse(mProduct_idx);
            }

            set
            {
                mProduct_idx = value.ToString();
            }
        }

        public string product_id
        {
            get
            {
                return mProduct_id;
            }

            set
            {
                mProduct_id = value.ToString();
            }
        }

        public int product_cost
        {
            get
            {
                return int.Parse(mProduct_cost);
            }

            set
            {
                mProduct_cost = value.ToString();
            }
        }

        public int product_give_cash
        {
            get
            {
                return int.Parse(mProduct_give_cash);
            }

            set
            {
                mProduct_give_cash = value.ToString();
            }
        }

        public int product_bonus
        {
            get
            {
                return int.Parse(mProduct_bonus);
            }

            set
            {
                mProduct_bonus = value.ToString();
            }
        }
    }

    /// <summary>
    /// Result codes carried in the msgcode field. Only successed is compared in this class, so any
    /// other value counts as a failed attempt, including the 0 that GetJsonField returns for a
    /// missing field.
    /// </summary>
    public enum MSGCODE
    {
        successed = 10000,      //성공
        exception_api = 20000,  //api에서 예외가 발생
        disconnect_db = 30001,  //DB와 연결 실패

        //구매 이력 호출
        overlap_nickname = 10001,
        non_user = 10002,

        //분배금 관련
        overlap_udid = 10003,
        non_user_no = 10004,
        non_rank_plan = 10005,
        non_rank_data = 10006,  //데이터가 없음.
    }

    /// <summary>
    /// Endpoint names such as ProductList are appended directly to this base, so it must end with a
    /// slash.
    /// </summary>
    private const string BillingServerURL = "https://billing.adservice.example/";
    /// <summary>
    /// Set at the end of InitProcess whether or not the catalogue loaded. It means the billing
    /// client was asked to connect, not that any products exist.
    /// </summary>
    private bool _isInited = false;

    public string PackageName;
    public string UserId = string.Empty;

    /// <summary>
    /// Receives the product ids found by GetPurchasesList. It is not invoked when the server
    /// returns no bill log entries.
    /// </summary>
    public System.Action<string[]> GetPurchasesListSuccess;

    /// <summary>
    /// Static, so handlers stay attached independently of any instance. It is raised once for each
    /// ProductList entry whose id equals a verified SKU.
    /// </summary>
    public static event System.Action<Product> PurchaseSucceedEvent;

    public List<Product> ProductList = new List<Product>();

    public string AndroidBase64PublicKey = string.Empty;

    /// <summary>
    /// Call once. Each call adds the three handlers again and starts another InitProcess, so a
    /// second call would make every billing event run its handler twice.
    /// </summary>
    public void Init()
    {
        AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
        AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
        AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;

        StartCoroutine(InitProcess());
    }

    /// <summary>
    /// Starts a purchase only when the client's inventory holds no purchases; otherwise the request
    /// is silently ignored.
    /// </summary>
    public void InappPurchase(string sku)
    {
        if (AndroidInAppPurchaseManager.Client.Inventory.Purchases.Count == 0)
        {
            AndroidInAppPurchaseManager.Client.Purchase(sku);
        }
    }

    public bool IsInited
    {
        get
        {
            return _isInited;
        }
    }

    /// <summary>
    /// Products are added to the client before Connect, so the product-details request made after a
    /// successful connection covers the downloaded catalogue.
    /// </summary>
    IEnumerator InitProcess()
    {
        yield return StartCoroutine(InitProductList());

        foreach (Product p in ProductList)
        {
            AndroidInAppPurchaseManager.Client.AddProduct(p.product_id);
        }
        AndroidInAppPurchaseManager.Client.Connect(AndroidBase64PublicKey);

        _isInited = true;
    }

    /// <summary>
    /// Makes up to three attempts, each preceded by a one-second wait, so even the first request is
    /// delayed by a second. Success sets retryCount to -99 to leave the loop; after three failures
    /// the loop ends with ProductList unchanged.
    /// </summary>
    IEnumerator InitProductList()
    {
        int retryCount = 3;
        while (retryCount > 0)
        {
            yield return new UnityEngine.WaitForSeconds(1.0f);
            UnityEngine.WWWForm form = new UnityEngine.WWWForm();
            form.AddField("packageName", PackageName);
            UnityEngine.WWW www = new UnityEngine.WWW(BillingServerURL + "ProductList", form);
            yield return www;
            if (www.error != null)
            {
                UnityEngine.Debug.Log("www connection error : " + www.error);
                retryCount--;
            }
            else
            {
                string packet = System.Text.RegularExpressions.Regex.Unescape(www.text);
                JSONObject json = new JSONObject(packet);
                if (json == null)
                {
                    UnityEngine.Debug.LogError("Failed Result:" + packet);
                    retryCount--;
                    continue;
                }

                JSONObject jsonFirst = json["Item"][0];
                int msgCode = int.Parse(GetJsonField(json, "msgcode"));

                switch (msgCode)
                {
                    case (int)MSGCODE.successed:
                        {
                            JSONObject itemJsonData = jsonFirst["productlist"];
                            // The list is cleared only on success, so nothing is removed when
                            // every attempt fails.
                            ProductList.Clear();
                            for (int i = 0; i < itemJsonData.Count; i++)
                            {
                                Product items = new Product();
                                // Numeric fields are read from the JSON number value and truncated
                                // to int by the cast; the id is read as a string.
                                items.product_idx = (int)itemJsonData[i].GetField("product_idx").n;
                                items.product_id = itemJsonData[i].GetField("product_id").str;
                                items.product_cost = (int)itemJsonData[i].GetField("product_cost").n;
                                items.product_give_cash = (int)itemJsonData[i].GetField("product_give_cash").n;
                                items.product_bonus = (int)itemJsonData[i].GetField("product_bonus").n;
                                ProductList.Add(items);
                            }

                            retryCount = -99;
                            break;
                        }

                    default:
                        UnityEngine.Debug.LogError("msgCode : " + msgCode);
                        retryCount--;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Public coroutine, so callers must run it with StartCoroutine. It follows the same
    /// three-attempt scheme as InitProductList and posts the package, user id and platform to the
    /// bill log endpoint.
    /// </summary>
    public IEnumerator GetPurchasesList()
    {
        int retryCount = 3;
        while (retryCount > 0)
        {
            yield return new UnityEngine.WaitForSeconds(1.0f);
            UnityEngine.WWWForm form = new UnityEngine.WWWForm();
            form.AddField("packageName", PackageName);
            form.AddField("user_id", UserId);
            form.AddField("os", "1");   //android
            UnityEngine.WWW www = new UnityEngine.WWW(BillingServerURL + "UserBillLogList", form);
            yield return www;
            if (www.error != null)
            {
                UnityEngine.Debug.Log("www connection error : " + www.error);
                retryCount--;
            }
            else
            {
                string packet = System.Text.RegularExpressions.Regex.Unescape(www.text);
                JSONObject json = new JSONObject(packet);
                if (json == null)
                {
                    UnityEngine.Debug.LogError("Failed Result:" + packet);
                    retryCount--;
                    continue;
                }

                JSONObject jsonFirst = json["Item"][0];
                int msgCode = int.Parse(GetJsonField(json, "msgcode"));

                switch (msgCode)
                {
                    case (int)MSGCODE.successed:
                        {
                            JSONObject itemJsonData = jsonFirst["billLogList"];
                            // An absent or empty billLogList still ends the loop as a success, but
                            // the callback is skipped, so callers receive no call for a user with
                            // no purchases.
                            if (itemJsonData != null && itemJsonData.Count > 0)
                            {
                                string[] productIdList = new string[itemJsonData.Count];

                                for (int i = 0; i < itemJsonData.Count; i++)
                                {
                                    productIdList[i] = itemJsonData[i].GetField("product_id").str;
                                }

                                if (GetPurchasesListSuccess != null)
                                    GetPurchasesListSuccess(productIdList);
                            }

                            retryCount = -99;
                            break;
                        }

                    default:
                        UnityEngine.Debug.LogError("msgCode : " + msgCode);
                        retryCount--;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Returns the named field of the first Item element as a string. A missing first element or
    /// field, or an empty value, yields "0", which the callers parse to 0 and handle as a failed
    /// attempt. When json or its Item entry is null, it returns an empty string instead.
    /// </summary>
    string GetJsonField(JSONObject json, string field)
    {
        string ret = string.Empty;
        if (json == null || json["Item"] == null)
        {
            UnityEngine.Debug.LogError("Faild Format Json:" + field);
            return string.Empty;
        }
        JSONObject jsonFirst = json["Item"][0];
        if (jsonFirst != null)
        {
            JSONObject getValue = jsonFirst.GetField(field);
            if (getValue != null)
                ret = getValue.str;
        }
        return string.IsNullOrEmpty(ret) ? "0" : ret;
    }

    /// <summary>
    /// Verifies the inventory purchases one at a time, waiting for each verification coroutine to
    /// finish before starting the next.
    /// </summary>
    IEnumerator InventoryPurchaseVerification()
    {
        foreach (GooglePurchaseTemplate purchase in AndroidInAppPurchaseManager.Client.Inventory.Purchases)
        {
            yield return StartCoroutine(PurchaseVerification(purchase.OriginalJson, purchase.SKU));
        }
    }

    /// <summary>
    /// Posts the purchase's original JSON to the server. Unlike the other loops, it waits one
    /// second only after a failure, so the first request goes out at once. After three failures the
    /// purchase is left unconsumed.
    /// </summary>
    IEnumerator PurchaseVerification(string jsonstring, string productId)
    {
        int retryCount = 3;
        while (retryCount > 0)
        {
            UnityEngine.WWWForm form = new UnityEngine.WWWForm();
            form.AddField("json", jsonstring);
            form.AddField("user_id", UserId);
            form.AddField("udid", "NULL_ADID_ANDROID_USER");
            form.AddField("serverType", "0");
            form.AddField("os", "1");   //android
            UnityEngine.WWW www = new UnityEngine.WWW(BillingServerURL + "PurchaseVerification", form);
            yield return www;
            if (www.error != null)
            {
                UnityEngine.Debug.Log("PurchaseVerification Error : " + www.error);
                retryCount--;
                yield return new UnityEngine.WaitForSeconds(1.0f);
            }
            else
            {
                string packet = System.Text.RegularExpressions.Regex.Unescape(www.text);
                JSONObject json = new JSONObject(packet);
                if (json == null)
                {
                    UnityEngine.Debug.LogError("Failed Result:" + packet);
                    retryCount--;
                    yield return new UnityEngine.WaitForSeconds(1.0f);
                    continue;
                }

                int msgCode = int.Parse(GetJsonField(json, "msgcode"));

                switch (msgCode)
                {
                    case (int)MSGCODE.successed:
                        {
                            if (PurchaseSucceedEvent != null)
                            {
                                foreach (Product p in ProductList)
                                {
                                    if (p.product_id.Equals(productId))
                                    {
                                        PurchaseSucceedEvent(p);
                                    }
                                }
                            }
                            // Consumption happens only after the server reports success. It runs
                            // even when no handler is subscribed or no catalogue entry matches,
                            // and a failed consume is requested again in OnProductConsumed.
                            AndroidInAppPurchaseManager.Client.Consume(productId);
                            retryCount = -99;
                            break;
                        }

                    default:
                        UnityEngine.Debug.LogError("msgCode :" + msgCode);
                        retryCount--;
                        yield return new UnityEngine.WaitForSeconds(1.0f);
                        break;
                }
            }
        }
    }
    
    /// <summary>
    /// Verifies the whole inventory rather than only the new purchase, so purchases left unconsumed
    /// earlier are sent again as well.
    /// </summary>
    void OnProductPurchased(BillingResult result)
    {
        if (result.IsSuccess)
        {
            StartCoroutine(InventoryPurchaseVerification());
        }
    }


    /// <summary>
    /// A failed consume is requested again for the same SKU, with no limit on how many times this
    /// repeats.
    /// </summary>
    void OnProductConsumed(BillingResult result)
    {
        if (result.IsSuccess)
        {

        }
        else
        {
            AndroidInAppPurchaseManager.Client.Consume(result.Purchase.SKU);
        }

    }

    /// <summary>
    /// Detaches itself first, so only the first setup result is handled. Product details are
    /// requested only after a successful connection.
    /// </summary>
    void OnBillingConnected(BillingResult result)
    {
        AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
        if (result.IsSuccess)
        {
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
            AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
        }
    }

    /// <summary>
    /// One-shot like OnBillingConnected. It verifies purchases that were already in the inventory
    /// when the connection started.
    /// </summary>
    void OnRetrieveProductsFinised(BillingResult result)
    {
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;
        
        if (result.IsSuccess == true && AndroidInAppPurchaseManager.Client.Inventory.Purchases.Count > 0)
        {
            StartCoroutine(InventoryPurchaseVerification());
        }
    }

}
