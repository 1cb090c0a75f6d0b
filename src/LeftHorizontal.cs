/*
 * Transition from the left spawn position to the right one, allowed whenever leftAngle is among
 * the possible positions.
 */
using System.Collections.Generic;

public class LeftHorizontal : Transition
{
    public LeftHorizontal()
    {
        a = SpawnPosition.left;
        b = SpawnPosition.right;
    }

    public override bool CanPerform(List<PossiblePositions> possiblePositions)
    {
        return possiblePositions.Contains(PossiblePositions.leftAngle);
    }
}
