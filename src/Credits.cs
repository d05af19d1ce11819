/*
 * Credits panel that hides itself at start, opens external web pages through Application.OpenURL,
 * and reveals its content object on request. The last instance enabled is published as the static
 * instance.
 */
using UnityEngine;

public class Credits : MonoBehaviour
{
    public static Credits instance { get; private set; }

    public GameObject content;

    private void OnEnable()
    {
        instance = this;
    }

    void Start()
    {
        // Hiding in Start, after OnEnable has set instance, keeps the reference available while
        // the panel is inactive.
        gameObject.SetActive(false);
    }

    public void OpenRalviMex()
    {
        Application.OpenURL("https://store.example/app/game/");
    }

    public void OpenSite()
    {
        Application.OpenURL("https://author-site.example/");
    }

    public void OpenYouTube()
    {
        Application.OpenURL("https://video.example/channel/author-channel");
    }

    public void ShowContent()
    {
        content.SetActive(true);
    }
}
