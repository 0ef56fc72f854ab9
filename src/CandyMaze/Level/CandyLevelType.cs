/*
 * Level kinds: NORMAL (value 0) and TIME_LIMIT (value 1).
 */
using UnityEngine;

namespace CandyMaze.Level
{
    public enum CandyLevelType
    {
        NORMAL,
        TIME_LIMIT,
    }
}
