/*
 * Row-major index helpers: GetLocation(7, 3) gives (row 2, column 1), and GetIndex(1, 2) with
 * dimension.x 3 gives 7.
 */
using UnityEngine;

internal static class JTUtil {

    public static Vector2 GetLocation (int index, int width) {
        int r = index / width;
        int c = index % width;

        return new Vector2(r, c);
    }

    public static int GetIndex(int x, int y, Vector2 dimension) {
        return y * (int)dimension.x + x;
    }
}
