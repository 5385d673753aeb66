/*
 * Sent under "levelComplete" by the base constructor first; afterwards, for arcade levels 1 to 48,
 * Playtomic metrics are logged.
 */
using UnityEngine;

[System.Serializable]
public class MessageLevelComplete : Message {
    public MessageLevelComplete() : base("levelComplete") {
        if (GameData.nArcadeLevel > 0 && GameData.nArcadeLevel <= 48) {
            // "Unique Played Level" is counted only while the stored move count for this level is
            // still 0.
            if (GameData.nMoves[GameData.nArcadeLevel] == 0 || GameData.nMoves[GameData.nArcadeLevel] == 0) {
                Playtomic.Log.LevelCounterMetric("Unique Played Level",GameData.nArcadeLevel);
            }
            Playtomic.Log.LevelCounterMetric(("Moves Taken " + GameData.nArcadeLevel),LawnMowerStats.nTotalMoves);
            Playtomic.Log.LevelCounterMetric("Completed Level",GameData.nArcadeLevel);
            // Whole seconds since the level started, truncated, so 12.9 seconds logs 12.
            int nTime = ((int) (Time.time - GameData.nLevelStartTime));
            Playtomic.Log.LevelAverageMetric("Time to Complete Level",GameData.nArcadeLevel,nTime);
        }
    }
}
