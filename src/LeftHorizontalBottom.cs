/*
 * Transition from the left spawn position to the bottom one; it needs only leftAngle among the
 * possible positions.
 */
using System.Collections.Generic;

public class LeftHorizontalBottom : Transition
{
    public LeftHorizontalBottom()
    {
        a = SpawnPosition.left;
        b = SpawnPosition.bottom;
    }

    public override bool CanPerform(List<PossiblePositions> possiblePositions)
    {
        return possiblePositions.Contains(PossiblePositions.leftAngle);
    }
}
