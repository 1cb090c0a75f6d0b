/*
 * Spawns bonus objects at four movable spawn points on a timed loop, and in some rounds a malus at
 * another point. Every frame, Update reads the move flags, bonus scale and speed from AppManager,
 * derives TimeBetweenSpawns from the speed and repositions the spawners from player height, bow
 * height and side distances. Each round, the BonusMalusSpawner coroutine calls
 * SelectPossibleTransitions, then SelectSpawn, then MalusPosition, and these share lastSpawned and
 * spawnPosition. Each Transition holds two endpoint positions and alternates between them, and its
 * subclasses decide through CanPerform whether they take part.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LorreNix.SpineVR;

public class Spawner : MonoBehaviour
{
    /// <summary>
    /// Only read by the K recalibration, for the actual player height; PlayerHeight there comes
    /// from the VarsHub camera instead.
    /// </summary>
    [SerializeField] private Camera camera;
    public GameObject spawnerTop, spawnerBottom, spawnerRight, spawnerLeft;
    public GameObject bonus, malus;
    public bool spawnLoop = true;
    /// <summary>
    /// Scratch list that each MalusPosition call rebuilds, holding the spawn points still allowed
    /// for a mine.
    /// </summary>
    List<SpawnPosition> minePositions = new List<SpawnPosition>();
    bool diagonal = false, horizontal = false, vertical = false;

    public bool lastSpawnedMalus = false;
    /// <summary>
    /// Bonus position of the previous round. It is null at start and after a round where no
    /// transition fit, which makes the next transition pick one of its endpoints at random.
    /// </summary>
    SpawnPosition? lastSpawned;
    SpawnPosition? spawnPosition;
    /// <summary>
    /// Written by MalusPosition just before the malus is instantiated there.
    /// </summary>
    SpawnPosition malusSpawnPoint;
    public float bonusScale = 0.03f; //taille des cevettes

    /// <summary>
    /// Transitions per move type. moveToTransitionT replaces this table when vertical and
    /// horizontal are on and diagonal is off, so it needs no diagonal entry.
    /// </summary>
    Dictionary<ChosenMove, Transition[]> moveToTransition = new Dictionary<ChosenMove, Transition[]>();
    Dictionary<ChosenMove, Transition[]> moveToTransitionT = new Dictionary<ChosenMove, Transition[]>();
    List<Transition> possibleTransitions = new List<Transition>();
    /// <summary>
    /// Filled in Awake from the inspector references, so the four spawner fields must be assigned
    /// by then; InitialiseSpawnPoints later moves these same objects.
    /// </summary>
    Dictionary<SpawnPosition, GameObject> spawnPositionToGameObject = new Dictionary<SpawnPosition, GameObject>();

    private void Awake()
    {
        //taille shrimps
        bonusScale = AppManager.Instance.BonusScaleUnit;

        moveToTransition.Add(ChosenMove.vertical, new Transition[] { new Vertical() });

        // Horizontal and diagonal moves each offer a right and a left variant, and SelectSpawn
        // picks among them at random.
        moveToTransition.Add(ChosenMove.horizontal, new Transition[] { new RightHorizontal(), new LeftHorizontal() });

        moveToTransition.Add(ChosenMove.diagonal, new Transition[] { new RightDiagonal(), new LeftDiagonal() });



        moveToTransitionT.Add(ChosenMove.vertical, new Transition[] { new Vertical() });

        moveToTransitionT.Add(ChosenMove.horizontal, new Transition[] { new RightHorizontalBottom(), new LeftHorizontalBottom() });

        spawnPositionToGameObject.Add(SpawnPosition.top, spawnerTop);
        spawnPositionToGameObject.Add(SpawnPosition.bottom, spawnerBottom);
        spawnPositionToGameObject.Add(SpawnPosition.right, spawnerRight);
        spawnPositionToGameObject.Add(SpawnPosition.left, spawnerLeft);
    }

    void Start()
    {
        // Positions the spawners before the first round, so the first bonus appears at calibrated
        // heights.
        InitialiseSpawnPoints();
        StartCoroutine(BonusMalusSpawner());
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.K))
        {
            //recalibrage d'urgence
            AppManager.Instance.ActualPlayerHeight = camera.transform.position.y;
            AppManager.Instance.PlayerHeight = VarsHub.Instance.Camera.transform.position.y - AppManager.Instance.ViewOffset;
            // Upper body length is 40% of the actual height; for example, 1.7 gives 0.68.
            AppManager.Instance.UpperBodyLength = AppManager.Instance.ActualPlayerHeight * 0.4f;

            InitialiseSpawnPoints();
        }

        // Runs every frame, so slider changes to heights and distances move the spawners at once;
        // after K this simply repeats the call.
        InitialiseSpawnPoints();
        // These copies are read only by OnDrawGizmos.
        diagonal = AppManager.Instance.Diagonal;
        horizontal = AppManager.Instance.Horizontal;
        vertical = AppManager.Instance.Vertical;

        //taille shrimps
        bonusScale = AppManager.Instance.BonusScaleUnit;

        //vitesse de spawn avec vitesse mouvement
        if (AppManager.Instance.Speed <= 2f)
            AppManager.Instance.TimeBetweenSpawns = 2f;
        else if (AppManager.Instance.Speed > 2f && AppManager.Instance.Speed <= 3.5f)
            AppManager.Instance.TimeBetweenSpawns = 1.5f;
        else if (AppManager.Instance.Speed > 3.5f && AppManager.Instance.Speed <= 5f)
            AppManager.Instance.TimeBetweenSpawns = 1f;
        else if (AppManager.Instance.Speed > 5f)
            AppManager.Instance.TimeBetweenSpawns = .5f;
    }

    void OnDrawGizmos()
    {
        // Draws debug lines for each enabled move, using the flags last copied in Update.
        if (diagonal == true)
        {
            Gizmos.color = Color.blue;
            Gizmos.DrawLine(spawnerTop.transform.position, spawnerRight.transform.position);
            Gizmos.DrawLine(spawnerTop.transform.position, spawnerLeft.transform.position);
        }
        if (horizontal == true)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawLine(spawnerBottom.transform.position, spawnerLeft.transform.position);
            Gizmos.DrawLine(spawnerBottom.transform.position, spawnerRight.transform.position);
        }
        if (vertical == true)
        {
            Gizmos.color = Color.black;
            Gizmos.DrawLine(spawnerTop.transform.position, spawnerBottom.transform.position);
        }
    }

    IEnumerator BonusMalusSpawner()
    {
        // The flag is checked only at the top of the loop, so clearing spawnLoop ends the
        // coroutine after the current wait.
        while (spawnLoop)
        {
            // Keeps a round from starting while IsPaused is set; the WaitForSeconds below also
            // uses scaled time, which PauseGame sets to zero.
            yield return new WaitWhile(
                () => AppManager.Instance.IsPaused
            );

            //Spawn des sphères
            SelectPossibleTransitions();
            // Null when no transition connects to the previous bonus; the round then spawns no
            // bonus but may still spawn a malus.
            spawnPosition = SelectSpawn();
            if (spawnPosition != null)
            {
                lastSpawnedMalus = false;
                // Places the bonus at the chosen spawner's world position, scaled uniformly by
                // bonusScale, which is refreshed each frame from BonusScaleUnit.
                Instantiate(bonus, spawnPositionToGameObject[(SpawnPosition)spawnPosition].transform.position, Quaternion.identity).transform.localScale = Vector3.one * bonusScale;
                AppManager.Instance.TotalBonuses++;
            }
            // Mine at another spawn point, in MalusProbability percent of the rounds.
            if (UnityEngine.Random.Range(0f, 100f) < AppManager.Instance.MalusProbability)
            {
                // Must run before Instantiate, since it sets malusSpawnPoint away from the
                // previous and current bonus points.
                MalusPosition();
                Instantiate(malus, spawnPositionToGameObject[malusSpawnPoint].transform.position, Quaternion.identity);
                lastSpawnedMalus = true;
            }
            // Recorded after the malus choice so MalusPosition still sees both positions; a null
            // here restarts the alternation.
            lastSpawned = spawnPosition;

            // Interval derived from Speed in Update; for example, Speed 3 gives 1.5 s.
            yield return new WaitForSeconds(AppManager.Instance.TimeBetweenSpawns);
        }
    }

    // Calcul des position de SpawnPoints
    private void InitialiseSpawnPoints()
    {
        // With a negative bow height, bottom, right and left all sit |BowHeight| above top. For
        // example, PlayerHeight 1.5 and BowHeight -0.3 put them at 1.8, with top at 1.5.
        if (AppManager.Instance.BowHeight < 0)
        {
            spawnerBottom.transform.localPosition = new Vector3(0f, AppManager.Instance.PlayerHeight + Mathf.Abs(AppManager.Instance.BowHeight), 0f);
            spawnerRight.transform.localPosition = new Vector3(AppManager.Instance.DistanceRight, AppManager.Instance.PlayerHeight - AppManager.Instance.BowHeight, 0f);
            spawnerLeft.transform.localPosition = new Vector3(-AppManager.Instance.DistanceLeft, AppManager.Instance.PlayerHeight - AppManager.Instance.BowHeight, 0f);
            spawnerTop.transform.localPosition = new Vector3(0f, AppManager.Instance.PlayerHeight, 0f);
        }

        //vrai positions des spawners en prenant en compte la BowHeight
        else
        {
            // Otherwise top stays at PlayerHeight and the other three sit BowHeight below it; for
            // example, 1.5 and 0.3 give 1.2. All positions are local to the parent.
            spawnerTop.transform.localPosition = new Vector3(0f, AppManager.Instance.PlayerHeight, 0f);
            spawnerRight.transform.localPosition = new Vector3(AppManager.Instance.DistanceRight, AppManager.Instance.PlayerHeight - AppManager.Instance.BowHeight, 0f);
            spawnerLeft.transform.localPosition = new Vector3(-AppManager.Instance.DistanceLeft, AppManager.Instance.PlayerHeight - AppManager.Instance.BowHeight, 0f);
            spawnerBottom.transform.localPosition = new Vector3(0f, AppManager.Instance.PlayerHeight - AppManager.Instance.BowHeight, 0f);
        }
    }

    /// <summary>
    /// Génère une list avec les transitions possibles en fonction des paramètres des amplitudes
    /// </summary>
    void SelectPossibleTransitions()
    {
        // All three positions are always listed, so each transition's CanPerform alone decides
        // whether it is kept.
        List<PossiblePositions> AvailablePositions = new List<PossiblePositions>();
        AvailablePositions.Add(PossiblePositions.rightAngle);
        AvailablePositions.Add(PossiblePositions.bowHeight);
        AvailablePositions.Add(PossiblePositions.leftAngle);

        List<ChosenMove> AvailableMoves = new List<ChosenMove>();

        if (AppManager.Instance.Diagonal) AvailableMoves.Add(ChosenMove.diagonal);
        if (AppManager.Instance.Horizontal) AvailableMoves.Add(ChosenMove.horizontal);
        if (AppManager.Instance.Vertical) AvailableMoves.Add(ChosenMove.vertical);

        // With no move enabled, every move type is offered rather than none.
        if (!AppManager.Instance.Diagonal && !AppManager.Instance.Horizontal && !AppManager.Instance.Vertical)
        {
            AvailableMoves.Add(ChosenMove.diagonal);
            AvailableMoves.Add(ChosenMove.horizontal);
            AvailableMoves.Add(ChosenMove.vertical);
        }

        // Rebuilt each round, so toggling moves takes effect at the next spawn.
        possibleTransitions.Clear();
        foreach (ChosenMove key in AvailableMoves)
        {
            // Because == binds tighter than &&, this means vertical and horizontal on with
            // diagonal off. Diagonal is never in AvailableMoves in that case, so the T table is
            // never asked for it.
            if (AppManager.Instance.Vertical && AppManager.Instance.Horizontal && AppManager.Instance.Diagonal == false)
            {
                foreach (Transition transition in moveToTransitionT[key])
                {
                    if (transition.CanPerform(AvailablePositions))
                    {
                        possibleTransitions.Add(transition);
                    }
                }
            }
            else
            {
                foreach (Transition transition in moveToTransition[key])
                {
                    if (transition.CanPerform(AvailablePositions))
                    {
                        possibleTransitions.Add(transition);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Retourne la position choisie de spawn (bowheight, rightangle ou leftangle) en fonction des transitions possibles
    /// equilibre random
    /// </summary>
    SpawnPosition? SelectSpawn()
    {
        //parmis les transitions valides, on peut faire l'affichage d'un bonus/malus
        List<Transition> validTransitions = possibleTransitions.FindAll(t => t.GetNextPosition(lastSpawned) != null);
        // Happens when lastSpawned is an endpoint of no remaining transition, for example after
        // the enabled moves change.
        if (validTransitions.Count == 0)
        {
            return null;
        }

        //on choisit aléatoirement une des transitions valides 
        Transition chosenTransition = validTransitions[UnityEngine.Random.Range(0, validTransitions.Count)];
        //on renvoie la position
        return chosenTransition.GetNextPosition(lastSpawned);
    }

    /// <summary>
    /// Choix de la position du malus 
    /// </summary>
    void MalusPosition()
    {
        // Starts from all four points and removes at most two, so two to four candidates remain
        // and the index below is always valid.
        minePositions.Clear();
        minePositions.Add(SpawnPosition.right);
        minePositions.Add(SpawnPosition.bottom);
        minePositions.Add(SpawnPosition.top);
        minePositions.Add(SpawnPosition.left);

        // GetValueOrDefault turns a null position into top, the first enum member, so top is
        // excluded whenever either position is null.
        foreach (SpawnPosition pos in new List<SpawnPosition>() { lastSpawned.GetValueOrDefault(), spawnPosition.GetValueOrDefault() })
        {
            if (pos == SpawnPosition.right)
                minePositions.Remove(SpawnPosition.right);
            if (pos == SpawnPosition.left)
                minePositions.Remove(SpawnPosition.left);
            if (pos == SpawnPosition.top)
                minePositions.Remove(SpawnPosition.top);
            if (pos == SpawnPosition.bottom)
                minePositions.Remove(SpawnPosition.bottom);
        }

        // For example, lastSpawned right and spawnPosition left leave top and bottom, each with an
        // equal chance.
        malusSpawnPoint = minePositions[UnityEngine.Random.Range(0, minePositions.Count)];
    }
}

/// <summary>
/// Base for a move between two endpoint positions; subclasses set a and b and override CanPerform.
/// </summary>
public class Transition
{
    //positions les plus à gauche et les plus à droite (toujours dans le sens montre)
    protected SpawnPosition a, b;

    /// <summary>
    /// Returns false, so a subclass that does not override it is never added to
    /// possibleTransitions.
    /// </summary>
    public virtual bool CanPerform(List<PossiblePositions> possiblePositions)
    { return false; }

    /// <summary>
    /// donne la prochaine position de spawn (bowheight, rightangle ou leftangle, droite ou gauche)
    /// par rapport aux positions précédentes
    /// </summary>
    public SpawnPosition? GetNextPosition(SpawnPosition? currentPosition)
    {
        //aléatoire selon la dernière position jouée
        if (currentPosition == null)
        {
            // Random.Range with ints excludes the upper bound, so each endpoint has an even
            // chance.
            if (UnityEngine.Random.Range(0, 2) == 0) return a;
            return b;
        }

        // Goes from a to b and back; a position that is neither endpoint yields null, which
        // SelectSpawn treats as unusable.
        if (currentPosition == a) return b;
        if (currentPosition == b) return a;
        return null;
    }
}

/// <summary>
/// Keys into spawnPositionToGameObject; top, as the default value, is what MalusPosition gets for a
/// null position.
/// </summary>
public enum SpawnPosition { top, bottom, right, left }

public enum PossiblePositions { rightAngle, bowHeight, leftAngle }

public enum ChosenMove { diagonal, horizontal, vertical }
