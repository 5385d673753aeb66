/// <summary>
/// Sent under "zoomCamera"; it carries no data of its own.
/// </summary>
[System.Serializable]
public class MessageZoomCamera : Message {
    public MessageZoomCamera() : base("zoomCamera") {
    }
}
