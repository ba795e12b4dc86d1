/*
 * Shows this player's and the world's average score and success rate when ServerScoreActive is
 * called, fetching both through LoadHistoryCommonService. Each answer fills its own pair of texts
 * in Japanese or English, as Utility.Japanese chooses, and then activates them. Both answers also
 * write the shared heading texts. The two requests are independent, so either pair can appear
 * first, or alone if the other answer is empty.
 */
using UnityEngine;
using UnityEngine.UI;
using Cross;

public class LoadHistoryCommonManager : MonoBehaviour
{
    [SerializeField]
    private Text loadHistoryCommonUserAvgScoreText;
    [SerializeField]
    private Text loadHistoryCommonUserFailureRateText;
    [SerializeField]
    private Text loadHistoryCommonAllAvgScoreText;
    [SerializeField]
    private Text loadHistoryCommonAllFailureRateText;
    [SerializeField]
    private Text AvgScoreText;
    [SerializeField]
    private Text FailureRateText;

    /// <summary>
    /// The JsonOperation argument is not read. The signature matches Action&lt;JsonOperation&gt;,
    /// the callback type the web service methods take.
    /// </summary>
    public void ServerScoreActive(Cross.JsonOperation jo)
    {
        LoadSeverData();
    }

    private void LoadSeverData()
    {
        Cross.WebService.LoadHistoryCommonService.LoadLoadHistoryCommonUser(m =>
        {
            // No answer, an empty list or a null first row leaves the texts unchanged. Only the
            // first row is ever shown.
            if (m == null || m.list.Length == 0 || m.list[0] == null)
            {
                return;
            }

            if (Utility.Japanese)
            {
                loadHistoryCommonUserAvgScoreText.text = "あなた  " + m.list[0].avgScore.Value.ToString();
                // The server's failure rate is shown as a success rate: a failureRate of 30
                // displays as 70 %.
                loadHistoryCommonUserFailureRateText.text = "あなた  " + (100 - m.list[0].failureRate.Value).ToString() + " %";
                AvgScoreText.text = "平均スコア";
                FailureRateText.text = "成功率";
            }
            else
            {
                loadHistoryCommonUserAvgScoreText.text = "Your  " + m.list[0].avgScore.Value.ToString();
                loadHistoryCommonUserFailureRateText.text = "Your  " + (100 - m.list[0].failureRate.Value).ToString() + " %";
                AvgScoreText.text = "Average";
                FailureRateText.text = "Success Rate";
            }

            // The texts are activated only here, after they are filled.
            loadHistoryCommonUserAvgScoreText.gameObject.SetActive(true);
            loadHistoryCommonUserFailureRateText.gameObject.SetActive(true);

        });

        Cross.WebService.LoadHistoryCommonService.LoadLoadHistoryCommonAll(m =>
        {
            // Same guard as the user answer: nothing changes without a usable first row.
            if (m == null || m.list.Length == 0 || m.list[0] == null)
            {
                return;
            }

            if (Utility.Japanese)
            {
                loadHistoryCommonAllAvgScoreText.text = "世界  " + m.list[0].avgScore.Value.ToString();
                // Same conversion as above, for the world figures.
                loadHistoryCommonAllFailureRateText.text = "世界  " + (100 - m.list[0].failureRate.Value).ToString() + " %";
                AvgScoreText.text = "平均スコア";
                FailureRateText.text = "成功率";
            }
            else
            {
                loadHistoryCommonAllAvgScoreText.text = "World  " + m.list[0].avgScore.Value.ToString();
                loadHistoryCommonAllFailureRateText.text = "World  " + (100 - m.list[0].failureRate.Value).ToString() + " %";
                AvgScoreText.text = "Average";
                FailureRateText.text = "Success Rate";
            }

            loadHistoryCommonAllAvgScoreText.gameObject.SetActive(true);
            loadHistoryCommonAllFailureRateText.gameObject.SetActive(true);
        });
    }
}
