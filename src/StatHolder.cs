/*
 * Holds the list of stats and is the point through which they are read and changed. Awake resets
 * each stat to its start value, GetInstance finds one by type asset or by name, and IncrementStat
 * adds to a stat and fires its callbacks. Displayers subscribe to onModify, so every change made
 * through IncrementStat redraws them.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class StatHolder : MonoBehaviour
{
    public List<StatInstance> mesStats;

    void Awake()
    {
        foreach (StatInstance Stat in mesStats)
        {
            Stat.valeurActuel = Stat.valeurStart;
        }
    }

    /// <summary>
    /// Matches by asset reference and returns the first hit, or null when no stat has that type.
    /// </summary>
    public StatInstance GetInstance(StatTypeSO type)
    {

        foreach (StatInstance Stat in mesStats)
        {
            if (Stat.typeStat == type) {
                return Stat;
            }
        }
        return null;
    }

    public StatInstance GetInstance(string type)
    {
        foreach (StatInstance Stat in mesStats)
        {
            if (Stat.typeStat.nameType == type)
            {
                return Stat;
            }
        }
        return null;
    }

    /// <summary>
    /// Every entry with the type is changed, not only the first. onModify runs before onZero, so a
    /// drop of 100 from 100 redraws at 0 and then fires onZero.
    /// </summary>
    public void IncrementStat(float incr, StatTypeSO type)
    {
        foreach (StatInstance Stat in mesStats)
        {
            if (Stat.typeStat == type)
            {
                Stat.valeurActuel += incr;
                if (Stat.onModify != null)
                {
                    Stat.onModify();
                }
                // onZero fires whenever the value runs out, so a value that jumps from 5 to -3
                // triggers it too.
                if (Stat.valeurActuel <= 0)
                {
                    if (Stat.onZero != null)
                    {
                        Stat.onZero();
                    }
                }
            }
        }
    }
    public void IncrementStat(float incr, string typeString)
    {
        foreach (StatInstance Stat in mesStats)
        {
            if (Stat.typeStat.nameType == typeString)
            {
                Stat.valeurActuel += incr;
                if (Stat.onModify != null)
                {
                    Stat.onModify();
                    
                }
                if (Stat.valeurActuel <= 0)
                {
                    if (Stat.onZero != null)
                    {
                        Stat.onZero();
                    }
                }
            }
        }
    }

    void Update()
    {
        
    }

}
