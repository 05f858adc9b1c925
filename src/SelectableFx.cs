/*
 * Moves a button's icon down while it is held and plays a release sound, but only while the
 * attached Selectable is interactable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Crystal;

public class SelectableFx : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
	[SerializeField]
	private RectTransform TfmIcon;
	private Selectable Selector;

	/// <summary>
	/// The value is negative, so the icon moves down. An icon 100 units high shifts by 5.
	/// </summary>
	private const float ShiftPct = -0.05f; // Percent of total icon size to shift

	private bool IsDown;

	private AudioSource AudSrc;

	private void Awake()
	{
		Selector = GetComponent<Selectable>();

		// Each button gets its own audio source, routed to the UI mixer group.
		AudSrc = gameObject.AddComponent<AudioSource>();
		AudSrc.playOnAwake = false;
		AudSrc.outputAudioMixerGroup = AudioBank.Get.GrpUI;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if(Selector.IsInteractable())
		{
			IsDown = true;
			ShiftIcon(IsDown);
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if(Selector.IsInteractable())
		{
			IsDown = false;
			ShiftIcon(IsDown);

			// The sound plays only when the pointer is released over this same object, not after
			// dragging off it.
			if(eventData.hovered.Contains(gameObject))
			{
				PlaySfx(false);
			}
		}
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		// Re-entering while the button is still held restores the pressed offset, while leaving
		// always resets it.
		ShiftIcon(IsDown);
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		ShiftIcon(false);
	}

	private void ShiftIcon(bool down)
	{
		if(down)
		{
			TfmIcon.anchoredPosition = new Vector2(0f, ShiftPct * TfmIcon.rect.height);
		}
		else
		{
			TfmIcon.anchoredPosition = Vector2.zero;
		}
	}

	private void PlaySfx(bool down)
	{
		if(down)
		{
			AudioWrap.Play(AudCat.Sfx, AudSrc, AudioBank.Get.ButtonDown);
		}
		else
		{
			AudioWrap.Play(AudCat.Sfx, AudSrc, AudioBank.Get.ButtonUp);
		}
	}
}
