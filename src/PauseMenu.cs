/// <summary>
/// Back-navigable pause menu whose one button fires the unpause event.
/// </summary>
public class PauseMenu : BackMenu
{
	public void ClkUnpause()
	{
		EventManager.FireUnpause(new UnpauseEventArgs());
	}
}
