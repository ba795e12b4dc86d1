/*
 * Toggles the Filter singleton's overlay object on or off; each call does nothing when there is no
 * instance or root, or when the root is already in the requested state.
 */
using UnityEngine;
using Cross;

public class Filter : Singleton<Filter>
{
    [SerializeField]
    private GameObject root;

    public static void On()
    {
        if (Instance == null || Instance.root == null || Instance.root.gameObject.activeSelf) return;

        Instance.root.gameObject.SetActive(true);
    }

    public static void Off()
    {
        if (Instance == null || Instance.root == null || !Instance.root.gameObject.activeSelf) return;

        Instance.root.gameObject.SetActive(false);
    }
}
