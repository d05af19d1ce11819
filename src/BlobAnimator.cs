/*
 * Sets the "sit" and "move" booleans on the first Animator found on this object or its children.
 */
using UnityEngine;

public class BlobAnimator : MonoBehaviour
{
    Animator animator;

    private void Start()
    {
        animator = GetComponentInChildren<Animator>();
    }

    public void Sit(bool flag)
    {
        animator.SetBool("sit", flag);
    }

    public void Move(bool flag)
    {
        animator.SetBool("move", flag);
    }
}
