/*
 * Transition from the right spawn position to the top one, allowed only when the possible
 * positions hold both rightAngle and bowHeight.
 */
using System.Collections.Generic;

public class RightDiagonal : Transition
{
    public RightDiagonal()
    {
        a = SpawnPosition.right;
        b = SpawnPosition.top;
    }

    public override bool CanPerform(List<PossiblePositions> possiblePositions)
    {
        return possiblePositions.Contains(PossiblePositions.rightAngle)
            && possiblePositions.Contains(PossiblePositions.bowHeight);
    }
}
