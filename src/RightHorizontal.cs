/*
 * Transition from the right spawn position to the left one, allowed whenever rightAngle is among
 * the possible positions.
 */
using System.Collections.Generic;

public class RightHorizontal : Transition
{
    public RightHorizontal()
    {
        a = SpawnPosition.right;
        b = SpawnPosition.left;
    }

    public override bool CanPerform(List<PossiblePositions> possiblePositions)
    {
        return possiblePositions.Contains(PossiblePositions.rightAngle);
    }
}
