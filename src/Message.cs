using UnityEngine;
using System;
using UnityScript.Lang;

[System.Serializable]
public class Message {
    public String listenerType;
    public String functionName;
    public Message(String type) {
        listenerType = type;
        // "_" plus the class name after seven characters: MessageDropTiles gives "_DropTiles".
        functionName = ("_" + UnityRuntimeServices.GetTypeOf(this).ToString().Substring(7));
        // Send runs before any subclass constructor body assigns its fields.
        Messenger.instance.Send(this);
    }
}
