/*
 * Turns this object in the 2D plane to face the origin, at Start and whenever Levels raises
 * LookAtOrigin. It then compares distances to the origin: if the object is farther from it than
 * the lookAtBall marker, it rotates a further 180°.
 */
using UnityEngine;

public class PositionLookAtOrigin : MonoBehaviour
{
    public Transform origin;
    public Transform lookAtBall;

    private void OnEnable()
    {
        Levels.LookAtOrigin += LookAtOrigin;
    }

    private void OnDisable()
    {
        Levels.LookAtOrigin -= LookAtOrigin;
    }

    private void Start()
    {
        LookAtOrigin();
    }

    public void LookAtOrigin()
    {
        Quaternion rotation = Quaternion.LookRotation(origin.transform.position - transform.position, transform.TransformDirection(Vector3.up));
        // Only the z and w components are kept, so the rotation stays about the z axis.
        transform.rotation = new Quaternion(0, 0, rotation.z, rotation.w);
        Vector2 v2Origin = new Vector2(origin.position.x - transform.position.x, origin.position.y - transform.position.y);
        Vector2 v2LookAtBall = new Vector2(origin.position.x - lookAtBall.position.x, origin.position.y - lookAtBall.position.y);
        // Squared lengths are compared, which avoids square roots and gives the same ordering.
        if (v2Origin.sqrMagnitude > v2LookAtBall.sqrMagnitude)
        {
            transform.Rotate(0, 0, 180f);
        }

    }
}
