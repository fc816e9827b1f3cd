/// <summary>
/// Handed from the main screen overlay to the parents page. It has no members.
/// </summary>
public interface IMainScreenOverlayConnector {
}
