using UnityEngine;
using System.Globalization;

/// <summary>
/// The tube prefab's component. StageManager names each tube with its layout: one GimicType character (hex) a slot,
/// slot 6 under the player at the start, and 'g' for the goal. The gimmick prefab of each slot is built around the tube.
/// </summary>
public class Tube : MonoBehaviour
{
    public const int SlotCount = 12;
    public const int PlayerSlot = 6;

    /// <summary>
    /// One prefab a GimicType, by its value; floor and empty entries build nothing.
    /// </summary>
    [SerializeField]
    private GameObject[] gimicPrefabs;
    [SerializeField]
    private GameObject goalPrefab;
    [SerializeField]
    private float radius = 4.5f;

    void Start()
    {
        string slots = name;
        for (int i = 0; i < slots.Length; ++i)
        {
            if (slots[i] == 'g')
            {
                // The goal is a ring across the whole tube.
                Create(goalPrefab, Vector3.zero, Quaternion.identity);
                continue;
            }

            int type;
            if (!int.TryParse(slots[i].ToString(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out type)) continue;
            if (type == (int)GimicType.floor || type >= gimicPrefabs.Length || gimicPrefabs[type] == null) continue;

            // Slot 6 is straight below the axis; the others follow around the tube.
            float angle = 270f + (i - PlayerSlot) * 360f / SlotCount;
            float rad = angle * Mathf.PI / 180f;
            Create(gimicPrefabs[type], new Vector3(Mathf.Cos(rad), Mathf.Sin(rad), 0) * radius, Quaternion.Euler(0, 0, angle + 90f));
        }
    }

    private void Create(GameObject prefab, Vector3 localPosition, Quaternion localRotation)
    {
        if (prefab == null) return;

        GameObject gimic = (GameObject)Instantiate(prefab, transform.position, transform.rotation);
        gimic.transform.SetParent(transform);
        gimic.transform.localPosition = localPosition;
        gimic.transform.localRotation = localRotation;
    }
}
