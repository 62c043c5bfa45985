/*
 * Rate-limits events by string id, using the game time (Time.time) of each id's last success. The
 * record is shared process-wide in a static dictionary. Check fails before maxTime has passed
 * since the last success. Between maxTime and twice maxTime it succeeds with probability sance,
 * and after that it always succeeds.
 */
using System.Collections.Generic;
using UnityEngine;

public static class SanceInTime
{
    private static Dictionary<string, float> m_Dictonary = new Dictionary<string, float> ();

    public static bool Check(string id, float maxTime, float sance = 1f, bool onlyView =false)
    {
        float ftime = Time.time;

        if (!m_Dictonary.ContainsKey(id))
        {
            // Backdates the first entry so the chance branch is open at once. For example, with
            // maxTime 5 at time 100 it stores 94.99: 100 < 104.99 but 100 >= 99.99. The entry is
            // added even when onlyView is true.
            m_Dictonary.Add(id, ftime - maxTime - 0.01f);
        }

        if (ftime >= (m_Dictonary[id] + maxTime +maxTime))
        {
            if (!onlyView)
            {
                m_Dictonary[id] = ftime;
            }

            return true;
        }
        else
        {
            if (ftime >= (m_Dictonary[id] + maxTime))
            {
                // Random.value lies in [0,1], so a sance of 0 never passes and 1 always passes.
                if (Mathf.Approximately(sance, 1f) || sance > Random.value)
                {
                    if (!onlyView)
                    {
                        m_Dictonary[id] = ftime;
                    }

                    return true;
                }
            }

        }

        return false;
    }

    public static void SetExpired(string id)
    {
        float ftime = Time.time;

        if (!m_Dictonary.ContainsKey(id))
        {
            m_Dictonary.Add(id, 0f);
        }

        // Marks the id as just used, so Check fails until maxTime has passed.
        m_Dictonary[id] = ftime;
    }

    public static bool Exists(string id)
    {
        return m_Dictonary.ContainsKey(id);
    }

    public static void Remove(string id)
    {
        if (m_Dictonary.ContainsKey(id))
        {
            m_Dictonary.Remove(id);
        }
    }

    public static void Clear()
    {
        m_Dictonary.Clear();
    }
}
