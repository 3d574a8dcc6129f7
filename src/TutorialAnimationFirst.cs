/*
 * Loops a tutorial animation and lets a right click on this UI element show a speech bubble, then
 * advance the help controller. Each 10.5 s cycle starts with 4.5 s when clicks are ignored and the
 * hand cursor shows, then 6 s when hovering shows the question cursor. Cursor textures are rebuilt
 * from sprites, with one kept alive.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class TutorialAnimationFirst : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
	[SerializeField]
	private HelpMessageController helpController;
	[SerializeField]
	private Animator animator;
	[SerializeField]
	private GameObject speech;
	[SerializeField]
	private Sprite cursorHandSprite;
	[SerializeField]
	private Sprite cursorQuestionSprite;
	private bool interactable;
	private bool overButton;
	private Texture2D cursorTexture;

	public void OnPointerClick(PointerEventData eventData)
	{
		if (interactable && eventData.button == PointerEventData.InputButton.Right)
		{
			// Also ends the Show loop, so interactable stays true and the animation stops
			// repeating.
			StopAllCoroutines();
			StartCoroutine(ShowSpeech());
		}
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		// Lets Show swap in the question cursor when the phase turns interactable mid-hover.
		overButton = true;
		if (interactable)
		{
			CreateCursor(cursorQuestionSprite);
		}
		else
		{
			CreateCursor(cursorHandSprite);
		}
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		overButton = false;
		CreateCursor(cursorHandSprite);
	}

	private void OnEnable()
	{
		speech.SetActive(false);
		CreateCursor(cursorHandSprite);
		StartCoroutine(Show());
	}

	private void OnDisable()
	{
		speech.SetActive(false);
		StopAllCoroutines();
		CreateCursor(cursorHandSprite);
	}

	private IEnumerator Show()
	{
		while (true)
		{
			CreateCursor(cursorHandSprite);
			interactable = false;
			animator.SetTrigger("StartTutorial");
			yield return new WaitForSeconds(4.5f);
			interactable = true;
			if (overButton)
			{
				CreateCursor(cursorQuestionSprite);
			}
			yield return new WaitForSeconds(6f);
		}
	}

	private IEnumerator ShowSpeech()
	{
		speech.SetActive(true);
		yield return new WaitForSeconds(2f);
		// Runs 2 s after the bubble appears, unless another click restarts the wait.
		helpController.ShowNextContent(-1);
	}

	public void CreateCursor(Sprite sprite)
	{
		Texture2D texture = new Texture2D((int)sprite.textureRect.width, (int)sprite.textureRect.height);
		// GetPixels copies only the sprite's rect, and the texture must be CPU-readable.
		Color[] pixels = sprite.texture.GetPixels((int)sprite.textureRect.x, (int)sprite.textureRect.y, (int)sprite.textureRect.width, (int)sprite.textureRect.height);
		texture.SetPixels(pixels);
		texture.Apply();
		Cursor.visible = true;
		// A zero hotspot puts the cursor's click point at its top-left corner.
		Cursor.SetCursor(texture, Vector2.zero, CursorMode.Auto);
		// The texture made for the cursor before is shown no more.
		if (cursorTexture != null)
		{
			Destroy(cursorTexture);
		}
		cursorTexture = texture;
	}
}
