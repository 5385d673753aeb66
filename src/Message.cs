/*
 * Base message: constructing one names its handler from the type, MessageDropTiles giving
 * "_DropTiles", and sends it.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Message {
    public String listenerType;
    public String functionName;
    public Message(String type) {
        listenerType = type;
        functionName = ("_" + GetType().ToString().Substring(7));
        Messenger.instance.Send(this);
    }
}
