using UnityEngine;
using UnityEngine.UI;

public class ResultLayout : MonoBehaviour {
    
    public Text scoreText;
    public Text bestScoreText;
    public Text rateText;

    public Image resultTypeImage;
    /// <summary>
    /// LayoutManager reads indices 0 to 2: best clear, clear and not cleared.
    /// </summary>
    public Sprite[] resultTypeSprite;

    public GameObject shareButton;

    public GameObject ClearButtons;
    public GameObject FairButtons;
    // Use this for initialization
    void Start()
    { 
        
    }
    
    // Update is called once per frame
    void Update()
    {
    
    }
}
