using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Loops a tutorial animation. A right-click during the interactive window shows speech and then
/// advances the help content.
/// </summary>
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
		// Clicks count only inside the 6 s interactive window, and only with the right button.
		if (this.interactable && eventData.button == PointerEventData.InputButton.Right)
		{
			// This also stops the Show loop, so the animation cycle ends after the first accepted
			// click.
			base.StopAllCoroutines();
			base.StartCoroutine(this.ShowSpeech());
		}
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		// Tracked so that Show can switch to the question cursor when the window opens under a
		// resting pointer.
		this.overButton = true;
		if (this.interactable)
		{
			CreateCursor(this.cursorQuestionSprite);
		}
		else
		{
			CreateCursor(this.cursorHandSprite);
		}
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		this.overButton = false;
		CreateCursor(this.cursorHandSprite);
	}

	private void OnEnable()
	{
		this.speech.SetActive(false);
		CreateCursor(this.cursorHandSprite);
		base.StartCoroutine(this.Show());
	}

	private void OnDisable()
	{
		this.speech.SetActive(false);
		// OnEnable starts Show again, so disabling and re-enabling restarts the cycle from the
		// non-interactive part.
		base.StopAllCoroutines();
		CreateCursor(this.cursorHandSprite);
	}

	private IEnumerator Show()
	{
		// Each cycle lasts 10.5 s: 4.5 s non-interactive, then 6 s interactive.
		for (;;)
		{
			CreateCursor(this.cursorHandSprite);
			this.interactable = false;
			this.animator.SetTrigger("StartTutorial");
			yield return new WaitForSeconds(4.5f);
			this.interactable = true;
			if (this.overButton)
			{
				CreateCursor(this.cursorQuestionSprite);
			}
			yield return new WaitForSeconds(6f);
		}
		yield break;
	}

	private IEnumerator ShowSpeech()
	{
		this.speech.SetActive(true);
		yield return new WaitForSeconds(2f);
		this.helpController.ShowNextContent(-1);
		yield break;
	}

	/// <summary>
	/// Copies the sprite's rect into a standalone texture, because SetCursor takes a whole texture.
	/// The source texture must be readable or GetPixels throws. The hotspot is at the texture
	/// origin.
	/// </summary>
	public void CreateCursor(Sprite sprite)
	{
		Sprite sprite2 = sprite;
		Texture2D texture2D = new Texture2D((int)sprite2.textureRect.width, (int)sprite2.textureRect.height);
		Color[] pixels = sprite2.texture.GetPixels((int)sprite2.textureRect.x, (int)sprite2.textureRect.y, (int)sprite2.textureRect.width, (int)sprite2.textureRect.height);
		texture2D.SetPixels(pixels);
		texture2D.Apply();
		Cursor.visible = true;
		Cursor.SetCursor(texture2D, Vector2.zero, CursorMode.Auto);
		// The texture made for the cursor before is shown no more.
		if (this.cursorTexture != null)
		{
			UnityEngine.Object.Destroy(this.cursorTexture);
		}
		this.cursorTexture = texture2D;
	}
}
