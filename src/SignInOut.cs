using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Crystal;

public class SignInOut : MonoBehaviour
{
	[SerializeField]
	private Button BtnSign;
	[SerializeField]
	private Image ImgSign;
	[SerializeField]
	private LocText LocSign;
	/// <summary>
	/// AOS has a different icon
	/// </summary>
	[SerializeField]
	private Sprite SprAos;

	private const string KeySignIn = "SignIn";
	private const string KeySignOut = "SignOut";
	private const string KeyWait = "Wait";

	/// <summary>
	/// LockTimeShort is public and is not used in this class.
	/// </summary>
	public const float LockTimeLong = 3f;
	public const float LockTimeShort = 0.333f;

	private void Start()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			ImgSign.sprite = SprAos;
		}

		Refresh();
	}

	/// <summary>
	/// Checks if logged in or not
	/// </summary>
	private void Refresh()
	{
		// There is no sign out on iOS/Game Center. We don't actually enable the button at all for this reason
		if(!SocialManager.IsSupported)
		{
			// The button is removed where social features are unsupported, and on iOS once signed
			// in.
			Destroy(gameObject);
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer && SocialManager.IsAuth)
		{
			Destroy(gameObject);
		}
		else
		{
			// If authenticated, the icon should offer a sign out. And vice versa
			LocSign.SetKey(SocialManager.IsAuth ? KeySignOut : KeySignIn);
		}
	}

	public void ClkSign()
	{
		// Ensure no spam
		BtnSign.interactable = false;

		// The current label key decides the action. Any key other than SignIn, including Wait,
		// signs out.
		if(LocSign.GetKey().Equals(KeySignIn))
		{
			SocialManager.Authenticate();
		}
		else
		{
			SocialManager.Signout();
		}

		StartCoroutine(WaitToRefresh(LockTimeLong));
	}

	private IEnumerator WaitToRefresh(float timer)
	{
		// The Wait label holds for the whole lock period. Refresh then sets the real key.
		LocSign.SetKey(KeyWait);

		yield return new WaitForSeconds(timer);

		Refresh();
		BtnSign.interactable = true;
	}
}
