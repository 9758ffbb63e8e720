/*
 * Spins the object one degree around Z each frame in rotateSpace.
 */
using UnityEngine;

public class UIRotate : MonoBehaviour
{
    public UIRotate()
    {
    }

    private void Update()
    {
        transform.Rotate(new Vector3(0f, 0f, 1f), rotateSpace);
    }

    public Space rotateSpace;
}
