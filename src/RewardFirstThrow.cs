/*
 * On start, sends a one-time install report with the device id and package name. The PlayerPrefs
 * flag is set only in the success callback, so a failed report is sent again on the next start.
 */
using UnityEngine;
using Cross;
using Cross.Android;

public class RewardFirstThrow : MonoBehaviour {

    public const string UserInsertInstallInfoKey = "RewardFirstThrow.UserInsertInstallInfoKey";

	// Use this for initialization
	void Start () {

        int userInsertInstallInfo = PlayerPrefs.GetInt(UserInsertInstallInfoKey, 0);
        // Any positive stored value means the report has already succeeded.
        if (userInsertInstallInfo > 0) return;

        string deviceId = Utility.DeviceId;
        // The referrer is always sent as -1.
        JsonOperation jo = JsonManager.Create("http://203.0.113.10:8080/CFReward/rest/user/insert_install_info",
            Success,
            "device_id", deviceId,
            "package_name", UserData.PackageName,
            "referrer_string", "-1"
            );
        jo.Start();
    }

    void Success(JsonOperation jo)
    {
        PlayerPrefs.SetInt(UserInsertInstallInfoKey, 1);
        PlayerPrefs.Save();
    }
}
