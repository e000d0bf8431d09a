/*
 * Places pooled level elements (rings, floors, clouds, hills) along the x axis. LoadElements
 * creates each pool. SetInitialPositions lays the elements of a pool out in a row, and
 * SpawnElement later moves one element just past the rightmost one in its pool. Heights come from
 * GetElementHeight, which keeps static state: rings zigzag above and below the previous ring, and
 * clouds alternate between two heights. Ring and hill heights are measured from the first floor's
 * teeth, so the Floor pool must be loaded before any ring or hill is placed.
 */
using System.Linq;
using UnityEngine;

public class LevelGenerator : MonoSingleton<LevelGenerator>
{
    public enum EElementType
    {
        Ring,
        Floor,
        Cloud,
        Hill,
        Count
    }

    public static int RingSpawnNumber;

    [SerializeField]
    private Element[] _elementsPrefabs;

    [SerializeField]
    private Transform[] _elementsRoots;

    /// <summary>
    /// Height of the last placed ring, which decides whether the next ring goes above or below it;
    /// Init seeds it within [-1, 1].
    /// </summary>
    private static float _lastRingY;

    private static float _cloudDefaultY;

    private static bool _cloudHeightFlag;

    public bool IsMushroomCase
    {
        get
        {
            // True at 3, 6, 9 and so on, but false at 0 even though 0 % 3 == 0.
            return LevelGenerator.RingSpawnNumber >= GeneratorValues.MUSHROOM_INTERVAL && LevelGenerator.RingSpawnNumber % GeneratorValues.MUSHROOM_INTERVAL == 0;
        }
    }

    public override void Init()
    {
        base.Init();
        LevelGenerator._lastRingY = UnityEngine.Random.Range(-1f, 1f);
    }

    public void LoadElements(LevelGenerator.EElementType type, int count)
    {
        // Prefabs and roots are indexed by the enum value, so their order must match Ring, Floor,
        // Cloud, Hill.
        PoolCollection.CreatePool(type, this._elementsPrefabs[(int)type], count);
        switch (type)
        {
            case LevelGenerator.EElementType.Floor:
                LevelGenerator.TuneFloors();
                break;
            case LevelGenerator.EElementType.Cloud:
                // The prefab's own y becomes one of the two cloud heights; the other is
                // CLOUD_ALTERNATIVE_POS_Y.
                LevelGenerator._cloudDefaultY = this._elementsPrefabs[(int)type].CachedTransform.position.y;
                break;
        }
    }

    public void SetInitialPositions(bool gameover)
    {
        Pool[] pools = PoolCollection.GetPools();
        // On game over only the first pool is repositioned; since pool index i is cast to an
        // element type, the pools must be kept in enum order.
        int poolsCount = (!gameover) ? pools.Length : 1;
        for (int i = 0; i < poolsCount; i++)
        {
            Pool pool = pools[i];
            for (int j = 0; j < pool.Elements.Count; j++)
            {
                // x = offset + (gap + width of the first element) * j. Floors and hills have gap
                // 0, so they sit edge to edge. Rings start half a ring beyond half the camera's
                // world width and get a new random gap at each step.
                pool.Elements[j].CachedTransform.position = new Vector2(LevelGenerator.GetOffsetX((LevelGenerator.EElementType)i) + (LevelGenerator.GapX((LevelGenerator.EElementType)i) + pool.Elements[0].Size.x) * j, LevelGenerator.GetElementHeight((LevelGenerator.EElementType)i));
                pool.Elements[j].CachedTransform.parent = this._elementsRoots[i];
                pool.Elements[j].OnSpawn();
            }
        }
    }

    public static void SpawnElement(LevelGenerator.EElementType type)
    {
        Pool pool = PoolCollection.GetPool(type);
        Element element = pool.GetElement();
        // The new element goes one gap plus its own width to the right of the rightmost element in
        // the pool.
        float x = pool.Elements.Max((Element t) => t.CachedTransform.position.x);
        element.CachedTransform.position = new Vector2(x + (LevelGenerator.GapX(type) + element.Size.x), LevelGenerator.GetElementHeight(type));
    }

    private static float GapX(LevelGenerator.EElementType type)
    {
        float result = 0f;
        if (type != LevelGenerator.EElementType.Ring)
        {
            if (type == LevelGenerator.EElementType.Cloud)
            {
                result = GeneratorValues.CLOUD_GAP_X;
            }
        }
        else
        {
            result = UnityEngine.Random.Range(GeneratorValues.RING_MIN_GAP_X, GeneratorValues.RING_MAX_GAP_X);
        }
        return result;
    }

    private static float GetOffsetX(LevelGenerator.EElementType type)
    {
        float result = 0f;
        if (type == LevelGenerator.EElementType.Ring)
        {
            result = MonoSingleton<MainCamera>.Instance.HalfWorldSize.x + PoolCollection.GetPool(type).Elements[0].HalfSize.x;
        }
        return result;
    }

    private static float GetElementHeight(LevelGenerator.EElementType type)
    {
        float result = 0f;
        if (type == LevelGenerator.EElementType.Ring)
        {
            Floor floor = (Floor)PoolCollection.GetPool(LevelGenerator.EElementType.Floor).Elements[0];
            // Zigzag: a last ring at -0.5 puts the next one in [0.45, top teeth - 3.54], and a
            // last ring at 0.8 puts it in [bottom teeth + 4.22, -0.15].
            if (LevelGenerator._lastRingY < 0f)
            {
                float maxY = floor.GetTeethY(Floor.EPart.Top) - GeneratorValues.RING_DIST_TO_UPPER_EDGE_Y;
                result = UnityEngine.Random.Range(LevelGenerator._lastRingY + GeneratorValues.RING_MIN_GAP_Y, maxY);
            }
            else
            {
                float minY = floor.GetTeethY(Floor.EPart.Bottom) + GeneratorValues.RING_DIST_TO_LOWER_EDGE_Y;
                result = UnityEngine.Random.Range(minY, LevelGenerator._lastRingY - GeneratorValues.RING_MIN_GAP_Y);
            }
            LevelGenerator._lastRingY = result;
        }
        else if (type != LevelGenerator.EElementType.Floor)
        {
            if (type != LevelGenerator.EElementType.Cloud)
            {
                if (type == LevelGenerator.EElementType.Hill)
                {
                    Floor floor = (Floor)PoolCollection.GetPool(LevelGenerator.EElementType.Floor).Elements[0];
                    result = floor.GetTeethY(Floor.EPart.Bottom) + GeneratorValues.HILL_DIST_TO_LOWER_EDGE_Y;
                }
            }
            else
            {
                result = ((!LevelGenerator._cloudHeightFlag) ? LevelGenerator._cloudDefaultY : GeneratorValues.CLOUD_ALTERNATIVE_POS_Y);
                // Toggles so that consecutive clouds alternate between the two heights.
                LevelGenerator._cloudHeightFlag = !LevelGenerator._cloudHeightFlag;
            }
        }
        else
        {
            result = 0f;
        }
        return result;
    }

    private static void TuneFloors()
    {
        foreach (Floor floor in PoolCollection.GetPool(LevelGenerator.EElementType.Floor).Elements)
        {
            floor.SetPartsPositions();
        }
    }
}
