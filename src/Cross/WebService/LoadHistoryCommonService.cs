/*
 * Requests history stats from a web service, either for this user or for all players, through
 * JsonManager operations that are started at once and returned to the caller. Each request has
 * four overloads, and every one of them ends in the overload that takes success, failure, finally
 * and ids. The typed overload reads the finished operation as a LoadHistoryCommon and passes it to
 * a callback. Both requests send Utility.GenerateId and MyGameManager.StageNum as they are when
 * the call is made.
 */
using System;
using Cross;

namespace Cross.WebService
{
    public class LoadHistoryCommonService
    {
        private const bool UpdateLoadHistoryCommonTable = false;

        public static LoadHistoryCommon LoadHistoryCommon
        {
            get;
            private set;
        }

        public static LoadHistoryCommonTable LoadHistoryCommonTable
        {
            get;
            private set;
        }

        public static bool IsConnect
        {
            get;
            set;
        }

        public static JsonOperation LoadLoadHistoryCommonUser()
        {
            return LoadLoadHistoryCommonUser((Action<LoadHistoryCommon>)null);
        }

        public static JsonOperation LoadLoadHistoryCommonUser(Action<LoadHistoryCommon> result)
        {
            // The callback can receive null, either when no operation is handed back or when
            // GetJson yields none.
            Action<JsonOperation> success = jo =>
            {
                var obj = (jo != null) ? jo.GetJson<LoadHistoryCommon>() : null;

                if (result != null)
                {
                    result(obj);
                }
            };
            // The wrapper goes in the finally slot, with no success or failure callbacks, so
            // result runs whenever JsonManager invokes finally.
            return LoadLoadHistoryCommonUser(null, null, success);
        }

        public static JsonOperation LoadLoadHistoryCommonUser(Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
        {
            // A null literal passed to the params array arrives as a null id array, and the id
            // loop checks for that.
            return LoadLoadHistoryCommonUser(success, failure, @finally, null);
        }

        public static JsonOperation LoadLoadHistoryCommonUser(Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, params int[] id)
        {
            string idStr = string.Empty;
            if (id != null && id.Length > 0)
            {
                for (int i = 0, n = id.Length; i < n; i++)
                {
                    if (string.IsNullOrEmpty(idStr))
                    {
                        idStr += id[i];
                    }
                    else
                    {
                        idStr += "_" + id[i];
                    }
                }
            }
            // After the three callbacks, the arguments alternate a name and its value.
            JsonOperation jo = JsonManager.Create("http://scores.example:8080/HyperDomeWeb/rest/loadHistoryCommon/loadHistoryCommonUserData",
                success, failure, @finally,
                "generate_id", Utility.GenerateId,
                "stageNum",MyGameManager.StageNum);
            // Start is called before returning, so callers receive an operation that is already
            // running.
            jo.Start();
            return jo;
        }

        public static JsonOperation LoadLoadHistoryCommonAll()
        {
            return LoadLoadHistoryCommonAll((Action<LoadHistoryCommon>)null);
        }

        /// <summary>
        /// Same wrapping as the user request: result gets the parsed object, or null.
        /// </summary>
        public static JsonOperation LoadLoadHistoryCommonAll(Action<LoadHistoryCommon> result)
        {
            Action<JsonOperation> success = jo =>
            {
                var obj = (jo != null) ? jo.GetJson<LoadHistoryCommon>() : null;

                if (result != null)
                {
                    result(obj);
                }
            };
            // As above, the wrapper is placed in the finally slot.
            return LoadLoadHistoryCommonAll(null, null, success);
        }

        public static JsonOperation LoadLoadHistoryCommonAll(Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
        {
            return LoadLoadHistoryCommonAll(success, failure, @finally, null);
        }

        public static JsonOperation LoadLoadHistoryCommonAll(Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, params int[] id)
        {
            string idStr = string.Empty;
            if (id != null && id.Length > 0)
            {
                for (int i = 0, n = id.Length; i < n; i++)
                {
                    if (string.IsNullOrEmpty(idStr))
                    {
                        idStr += id[i];
                    }
                    else
                    {
                        idStr += "_" + id[i];
                    }
                }
            }
            // Differs from the user request only in its endpoint; it sends the same id and stage
            // parameters.
            JsonOperation jo = JsonManager.Create("http://scores.example:8080/HyperDomeWeb/rest/loadHistoryCommon/loadHistoryCommonAllData",
                success, failure, @finally,
                "generate_id", Utility.GenerateId,
                "stageNum",MyGameManager.StageNum);
            jo.Start();
            return jo;
        }
    }
}
