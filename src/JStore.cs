/// <summary>
/// Set before the Store scene loads; the store scene reads it.
/// </summary>
public class JStore {
	public static int store;
}
