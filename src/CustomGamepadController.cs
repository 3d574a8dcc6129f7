/*
 * Drives an on-screen cursor with gamepad or keyboard axes, and only while AC's input method is
 * KeyboardOrController and the cursor is visible. Each frame the cursor moves, is clamped to
 * cursonMoveZone, and keeps EventSystem selection on a placeholder button. On InteractionA, it
 * raycasts the UI at the cursor tip and activates the first Button, Toggle, Slider or Dropdown
 * found, in that order. It also scrolls the resolution dropdown list and lifts that list's canvas
 * above other canvases.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CustomGamepadController : Singleton<CustomGamepadController>
{
    //Cursor
    [SerializeField] private Image              cursorView;
    [SerializeField] private Collider2D         trigger2D;
    [SerializeField] private Sprite             cursorSprite;
    [SerializeField] private List<Sprite>       cursorSprites;
    [SerializeField] private Button             emptyButton;
    /// <summary>
    /// Its rect sets the clamp limits: half its width and height either side of zero in local
    /// space.
    /// </summary>
    [SerializeField] private RectTransform      cursonMoveZone;

    private void Awake()
    {
        cursorView.transform.position = Vector3.zero;
        Hide();
    }

    public void Show()
    {
        if (AC.KickStarter.settingsManager.inputMethod == AC.InputMethod.KeyboardOrController)
        {
            Cursor.visible = false;
            // A cursor that is already visible keeps its position. A newly shown one starts at (0,
            // -150).
            if (!IsVisible())
                cursorView.transform.localPosition = new Vector3(0, -150, 0);
            
            DeselectAll();

            CreateCursor();
            cursorView.gameObject.SetActive(true);
        }
    }

    public void Hide()
    {
        cursorView.gameObject.SetActive(false);
        Cursor.lockState = CursorLockMode.None;
    }

    public bool IsVisible()
    {
        return cursorView.gameObject.activeInHierarchy;
    }

    private void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            // A child Canvas under the resolutions dropdown only exists while its list is open. It
            // is lifted to order 50, and any canvas at 29999 drops to 19, below it.
            Canvas canvas = PausePanel.instance.resolutionsDropDown.GetComponentInChildren<Canvas>();
            if (canvas != null)
            {
                canvas.sortingOrder = 50;
                foreach (Canvas canv in FindObjectsOfType<Canvas>())
                    if (canv.sortingOrder == 29999)
                    {
                        canv.sortingOrder = 19;
                    }
            }
        }

        if (AC.KickStarter.settingsManager.inputMethod == AC.InputMethod.KeyboardOrController && IsVisible())
        {
            DeselectAll();

            // The step is per frame and scaled by screen size. For example, axis 1,
            // cursorMoveSpeed 2 and width 1920 give 1 × 2 / 1920 × 5000 ≈ 5.2 units.
            Vector3 newPos = cursorView.transform.localPosition + new Vector3(Input.GetAxis("CursorHorizontal") * AC.KickStarter.playerInput.cursorMoveSpeed / Screen.width * 5000, Input.GetAxis("CursorVertical") * AC.KickStarter.playerInput.cursorMoveSpeed / Screen.height * 5000, 0f);

            // Only when the main axes produce no movement are the fine axes used, at one tenth of
            // the step.
            if(newPos == cursorView.transform.localPosition)
                newPos += new Vector3(0.1f * Input.GetAxis("CursorBitHorizontal") * AC.KickStarter.playerInput.cursorMoveSpeed / Screen.width * 5000, 0.1f * Input.GetAxis("CursorBitVertical") * AC.KickStarter.playerInput.cursorMoveSpeed / Screen.height * 5000, 0f);

            // For example, a zone 1920 wide limits x to the range −960 to 960.
            newPos.x = Mathf.Clamp(newPos.x, -cursonMoveZone.rect.width / 2, cursonMoveZone.rect.width / 2);
            newPos.y = Mathf.Clamp(newPos.y, -cursonMoveZone.rect.height / 2, cursonMoveZone.rect.height / 2);
            cursorView.transform.localPosition = newPos;

            if (Input.GetButtonDown("InteractionA"))
            {
                DeselectAll();

                PointerEventData pointer = new PointerEventData(EventSystem.current);
                // The ray is cast from the cursor's offset point, not its pivot, so clicks land
                // where the cursor sprite points.
                pointer.position = (Vector2)cursorView.transform.position + GetCursorOffset();
                List<RaycastResult> raycastResults = new List<RaycastResult>();
                EventSystem.current.RaycastAll(pointer, raycastResults);
                // Only the topmost hit is checked. Each handled control returns, which skips the
                // InteractionB and scrolling code for that frame.
                if (raycastResults.Count > 0)
                {
                    RaycastResult hit = raycastResults[0];
                    Button button = hit.gameObject.GetComponentInParent<Button>();
                    if (button != null)
                    {
                        button.onClick.Invoke();
                        return;
                    }

                    Toggle toggle = hit.gameObject.GetComponentInParent<Toggle>();
                    if (toggle != null)
                    {
                        toggle.isOn = !toggle.isOn;
                        toggle.onValueChanged.Invoke(toggle.isOn);
                        return;
                    }

                    Slider slider = hit.gameObject.GetComponentInParent<Slider>();
                    if (slider != null)
                    {
                        // The slider is treated as a bar of width sizeDelta.x centred on its
                        // position. The cursor's distance from the left edge becomes a fraction
                        // plus 0.05, scaled from zero to maxValue. For example, 150 along a
                        // 200-wide bar with maxValue 10 gives (0.75 + 0.05) × 10 = 8.
                        float range = slider.GetComponent<RectTransform>().sizeDelta.x;
                        Vector3 zero = slider.transform.position - new Vector3(range / 2f, 0f, 0f);
                        Vector3 cursor = cursorView.transform.position + (Vector3)GetCursorOffset();

                        float diff = cursor.x - zero.x;
                        float percent = diff / range + 0.05f;
                        slider.value = slider.maxValue * percent;
                        return;
                    }

                    Dropdown dropdownMenu = hit.gameObject.GetComponentInParent<Dropdown>();
                    if (dropdownMenu != null)
                    {
                        // The list canvas created by Show is raised the same way as for a mouse
                        // click above.
                        dropdownMenu.Show();

                        Canvas canvas = dropdownMenu.GetComponentInChildren<Canvas>();
                        if (canvas != null)
                        {
                            canvas.sortingOrder = 50;
                            foreach (Canvas canv in FindObjectsOfType<Canvas>())
                                if (canv.sortingOrder == 29999)
                                {
                                    canv.sortingOrder = 19;
                                }
                        }

                        return;
                    }
                }
            }

            if (Input.GetButtonDown("InteractionB"))
            {
                DeselectAll();
            }

            // Holding ScrollUp moves the list by Time.deltaTime per frame, clamped to 0–1, so one
            // second of holding covers the whole list.
            ScrollRect scrollRect = PausePanel.instance.resolutionsDropDown.GetComponentInChildren<ScrollRect>();
            if (scrollRect != null)
            {
                if (Input.GetAxis("ScrollUp") > 0)
                {
                    scrollRect.normalizedPosition = new Vector2(scrollRect.normalizedPosition.x, Mathf.Min(scrollRect.normalizedPosition.y + Time.deltaTime, 1f));
                }
                else if (Input.GetAxis("ScrollUp") < 0)
                {
                    scrollRect.normalizedPosition = new Vector2(scrollRect.normalizedPosition.x, Mathf.Max(scrollRect.normalizedPosition.y - Time.deltaTime, 0f));
                }
            }
        }
    }

    public void CreateCursor()
    {
        Cursor.lockState = CursorLockMode.Confined;

        Sprite sprite = cursorSprite;

        cursorView.sprite = sprite;
        // The cursor grows with PausePanel.CursorSizeIndex. For example, sprite bounds of 1×1 and
        // index 1 give 1 × 20 × 2 = 40 × 40.
        cursorView.rectTransform.sizeDelta = new Vector2(sprite.bounds.size.x * 20 * (PausePanel.CursorSizeIndex + 1), sprite.bounds.size.y * 20 * (PausePanel.CursorSizeIndex + 1));

        // The trigger collider is moved to the same point used for raycasts.
        trigger2D.offset = GetCursorOffset();
    }

    private Vector2 GetCursorOffset()
    {
        // This is half the width to the left and half the height up. For example, 40 × 40 gives
        // (−20, 20).
        return new Vector2(-cursorView.rectTransform.sizeDelta.x / 2f, cursorView.rectTransform.sizeDelta.y / 2f);
    }

    private void DeselectAll()
    {
        // Selecting a placeholder button takes EventSystem selection away from any real control,
        // so none of them stays highlighted.
        emptyButton.Select();
    }
}
