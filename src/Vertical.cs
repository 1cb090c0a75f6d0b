/*
 * Vertical transition between the top and bottom spawn points, allowed whenever bow height is
 * among the available positions.
 */
using System.Collections.Generic;
using UnityEngine;

public class Vertical : Transition
{
    public Vertical()
    {
        a = SpawnPosition.top;
        b = SpawnPosition.bottom;
    }

    public override bool CanPerform(List<PossiblePositions> possiblePositions)
    {
        return possiblePositions.Contains(PossiblePositions.bowHeight);
    }
}
