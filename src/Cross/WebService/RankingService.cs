/*
 * Static client for the ranking web service. Each method builds a JsonOperation through
 * JsonManager from a fixed endpoint and key/value form pairs, starts it, and returns it. The
 * update methods first require a non-empty generate id. When the id is missing they call failure
 * and then finally with null and return null. The load methods form a chain: the parameterless
 * call forwards to a Ranking-callback form, which wraps the callback in a JsonOperation handler
 * and passes it to the three-callback form, and that form joins optional ids and posts them.
 */
using UnityEngine;

using System;

namespace Cross.WebService
{
    /// <summary>
    /// ランキング。
    /// </summary>
    public class RankingService
    {
        /// <summary>
        /// ランキングテーブルを更新するかどうか。
        /// </summary>
        private const bool UpdateRankingTable = false;

        /// <summary>
        /// ランキング。
        /// </summary>
        public static Ranking Ranking { get; private set; }
        public static RankingTable RankingTable { get; private set; }

        /// <summary>
        /// 通信が成功したかどうか。
        /// </summary>
        public static bool IsConnect { get; set; }

        /// <summary>
        /// スコアの更新。
        /// </summary>
        public static JsonOperation UpdateScore(int value, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
        {
            // Uses the id held by Utility. The overload below accepts any id, and both reach the
            // same empty-id guard.
            return UpdateScore(Utility.GenerateId, value, success, failure, @finally);
        }
        /// <summary>
        /// スコアの更新。
        /// </summary>
        public static JsonOperation UpdateScore(string generateId, int value, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
        {
            // Index 1 selects the score endpoint and posts the value under the key score.
            return UpdateInt(1, generateId, value, success, failure, @finally);
        }

        public static JsonOperation UpdateInt(int index, string generateId, int value, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
        {
            // Only index 1 is mapped. Any other index returns null at once without invoking
            // failure or finally, unlike the empty-id path below.
            switch (index)
            {
                case 1:
                    return UpdateInt("http://ranking.example:8080/HyperDomeWeb/rest/ranking/updateScore", "score", generateId, value, success, failure, @finally);
            }
            return null;
        }

        /// <summary>
        /// Shared worker for single-integer updates. The form carries two pairs: generateId, and
        /// the post key with the value as a decimal string. For example, post score with value 1200
        /// sends generateId and score=1200.
        /// </summary>
        public static JsonOperation UpdateInt(string url, string post, string generateId, int value, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
        {
            JsonOperation jo = null;
            // A null or empty id never reaches the network. Failure runs before finally, both
            // receive null, and the method returns null, so callbacks and callers must accept a
            // null operation.
            if (string.IsNullOrEmpty(generateId))
            {
                if (failure != null)
                {
                    failure(null);
                }
                if (@finally != null)
                {
                    @finally(null);
                }
            }
            else
            {
                jo = JsonManager.Create(url,
                    success,
                    failure,
                    @finally,
                    "generateId", generateId,
                    post, value.ToString()
                    );
                // The operation is started here, so the caller gets back a request that is already
                // in flight.
                jo.Start();
            }
            return jo;
        }


        /// <summary>
        /// トータルスコアの更新。
        /// </summary>
        public static JsonOperation UpdateTotal(int total, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
        {
            JsonOperation jo = null;
            // Same guard as UpdateInt, applied to the id in Utility. The total is posted under the
            // key total.
            if (string.IsNullOrEmpty(Utility.GenerateId))
            {
                if (failure != null)
                {
                    failure(null);
                }
                if (@finally != null)
                {
                    @finally(null);
                }
            }
            else
            {
                jo = JsonManager.Create("http://ranking.example:8080/HyperDomeWeb/rest/ranking/updateTotal",
                    success,
                    failure,
                    @finally,
                    "generateId", Utility.GenerateId,
                    "total", total.ToString()
                    );
                jo.Start();
            }
            return jo;
        }


        /// <summary>
        /// rankingデータ全部押し込み。
        /// </summary>
        public static JsonOperation InsertRanking(string userName, int? score, int? daily, int? count, int? int01, int? int02, int? int03, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
        {
            // No id guard here, so the request is created and started even if Utility.GenerateId
            // is empty. The keys are snake_case, unlike the camelCase keys of the update calls.
            // The nullable scores are passed as they are, not converted to strings, along with the
            // app version, the device model and a fixed order of 1.
            JsonOperation jo = JsonManager.Create("http://ranking.example:8080/HyperDomeWeb/rest/ranking/replaceRanking",
                success,
                failure,
                @finally,
                "generate_id", Utility.GenerateId,
                "country_code", Utility.CountryCode,
                "user_name", userName,
                "score", score,
                "daily", daily,
                "total", count,
                "int01", int01,
                "int02", int02,
                "int03", int03,
                "app_ver", Utility.VersionCode,
                "model", Utility.DeviceModel,
                "order", 1
                );
            jo.Start();
            return jo;
        }
        /// <summary>
        /// rankingデータ全部押し込み。（デバッグ用。更新したいジェネレーターのidを入力して更新できる）
        /// </summary>
        public static JsonOperation InsertRankingDebug(string generateId, string userName, int? score, int? daily, int? count, int? int01, int? int02, int? int03, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
        {
            // Same request as InsertRanking, except that generate_id comes from the argument, so
            // the entry for any given id can be replaced.
            JsonOperation jo = JsonManager.Create("http://ranking.example:8080/HyperDomeWeb/rest/ranking/replaceRanking",
                success,
                failure,
                @finally,
                "generate_id", generateId,
                "country_code", Utility.CountryCode,
                "user_name", userName,
                "score", score,
                "daily", daily,
                "total", count,
                "int01", int01,
                "int02", int02,
                "int03", int03,
                "app_ver", Utility.VersionCode,
                "model", Utility.DeviceModel,
                "order", 1
                );
            jo.Start();
            return jo;
        }


        /// <summary>
        /// ランキング用の名前。
        /// </summary>
        public static JsonOperation UpdateName(string name, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
        {
            JsonOperation jo = null;
            // Same empty-id guard as the other updates. The new name is sent as userName.
            if (string.IsNullOrEmpty(Utility.GenerateId))
            {
                if (failure != null)
                {
                    failure(null);
                }
                if (@finally != null)
                {
                    @finally(null);
                }
            }
            else
            {
                jo = JsonManager.Create("http://ranking.example:8080/HyperDomeWeb/rest/ranking/updateRankingName",
                    success,
                    failure,
                    @finally,
                    "generateId", Utility.GenerateId,
                    "userName", name
                    );
                jo.Start();
            }
            return jo;
        }


        /// <summary>
        /// 全員のテーブルをあらかじめロード。（テストログ記載）
        /// </summary>
        public static void LoadRanking()
        {
            // Starts both loads back to back without waiting, so either callback may run first.
            // Each callback returns early on a null Ranking, an empty list or a null first entry
            // before it logs.
            LoadRankingScore(m =>
            {
                if (m == null) return;
                if (m.list.Length == 0) return;
                if (m.list[0] == null) return;
                Debug.Log("TEST");
            });
            LoadRankingTotal(m =>
            {
                if (m == null) return;
                if (m.list.Length == 0) return;
                if (m.list[0] == null) return;
                Debug.Log("TEST");
            });
        }


        /// <summary>
        /// 全員のテーブルをあらかじめロード。
        /// </summary>
        public static JsonOperation LoadRankingScore()
        {
            // A null callback means nobody is notified, but the request is still sent and its
            // response still parsed.
            return LoadRankingScore(null);
        }
        /// <summary>
        /// 全員のテーブルをあらかじめロード。
        /// </summary>
        public static JsonOperation LoadRankingScore(Action<Ranking> result)
        {
            // Adapts a Ranking callback to a JsonOperation handler. The response is parsed with
            // GetJson<Ranking>, and a null operation yields a null Ranking without parsing.
            Action <JsonOperation> success = jo =>
            {
                Ranking r = jo == null ? null : jo.GetJson<Ranking>();

                if (result != null) result(r);
            };

            // The wrapper goes into the third, @finally, position while success and failure stay
            // null, so result is reached through the finally handler of the operation.
            return LoadRankingScore(null, null, success);
        }
        /// <summary>
        /// ランキングに使用するデータの取得
        /// </summary>
        public static JsonOperation LoadRankingScore(Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
        {
            // Passing null for the params array leaves id null, so no ids are joined and the id
            // field is sent as an empty string.
            return LoadRankingScore(success, failure, @finally, null);
        }
        /// <summary>
        /// ランキングに使用するデータの取得。（自分の周りのユーザー情報、一緒に）
        /// </summary>
        public static JsonOperation LoadRankingScore(Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, params int[] id)
        {
            // Joins the ids with underscores: {3, 10, 7} becomes 3_10_7. The first id is appended
            // without a separator because postId is still empty. Null or empty input leaves postId
            // empty, and the id pair is still sent.
            string postId = string.Empty;
            if (id != null && id.Length > 0)
            {
                for (int i = 0, n = id.Length; i < n; ++i)
                {
                    if (string.IsNullOrEmpty(postId))
                    {
                        postId += id[i];
                    }
                    else
                    {
                        postId += "_" + id[i];
                    }
                }
            }

            JsonOperation jo = JsonManager.Create("http://ranking.example:8080/HyperDomeWeb/rest/ranking/loadRankingHigh",
                success,
                failure,
                @finally,
                "id", postId
                );
            // Started before it is returned, like every request in this class.
            jo.Start();
            return jo;
        }


        /// <summary>
        /// 全員のテーブルをあらかじめロード。
        /// </summary>
        public static JsonOperation LoadRankingTotal()
        {
            // The total loaders mirror the score loaders step for step; only the endpoint differs.
            return LoadRankingTotal(null);
        }
        /// <summary>
        /// 全員のテーブルをあらかじめロード。
        /// </summary>
        public static JsonOperation LoadRankingTotal(Action<Ranking> result)
        {
            Action<JsonOperation> success = jo =>
            {
                Ranking r = jo == null ? null : jo.GetJson<Ranking>();

                if (result != null) result(r);
            };

            // Here too the wrapper is passed as @finally, with success and failure null.
            return LoadRankingTotal(null, null, success);
        }
        /// <summary>
        /// ランキングに使用するデータの取得
        /// </summary>
        public static JsonOperation LoadRankingTotal(Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
        {
            return LoadRankingTotal(success, failure, @finally, null);
        }
        /// <summary>
        /// ランキングに使用するデータの取得。（自分の周りのユーザー情報、一緒に）
        /// </summary>
        public static JsonOperation LoadRankingTotal(Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, params int[] id)
        {
            // Same underscore join as LoadRankingScore, sent to the total ranking endpoint.
            string postId = string.Empty;
            if (id != null && id.Length > 0)
            {
                for (int i = 0, n = id.Length; i < n; ++i)
                {
                    if (string.IsNullOrEmpty(postId))
                    {
                        postId += id[i];
                    }
                    else
                    {
                        postId += "_" + id[i];
                    }
                }
            }

            JsonOperation jo = JsonManager.Create("http://ranking.example:8080/HyperDomeWeb/rest/ranking/loadRankingTotal",
                success,
                failure,
                @finally,
                "id", postId
                );
            jo.Start();
            return jo;
        }


        /// <summary>
        /// 全員のテーブルをあらかじめロード。
        /// </summary>
        public static JsonOperation LoadRankingInt01()
        {
            // The Int01 loaders follow the same chain again and end at the int01 ranking endpoint.
            return LoadRankingInt01(null);
        }
        /// <summary>
        /// 全員のテーブルをあらかじめロード。
        /// </summary>
        public static JsonOperation LoadRankingInt01(Action<Ranking> result)
        {
            Action <JsonOperation> success = jo =>
            {
                Ranking r = jo == null ? null : jo.GetJson<Ranking>();

                if (result != null) result(r);
            };

            return LoadRankingInt01(null, null, success);
        }
        /// <summary>
        /// ランキングに使用するデータの取得
        /// </summary>
        public static JsonOperation LoadRankingInt01(Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
        {
            return LoadRankingInt01(success, failure, @finally, null);
        }
        /// <summary>
        /// ランキングに使用するデータの取得。（自分の周りのユーザー情報、一緒に）
        /// </summary>
        public static JsonOperation LoadRankingInt01(Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, params int[] id)
        {
            // Same underscore join. For example, a single id 42 posts 42 with no separator.
            string postId = string.Empty;
            if (id != null && id.Length > 0)
            {
                for (int i = 0, n = id.Length; i < n; ++i)
                {
                    if (string.IsNullOrEmpty(postId))
                    {
                        postId += id[i];
                    }
                    else
                    {
                        postId += "_" + id[i];
                    }
                }
            }

            JsonOperation jo = JsonManager.Create("http://ranking.example:8080/HyperDomeWeb/rest/ranking/loadRankingInt01",
                success,
                failure,
                @finally,
                "id", postId
                );
            jo.Start();
            return jo;
        }
    }
}
