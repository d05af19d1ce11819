/*
 * Spawns the next station's prefab ahead of the train, at the distance the train covers in a
 * random number of seconds, then registers it with Road.
 */
using UnityEngine;

public class StationCreater : MonoBehaviour
{
    [SerializeField] private int m_minTimeToNextStation;
    [SerializeField] private int m_maxTimeToNextStation = 180;
    public static StationCreater instance { get; private set; }

    private void OnEnable()
    {
        // Overrides the inspector values on every enable, so the range is 30 to 45.
        m_minTimeToNextStation = 30;
        m_maxTimeToNextStation = 45;
        instance = this;
    }

    public void CreateNextStation()
    {
        GameObject stationObj = Instantiate(Stations.instance.GetNextStationData().pref);
        stationObj.transform.SetParent(transform);

        int timeToNextStation = GetTimeToNextStation();

        float distance = Train.instance.GetComponent<MoveData>().targetSpeed * timeToNextStation;
        Vector3 pos = Train.instance.transform.position + Vector3.right * distance;
        pos.y = 0;
        pos.z = 0;

        stationObj.transform.position = pos;
        Road.instance.AddStation(stationObj);
    }

    private int GetTimeToNextStation()
    {
        // The int overload excludes the max, giving 30..44; at targetSpeed 10, a draw of 30 places
        // the station 300 units ahead.
        return UnityEngine.Random.Range(m_minTimeToNextStation, m_maxTimeToNextStation);
    }
}
