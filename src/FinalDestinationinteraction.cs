/*
 * On interaction, it locks the Conductor in place through its Movable flag and turns on the
 * credits object.
 */
using UnityEngine;

public class FinalDestinationinteraction : Interactable
{
    public override void Interact()
    {
        base.Interact();
        Conductor.instance.gameObject.GetComponent<Movable>().value = false;
        Credits.instance.gameObject.SetActive(true);
    }
}
