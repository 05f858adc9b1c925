namespace Crystal
{
/// <summary>
/// What every capture component offers.
/// </summary>
public interface ICapture
{
	bool IsCapturing { get; }
	void Activate();
	void Deactivate();
	void Clear();
}
}
