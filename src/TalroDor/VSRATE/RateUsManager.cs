using UnityEngine;


namespace TalroDor.VSRATE
{
    /// <summary>
    /// Holds the game scene's rate-us panel: the stars of StarsManager, a Rate button and a Later
    /// button. Each Awake overwrites instance, so the static call reaches the loaded scene's panel.
    /// </summary>
    public class RateUsManager : MonoBehaviour
    {
        private static RateUsManager instance;
        public GameObject panel;

        void Awake()
        {
            instance = this;
        }

        public static void ShowRateUsMessage()
        {
            instance.panel.SetActive(true);
        }
    }
}
