using UnityEngine;
using UnityEngine.UI;


namespace TalroDor.VSRATE
{
    public class StarsManager : MonoBehaviour
    {
        public delegate void OnNewratingEventHandler(int index);           // Creating deligate
        /// <summary>
        /// The event is static, so listeners hear every StarsManager and must unsubscribe
        /// themselves.
        /// </summary>
        public static event OnNewratingEventHandler onNewratingEvent;      // Creating event
        public GameObject[] stars;
        void Awake()
        {
            // All stars start hidden until a rating is clicked.
            for (int i = 0; i < stars.Length; i++)
            {
                SetColorAlpha(stars[i], 0);
            }
        }
        /// <summary>
        /// num is the zero-based star index and must be below stars.Length. A value of -1 hides
        /// every star and still raises the event with -1.
        /// </summary>
        public void OnClicked(int num)      // as soon as the user click on a star this function will execute. and change the color of all the 
        {
            for (int i = 0; i <= num; i++)                          //  previous stars 
            {
                SetColorAlpha(stars[i], 1);
            }
            for (int i = num + 1; i < stars.Length; i++)
            {
                SetColorAlpha(stars[i], 0);
            }
            if (onNewratingEvent != null)                  // notify listeners of the new rating
                onNewratingEvent(num);
        }

        void SetColorAlpha(GameObject obj, float alpha)       // To change the alpha of the image color either to vissible or invissible
        {
            // Each star needs an Image. Only the alpha changes, and the RGB is kept.
            Color col = obj.GetComponent<Image>().color;
            col.a = alpha;
            obj.GetComponent<Image>().color = col;
        }
    }
}
