/*
 * Holds serialized references to a close mask, a button template and a content transform; Start
 * and Update are empty.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIDropDownList : MonoBehaviour
{
	[SerializeField]
	private Button mCloseMask;

	[SerializeField]
	private GameObject mButtonTemplate;

	[SerializeField]
	private Transform mButtonContent;

    // UnityEngine.MonoBehaviour
    private void Start()
    {
    }

    private void Update()
    {
    }
}
