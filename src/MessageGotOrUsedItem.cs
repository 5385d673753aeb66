/*
 * Sent under "gotOrUsedItem", carrying the given text in sTag.
 */
using System;

[System.Serializable]
public class MessageGotOrUsedItem : Message {
    public String sTag;
    public MessageGotOrUsedItem(String sString) : base("gotOrUsedItem") {
        sTag = sString;
    }
}
