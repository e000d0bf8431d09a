/// <summary>
/// Tuning values for level generation: speed limits and steps, ring and mushroom spacing, and cloud
/// and hill placement.
/// </summary>
public class GeneratorValues
{
    /// <summary>
    /// Speeds are negative: MIN is the starting speed with the smallest magnitude, and MAX is the
    /// most negative speed allowed.
    /// </summary>
    public static float VELOCITY_MIN = -4f;

    public static float VELOCITY_MAX = -5.2f;

    public static int VELOCITY_HITS_STEP = 2;

    public static float VELOCITY_STEP = -0.1f;

    public const float RING_MIN_GAP_Y = 0.95f;

    public const float RING_DIST_TO_LOWER_EDGE_Y = 4.22f;

    public const float RING_DIST_TO_UPPER_EDGE_Y = 3.54f;

    /// <summary>
    /// For each placed ring, the horizontal gap is picked at random within this range.
    /// </summary>
    public static float RING_MIN_GAP_X = 4.32f;

    public static float RING_MAX_GAP_X = 4.92f;

    public const float MUSHROOM_COEF_X = 0.35f;

    public const float MUSHROOM_DIST_FROM_PREV_RING_Y = 1.33f;

    public const float MUSHROOM_DIST_FROM_NEXT_RING_Y = 1f;

    /// <summary>
    /// A mushroom case comes on every third ring spawn: 3, 6, 9 and so on.
    /// </summary>
    public const int MUSHROOM_INTERVAL = 3;

    public static int COLOR_HITS_STEP = 4;

    public const float CLOUD_GAP_X = 3.3f;

    public const float CLOUD_ALTERNATIVE_POS_Y = 0.88f;

    public const float HILL_DIST_TO_LOWER_EDGE_Y = -1.76f;
}
