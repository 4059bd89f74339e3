/*
 * Pauses and resumes the game from one button by setting the time scale to 0 or 1. While paused it
 * shows the panel and switches the button label.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pause : MonoBehaviour
{
    [SerializeField] private Button btn;
    [SerializeField] private Text text;
    [SerializeField] private GameObject panelGo;
    private bool isPausing;

    // Start is called before the first frame update
    void Start()
    {
        Init();
    }

    private void Init()
    {
        // The flag starts true so that the first ChangeState flips it, leaving the game running
        // with the panel hidden.
        isPausing = true;
        ChangeState();
        btn.onClick.AddListener(ChangeState);
    }

    private void ChangeState()
    {
        isPausing = !isPausing;
        if (isPausing)
        {
            Time.timeScale = 0f;
            panelGo.SetActive(true);
            text.text = "继续";
        }
        else
        {
            Time.timeScale = 1f;
            panelGo.SetActive(false);
            text.text = "暂停";
        }
    }
}
