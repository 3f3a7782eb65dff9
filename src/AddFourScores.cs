/*
 * Calls the UI director's ShowAddFourScores, but only when this GameObject is named Delicious.
 */
using UnityEngine;

public class AddFourScores : MonoBehaviour {

    public void ShowAddFourScores()
    {
        if (name == "Delicious")
        {
            HEUIManager<UIDirector>.Instance.ShowAddFourScores();
        }
    }
}
