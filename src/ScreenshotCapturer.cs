/*
 * Saves a screenshot named screenshot.png each time F12 is pressed.
 */
using UnityEngine;

public class ScreenshotCapturer : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F12))
        {
            ScreenCapture.CaptureScreenshot("screenshot.png");
        }
    }
}
