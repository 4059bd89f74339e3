/*
 * Saves a numbered PNG screenshot each time the trigger key is pressed. The file name is the
 * prefix, then the counter, then the suffix.
 */
using UnityEngine;

public class CaptureScreen : MonoBehaviour
{
    [SerializeField] KeyCode triggerKey = KeyCode.Space;
    [SerializeField] string preName = "饭的图";
    string suffix = ".png";
    [SerializeField] private int startIndex;

    void Update()
    {
        if (Input.GetKeyDown(triggerKey))
        {
            MyCaptureScreen();
        }
    }

    void MyCaptureScreen()
    {
        string name = preName + startIndex.ToString() + suffix;
        Debug.Log("截图 " + name + "  ：在项目目录中可查看！");
        ScreenCapture.CaptureScreenshot(name);
        // Advancing the counter after each capture keeps the next capture from reusing this file
        // name.
        startIndex++;
    }
}
