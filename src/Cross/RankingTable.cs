using UnityEngine;

using System;

namespace Cross
{
    /// <summary>
    /// ランキングとして出力する情報テーブル。
    /// </summary>
    public class RankingTable
    {
        /// <summary>
        /// ランキングに出力する情報。
        /// </summary>
        public Status[] list;
        
        /// <summary>
        /// 通信成否。
        /// true:成功
        /// false:失敗
        /// </summary>
        public bool status;

        /// <summary>
        /// ランキングの終端に達したかどうか。
        /// </summary>
        public bool eof;


        /// <summary>
        /// Leaves list null and both flags false.
        /// </summary>
        public RankingTable()
        {

        }

        /// <summary>
        /// ランキングの書式。
        /// </summary>
        public RankingTable(params Status[] status)
        {
            // The array is stored as given, so calling with no arguments gives an empty list, not
            // null.
            this.list = status;
        }

        public class Status
        {
            /// <summary>
            /// カスタムID。
            /// </summary>
            public string generateId;

            /// <summary>
            /// 公開ID。
            /// </summary>
            public string publicId;

            /// <summary>
            /// 国コード
            /// </summary>
            public string countryCode;

            /// <summary>
            /// プレイヤー名称。
            /// </summary>
            public string userName;

            /// <summary>
            /// 得点。
            /// </summary>
            public int score;

            /// <summary>
            /// 得点デイリー。
            /// </summary>
            public int daily;

            /// <summary>
            /// 得点トータル。
            /// </summary>
            public int count;

            /// <summary>
            /// 追加情報1。
            /// </summary>
            public int int01;

            /// <summary>
            /// 追加情報2。
            /// </summary>
            public int int02;

            /// <summary>
            /// 追加情報3。
            /// </summary>
            public int int03;

            /// <summary>
            /// 更新日時。
            /// </summary>
            public DateTime dateTime;

            public Status() { }

            /// <summary>
            /// ランキングの表示情報。
            /// </summary>
            public Status(string generateId, string publicId, string countryCode, string userName, int score, int daily, int count, int int01, int int02, int int03, DateTime dateTime)
            {
                // Each argument maps one-to-one onto the field of the same name; int01 to int03
                // carry no fixed meaning here.
                this.generateId = generateId;
                this.publicId = publicId;
                this.countryCode = countryCode;
                this.userName = userName;
                this.score = score;
                this.daily = daily;
                this.count = count;
                this.int01 = int01;
                this.int02 = int02;
                this.int03 = int03;
                this.dateTime = dateTime;
            }
        }
    }
}
