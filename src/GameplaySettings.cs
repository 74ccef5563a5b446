/*
 * Static read-only tuning values shared across gameplay: screen width and unit scale, block
 * height, how block debris is split and thrown, starting coins, balcony distance and floor limits,
 * and a coin bag amount.
 */
using UnityEngine;

public class GameplaySettings
{

    public static readonly float ScreenPixelWidth = 106f;
    public static readonly float PixelScale = 0.1F;
    public static readonly float BlockHeight = 26F;

    public static readonly int BlockPiecesTotal = 16;
    public static readonly int BlockPiecesRemain = 6;
    public static readonly float BlockPieceMass = 5F;
    public static readonly float BlockPieceGravityScale = 5F;
    public static readonly float BlockPieceForce = 55F;
    public static readonly float BlockPieceRotationSpeed = 250f;

    public static readonly int StartingCoinsBalance = 10;
    public static readonly int MaxDistanceWithoutBalconies = 7;
    public static readonly int FloorsNumber = 12;

    public static readonly int CoinsBag = 10000;
}
