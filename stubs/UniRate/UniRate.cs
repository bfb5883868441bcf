// Stand-in for UniRate (the app-rating prompt plugin): plain; ShowPrompt only logs.
using UnityEngine;

public class UniRate : MonoBehaviour
{
    static UniRate instance;

    public static UniRate Instance
    {
        get
        {
            if ((object)instance == null) instance = new UniRate();
            return instance;
        }
    }

    public bool ratedThisVersion { get; private set; }

    public void ShowPrompt()
    {
        Debug.Log("UniRate: the rating prompt would show here");
    }
}
