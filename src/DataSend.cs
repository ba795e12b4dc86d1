using System;
using Cross;

public static class DataSend
{
    /// <summary>
    /// Sends a stage's result to the common history; callback runs when the request has ended.
    /// </summary>
    public static void SendCommonHistroy(int stage, int clear, int score, int time, int maxCoin, Action<JsonOperation> callback)
    {
        Cross.WebService.Service.InsertCommonHistory((int)CommonHistoryType.Stage, Utility.GenerateId, null, null,
            stage, clear, score, time, maxCoin,
            null, null, null, null, null, null, null, null, null, null,
            null, null, null, null, null, null, null, null, null, null,
            null, null, null, null, null,
            null, null, callback);
    }
}
