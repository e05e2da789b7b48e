/*
 * Spins the object about its local Z axis at rotateSpeed degrees per second, but only when
 * movementType is Rotate.
 */
using UnityEngine;

public class SimpleMovementHandler : MonoBehaviour {
    public SimpleMovement movementType;
    public float rotateSpeed;

    public virtual void Update()
    {
        if (movementType == SimpleMovement.Rotate)
        {
            this.transform.Rotate(0, 0, Time.deltaTime * rotateSpeed);
        }
    }
    public virtual void Main()
    {
    }
}
