/*
 * Keeps a scrolling sheet of rain sprites going. Rows of three copies of `rain` are laid side by
 * side from this object's position. Every live copy moves by `sp` each second. A new row appears
 * one sprite height above this object once the vertical distance travelled exceeds that height.
 * Copies more than one height below are destroyed. `rains` holds the live copies and is shared by
 * Start and Update.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteRain : MonoBehaviour
{
    private List<GameObject> rains = new List<GameObject>();
    public GameObject rain;
    public Vector3 sp;

    public GameObject effectDrop;
    private float dropCnt = 0f;

    public bool rainFlag = true;

    private float createCnt=0f;


    // Use this for initialization
    void Start()
    {
        float height = 0f;

        Vector3 rowPos = new Vector3(transform.position.x, transform.position.y + height, transform.position.z);

        Vector3 rowDir = Vector3.right;
        // Rows extend opposite to the horizontal velocity: with `sp.x` greater than zero, copies
        // are laid leftward.
        if(sp.x>0f){
            rowDir = Vector3.left;
        }

        createCnt = 0f;
        for(int i=0;i<3;i++){
            GameObject obj = GameObject.Instantiate(rain, rowPos+rowDir*GetComponent<SpriteRenderer>().bounds.size.x*i, Quaternion.identity);
            
            rains.Add(obj);
        }


        // The second starting row sits one sprite height above the first, so two stacked rows
        // exist before Update adds more.
        height = GetComponent<SpriteRenderer>().bounds.size.y;

        rowPos = new Vector3(transform.position.x, transform.position.y + height, transform.position.z);



        for (int i=0;i<3;i++){
            GameObject obj = GameObject.Instantiate(rain, rowPos+rowDir*GetComponent<SpriteRenderer>().bounds.size.x*i, Quaternion.identity);
            
            rains.Add(obj);
        }
    }

    // Update is called once per frame
    void Update()
    {
        float height = GetComponent<SpriteRenderer>().bounds.size.y;

        if (rainFlag){
            bool  addRow = false;

            createCnt += Time.deltaTime; //delta
            // `createCnt` times `sp.y` is the vertical distance fallen since the last row. With
            // height 10 and `sp.y` -20, a row is added once just over 0.5 s has passed.
            if (Mathf.Abs(createCnt * sp.y) > height){
                addRow = true;

            }

            // An empty list always forces a row, even if the timer has not run out.
            if(rains.Count == 0){
                addRow = true;
            }

            if (addRow)
            {
                Vector3 rowPos = new Vector3(transform.position.x, transform.position.y + height, transform.position.z);

                
                Vector3 rowDir = Vector3.right;
                if (sp.x > 0f)
                {
                    rowDir = Vector3.left;
                }

                createCnt = 0f;
                for(int i = 0; i < 3; i++)
                {
                    GameObject obj = GameObject.Instantiate(rain, rowPos+rowDir*GetComponent<SpriteRenderer>().bounds.size.x*i, Quaternion.identity);

                    rains.Add(obj);
                }
            }
        }

        bool splash = false;

        List<int> fallen = new List<int>();
        Vector3 move = sp * Time.deltaTime;
        for (int i = 0; i < rains.Count; i++)
        {
            GameObject obj = rains[i];

            obj.transform.position += move;

            // Collects indices in increasing order for removal after the loop.
            if (obj.transform.position.y < transform.position.y - height)
            {
                fallen.Add(i);
            }

            // Splashing starts once any copy's lower edge passes y -58.
            if (obj.transform.position.y - height / 2f < -58f)
            {
                splash = true;
            }
        }

        if (splash)
        {
            dropCnt += Time.deltaTime; //delta

            // While splashing, a burst of 8 effects fires roughly every 0.1 s of accumulated time.
            if (dropCnt > 0.1f)
            {
                for (int i = 0; i < 8; i++)
                {
                    // This is the integer Range overload, so x offsets run from -512 to 511.
                    Vector3 splashPos = new Vector3(transform.position.x + Random.Range(-512, 512), -68f, -5f);

                    
                    GameObject drop = GameObject.Instantiate(effectDrop, splashPos, Quaternion.identity);
                    drop.transform.localScale = Vector3.one * 2f;

                    // Each effect is destroyed after its duration plus its start lifetime.
                    GameObject.Destroy(drop, drop.GetComponent<ParticleSystem>().main.duration + drop.GetComponent<ParticleSystem>().main.startLifetimeMultiplier);
                }
                dropCnt = 0f;
            }
        }


        // Removing from the highest index down keeps the remaining stored indices valid.
        for (int i = fallen.Count - 1; i >= 0; i--)
        {
            Destroy(rains[fallen[i]]);
            rains.RemoveAt(fallen[i]);

        }




    }
}
