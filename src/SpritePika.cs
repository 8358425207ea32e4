using UnityEngine;

namespace dns
{
    /// <summary>
    /// A sprite lit by the lightning.
    /// </summary>
    public class SpritePika : MonoBehaviour
    {
        public Sprite normal;
        public Sprite pika;

        public void SetPika(bool flag)
        {
            GetComponent<SpriteRenderer>().sprite = flag ? pika : normal;
        }
    }
}
