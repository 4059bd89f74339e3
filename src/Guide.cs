/*
 * Steps through guide panels, one per tap. After the last panel it counts down and then starts the
 * game. StartGame can also be called from elsewhere to skip the guide. Starting shows the timer
 * object, sets the kana audio to full volume, can replay the current sound, lets the aimer spin
 * and hides the guide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Guide : MonoBehaviour, IPointerDownHandler
{
    [SerializeField] private GameObject[] allGuideGos;
    private int curIndex;
    [SerializeField] private float CountDownTime = 5f;
    [SerializeField] private Text showCountDownText;
    private bool isCountDown;
    [SerializeField] private GameObject showTimeGo;

    // Start is called before the first frame update
    void Start()
    {
        Init();
    }

    // Update is called once per frame
    void Update()
    {
        if (isCountDown)
        {
            // The check comes before the decrement, so StartGame runs on the frame after the time
            // reaches zero. Because StartGame deactivates this object, Update stops after that.
            if (CountDownTime <= 0f)
            {
                StartGame();
            }

            CountDownTime -= Time.deltaTime;
            // The "#" format rounds to a whole number, so 4.6 shows as 5. Values below 0.5 show as
            // empty text.
            showCountDownText.text = CountDownTime.ToString("#");
        }
    }

    /// <summary>
    /// Unmutes audio and starts aiming; shouldPlayPronunciation replays the current kana's sound.
    /// </summary>
    public void StartGame(bool shouldPlayPronunciation = true)
    {
        showTimeGo.SetActive(true);
        KanaSystem.Instance.SetVolume(1f);
        if (shouldPlayPronunciation)
        {
            FindObjectOfType<ShowPronunciation>().OnPointerDown(null);
        }
        FindObjectOfType<PlayerRotate>().IsRotate = true;
        this.gameObject.SetActive(false);
    }

    private void Init()
    {
        StartCoroutine(InitCoroutine());
    }

    IEnumerator InitCoroutine()
    {
        // Setup runs 0.1 seconds after Start. At least one guide panel must be assigned.
        yield return new WaitForSeconds(0.1f);
        foreach (GameObject go in allGuideGos)
        {
            go.SetActive(false);
        }
        curIndex = 0;
        allGuideGos[curIndex].SetActive(true);
        showCountDownText.enabled = false;
        isCountDown = false;
    }

    private void Next()
    {
        // Taps during the countdown are ignored.
        if (isCountDown)
        {
            return;
        }

        allGuideGos[curIndex].SetActive(false);//当前关闭

        curIndex++;//随后+1

        // Passing the last panel starts the countdown instead of showing a panel. The text shows
        // the full countdown value until the first Update replaces it.
        if (curIndex == allGuideGos.Length)
        {
            showCountDownText.text = CountDownTime.ToString();
            showCountDownText.enabled = true;
            isCountDown = true;
            return;
        }

        allGuideGos[curIndex].SetActive(true);//再判断是否越界
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Next();
    }
}
