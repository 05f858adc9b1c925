/*
 * Quit confirmation: Activate quits the app, Deactivate just closes the menu.
 */
using UnityEngine;

public class QuitMenu : BackMenu
{
	public void Activate()
	{
		Crystal.Util.Quit();
	}

	public void Deactivate()
	{
		Destroy(gameObject);
	}
}
