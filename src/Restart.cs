/*
 * Reloads the active scene from a button, then starts the game without the guide. The first
 * instance persists across loads; copies in reloaded scenes destroy their whole GameObject. After
 * a load it polls every 0.1 seconds until a Guide exists, then calls StartGame(false), so the
 * sound is not replayed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Restart : MonoBehaviour
{
    public static Restart Instance { get; private set; }
    [SerializeField] private Button btn;
   
    // Start is called before the first frame update
    void Start()
    {
        Init();
    }

    private void Init()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);

        btn.onClick.AddListener(Click);
    }
    
    private void Click()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        // Subscribing after LoadScene still catches this load, because the scene finishes loading
        // later. The handler removes itself, so each click triggers one delayed start.
        SceneManager.sceneLoaded += CallBack;
    }

    private void CallBack(Scene scene, LoadSceneMode sceneType)
    {
        SceneManager.sceneLoaded -= CallBack;
        StartCoroutine(DelayStartCoroutine());
    }

    System.Collections.IEnumerator DelayStartCoroutine()
    {
        Guide guide;
        do
        {
            // The wait comes before each search, so the first check happens 0.1 seconds after the
            // load.
            yield return new WaitForSeconds(0.1f);
            guide = FindObjectOfType<Guide>();
        }
        while (guide == null);

        guide.StartGame(false);
    }
}
