/*
 * Persistent singleton that holds the app's tuning values, player body measures, timing settings
 * and score counters, and exposes them through properties for other scripts to read and write.
 * Awake keeps the first instance and destroys later copies. Start leaves the app paused with
 * Time.timeScale at zero. Each frame, Update recomputes the bonus total and the score percentage
 * from the earned and failed counters. The rest of the class is plain state with no logic of its
 * own.
 */
using QlmLicenseLib;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace LorreNix.SpineVR
{
    public class AppManager : MonoBehaviour
    {
        public static AppManager instance;

        /// <summary>
        /// Inspector-set distances, fade limits and margin; they are only stored here and handed
        /// out through the properties below.
        /// </summary>
        [SerializeField] float distanceSpawn = 15f;
        [SerializeField] float distanceAvatar = 3.5f;
        [SerializeField] float viewOffset = 0.035f;
        [SerializeField] float distanceFadeAlpha = 3.5f;
        [SerializeField] float distanceFadeAlphaEnd = 1.5f;        
        [SerializeField] bool bonusSizeFade = true;
        [SerializeField] float bonusSizeFadeVal = .15f;
        [SerializeField] float distanceFadeSize = 3.5f;
        [SerializeField] float distanceFadeSizeEnd = 2f;
        [SerializeField] float accuracyMargin = .12f;        

        /// <summary>
        /// These flags are only stored and exposed here; nothing in this class reads them.
        /// </summary>
        [SerializeField]
        bool playSuccess = false, playFail = false, playExplosion = false;

        #region app vars
        float speed = 2f;
        float timeBetweenSpawns = 2f;
        
        float malusProbability = 10f;


        bool diagonal = true;
        bool horizontal = true, vertical = true;

        // default avatar size
        float playerHeight = 1.7f;
        /// <summary>
        /// Kept separate from playerHeight, though both start at the same default.
        /// </summary>
        float actualPlayerHeight = 1.7f;

        float upperBodyLength = .68f; // head to hips lenght
        float bowHeight = .15f;
        float rightAngle = 35f;
        float distanceRight = .15f;
        float leftAngle = 30f;
        float distanceLeft = .15f;
        float bonusScaleUnit = .05f;
        float netSize = 12f;
        float timeSetting = 120f;

        bool isTimed = false;
        /// <summary>
        /// Starts true, and Start sets it again, so spawning stays disabled until something clears
        /// it.
        /// </summary>
        bool isPaused = true;
        float time = 0f;
        float duration = 15;


        int earned = 0;
        int failed = 0;
        int mistakes = 0;
        int totalBonuses = 0;
        int totalAll = 0;

        /// <summary>
        /// Written only by Update; holds a value from 0 to 100 once any bonus has been earned or
        /// failed.
        /// </summary>
        float scorePercent = 0f;
        #endregion

        private void Awake()
        {
            // Only the first instance to wake registers itself; a later copy falls to the else
            // branch.
            if (instance == null || instance == this)
            {
                instance = this;
            }
            else
            {
                // check for no accidental duplicates
                instance.isPaused = true;
                // timeScale is global, so a duplicate freezes every time-scaled update in the app,
                // not just this object.
                Time.timeScale = 0;
                Destroy(gameObject);
            }

            // persist this object across scene loads
            DontDestroyOnLoad(gameObject);
        }

        private void Start()
        {
            // disable spawning at start
            isPaused = true;
            // PauseApp flips only the flag and never restores timeScale, so something else must
            // set it above zero to resume.
            Time.timeScale = 0;            
        }

        private void OnDestroy()
        {
        }

        void Update()
        {            
            // Overwritten every frame, so a value set through TotalBonuses lasts only until the
            // next Update.
            totalBonuses = failed + earned;
            // The guard avoids dividing by zero; with no bonuses yet, scorePercent keeps its last
            // value. Example: earned 3 and failed 1 gives 3 / 4 * 100 = 75.
            if (totalBonuses != 0)
            {
                scorePercent = (float)earned / totalBonuses * 100f;
            }
        }

        public void PauseApp()
        {
            // Toggles the flag only; Time.timeScale is not touched.
            isPaused = !isPaused;
        }

        #region public vars
        /// <summary>
        /// Wraps the same static field as the public instance field, so both give the same object.
        /// </summary>
        public static AppManager Instance { get => instance; set => instance = value; }
        public int Earned { get => earned; set => earned = value; }
        public int TotalBonuses { get => totalBonuses; set => totalBonuses = value; }
        public int Failed { get => failed; set => failed = value; }
        public int Mistakes { get => mistakes; set => mistakes = value; }
        public float DistanceSpawn { get => distanceSpawn; set => distanceSpawn = value; }
        /// <summary>
        /// Exposes distanceAvatar under a different name.
        /// </summary>
        public float DistanceTarget { get => distanceAvatar; set => distanceAvatar = value; }
        public float DistanceFadeAlpha { get => distanceFadeAlpha; set => distanceFadeAlpha = value; }
        public float DistanceFadeAlphaEnd { get => distanceFadeAlphaEnd; set => distanceFadeAlphaEnd = value; }
        public bool BonusSizeFade { get => bonusSizeFade; set => bonusSizeFade = value; }
        public float BonusSizeFadeVal { get => bonusSizeFadeVal; set => bonusSizeFadeVal = value; }
        public float DistanceFadeSize { get => distanceFadeSize; set => distanceFadeSize = value; }
        public float DistanceFadeSizeEnd { get => distanceFadeSizeEnd; set => distanceFadeSizeEnd = value; }
        public float TimeBetweenSpawns { get => timeBetweenSpawns; set => timeBetweenSpawns = value; }
        public bool IsPaused { get => isPaused; set => isPaused = value; }
        public bool IsTimed { get => isTimed; set => isTimed = value; }
        public float Speed { get => speed; set => speed = value; }
        public float Duration { get => duration; set => duration = value; }
        /// <summary>
        /// Maps to the field named time.
        /// </summary>
        public float Timer { get => time; set => time = value; }
        public float TimeSetting { get => timeSetting; set => timeSetting = value; }
        public float AccuracyMargin { get => accuracyMargin; set => accuracyMargin = value; }
        public float ViewOffset { get => viewOffset; set => viewOffset = value; }
        public int TotalAll { get => totalAll; set => totalAll = value; }
        public float ScorePercent { get => scorePercent; set => scorePercent = value; }        
        public bool PlaySuccess { get => playSuccess; set => playSuccess = value; }
        public bool PlayFail { get => playFail; set => playFail = value; }
        public bool PlayExplosion { get => playExplosion; set => playExplosion = value; }

        public float MalusProbability { get => malusProbability; set => malusProbability = value; }        
        public bool Diagonal { get => diagonal; set => diagonal = value; }
        public bool Horizontal { get => horizontal; set => horizontal = value; }
        public bool Vertical { get => vertical; set => vertical = value; }
        public float PlayerHeight { get => playerHeight; set => playerHeight = value; }
        public float ActualPlayerHeight { get => actualPlayerHeight; set => actualPlayerHeight = value; }
        public float UpperBodyLength { get => upperBodyLength; set => upperBodyLength = value; }
        public float BowHeight { get => bowHeight; set => bowHeight = value; }
        public float RightAngle { get => rightAngle; set => rightAngle = value; }
        public float LeftAngle { get => leftAngle; set => leftAngle = value; }
        public float DistanceRight { get => distanceRight; set => distanceRight = value; }
        public float DistanceLeft { get => distanceLeft; set => distanceLeft = value; }
        public float BonusScaleUnit { get => bonusScaleUnit; set => bonusScaleUnit = value; }
        public float NetSize { get => netSize; set => netSize = value; }
        #endregion
    }
}
