/*
 * Wires two scene buttons to SDK calls: one shows or hides the SDK UI on alternate clicks, and the
 * other registers a callback that logs the premium-account flag before starting authentication.
 */
using UnityEngine;
using UnityEngine.UI;
using AlvitroSDK;

public class TestScene : MonoBehaviour {
    public Button ShowAlvitroSDKBtn;
    private bool bShow;
    public Button AuthBtn;

    // Use this for initialization
    void Awake () {
        Debug.Log("TextScene awake");
    }
    
    void Start () {
        ShowAlvitroSDKBtn.onClick.AddListener(() => {
            // bShow starts false, so the first click passes false and later clicks alternate true,
            // false, and so on.
            AlvitroGlobal.ShowSDKUI(bShow);
            bShow = !bShow;
        });
        AuthBtn.onClick.AddListener(() => {
            AlvitroHelper.RegisterAuthCallBack((isPremiumAccount) => {
                Debug.Log("Auth " + isPremiumAccount + "!!");
            });
            AlvitroHelper.Auth();
        });
        Debug.Log("TextScene start");
    }
}
