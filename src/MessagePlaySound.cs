/*
 * Sent under "playSound" with a sound name; Spawner sends "StopAll".
 */
using System;

[System.Serializable]
public class MessagePlaySound : Message {
    public String sSoundName;
    public MessagePlaySound(String sString) : base("playSound") {
        sSoundName = sString;
    }
}
