/// <summary>
/// Route direction enum whose only value is Unknown.
/// </summary>
public enum RouteDirection {
	Unknown
}
