/*
 * Holds the word wick, the scene GUI manager, and fixed tile size and offset constants.
 */
using UnityEngine;

public class BattleControllerUIInfo
{
    public WordWick wordWick;
    public NGUISceneManager guiManager;

    public const int kTileWidth = 1;
    public const int kTileHeight = 1;
    public const int kOffsetX = 0;
    public const int kOffsetY = 0;
}
