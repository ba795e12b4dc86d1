/*
 * One row of the ranking list. Initialize writes its rank, score, name, date and country texts,
 * and shows NO NAME for an empty name.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingItem : MonoBehaviour {

    [SerializeField]
    private Text numberText;
    [SerializeField]
    private Text scoreText;
    [SerializeField]
    private Text nameText;
    [SerializeField]
    private Text DateText;
    [SerializeField]
    private Text countryText;

    public void Initialize(int number, int score, string name,System.DateTime date,string country)
    {
        // The suffix is th for every rank, so rank 2 shows as 2th.
        numberText.text = number + "th";
        scoreText.text = string.Empty + score;

        if (string.IsNullOrEmpty(name))
        {
            nameText.text = "NO NAME";
        }
        else
        {
            nameText.text = name;
        }

        // Date parts are not zero-padded: hour 9 and minute 5 show as 9:5.
        DateText.text = string.Empty + date.Year + "-" + date.Month + "-" + date.Day + " " + date.Hour + ":" + date.Minute;

        countryText.text = country;
    }

	void Start () {
	
	}
	
	void Update () {
	
	}
}
