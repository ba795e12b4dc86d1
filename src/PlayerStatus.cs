/*
 * Keeps a single PlayerStatus across scene loads. The first instance to wake marks itself
 * persistent and is stored in playerStatus, and any later instance destroys its own GameObject.
 */
using UnityEngine;

public class PlayerStatus : MonoBehaviour {

    private enum Status 
    {
        hp = 0,
        rotate,
        attack,
        attackInterval,
        subWeaponAttack,
        subWeaponInterval,
        coating
    }

    private static bool created;

    public static PlayerStatus playerStatus;

    /// <summary>
    /// Seven levels, one per Status enum member, in enum order from hp to coating.
    /// </summary>
    public int[] statusLevels = new int[7];

    void Awake(){

        if (!created)
        {
            DontDestroyOnLoad(this.gameObject);
            created = true;
            playerStatus = this;
        }
        else
        {
            // The static created flag is never cleared, so a new instance is destroyed even if the
            // stored one has been.
            Destroy(this.gameObject);
        }
    }

    public void StatusSet(PlayerManager playerManager)
    {
    }

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
