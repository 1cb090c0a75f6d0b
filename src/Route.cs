/*
 * Draws in the editor a cubic Bezier curve from four control transforms as a row of spheres, plus
 * the two handle lines.
 */
using UnityEngine;

public class Route : MonoBehaviour
{
    [SerializeField] Transform[] controlPoints; // 4 control points to create a bezier curve
    Vector3 gizmosPosition;

    void OnDrawGizmos()
    {
        for (float t = 0f; t <= 1; t += 0.03f)
        {
            // Cubic Bezier formula, so controlPoints needs at least four entries; t steps by 0.03,
            // giving about 34 samples.
            gizmosPosition = Mathf.Pow(1f - t, 3f) * controlPoints[0].position +
                3 * Mathf.Pow(1 - t, 2) * t * controlPoints[1].position +
                3 * (1 - t) * Mathf.Pow(t, 2) * controlPoints[2].position +
                Mathf.Pow(t, 3) * controlPoints[3].position;
            Gizmos.DrawSphere(gizmosPosition, 0.25f);

        }
        Gizmos.DrawLine(controlPoints[0].position, controlPoints[1].position);
        Gizmos.DrawLine(controlPoints[2].position, controlPoints[3].position);
    }
}
