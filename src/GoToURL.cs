/*
 * Opens the inspector-set URL with the platform's default handler.
 */
using UnityEngine;

public class GoToURL : MonoBehaviour {

    [SerializeField]
    private string URL;

    public void GoToTheURL()
    {
        Application.OpenURL(URL);
    }
}
