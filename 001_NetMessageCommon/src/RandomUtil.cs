/*
 * Random helpers built on a System.Random that is freshly seeded on every call. They cover
 * inclusive integer ranges, drawing without repetition from a pool the caller keeps, weighted
 * choice, and appending ids in shuffled order. The pool and shuffle methods track picks with
 * RandomHit objects, whose hasHit flag marks an id as already drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
///
/// 随机。
///
public class RandomUtil
{
    public static int Random(int min, int max)
    {
        // 保证同一时间生成的随机数不同。
        Guid guid = Guid.NewGuid();
        byte[] seeds = guid.ToByteArray();
        // The seed is taken from the first four bytes of a new Guid.
        int seed = BitConverter.ToInt32(seeds, 0);
        System.Random random = new System.Random(seed);
        // Next excludes its upper bound, so max + 1 makes max reachable: Random(1, 3) returns 1, 2
        // or 3.
        return random.Next(min, max + 1);
    }

    public static int Random(int min, int max, ref List<RandomHit> exceptedHits)
    {
        // A negative min gives -1, the same value returned when the pool is used up.
        if (min < 0)
        {
            return -1;
        }

        // The pool is built only when the caller passes null. After that, min and max are ignored
        // and the caller's list carries the state between calls. Example: with min 1 and max 3,
        // three calls return 1, 2 and 3 in some order, and the fourth returns -1.
        if (exceptedHits == null)
        {
            exceptedHits = new List<RandomHit>();
            for (int i = min; i <= max; ++i)
            {
                RandomHit residentialQualificationHit = new RandomHit();
                residentialQualificationHit.originalId = i;
                exceptedHits.Add(residentialQualificationHit);
            }
        }

        List<RandomHit> canHits = exceptedHits.Where(p => !p.hasHit).ToList();
        int canHitCount = canHits.Count;
        if (canHitCount == 0)
        {
            return ConstantUtil.IntInvalid;
        }

        int randomIndex = Random(0, canHitCount - 1);
        canHits[randomIndex].hasHit = true;
        return canHits[randomIndex].originalId;
    }

    /// <summary>
    /// One item drawn by weight; with no positive weight the first item (or default when empty).
    /// </summary>
    public static T RandomByWeight<T>(List<T> items, Func<T, int> weight)
    {
        int totalWeight = 0;
        foreach (T item in items)
        {
            totalWeight += weight(item);
        }
        if (totalWeight <= 0)
        {
            return items.Count > 0 ? items[0] : default(T);
        }
        // Example: weights 2, 0, 3 give a total of 5 and a hit in 0..4. A hit of 3 fails 3 < 2 and
        // becomes 1, fails 1 < 0, then passes 1 < 3 and picks the third item. Zero-weight items
        // are never chosen.
        int hit = Random(0, totalWeight - 1);
        foreach (T item in items)
        {
            if (hit < weight(item))
            {
                return item;
            }
            hit -= weight(item);
        }
        return default(T);
    }

    /// <summary>
    /// Appends every id to resultIds in random order; resultIds is not cleared first, and repeated
    /// ids stay as separate entries.
    /// </summary>
    public static void AddByRandomOrder(List<int> originalIds, List<int> resultIds)
    {
        List<RandomHit> hits = new List<RandomHit>();
        foreach (int originalId in originalIds)
        {
            RandomHit hit = new RandomHit();
            hit.originalId = originalId;
            hits.Add(hit);
        }

        for (int i = 0; i < hits.Count; ++i)
        {
            // n is a position among the hits.Count - i ids not yet picked, and the inner loop
            // walks to the n-th unpicked entry.
            int n = Random(0, hits.Count - i - 1);

            int index = 0;
            for (int j = 0; j < hits.Count; ++j)
            {
                if (!hits[j].hasHit)
                {
                    --n;
                    // The break comes before ++index, so index stays on the chosen entry.
                    if (n == -1)
                    {
                        break;
                    }
                }

                ++index;
            }
            hits[index].hasHit = true;
            resultIds.Add(hits[index].originalId);
        }
    }

    public class RandomHit
    {
        public bool hasHit = false;
        public int originalId = -1;
    }
}
