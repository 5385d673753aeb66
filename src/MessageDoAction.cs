/*
 * Sent under "doAction", carrying the action number nAction as given.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MessageDoAction : Message {
    public int nAction;
    public MessageDoAction(int x) : base("doAction") {
        nAction = x;
    }
}
