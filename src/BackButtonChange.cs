using UnityEngine;
using UnityEngine.UI;

namespace dns
{
    /// <summary>
    /// The back button, shown as skip during the prologue.
    /// </summary>
    public class BackButtonChange : MonoBehaviour
    {
        public Sprite back;
        public Sprite skip;

        public void SetSkip(bool flag)
        {
            GetComponent<Image>().sprite = flag ? skip : back;
        }
    }
}
