/*
 * Static geometry helpers that turn sprite renderers or 2D colliders into world-space corner sets
 * and merge those into one axis-aligned Bounds. Each merge keeps running per-axis minimum and
 * maximum values seeded with float sentinels, skips disabled components, and builds the result by
 * encapsulating the maximum into a zero box at the minimum. The empty cases differ: a null
 * transform gives zero bounds at the origin, a transform with nothing found gives zero bounds at
 * its own position, and the collider-array overload falls back to the origin.
 */
using UnityEngine;

public class JTMath {

    /// <summary>
    /// The corners of the world-space bounds, in the order bottom-left, top-left, top-right,
    /// bottom-right. With size (2, 1) centred at (2, 3), the corners are (1, 2.5), (1, 3.5),
    /// (3, 3.5), (3, 2.5).
    /// </summary>
    public static Vector3[] GetWorldCorners (SpriteRenderer sprite) {
        Vector3[] corners = new Vector3[4];

        // With a zero pivot both adjusted sizes are 0, so the box runs from bounds.min to
        // bounds.max. A pivot of p would shift it by -p * size.
        Vector2 myPivot = new Vector2 (0, 0);

        float adjustedSizeX = -myPivot.x * sprite.bounds.size.x;
        float adjustedSizeY = -myPivot.y * sprite.bounds.size.y;

        float right = adjustedSizeX + sprite.bounds.size.x;
        float top = adjustedSizeY + sprite.bounds.size.y;

        Vector3 min = sprite.bounds.min;

        // All four corners share bounds.min.z, since every offset adds 0 on z, so they lie in the
        // box's near face.
        corners[0] = min + new Vector3 (adjustedSizeX, adjustedSizeY, 0f);
        corners[1] = min + new Vector3 (adjustedSizeX, top, 0f);
        corners[2] = min + new Vector3 (right, top, 0f);
        corners[3] = min + new Vector3 (right, adjustedSizeY, 0f);

        return corners;
    }

    /// <summary>
    /// Same corners, in the same order, as GetWorldCorners, but taken from the collider's world
    /// bounds.
    /// </summary>
    public static Vector3[] GetColliderWorldCorners (Collider2D collider) {
        Vector3[] corners = new Vector3[4];

        Vector2 myPivot = new Vector2 (0, 0);

        float adjustedSizeX = -myPivot.x * collider.bounds.size.x;
        float adjustedSizeY = -myPivot.y * collider.bounds.size.y;

        float right = adjustedSizeX + collider.bounds.size.x;
        float top = adjustedSizeY + collider.bounds.size.y;

        Vector3 min = collider.bounds.min;

        corners[0] = min + new Vector3 (adjustedSizeX, adjustedSizeY, 0f);
        corners[1] = min + new Vector3 (adjustedSizeX, top, 0f);
        corners[2] = min + new Vector3 (right, top, 0f);
        corners[3] = min + new Vector3 (right, adjustedSizeY, 0f);

        return corners;
    }

    public static Bounds CalculateAbsoluteWidgetBounds (Transform trans) {
        if (trans != null) {
            // Includes renderers on trans itself as well as on its descendants.
            SpriteRenderer[] sprites = trans.GetComponentsInChildren<SpriteRenderer> ();

            // No valid sprites found
            if (sprites.Length == 0) {
                return new Bounds (trans.position, Vector3.zero);
            }

            // Sentinels at ±float max, so the first corner always replaces them. If every renderer
            // is disabled they remain, and the result is zero size at trans.position.
            Vector3 min = new Vector3 (float.MaxValue, float.MaxValue, float.MaxValue);
            Vector3 max = new Vector3 (float.MinValue, float.MinValue, float.MinValue);

            for (int i = 0; i < sprites.Length; i++) {
                SpriteRenderer spriteRenderer = sprites[i];

                if (!spriteRenderer.enabled) {
                    continue;
                }

                // Because each corner carries its renderer's min z, the merged z range runs
                // between the smallest and largest of those minimum depths.
                Vector3[] corners = GetWorldCorners (spriteRenderer);

                for (int j = 0; j < 4; j++) {
                    Vector3 corner = corners[j];

                    if (corner.x > max.x) {
                        max.x = corner.x;
                    }

                    if (corner.y > max.y) {
                        max.y = corner.y;
                    }

                    if (corner.z > max.z) {
                        max.z = corner.z;
                    }

                    if (corner.x < min.x) {
                        min.x = corner.x;
                    }

                    if (corner.y < min.y) {
                        min.y = corner.y;
                    }

                    if (corner.z < min.z) {
                        min.z = corner.z;
                    }
                }
            }

            // min.x above max.x marks that no corner was read, since a single corner already makes
            // them equal.
            if (min.x > max.x) {
                return new Bounds (trans.position, Vector3.zero);
            }

            // A zero box at min grown to max has centre (min + max) / 2 and size max - min:
            // sprites spanning (0, 0)-(1, 1) and (2, -1)-(3, 0) give centre (1.5, 0) and size (3,
            // 2).
            Bounds result = new Bounds (min, Vector3.zero);
            result.Encapsulate (max);
            return result;
        }
        return new Bounds (Vector3.zero, Vector3.zero);
    }

