/*
 * Drives the train between stations. While parked, it waits until Stations' nextStation differs
 * from currentStation, then speeds up along MoveData.moveDirection with its loop sound and
 * particles. When the next station on the Road is less than 1 unit ahead on x, it starts braking.
 * Once speed drops below zero, it parks, makes that station current and removes it from the Road.
 * Update runs these steps in a fixed order every frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrainMove : MonoBehaviour
{
    public List<ParticleSystem> particles = new List<ParticleSystem>();

    MoveData m_moveData;
    TrainComponent m_trainComponent;

    bool m_isMoving;
    bool m_needStop;

    void Start()
    {
        m_moveData = GetComponent<MoveData>();
        m_trainComponent = GetComponent<TrainComponent>();
    }

    void Update()
    {
        UpdateStartMove();
        UpdateCurrentSpeed();
        UpdateMove();
        UpdateNeedStop();
        UpdateStop();
    }

    void UpdateStartMove()
    {
        if (m_isMoving) return;

        // Stations differ only after StationElementGUI sets a new next station, and Stop makes
        // them equal again.
        if (Stations.instance.currentStation != Stations.instance.nextStation)
        {
            m_isMoving = true;
            m_needStop = false;
            TrainLoopSFX.instance.StartSound();
            SeaLoopSFX.instance.StopSound();
            TrainStartSFX.instance.PlaySFX();
            m_trainComponent.parked = false;
            foreach (var particle in particles)
            {
                particle.Play();
            }
        }
    }

    void UpdateCurrentSpeed()
    {
        if (!m_isMoving) return;

        if (m_needStop)
        {
            m_moveData.currentSpeed -= m_moveData.acceleration * Time.deltaTime;
        }
        else
        {
            m_moveData.currentSpeed += m_moveData.acceleration * Time.deltaTime;
        }

        // There is no lower bound here. A negative speed is left for UpdateStop to catch.
        if (m_moveData.currentSpeed > m_moveData.targetSpeed)
            m_moveData.currentSpeed = m_moveData.targetSpeed;
    }

    void UpdateMove()
    {
        transform.position += m_moveData.moveDirection * m_moveData.currentSpeed * Time.deltaTime;
    }

    void UpdateNeedStop()
    {
        if (m_needStop) return;

        // Only the x distance counts, and once set, m_needStop stays set until Stop. With defaults
        // (target 1, acceleration 0.1), braking takes 10 seconds and about 5 units, so the train
        // halts beyond the trigger point.
        if (Road.instance.GetNextStation().transform.position.x - transform.position.x < 1)
        {
            m_needStop = true;
        }
    }

    void UpdateStop()
    {
        // The train parks only when speed goes below zero, not when it reaches exactly zero.
        if (m_moveData.currentSpeed < 0)
        {
            Stop();
        }
    }

    void Stop()
    {
        m_moveData.currentSpeed = 0;
        m_needStop = false;
        m_isMoving = false;
        m_trainComponent.parked = true;
        // Matching currentStation to nextStation here is what keeps UpdateStartMove from
        // restarting the train on the next frame.
        Stations.instance.SetCurrentStation(Stations.instance.nextStation);
        Road.instance.RemoveLastStantion();
        TrainLoopSFX.instance.StopSound();
        SeaLoopSFX.instance.StartSound();

        foreach (var particle in particles)
        {
            particle.Stop();
        }
    }
}
