using UnityEngine;

public class URLButton : MonoBehaviour
{
    public static URLButton instance;

    string package;
    string compName;

    #region mono

    void Awake()
    {
        // Each Awake reassigns instance, so it points to the copy that woke most recently.
        instance = this;
        package = Application.identifier;
    }

    void SetCompanyName()
    {
        // Matching uses the first 15 characters, or the whole identifier if it is shorter; without
        // a match, compName keeps its previous value.
        string namePart = package.Length >= 15 ? package.Substring(0, 15) : package;

        switch (namePart)
        {
            case "com.gamemaveric":
                compName = "Example+Publisher+One";
                break;

            case "com.wildanimals":
                compName = "Example+Publisher+Two";
                break;

            case "com.blockygames":
                compName = "Example+Publisher+Three";
                break;
            case "com.games3dhere":
                compName = "Example+Publisher+Four";
                break;
            case "com.jackpotgame":
                compName = "Example+Publisher+Five";
                break;
        }

    }

    #endregion

    #region btns callbacks
    public void FreeGamesBtn()
    {
        SetCompanyName();
        if (Debug.isDebugBuild)
            Debug.Log(compName);

        Application.OpenURL("market://search?q=pub:" + compName);
    }

    public void RateUs()
    {
        if (Debug.isDebugBuild)
            Debug.Log(package);

        Application.OpenURL("market://details?id=" + package);
    }
    #endregion
}
