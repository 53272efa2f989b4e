/// <summary>
/// A popup that tells its owner when it closes.
/// </summary>
public interface IDestroyingDelegate
{
	Callback onDestroy { get; set; }
}
