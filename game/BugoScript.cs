using UnityEngine;
using AlvitroSDK;

///<summary>
///プレミアム会員かどうかをSDKに問い合わせる。タイトルのオブジェクトに付ける
///</summary>
[System.Serializable]
public class BugoScript : MonoBehaviour{
	
	private bool PremiumFlg = false;    //SDKが最後に答えた結果
	
	public virtual bool Premium(){
		return PremiumFlg;
	}
	
	//認証。答えはコールバックで届く
	public virtual void Auth(){
		// The callback is registered before Auth, so an answer given during the call is not lost.
		AlvitroHelper.RegisterAuthCallBack((isPremiumAccount) => {
			PremiumFlg = isPremiumAccount;
		});
		AlvitroHelper.Auth();
	}
}
