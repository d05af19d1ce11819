/*
 * Panel that lists every station except the current one, rebuilt from a prefab per station each
 * time it is enabled. Stations that need ALL_TICKETS are listed only once they are open. Start
 * hides the panel, and each later Show rebuilds the list through OnEnable.
 */
using TMPro;
using UnityEngine;

public class NextStationGUI : MonoBehaviour
{
    public static NextStationGUI instance { get; private set; }

    [SerializeField] private GameObject m_stationElementGUIPref;
    [SerializeField] private Transform m_listOfStations;

    private void OnEnable()
    {
        instance = this;
        ClearStationsElements();
        var stations = Stations.instance.GetStationsExeptCurrent();
        foreach (var station in stations)
        {
            if (station.needItemType != ItemType.ALL_TICKETS || station.open)
            {
                var elementGO = Instantiate(m_stationElementGUIPref);
                elementGO.GetComponent<StationElementGUI>().Init(station);
                // Assigning parent directly keeps the world transform, so the local scale is reset
                // to one afterwards.
                elementGO.transform.parent = m_listOfStations;
                elementGO.transform.localScale = Vector3.one;
            }
        }
    }

    private void ClearStationsElements()
    {
        while (m_listOfStations.childCount > 0)
        {
            var child = m_listOfStations.GetChild(0);
            // Destroy takes effect at the end of the frame, so the child is detached first;
            // otherwise childCount would not drop and the loop would not end.
            child.parent = null;
            Destroy(child.gameObject);
        }
    }

    void Start()
    {
        Hide();
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
