/*
 * Shows the online ranking in three tabs, best score, total and combo, each filled from its own
 * RankingService load. Each tab method marks its tab sprite, writes a header and the player's
 * label, destroys the previous rows and then sends its request. The answer creates one RankingItem
 * per row under content and finds the player's place by matching Utility.GenerateId. The request
 * counter, shared by all tabs, makes a late answer to an earlier load do nothing. NameSet stores
 * and uploads a new name and then reloads the score tab.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Cross;

public class RankingManager : MonoBehaviour
{
    public const string TotatlScoreSave = "TotalScoreSave";
    public const string UserNameSave = "UserNameSave";

    [SerializeField]
    private RankingItem rankingItem;
    [SerializeField]
    private RectTransform content;

    [SerializeField]
    private List<RankingItem> rankingItemList;

    [SerializeField]
    private Image scoreTab;
    [SerializeField]
    private Image totalTab;
    [SerializeField]
    private Image comboTab;
    [SerializeField]
    private Sprite tab1;
    [SerializeField]
    private Sprite tab2;

    [SerializeField]
    private Text userRankingText;
    [SerializeField]
    private Text userYourNumberText;
    [SerializeField]
    private Text userScoreText;
    [SerializeField]
    private InputField inputField;

    // Counts the board loads; an answer to an older load than the last is dropped.
    private int request;

    public static int TotatlScore
    {
        get
        {
            return PlayerPrefs.GetInt(TotatlScoreSave);
        }
        set
        {
            PlayerPrefs.SetInt(TotatlScoreSave, value);
        }
    }
    /// <summary>
    /// PlayerPrefs.GetString returns an empty string for an unset key, and the tabs then label the
    /// player YOU.
    /// </summary>
    public static string UserName
    {
        get
        {
            return PlayerPrefs.GetString(UserNameSave);
        }
        set
        {
            PlayerPrefs.SetString(UserNameSave, value);
        }
    }

    /// <summary>
    /// Every enable opens on the best score tab.
    /// </summary>
    private void OnEnable()
    {
        GenerateItemHigh();
    }

    public void NameSet()
    {
        // Empty input is ignored. The name is saved locally, sent, and the board reloaded once the
        // update is answered.
        if (inputField.text.Length > 0)
        {
            UserName = inputField.text;
            // The callback passed last reloads the score tab, switching to it from whichever tab
            // was shown.
            Cross.WebService.RankingService.UpdateName(inputField.text, null, null, jo => GenerateItemHigh());
            // The field is cleared right after the update is sent, without waiting for the answer.
            inputField.text = string.Empty;
        }
    }

    public void GenerateItemHigh()
    {
        // tab1 marks the active tab and tab2 the other two.
        scoreTab.sprite = tab1;
        totalTab.sprite = tab2;
        comboTab.sprite = tab2;
        userRankingText.text = "BESTSCORE RANKING";


        if (string.IsNullOrEmpty(UserName))
        {
            // This tab puts name and rank on two lines; the other tabs join them with " : ".
            userYourNumberText.text = "YOU" + "\n" ;
        }
        else
        {
            userYourNumberText.text = UserName + "\n";
        }
           
        bool rankInFlg = false;
        // The own value comes from MainManager, not from the server list, so it shows even when
        // the player has no row.
        userScoreText.text = MainManager.mainManager.allBestScoreSum.ToString();

        if (rankingItemList != null || rankingItemList.Count != 0)
        {
            for (int i = 0, n = rankingItemList.Count; i < n; i++)
            {
                Destroy(rankingItemList[i].gameObject);
            }
            // The old rows go before the request, so the board stays empty until the answer
            // arrives.
            rankingItemList = new List<RankingItem>();
        }

        // Example: opening score and then total gives requests 1 and 2. If the score answer
        // arrives last, 1 != 2 and it is dropped.
        int thisRequest = ++request;
        Cross.WebService.RankingService.LoadRankingScore(m =>
        {
            // A dropped or empty answer leaves the board empty and the header without a rank.
            if (thisRequest != request || m == null || m.list.Length == 0 || m.list[0] == null)
            {
                return;
            }

            // Rank is list position plus one, so the server's order sets the ranking. A null row
            // is skipped but still uses up its number.
            for (int i = 0, n = m.list.Length; i < n; i++)
            {
                if (m.list[i] == null)
                {
                    continue;
                }
                // If the id matches more than one row, the last match sets the header.
                if (m.list[i].generateId == Utility.GenerateId)
                {
                    if (string.IsNullOrEmpty(UserName))
                    {
                        userYourNumberText.text = "YOU" + "\n" + (i + 1).ToString() + "th";
                    }
                    else
                    {
                        userYourNumberText.text = UserName + "\n" + (i + 1).ToString() + "th";
                    }

                    rankInFlg = true;
                }

                var info = Instantiate(rankingItem);
                // Passing false keeps the template's local layout relative to content.
                info.transform.SetParent(content,false);
                info.Initialize(i + 1, m.list[i].score.Value, m.list[i].userName, m.list[i].updateDatetime,m.list[i].countryCode);
                rankingItemList.Add(info);
                // Each copy is activated after Initialize, whatever the active state of the
                // template.
                info.gameObject.SetActive(true);
            }

            // Only after the whole list has been scanned does a missing id show OUT OF RANGE.
            if (!rankInFlg)
            {
                if (string.IsNullOrEmpty(UserName))
                {
                    userYourNumberText.text = "YOU"+"\n" +"OUT OF RANGE";
                }
                else
                {
                    userYourNumberText.text = UserName + "\n" + "OUT OF RANGE";
                }
            }
        });
    }

    /// <summary>
    /// Total tab: uses the main manager's kept total for the own score and the total field for the rows.
    /// </summary>
    public void GenerateItemTotal()
    {
        scoreTab.sprite = tab2;
        totalTab.sprite = tab1;
        comboTab.sprite = tab2;
        userRankingText.text = "TOTALSCORE RANKING";

        if (string.IsNullOrEmpty(UserName))
        {
            userYourNumberText.text = "YOU" + " : ";
        }
        else
        {
            userYourNumberText.text = UserName + " : ";
        }

        bool rankInFlg = false;
        // The own value on this tab is untilAllGetCoin, which is compared with the server's total
        // column.
        userScoreText.text = MainManager.mainManager.untilAllGetCoin.ToString();

        if (rankingItemList != null || rankingItemList.Count != 0)
        {
            for (int i = 0, n = rankingItemList.Count; i < n; i++)
            {
                Destroy(rankingItemList[i].gameObject);
            }
            rankingItemList = new List<RankingItem>();
        }

        int thisRequest = ++request;
        Cross.WebService.RankingService.LoadRankingTotal(m =>
        {
            // Same staleness and empty checks as the score tab.
            if (thisRequest != request || m == null || m.list.Length == 0 || m.list[0] == null)
            {
                return;
            }

            for (int i = 0, n = m.list.Length; i < n; i++)
            {
                if (m.list[i] == null)
                {
                    continue;
                }
                if (m.list[i].generateId == Utility.GenerateId)
                {
                    if (string.IsNullOrEmpty(UserName))
                    {
                        userYourNumberText.text = "YOU" + " : " + (i + 1).ToString() + "th";
                    }
                    else
                    {
                        userYourNumberText.text = UserName + " : " + (i + 1).ToString() + "th";
                    }


                    rankInFlg = true;
                }

                var info = Instantiate(rankingItem);

                info.transform.SetParent(content,false);
                // Rows on this tab show the total column instead of score.
                info.Initialize(i + 1, m.list[i].total.Value, m.list[i].userName, m.list[i].updateDatetime,m.list[i].countryCode);
                rankingItemList.Add(info);
                info.gameObject.SetActive(true);
            }

            if (!rankInFlg)
            {
                if (string.IsNullOrEmpty(UserName))
                {
                    userYourNumberText.text = "YOU" + " : " + "OUT OF RANGE";
                }
                else
                {
                    userYourNumberText.text = UserName + " : " + "OUT OF RANGE";
                }
            }
        });
    }

    public void GenerateItemCombo()
    {
        scoreTab.sprite = tab2;
        totalTab.sprite = tab2;
        comboTab.sprite = tab1;
        userRankingText.text = "COMBO RANKING";

        if (string.IsNullOrEmpty(UserName))
        {
            userYourNumberText.text = "YOU" + " : ";
        }
        else
        {
            userYourNumberText.text = UserName + " : ";
        }

        // This tab writes no own value, so userScoreText keeps what the previous tab put there.
        bool rankInFlg = false;

        if (rankingItemList != null || rankingItemList.Count != 0)
        {
            for (int i = 0, n = rankingItemList.Count; i < n; i++)
            {
                Destroy(rankingItemList[i].gameObject);
            }
            rankingItemList = new List<RankingItem>();
        }

        int thisRequest = ++request;
        Cross.WebService.RankingService.LoadRankingInt01(m =>
        {
            // Same staleness and empty checks as the other tabs.
            if (thisRequest != request || m == null || m.list.Length == 0 || m.list[0] == null)
            {
                return;
            }

            for (int i = 0, n = m.list.Length; i < n; i++)
            {
                if (m.list[i] == null)
                {
                    continue;
                }
                if (m.list[i].generateId == Utility.GenerateId)
                {
                    if (string.IsNullOrEmpty(UserName))
                    {
                        userYourNumberText.text = "YOU" + " : " + (i + 1).ToString() + "th";
                    }
                    else
                    {
                        userYourNumberText.text = UserName + " : " + (i + 1).ToString() + "th";
                    }


                    rankInFlg = true;
                }

                var info = Instantiate(rankingItem);
                info.transform.SetParent(content,false);
                // Combo rows read the int01 column.
                info.Initialize(i + 1, m.list[i].int01.Value, m.list[i].userName, m.list[i].updateDatetime,m.list[i].countryCode);
                rankingItemList.Add(info);
                info.gameObject.SetActive(true);
            }

            if (!rankInFlg)
            {
                if (string.IsNullOrEmpty(UserName))
                {
                    userYourNumberText.text = "YOU" + " : " + "OUT OF RANGE";
                }
                else
                {
                    userYourNumberText.text = UserName + " : " + "OUT OF RANGE";
                }
            }
        });
    }
}
