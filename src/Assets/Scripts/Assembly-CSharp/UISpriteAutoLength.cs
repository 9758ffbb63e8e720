/*
 * Each frame, sets Y scale to X scale times height over width. A screen 1080 high and 1920 wide
 * with X scale 1 gives 0.5625.
 */
using UnityEngine;

public class UISpriteAutoLength : MonoBehaviour
{
    public UISpriteAutoLength()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
        transform.localScale = new Vector3(transform.localScale.x, (float)Screen.height / (float)Screen.width * transform.localScale.x, transform.localScale.z);
    }
}
