/// <summary>
/// A callback type that receives an Event wrapping a TData payload.
/// </summary>
public delegate void EventDelegate<TData>(Event<TData> data);

public struct Event<TData>
{
	public TData data;
}
