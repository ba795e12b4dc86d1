/*
 * Debug panel. One button flips muteki and shows the matching label, and another reloads scene
 * index 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugManager : MonoBehaviour {

    [SerializeField]
    private Text mutekiText;

    public bool muteki;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void MutekiChenge()
    {
        // Inverts the flag first, so the label below always shows the new state.
        muteki = muteki ? false : true;
        if (muteki)
        {
            mutekiText.text = "無敵ON";
        }
        else
        { 
            mutekiText.text = "無敵OFF";
        }
    }

    public void ReturnTitie()
    {
        Application.LoadLevel(0);
    }
}
