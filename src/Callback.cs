/// <summary>
/// A callback with no arguments; popups' onDestroy and the spawner's onFinished use it.
/// </summary>
public delegate void Callback();
