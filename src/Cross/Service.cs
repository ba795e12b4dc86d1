using UnityEngine;

namespace Cross
{
    public static class Service
    {
        public const string ReferrerKey = "referrer";
        public const string RegisterReferrerTypeKey = "Cross.Service.RegisterReferrerType";

        /// <summary>
        /// Once per install, and only after a generated id exists, sends the install referrer the platform stored
        /// ("-1" where there is none) to the common history.
        /// </summary>
        public static void RegisterReferrerType()
        {
            if (PlayerPrefs.GetInt(RegisterReferrerTypeKey, 0) > 0) return;

            string generateId = Utility.GenerateId;
            if (string.IsNullOrEmpty(generateId)) return;

            string referrer = PlayerPrefs.GetString(ReferrerKey, "-1");
            Cross.WebService.Service.InsertCommonHistory((int)CommonHistoryType.UserData, generateId, referrer, null,
                null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null,
                jo =>
                {
                    PlayerPrefs.SetInt(RegisterReferrerTypeKey, 1);
                    PlayerPrefs.Save();
                },
                null, null);
        }
    }
}
