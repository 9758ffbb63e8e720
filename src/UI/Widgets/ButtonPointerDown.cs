using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>A bar that reports where it was pressed (a slider's track: a press moves the handle there).</summary>
public class ButtonPointerDown : MonoBehaviour, IPointerDownHandler
{
    public Action<PointerEventData> onPointDown;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (onPointDown != null)
        {
            onPointDown(eventData);
        }
    }
}
