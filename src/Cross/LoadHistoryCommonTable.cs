/*
 * Plain holder for average-score and failure-rate pairs plus two flags. The int constructor of
 * Status stores its arguments as floats.
 */
namespace Cross
{
    public class LoadHistoryCommonTable
    {
        public Status[] list;
        public bool status, eof;

        public LoadHistoryCommonTable() { }

        public LoadHistoryCommonTable(params Status[] status)
        {
            list = status;
        }
        public class Status
        {
            public float avgScore,failureRate;

            public Status() { }

            public Status(int avgScore,int failureRate)
            {
                this.avgScore = avgScore;
                this.failureRate = failureRate;
            }
        }
    }
}
