/*
 * Serializable JSON shape of a history answer: a list of nullable average-score and failure-rate
 * pairs.
 */
using System;
using Cross;

namespace Cross.WebService
{
    [Serializable]
    public class LoadHistoryCommon : CommonJsonObject
    {
        public Status[] list;
        public class Status
        {
            public int? avgScore;
            public int? failureRate;
        }
    }
}
