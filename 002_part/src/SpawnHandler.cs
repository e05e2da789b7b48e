/*
 * Holds Inspector settings for a spawned target: type, health, movement, end action and extra
 * targets. In the editor it draws gizmos showing the spawn point and, when movement is on, the
 * movement path.
 */
using UnityEngine;

public class SpawnHandler : MonoBehaviour {
    public TargetType targetType;
    public DestructibleType destructibleType;
    public bool randomDestructable = true;
    public bool fruitBounce;
    public bool destroyOnCollision;
    public int targetHealth = 100;
    public bool targetMustMove;
    public bool targetHasMovement;
    public Vector3 targetMoveOffset;
    public float targetMoveSpeed = 1f;
    public TargetMoveType targetMovementEndAction;
    public Color editorColour = new Color(1, 0, 0, 0.5f);
    public GameObject[] multiTargets;

    public virtual void OnDrawGizmos()
    {
        Gizmos.color = this.editorColour;
        // A half-unit cube in editorColour marks the spawn point in the Scene view.
        Gizmos.DrawCube(this.transform.position, new Vector3(0.5f, 0.5f, 0.5f));
        Gizmos.color = new Color(1, 1, 0, 1);
        if (this.targetHasMovement)
        {
            // The line runs from the spawn point to the spawn point plus targetMoveOffset. With an
            // offset of (0,2,0), it ends two units above, where the orange cube is drawn.
            Gizmos.DrawLine(this.transform.position, this.transform.position + this.targetMoveOffset);
            Gizmos.color = new Color(1, 1, 0, 0.5f);
            Gizmos.DrawCube(this.transform.position, new Vector3(0.25f, 0.25f, 0.25f));
            Gizmos.color = new Color(1, 0.5f, 0, 0.5f);
            Gizmos.DrawCube(this.transform.position + this.targetMoveOffset, new Vector3(0.25f, 0.25f, 0.25f));
        }
    }
    public virtual void Main()
    {
    }
}
