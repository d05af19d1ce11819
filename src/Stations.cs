/*
 * Holds the configured station list and tracks the current and next station types, both reset to
 * STATION_1 on enable. Callers pick destinations from GetStationsExeptCurrent and set the next
 * type, and StationCreater reads its data through GetNextStationData. OpenStationWithItem marks
 * every station that needs a given item as open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Stations : MonoBehaviour
{
    [SerializeField] private List<StationData> m_stations = new List<StationData>();
    public static Stations instance { get; private set; }
    public StationType currentStation { get; private set; }
    public StationType nextStation { get; private set; }

    private void OnEnable() 
    {
        instance = this;
        currentStation = StationType.STATION_1;
        nextStation = StationType.STATION_1;
    }

    public List<StationData> GetStationsExeptCurrent()
    {
        // Builds a new list on each call, but the StationData entries are shared, so changes to
        // them also affect m_stations.
        List<StationData> copy = new List<StationData>();
        foreach (StationData data in m_stations)
        {
            if (data.type != currentStation)
            {
                copy.Add(data);
            }
        }
        return copy;
    }

    public void SetNextStation(StationType type)
    {
        nextStation = type;
    }

    public void SetCurrentStation(StationType type)
    {
        currentStation = type;
    }

    public StationData GetNextStationData()
    {
        // Find returns null if no entry has this type, and the first match if several do.
        return m_stations.Find(x => x.type == nextStation);
    }

    internal void OpenStationWithItem(ItemType item)
    {
        foreach (StationData data in m_stations)
        {
            if (data.needItemType == item)
            {
                data.open = true;
            }
        }
    }

    [System.Serializable]
    public class StationData
    {
        public StationType type;
        public string name;
        public Sprite icon;
        public GameObject pref;
        public ItemType needItemType;
        public Sprite needItemImage;
        public bool open = false;
    }
}
