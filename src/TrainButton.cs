/*
 * Button inside the train that opens the train status panel when used. It is usable only while the
 * train's speed is exactly 0, and the panel hides once the Conductor is more than 3 units away.
 */
using UnityEngine;

public class TrainButton : Interactable
{
    public override void Interact()
    {
        base.Interact();
        ShowNextStationGUI();
    }

    void SetConductorCantMove()
    {
        Conductor.instance.gameObject.GetComponent<Movable>().value = false;
    }

    protected override void Update()
    {
        base.Update();
        CheckCanInteract();
        UpdateHideMenu();
    }

    void CheckCanInteract()
    {
        // Runs after base.Update, so a change here affects E presses from the next frame.
        // TrainMove sets speed back to exactly 0 when it parks.
        m_canInteract = Train.instance.GetComponent<MoveData>().currentSpeed == 0;
    }

    void UpdateHideMenu()
    {
        // The distance check runs only while the panel is open.
        if (!TrainStatusGUI.instance.gameObject.activeSelf) return;

        if (Vector3.Distance(Conductor.instance.transform.position, transform.position) > 3)
        {
            HideNextStationGUI();
        }
    }

    void ShowNextStationGUI()
    {
        TrainStatusGUI.instance.Show();
    }

    void HideNextStationGUI()
    {
        TrainStatusGUI.instance.Hide();
    }
}
