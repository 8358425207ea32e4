using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps rows of three rain sprites that scroll by sp, adds a row each time the newest has moved
/// one sprite height, and destroys rows that fall a height below this object.
/// </summary>
public class SpriteRain : MonoBehaviour
{
    private List<GameObject> rains2 = new List<GameObject>();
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

        Vector3 v = new Vector3(transform.position.x, transform.position.y + height, transform.position.z);

        // Rows extend against the horizontal drift, so with sp.x above zero the copies go left and
        // the drift carries them across the area.
        Vector3 k = Vector3.right;
        if(sp.x>0f){
            k = Vector3.left;
        }

        createCnt = 0f;
        for(int i=0;i<3;i++){
            GameObject o2 = GameObject.Instantiate(rain, v+k*GetComponent<SpriteRenderer>().bounds.size.x*i, Quaternion.identity);
            
            rains2.Add(o2);
        }


        // The second row sits one sprite height above the first, so the starting rain is two rows
        // tall with no gap.
        height = GetComponent<SpriteRenderer>().bounds.size.y;

        v = new Vector3(transform.position.x, transform.position.y + height, transform.position.z);



        for (int i=0;i<3;i++){
            GameObject o = GameObject.Instantiate(rain, v+k*GetComponent<SpriteRenderer>().bounds.size.x*i, Quaternion.identity);
            
            rains2.Add(o);
        }
    }

    // Update is called once per frame
    void Update()
    {
        float height = 0f;

        height = GetComponent<SpriteRenderer>().bounds.size.y;

        if (rainFlag){
            bool  b = false;

            createCnt += Time.deltaTime; //delta
            // Time times vertical speed is the distance the last row has fallen; for example, at
            // sp.y of -200 and a height of 100, a new row is added every 0.5 seconds.
            if (Mathf.Abs(createCnt * sp.y) > height){
                b = true;

            }

            // An empty list also starts a row, so rain resumes at once after all rows have been
            // removed.
            if(rains2.Count == 0){
                b = true;
            }

            if (b)
            {
                Vector3 v = new Vector3(transform.position.x, transform.position.y + height, transform.position.z);

                
                Vector3 k = Vector3.right;
                if (sp.x > 0f)
                {
                    k = Vector3.left;
                }

                createCnt = 0f;
                for(int i = 0; i < 3; i++)
                {
                    GameObject o2 = GameObject.Instantiate(rain, v+k*GetComponent<SpriteRenderer>().bounds.size.x*i, Quaternion.identity);

                    rains2.Add(o2);
                }
            }
        }

        bool g = false;

        List<int> num = new List<int>();
        Vector3 f = sp * Time.deltaTime;
        for (int i = 0; i < rains2.Count; i++)
        {
            GameObject o = rains2[i];

            o.transform.position += f;

            if (o.transform.position.y < transform.position.y - height)
            {
                num.Add(i);
            }

            // Once any sprite's bottom edge is below -58, splashes fire in bursts of eight about
            // every 0.1 seconds.
            if (o.transform.position.y - height / 2f < -58f)
            {
                g = true;
            }
        }

        if (g)
        {
            dropCnt += Time.deltaTime; //delta

            if (dropCnt > 0.1f)
            {
                for (int i = 0; i < 8; i++)
                {
                    Vector3 v2 = new Vector3(transform.position.x + Random.Range(-512, 512), -68f, -5f);

                    
                    GameObject o2 = GameObject.Instantiate(effectDrop, v2, Quaternion.identity);
                    o2.transform.localScale = Vector3.one * 2f;

                    // Each splash is destroyed after its duration plus start lifetime.
                    GameObject.Destroy(o2, o2.GetComponent<ParticleSystem>().main.duration + o2.GetComponent<ParticleSystem>().main.startLifetimeMultiplier);
                }
                dropCnt = 0f;
            }
        }


        // Indices are removed from last to first so earlier removals do not shift the ones still
        // waiting.
        for (int i = num.Count - 1; i >= 0; i--)
        {
            Destroy(rains2[num[i]]);
            rains2.RemoveAt(num[i]);

        }




    }
}
