/*
 * Spawns up to dropNum items chosen by DropRate.Choose2 from the item list at this object's
 * position, each launched upward and destroyed after six seconds.
 */
using UnityEngine;

public class DropItem : MonoBehaviour {

	public GameObject[] item; 	//落ちるアイテムのリストを記入する
	public int dropNum = 1; 	//落ちるアイテムの数

    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Drop()
    {
        for (int j = 0; j < dropNum; j++)
        {
            // ドロップアイテムを決める
            GameObject dropedItem = DropRate.Choose2(item);
            // An empty pick skips that drop, so fewer than dropNum items may appear.
            if (!dropedItem)
            {
                continue;
            }

            //アイテムが落ちてくる
            GameObject itemObj = Instantiate(dropedItem, gameObject.transform.position, Quaternion.identity);

            // Integer Random.Range excludes its maximum, so x is 0–59 and y is 300–399; the prefab
            // needs a Rigidbody2D.
            itemObj.GetComponent<Rigidbody2D>().velocity = new Vector3(Random.Range(0, 60), Random.Range(300, 400), 0);
            Destroy(itemObj, 6f);
        }
    }

}
