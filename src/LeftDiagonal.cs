/*
 * Transition from the left spawn position to the top one, allowed only when the possible positions
 * hold both leftAngle and bowHeight.
 */
using System.Collections.Generic;

public class LeftDiagonal : Transition
{
    public LeftDiagonal()
    {
        a = SpawnPosition.left;
        b = SpawnPosition.top;
    }

    public override bool CanPerform(List<PossiblePositions> possiblePositions)
    {
        return possiblePositions.Contains(PossiblePositions.leftAngle)
            && possiblePositions.Contains(PossiblePositions.bowHeight);
    }
}
