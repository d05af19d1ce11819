using UnityEngine;

/// <summary>
/// Shows the parent Credits content, calls two MoveWASD methods on the Conductor, then moves the
/// Conductor behind the train and deactivates it.
/// </summary>
public class CreditsWhite : MonoBehaviour
{
    public void ShowContent()
    {
        transform.GetComponentInParent<Credits>().ShowContent();
        Conductor.instance.GetComponent<MoveWASD>().MaxNoMoveTime();
        Conductor.instance.GetComponent<MoveWASD>().UpdateCameras();

        // For a train at x = 100, the Conductor lands at x = 80 with the same y and z.
        Vector3 pos = TrainComponent.instance.transform.position - new Vector3(20, 0, 0);
        Conductor.instance.transform.position = pos;
        Conductor.instance.gameObject.SetActive(false);
    }
}