    /// <summary>
    /// An empty array, or only disabled colliders, gives zero bounds at the origin.
    /// </summary>
    public static Bounds CalculateAbsoluteColliderBounds (Collider2D[] colliders) {
        Vector3 min = new Vector3 (float.MaxValue, float.MaxValue, float.MaxValue);
        Vector3 max = new Vector3 (float.MinValue, float.MinValue, float.MinValue);

        Collider2D collider;
        for (int i = 0; i < colliders.Length; i++) {
            collider = colliders[i];

            if (!collider.enabled) {
                continue;
            }

            Vector3[] corners = GetColliderWorldCorners (collider);

            for (int j = 0; j < 4; j++) {
                Vector3 corner = corners[j];

                if (corner.x > max.x) {
                    max.x = corner.x;
                }

                if (corner.y > max.y) {
                    max.y = corner.y;
                }

                if (corner.z > max.z) {
                    max.z = corner.z;
                }

                if (corner.x < min.x) {
                    min.x = corner.x;
                }

                if (corner.y < min.y) {
                    min.y = corner.y;
                }

                if (corner.z < min.z) {
                    min.z = corner.z;
                }
            }
        }

        if (min.x > max.x) {
            return new Bounds (Vector3.zero, Vector3.zero);
        }

        // Collider corners reaching from (1, 1) to (4, 3) give centre (2.5, 2) and size (3, 2).
        Bounds result = new Bounds (min, Vector3.zero);
        result.Encapsulate (max);
        return result;
    }

    /// <summary>
    /// Collider counterpart of CalculateAbsoluteWidgetBounds over trans and its descendants; unlike
    /// the array overload, nothing found or all disabled yields zero bounds at trans.position.
    /// </summary>
    public static Bounds CalculateAbsoluteColliderBounds (Transform trans) {
        if (trans != null) {
            Collider2D[] colliders = trans.GetComponentsInChildren<Collider2D> ();

            if (colliders.Length == 0) {
                return new Bounds (trans.position, Vector3.zero);
            }

            Vector3 min = new Vector3 (float.MaxValue, float.MaxValue, float.MaxValue);
            Vector3 max = new Vector3 (float.MinValue, float.MinValue, float.MinValue);

            for (int i = 0; i < colliders.Length; i++) {
                Collider2D collider = colliders[i];

                if (!collider.enabled) {
                    continue;
                }

                Vector3[] corners = GetColliderWorldCorners (collider);

                for (int j = 0; j < 4; j++) {
                    Vector3 corner = corners[j];

                    if (corner.x > max.x) {
                        max.x = corner.x;
                    }

                    if (corner.y > max.y) {
                        max.y = corner.y;
                    }

                    if (corner.z > max.z) {
                        max.z = corner.z;
                    }

                    if (corner.x < min.x) {
                        min.x = corner.x;
                    }

                    if (corner.y < min.y) {
                        min.y = corner.y;
                    }

                    if (corner.z < min.z) {
                        min.z = corner.z;
                    }
                }
            }

            // Reached when every collider under trans is disabled.
            if (min.x > max.x) {
                return new Bounds (trans.position, Vector3.zero);
            }

            Bounds result = new Bounds (min, Vector3.zero);
            result.Encapsulate (max);
            return result;
        }
        return new Bounds (Vector3.zero, Vector3.zero);
    }
}
