/*
 * Shares a captured animation. While open, the menu loops the capture frames as a preview, waits
 * for capturing and GIF rendering to finish, and then tweens in the share button. On Android,
 * iPhone and the standalone editor the GIF file is shared natively. Elsewhere it is uploaded to
 * Giphy and the returned link is shared, and a link already held is reused. Closing sets
 * IsTweeningOut, which ends the preview loop, and calls Giphy.Stop.
 */
using System.Collections;
using Crystal;
using UnityEngine;
using UnityEngine.UI;

public class ShareMenu : BackMenu
{
	[SerializeField] private RawImage CapPreview;
	[SerializeField] private TweenCollection TweenCol;
	[SerializeField] private Slider SldRender;
	[SerializeField] private Slider SldUpload;
	[SerializeField] private Text TxtWait;
	[SerializeField] private Button BtnShare;
	[SerializeField] private TweenCollection TwnShare;
	[SerializeField] private TweenCollection TwnUpload;
	[SerializeField] private TweenCollection TwnGiphy;

	private CaptureAnim CapAnim;
	private bool IsTweeningOut;

	private const string ShareSubj = "Oopstacles";
	private const string ShareTags = "oopstacles,ixberex";
	private const string WebLink = "http://oopstacles.example";

	private string ShareMsg
	{
		get {
			return Loc.Get("Oops") + " @ixberexgames #oopstacles ";
		}
	}

	protected override void Awake()
	{
		base.Awake();

		CapAnim = GameObject.FindWithTag("KnockoutCamera").GetComponent<CaptureAnim>();
		CapPreview.color = Color.white;
		// The first frame is shown at once, before the preview loop starts after the tween in.
		CapPreview.texture = CapAnim.Textures[0];
	}

	public void Deactivate()
	{
		Destroy(gameObject);
	}

	private IEnumerator Start()
	{
		// Wait for the menu to finish tweening in
		yield return new WaitForSeconds(TweenCol.GetMaxInTime());

		// Start and wait for cap to render and save before checking it
		StartCoroutine(AnimatePreview());

		// A Progress below 1 takes the wait, save and render path; otherwise sharing is offered
		// immediately.
		if (CapAnim.Progress < 1.0f) {
			StartCoroutine(WaitToShare());
		} else {
			ReadyToShare();
		}
	}

	private void OnApplicationPause(bool isPaused)
	{
		// Leaving the app mid-upload closes the menu.
		if (isPaused && Giphy.IsUploading) {
			ClkClose();
		}
	}

	private IEnumerator AnimatePreview()
	{
		int i = 0;
		while (!IsTweeningOut) {
			// Wrapping to frame 0 makes the preview loop; frame 0 waits GetFirstInterval, every
			// other frame waits GetInterval.
			if (i >= CapAnim.Textures.Length) i = 0;
			CapPreview.texture = CapAnim.Textures[i];
			if (i == 0) {
				yield return new WaitForSeconds(CapAnim.GetFirstInterval());
			} else {
				yield return new WaitForSeconds(CapAnim.GetInterval());
			}
			i++;
		}
	}

	private IEnumerator WaitToShare()
	{
		while (CapAnim.IsCapturing) {
			yield return null;
		}

		CapAnim.SaveToGif();

		while (CapAnim.IsRendering) {
			yield return null;
			// Eases the slider toward Progress by 2×deltaTime of the gap each frame, so at 60 fps
			// it closes about 3% per frame.
			SldRender.value = Mathf.Lerp(SldRender.value, CapAnim.Progress,
					Time.deltaTime * 2.0f);
		}

		ReadyToShare();
	}

	private void ReadyToShare()
	{
		SldRender.value = 1.0f;
		TxtWait.gameObject.SetActive(false);

		if (CanNativeShare()) {
			TwnShare.RunTweenIns();
		}
	}

	public void ClkClose()
	{
		if (!IsTweeningOut) {	// Prevent repeat key presses
			IsTweeningOut = true;
			TweenCol.RunTweenOuts();
			Giphy.Stop();
		}
	}

	public void ClkShare()
	{
		if (CanNativeShare()) {
			NativeShare.Share(ShareMsg, CapAnim.FilePath, "image/gif", WebLink, ShareSubj);
			EventManager.FireShareSocial();
		} else {
			StartCoroutine(WaitForUpload());
		}
	}

	private IEnumerator WaitForUpload()
	{
		// With no Giphy link yet an upload is started, and the share button stays disabled until
		// it ends.
		if (string.IsNullOrEmpty(Giphy.Link)) {
			StartCoroutine(Giphy.Upload(CapAnim.FilePath, "image/gif", ShareTags, UploadComplete));
			BtnShare.interactable = false;
			TwnUpload.RunTweenIns();
			TwnGiphy.RunTweenIns();
			while (Giphy.IsUploading) {
				yield return null;
				SldUpload.value = Mathf.Lerp(SldUpload.value, Giphy.Progress,
					Time.deltaTime * 2.0f);
			}
			SldUpload.value = Giphy.Progress;		// Make sure it fills
			TwnUpload.RunTweenOuts();
			BtnShare.interactable = true;
		} else {
			UploadComplete(Giphy.Link);
		}
	}

	private void UploadComplete(string linkPage)
	{
		// The link share passes no file or MIME type, only the page link.
		NativeShare.Share(ShareMsg, null, null, linkPage, ShareSubj);
		EventManager.FireShareSocial();
	}

	/// <summary>
	/// Returns true about half the time.
	/// </summary>
	public static bool IsAvailable()
	{
		// Only allow sharing on some random chance
		return Random.Range(0.0f, 1.0f) <= 0.5f;
	}

	private static bool CanNativeShare()
	{
		return
			Application.platform == RuntimePlatform.Android ||
			Application.platform == RuntimePlatform.IPhonePlayer ||
			Util.IsStandaloneEditor();
	}
}
