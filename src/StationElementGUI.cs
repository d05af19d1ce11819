/*
 * One entry in a station list. Init copies a station's icon, name and type, and for a closed
 * station it sets the needed-item image. Selecting an open station hides the status panels, makes
 * that station the next one, creates it and lets the Conductor move again. Selecting a closed
 * station does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class StationElementGUI : MonoBehaviour
{
    [SerializeField] Image m_image;
    [SerializeField] TMP_Text m_name;
    [SerializeField] Image m_needItemImage;

    Stations.StationData m_stationData;
    StationType m_stationType;

    public void Init(Stations.StationData station)
    {
        m_stationData = station;
        m_image.sprite = station.icon;
        m_name.text = station.name;
        m_stationType = station.type;

        if (station.open)
        {
            // Only open stations hide the needed-item image. For closed ones it stays as the entry
            // was built and just gets the sprite.
            m_needItemImage.gameObject.SetActive(false);
        }
        else
        {
            m_needItemImage.sprite = station.needItemImage;
        }
    }

    public void SetNextStation()
    {
        if (!m_stationData.open) return;
        TrainStatusGUI.instance.Hide();
        NextStationGUI.instance.Hide();

        // A nextStation that differs from currentStation is what TrainMove waits for before
        // starting the train.
        Stations.instance.SetNextStation(m_stationType);
        StationCreater.instance.CreateNextStation();
        Conductor.instance.gameObject.GetComponent<Movable>().value = true;
    }
}
