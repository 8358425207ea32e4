using UnityEngine;

namespace dns
{
    /// <summary>
    /// A tutorial's scroll, on an object with the Key2 that closes it.
    /// </summary>
    public class Roll2 : MonoBehaviour
    {
        public void SetRoll(bool open)
        {
            gameObject.SetActive(open);
        }
    }
}
