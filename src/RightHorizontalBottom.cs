/*
 * Transition from the right spawn position to the bottom one, allowed only when the possible
 * positions hold both rightAngle and bowHeight.
 */
using System.Collections.Generic;

public class RightHorizontalBottom : Transition
{
    public RightHorizontalBottom()
    {
        a = SpawnPosition.right;
        b = SpawnPosition.bottom;
    }

    public override bool CanPerform(List<PossiblePositions> possiblePositions)
    {
        return possiblePositions.Contains(PossiblePositions.rightAngle)
            && possiblePositions.Contains(PossiblePositions.bowHeight);
    }
}
