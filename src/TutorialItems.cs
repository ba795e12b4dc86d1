using UnityEngine;

/// <summary>
/// タップスタートする前にぐわんぐわんただようアイテム
/// </summary>
public class TutorialItems : MonoBehaviour
{
    /// <summary>
    /// Public so the list can be filled in the Inspector. It may be left empty.
    /// </summary>
    public GameObject[] items;

	// Use this for initialization
	void Start ()
    {

    }

    void Update()
    {

    }

}
