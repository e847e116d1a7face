/*
 * Keeps one persistent component that opens a quit confirmation when the static OnQuit is called.
 * When the document's ad flag is set and a content requester is assigned, it prefetches exit
 * content at start and requests it on quit. The static showing flag stops a second panel from
 * opening until cancel clears it, and confirm quits the application.
 */
using UnityEngine;

public class QuitGame : MonoBehaviour
{
    public PlayHaven.PlayHavenContentRequester game_exit;
    static QuitGame instance;
    static bool showing;
    static Callback bt;
    static Callback bu;

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        if (!instance)
        {
            instance = this;
        }
        else
        {
            // Later copies remove only their own component; the first instance stays registered.
            Destroy(this);
        }
    }

    void Start()
    {
        if (game_exit && DocumentObject.instance.document.ad)
        {
            game_exit.PreFetch();
        }
    }
    public static void OnQuit()
    {
        if (instance.game_exit && DocumentObject.instance.document.ad)
        {
            instance.game_exit.Request();
        }
        if (!showing)
        {
            showing = true;
            PopupPanelsController.instance.ShowConformPanel("Quit the game?",()=>{
                Application.Quit();
            },()=>{
                showing = false;
            });
        }
    }
}
