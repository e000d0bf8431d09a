/// <summary>
/// Holds one Pool per LevelGenerator.EElementType in a fixed four-slot array, indexed by the enum's
/// integer value. CreatePool replaces any pool already in that slot, GetPool returns null for a
/// type never created, and any type value of 4 or more is out of range.
/// </summary>
public class PoolCollection
{
    private static Pool[] _pools = new Pool[(int)LevelGenerator.EElementType.Count];

    public static Pool CreatePool(LevelGenerator.EElementType type, Element prefab, int count)
    {
        _pools[(int)type] = new Pool(prefab, count);
        return GetPool(type);
    }

    public static Pool[] GetPools()
    {
        return _pools;
    }

    public static Pool GetPool(LevelGenerator.EElementType type)
    {
        return _pools[(int)type];
    }
}
