/*
 * Keeps a fixed-length strip of road tiles ahead of the train and tracks the stations along it.
 * Start collects the tiles and stations already under this object. Each frame that the train
 * passes the last tile's x, one tile is appended a prefab width further on and the oldest is
 * destroyed. Teleport shifts every child back by Teleportation.MAX_X_POS.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Road : MonoBehaviour
{
    [SerializeField] private GameObject m_roadTilePref;
    private List<RoadTile> m_roadTiles = new List<RoadTile>();
    private List<Station> m_stations = new List<Station>();
    public static Road instance { get; private set; }

    private void Start() 
    {
        instance = this;
        // Needs at least one child RoadTile, because UpdateConstructRoad and GetNextTilePosition
        // index the last tile.
        FindPreCreatedTiles();
        FindPreCreatedStations();
    }

    private void FindPreCreatedTiles()
    {
        m_roadTiles = GetComponentsInChildren<RoadTile>(true).ToList();
    }

    private void FindPreCreatedStations()
    {
        m_stations = GetComponentsInChildren<Station>(true).ToList();
    }
 
    private void Update() 
    {
        UpdateConstructRoad();
    }

    private void UpdateConstructRoad()
    {
        if (Train.instance.transform.position.x > m_roadTiles[m_roadTiles.Count - 1].transform.position.x)
        {
            AddRoadTile();
            RemoveLastRoadTile();
        }
    }

    private void AddRoadTile()
    {
        GameObject obj = Instantiate(m_roadTilePref);
        obj.transform.parent = transform;
        obj.transform.localPosition = GetNextTilePosition();
        m_roadTiles.Add(obj.GetComponent<RoadTile>());
    }

    private Vector3 GetNextTilePosition()
    {
        Vector3 p = m_roadTiles[m_roadTiles.Count - 1].transform.position;
        // The step is the prefab's x scale, e.g. a last tile at x=40 with scale 10 puts the new
        // one at x=50.
        p.x += m_roadTilePref.transform.localScale.x;
        return p;
    }

    private void RemoveLastRoadTile()
    {
        Destroy(m_roadTiles[0].gameObject);
        m_roadTiles.RemoveAt(0);
    }

    public void AddStation(GameObject station)
    {
        m_stations.Add(station.GetComponent<Station>());
    }

    public void RemoveLastStantion()
    {
        Destroy(m_stations[0].gameObject);
        m_stations.RemoveAt(0);
    }

    public Station GetNextStation()
    {
        // Returns the most recently added station at the end of the list, while RemoveLastStantion
        // drops the oldest at index 0.
        return m_stations[m_stations.Count - 1];
    }

    public void Teleport()
    {
        int count = transform.childCount;
        for (int i = 0;i < count;i++)
        {
            Transform child = transform.GetChild(i);
            Vector3 pos = child.position;
            pos.x -= Teleportation.MAX_X_POS;
            child.position = pos;
        }
    }
}
