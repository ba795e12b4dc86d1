using UnityEngine;
using LitJson;
using System;
using System.Collections;

namespace Cross
{
    /// <summary>
    /// One form POST to the web service: success runs on an answer, failure on an error, @finally after either.
    /// </summary>
    public class JsonOperation
    {
        private readonly string url;
        private readonly object[] pairs;
        private readonly Action<JsonOperation> success;
        private readonly Action<JsonOperation> failure;
        private readonly Action<JsonOperation> @finally;

        public JsonOperation(string url, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, object[] pairs)
        {
            this.url = url;
            this.success = success;
            this.failure = failure;
            this.@finally = @finally;
            this.pairs = pairs ?? new object[0];
        }

        public string Text { get; private set; }
        public string Error { get; private set; }

        public void Start()
        {
            JsonManager.Runner.StartCoroutine(Send());
        }

        private IEnumerator Send()
        {
            WWWForm form = new WWWForm();
            // Pairs whose value is null are left out of the form.
            for (int i = 0; i + 1 < pairs.Length; i += 2)
            {
                if (pairs[i + 1] != null) form.AddField(pairs[i].ToString(), pairs[i + 1].ToString());
            }

            string address = JsonManager.ServerUrl(url);
            WWW www = new WWW(address, form);
            yield return www;

            Error = www.error;
            if (string.IsNullOrEmpty(Error))
            {
                Text = www.text;
                if (success != null) success(this);
            }
            else
            {
                Debug.LogWarning("JsonOperation " + address + " : " + Error);
                if (failure != null) failure(this);
            }
            if (@finally != null) @finally(this);
        }

        /// <summary>
        /// The answer parsed into T; null when there is none or it isn't JSON.
        /// </summary>
        public T GetJson<T>() where T : class
        {
            if (string.IsNullOrEmpty(Text)) return null;
            try
            {
                return JsonMapper.ToObject<T>(Text);
            }
            catch (JsonException e)
            {
                Debug.LogWarning("JsonOperation " + url + " : " + e.Message);
                return null;
            }
        }
    }
}
