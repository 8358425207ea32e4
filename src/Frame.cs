using UnityEngine;

namespace dns
{
    /// <summary>
    /// The screen frame: one look for each state, shown or hidden.
    /// </summary>
    public class Frame : MonoBehaviour
    {
        public enum FrameState
        {
            cool,
        }

        public GameObject[] looks;
        static Frame main;

        void Awake()
        {
            main = this;
        }

        public static void SetFrameState(FrameState state, bool flag)
        {
            main.looks[(int)state].SetActive(flag);
        }
    }
}
