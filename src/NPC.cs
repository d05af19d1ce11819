/*
 * Holds an NPC's type, home station and renderers. A static set records the types added to the
 * train. An NPC whose type is already in that set destroys itself on Start. Each frame it shows
 * the exit marker only while canTalkExitDialog holds.
 */
using System.Collections.Generic;
using UnityEngine;

public class NPC : MonoBehaviour
{
    public NPCType type;
    public StationType myStation;

    public MeshRenderer meshRenderer;
    public SkinnedMeshRenderer skinnedMesh;

    public MeshRenderer m_exitDialog;

    static HashSet<NPCType> npcsOnTrain = new HashSet<NPCType>();

    /// <summary>
    /// This is true only when the train is parked at this NPC's station and the behavior tree's
    /// needExitTrain is false. It reads behaviorTree, which Start assigns.
    /// </summary>
    public bool canTalkExitDialog => myStation == Stations.instance.currentStation && TrainComponent.instance.parked && !(bool)behaviorTree.GetVariable("needExitTrain").GetValue();

    BehaviorDesigner.Runtime.BehaviorTree behaviorTree;

    void Start()
    {
        // Fade runs before behaviorTree is fetched and before the duplicate check, so it is
        // applied even to an NPC that is about to be destroyed.
        Fade(1f);
        behaviorTree = GetComponent<BehaviorDesigner.Runtime.BehaviorTree>();

        if (npcsOnTrain.Contains(type))
        {
            Destroy(gameObject);
            return;
        }
    }

    public void AddOnTrain()
    {
        npcsOnTrain.Add(type);
    }

    void Update()
    {
        m_exitDialog.enabled = canTalkExitDialog;
    }

    public void StartFade()
    {
        // Assigns copies of the current materials, so later Fade calls change only these copies.
        meshRenderer.material = Instantiate(meshRenderer.material);
        skinnedMesh.material = Instantiate(skinnedMesh.material);
    }

    public void Fade(float val)
    {
        meshRenderer.material.SetFloat("_Fade", val);
        skinnedMesh.material.SetFloat("_Fade", val);
    }
}
