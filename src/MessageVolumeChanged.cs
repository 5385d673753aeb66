/// <summary>
/// Sent under "volumeChanged"; it carries no data of its own.
/// </summary>
[System.Serializable]
public class MessageVolumeChanged : Message {
    public MessageVolumeChanged() : base("volumeChanged") {
    }
}
