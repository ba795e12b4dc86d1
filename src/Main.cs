/*
 * Loads the scene named Game as soon as this object starts.
 */
using UnityEngine;

public class Main : MonoBehaviour {
    void Start()
    {
        Application.LoadLevel("Game");
    }
}
