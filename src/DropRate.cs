using UnityEngine;

/// <summary>
/// The chance, in percent, that a drop picks this item.
/// </summary>
public class DropRate : MonoBehaviour
{
    public float rate;

    /// <summary>
    /// Picks one item by the rates on each, or null when the roll passes them all.
    /// </summary>
    public static GameObject Choose2(GameObject[] items)
    {
        float roll = Random.Range(0f, 100f);
        foreach (GameObject item in items)
        {
            roll -= item.GetComponent<DropRate>().rate;
            if (roll < 0)
            {
                return item;
            }
        }
        return null;
    }
}
