/*
 * Sent under "fadeDPad"; it carries no data of its own.
 */
using System;

[System.Serializable]
public class MessageFadeDPad : Message {
    public MessageFadeDPad() : base("fadeDPad") {
    }
}
