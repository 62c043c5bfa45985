/*
 * Static random helpers built on `UnityEngine.Random`: picking from lists and arrays, weighted
 * selection, Fisher-Yates shuffles, random insertion and points in a ring. `SanceInTime` is a
 * per-id cooldown whose timestamps live in the static `m_Dictonary`, so all callers using one id
 * share one timer. `SanceInTimeSetExpired`, `IsExistSanceInTime` and `SanceInTimeRemove` read or
 * change those same entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Nordedor.Framework.Utils.Helpers
{
    /// <summary>
    /// Рандомайзер с каритеристиками, примеры:
    /// Вероятность целевого выбора.
    /// "Интервалы снижения повторения"
    /// Случайный выбор
    /// </summary>
    public class Randomizer
    {
        public static T RandomFromList<T>(List<T> list)
        {
            // An empty list yields `default(T)` instead of an index error.
            if (list.Count == 0)
            {
                return default (T);
            }
            // The integer `Range` excludes its upper bound, so the index is 0..Count-1.
            int index = UnityEngine.Random.Range(0, list.Count);
            return list[index];
        }

        /// <summary>
        /// Picks distinct indices, so the result never holds more than Count items; with 3 items
        /// and number 5, the fourth pick re-rolls once, sees all 3 used, and returns 3 items.
        /// </summary>
        public static List<T> RandomFromList<T>(List<T> list, int number)
        {
            List<T> result = new List<T>();
            List<int> ids = new List<int>();

            if (list.Count > 0 )
            {
                for (int i = 0; i < number; i++)
                {
                    int index = UnityEngine.Random.Range(0, list.Count);

                    // Rejection sampling: an index already taken is re-rolled until a new one
                    // comes up.
                    while (ids.Contains(index))
                    {
                        index = UnityEngine.Random.Range(0, list.Count);
                        if (ids.Count >= list.Count) return result;
                    }

                    result.Add(list[index]);
                    ids.Add(index);
                            
                }

            }
            return result;
        }

        /// <summary>
        /// Passes with probability `sance` once `maxTime` has elapsed since the stored time, and
        /// always after twice `maxTime`; with 70 s and last time 100, t=150 fails, t=180 passes by
        /// chance, and t&gt;=240 always passes.
        /// </summary>
        public static bool SanceInTime(string id, float maxTime, float sance = 1f, bool onlyView = false)
        {
            float t = Time.time;
            if (!m_Dictonary.ContainsKey(id))
            {
                TimeObject newItem = new TimeObject();
                //  чтобы сразу было можно показат
                newItem._time = t - maxTime - 0.01f;
                m_Dictonary[id] = newItem;
            }

            var item = m_Dictonary[id];
            if (t >= item._time + maxTime + maxTime)
            {
                // With `onlyView` true a passing check records nothing, so it only peeks at the
                // cooldown.
                if (!onlyView)
                {
                    item._time = t;
                }
                return true;
            }
            else if (t >= item._time + maxTime)
            {
                // `Approximately` treats `sance` near 1 as certain; otherwise a value of 0.3
                // passes about 30% of the time against `Random.value`.
                if (Mathf.Approximately(sance, 1) || sance > UnityEngine.Random.value)
                {
                    if (!onlyView)
                    {
                        item._time = t;
                    }
                    return true;
                }
            } 

            return false;
        }

        /// <summary>
        /// Stamps the id with the current time, so the next pass needs a fresh `maxTime`; a missing
        /// id is created first.
        /// </summary>
        public static void SanceInTimeSetExpired(string id)
        {
            float t = Time.time;
            if (!m_Dictonary.ContainsKey(id))
            {
                m_Dictonary[id] = new TimeObject();
            }

            var item = m_Dictonary[id];
            item._time = t;
        }

        public static bool IsExistSanceInTime(string id)
        {
            return m_Dictonary.ContainsKey(id);
        }

        public static void SanceInTimeRemove(string id)
        {
            if (m_Dictonary.ContainsKey(id))
            {
                m_Dictonary.Remove(id);
            }
        }

        /// <summary>
        /// Same cumulative-range walk as `ProbabilityItemSelector.Select`, but the error message
        /// also reports the rounded sum.
        /// </summary>
        public static ProbabilityItem<T> RandomWithProbability<T>(params ProbabilityItem<T>[] items)
        {
            double sum = Math.Round(items.Sum(x => x.Probability), 2);
            if (sum != 1)
            {
                throw new ArgumentException("Sum of Probabilities isn`t 1 != " + sum );
            }

            float randomProbability = UnityEngine.Random.value;
            
            double cummProbability = 0;

            foreach (var item in items)
            {
                if (randomProbability - cummProbability <= item.Probability)
                {
                    return item;
                }
                
                cummProbability = cummProbability + item.Probability;
            }
            
            return items.OrderBy(x => UnityEngine.Random.value).First();

        }
        public static void ShuffleArray<T>(T[] array)
        {
            int count = array.Length;
            for (int i = 0; i < count; i++)
            {
                // Fisher-Yates step: index from i to count - 1.
                int index = i + UnityEngine.Random.Range(0, count - i);
                T swapped = array[index];
                array[index] = array[i];
                array[i] = swapped;
            }
        }

        public static void ShuffleList<T>(List<T> list)
        {
            int count = list.Count;
            for (int i = 0; i < count; i++)
            {
                // Same Fisher-Yates step as in `ShuffleArray`, applied to the list in place.
                int index = i + UnityEngine.Random.Range(0, count - i);
                T swapped = list[index];
                list[index] = list[i];
                list[i] = swapped;
            }

        }

        public static void RandomInsertList<T>(List<T> list, T element, int startIndex = 0)
        {
            // The offset can exceed Count, so it is clamped; with Count 5, startIndex 3 and random
            // 4, the index 7 becomes 5, which appends the element.
            int random = UnityEngine.Random.Range(0, list.Count);
            random = random + startIndex;
            if (random >= list.Count) random = list.Count;
            list.Insert(random, element);
        }

        public static T RandomObject<T>(params T[] args)
        {
            int index = UnityEngine.Random.Range(0, args.Length);
            return args[index];
        }

        public static T RandomFromArray<T>(T[] array)
        {
            int index = UnityEngine.Random.Range(0, array.Length);
            return array[index];
        }

        public static Vector2 OutsideCirclePos(float CircleRadius, float MaxDistance)
        {
            // A normalized random direction scaled by a distance in [CircleRadius, MaxDistance]
            // gives a point in a ring around the origin.
            return UnityEngine.Random.insideUnitCircle.normalized * UnityEngine.Random.Range(CircleRadius, MaxDistance);
        }

        /// <summary>
        /// Shared by every `SanceInTime` call in the process; keys are the caller-chosen ids.
        /// </summary>
        private static Dictionary<string, TimeObject> m_Dictonary = new Dictionary<string, TimeObject>();
    }

    class TimeObject
    {
        /// <summary>
        /// `Time.time` of the last recorded pass or expiry for this id.
        /// </summary>
        public float _time;
    }
}
