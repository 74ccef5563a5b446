/*
 * Random helpers plus grid math that lays out a square count of pieces in row-major order,
 * returned as an immutable Point.
 */
using UnityEngine;

public class MathHelper
{

    public static bool RandomBool
    {
        get { return Random.value > 0.5f; }
    }

    public static int RandomDirection
    {
        get { return RandomBool ? 1 : -1; }
    }

    public static int NumberOfSides(int totalPieces)
    {
        // Rounds the square root, so 16 gives 4 and 10 gives 3.
        return Mathf.RoundToInt(Mathf.Sqrt(totalPieces));
    }

    public static Point PieceLocation(int totalPieces, int pieceID)
    {
        int numberOfSides = NumberOfSides(totalPieces);

        // Row-major: with 16 pieces, ID 6 gives y = 1 and x = 6 - 4 = 2.
        int y = Mathf.FloorToInt((float)pieceID / numberOfSides);
        int x = pieceID - (y * numberOfSides);

        Point p = new Point(x, y);

        return p;
    }

}
public class Point
{
    int _x;
    int _y;

    public Point(int nx, int ny)
    {
        _x = nx;
        _y = ny;
    }

    public int x
    {
        get { return _x; }
    }

    public int y
    {
        get { return _y; }
    }
    
}
