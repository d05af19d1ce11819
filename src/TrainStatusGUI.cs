/*
 * Status panel for the train. Each frame it shows Ready in readyColor when the train is parked and
 * can move, and Boarding in boardingColor otherwise. The next-station panel appears only when the
 * train is ready. Hide also turns the next-station panel off.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TrainStatusGUI : MonoBehaviour
{
    public Color boardingColor;
    public Color readyColor;
    public TrainComponent trainComponent;
    public GameObject nextStationGUI;
    public Image status;
    public TMP_Text text;
   
    public static TrainStatusGUI instance { get; private set; }

    void Start()
    {
        // instance is set in Start, which runs only once the object has been active, and the
        // immediate Hide makes the panel start hidden with the singleton already set.
        instance = this;
        Hide();
    }

    void Update()
    {
        bool ready = trainComponent.parked && trainComponent.canMove;
        status.color = ready ? readyColor : boardingColor;
        text.text = ready ? "Ready" : "Boarding ...";
        nextStationGUI.SetActive(ready);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        nextStationGUI.SetActive(false);
    }
}
