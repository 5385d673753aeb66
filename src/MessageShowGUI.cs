/*
 * Sent under "showGUI" with a game state number and a show-or-hide text, copied unchanged.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MessageShowGUI : Message {
    public String sShowOrHide;
    public int nGameState;
    public MessageShowGUI(int gameState, String showOrHide) : base("showGUI") {
        nGameState = gameState;
        sShowOrHide = showOrHide;
    }
}
