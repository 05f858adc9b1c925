using Crystal;
using UnityEngine;

public class ThemedAsset : MonoBehaviour
{
	protected string RscBase;

	/// <summary>
	/// The path is the base path plus the theme name, e.g. base "Props/Tree" with theme Desert
	/// gives "Props/TreeDesert".
	/// </summary>
	private string RscString { get { return RscBase + RscTheme; } }
	private ThemeRsc RscTheme;

	public GameObject ThemedMesh { get; protected set; }

	protected virtual void Awake()
	{
		LoadMesh();
	}

	/// <summary>
	/// If the resource is missing, ThemedMesh stays null. Subclasses that use it after base.Awake
	/// rely on RscBase being set.
	/// </summary>
	private void LoadMesh()
	{
		// Validate resource
		if (string.IsNullOrEmpty(RscBase))
		{
			LogWrap.LogError("Invalid resource string on " + name);
			return;
		}

		// Create themed instance
		GameObject pfb = GetPrefab();
		ThemedMesh = Instantiate(pfb, transform.position, transform.rotation);
		ThemedMesh.transform.SetParent(transform);
	}

	private GameObject GetPrefab()
	{
		GameObject pfb = null;

		// Force default if no theme because default is not split into separate resource
		RscTheme = Avatars.GetActiveDefinition().Theme;
		// Default prefabs are stored with the "Default" suffix, just like themed ones.
		if (RscTheme == ThemeRsc.Default)
		{
			pfb = Util.LoadResourceGO(RscString);
		}
		else
		{
			// If theme prefab found, use it, otherwise override to default to prevent infinite loop
			pfb = Resources.Load<GameObject>(RscString);
			// If a theme has no variant, the object falls back to the Default prefab and remembers
			// Default as its theme.
			if (pfb == null)
			{
				RscTheme = ThemeRsc.Default;
				pfb = Util.LoadResourceGO(RscBase + ThemeRsc.Default);
			}
		}

		return pfb;
	}
}
