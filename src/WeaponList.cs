/*
 * Stores a static reference to the last awakened instance. GetNum returns an object's index in
 * obj, and it returns 0 both for the first entry and for an object that is not listed.
 */
using UnityEngine;

public class WeaponList : MonoBehaviour
{
    public GameObject[] obj;
    static public WeaponList main;
    // Use this for initialization
    void Awake()
    {
        main = this;
    }
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
    public int GetNum(GameObject item)
    {
        int num = 0;
        int cnt = 0;
        foreach (GameObject o in obj)
        {
            if (item == o)
            {
                num = cnt;
                break;
            }
            cnt++;
        }
        return num;
    }
}
