/*
 * Turns 2D trigger overlaps into UI hover effects. Entering a collider fires the pointer-enter
 * entries of an EventTrigger on it or its children. It also gives a CrossOutButton an opaque white
 * normal colour. Exiting fires pointer exit and makes that colour fully transparent again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CustomGamepadCursor : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        EventTrigger eventTrigger = collision.GetComponentInChildren<EventTrigger>();
        if (eventTrigger != null)
            eventTrigger.OnPointerEnter(null);

        CrossOutButton crossOutButton = collision.GetComponentInChildren<CrossOutButton>();
        if (crossOutButton != null)
        {
            // ColorBlock is a struct, so it must be copied, edited and assigned back for the
            // change to take effect.
            ColorBlock buttonColors = crossOutButton.button.colors;
            buttonColors.normalColor = Color.white;
            crossOutButton.button.colors = buttonColors;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        EventTrigger eventTrigger = collision.GetComponentInChildren<EventTrigger>();
        if (eventTrigger != null)
            eventTrigger.OnPointerExit(null);

        CrossOutButton crossOutButton = collision.GetComponentInChildren<CrossOutButton>();
        if (crossOutButton != null)
        {
            ColorBlock buttonColors = crossOutButton.button.colors;
            buttonColors.normalColor = new Color(1f, 1f, 1f, 0f);
            crossOutButton.button.colors = buttonColors;
        }
    }
}
