/*
 * Draws an editor gizmo: a colored line from the object to a local-space point, ending in a wire
 * sphere.
 */
using UnityEngine;

public class HelperTransformArrow : MonoBehaviour
{
    public Vector3 vector;
    public Color color;
    public float pointSize;

    void Start()
    {

    }

    void Update()
    {

    }

    void OnDrawGizmos()
    {
        // TransformPoint applies the object's position, rotation and scale to vector.
        Vector3 pointVector = transform.TransformPoint(vector);

        Gizmos.color = color;
        Gizmos.DrawLine(transform.position, pointVector);
        Gizmos.DrawWireSphere(pointVector, pointSize);
    }
}
