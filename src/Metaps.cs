using UnityEngine;

public class Metaps : MonoBehaviour
{
    public string applicationId;//アプリケーションID
    public string applicationKey;//アプリケーションキー
    private string endUserId;//獲得ポイント受け取りに利用するID

    public string clientId="YOUR_CLIENT_ID";

    void Awake(){
        AndroidJNI.AttachCurrentThread();

        Debug.Log("initialization");
        MetapsPluginAndroid.Initialize(
        applicationId, // アプリケーションID
        true, //アプリ起動時に実行中広告が起動する機能
        MetapsPluginAndroid.SdkModeProduction() // SDKの挙動を決定
        );
    }

    /// <summary>
    /// The point callbacks are subscribed each time the object is enabled and removed in OnDisable.
    /// </summary>
    void OnEnable(){
        MetapsPluginAndroid.retrievePoints += MetapsRetrivePoints; //アプリ内通貨GET成功時にメソッドを定義する
        MetapsPluginAndroid.finalizeOfferOnError += MetapsFinalizeOfferOnError;//広告終了時のエラーにメソッドを定義する
    }

    /// <summary>
    /// The offer wall opens only once the SDK has finished initializing; until then the call does
    /// nothing.
    /// </summary>
    private void showOfferWall()//オファーウォールを開く処理
    {
        if (MetapsPluginAndroid.IsInitializationFinished())
        {
            ConfirmMetaps();//アプリ起動確認処理
            MetapsPluginAndroid.LaunchOfferWall(null, null);
        }
    }

    //アプリ起動確認処理
    private void ConfirmMetaps()
    {
        MetapsPluginAndroid.RunInstallReport();
    }

    //アプリ内通貨GET+ポイント獲得確認処理
    public void MetapsRetrivePoints(int points, MetapsPluginAndroid.Offer offer)
    {
        // Points granted by the offer wall are added as item 0, the in-game currency.
        GameManager.Instance.addItem(0,points);
    }

    void OnDisable(){

        MetapsPluginAndroid.retrievePoints -= MetapsRetrivePoints; //アプリ内通貨GET成功時に定義したメソッドを削除する
        MetapsPluginAndroid.finalizeOfferOnError -= MetapsFinalizeOfferOnError;//広告終了時のエラーに定義したメソッドを削除する
    }

    //広告終了時のエラー
    public void MetapsFinalizeOfferOnError(MetapsPluginAndroid.Offer offer)
    {
    }
}
