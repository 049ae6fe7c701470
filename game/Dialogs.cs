/// <summary>
/// Four dialog values: Success, Crashed, TimeOver and Paused, in that order.
/// </summary>
public enum Dialogs
{
	Success,
	Crashed,
	TimeOver,
	Paused
}
