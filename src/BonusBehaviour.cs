/*
 * Judges each bonus once as it nears the player. When its child's z drops under 1.4, the avatar's
 * XY distance to the child decides a catch or a miss. The result updates shared AppManager
 * counters and sound flags, and the bonus is then destroyed. The avatar and camera are read from
 * VarsHub.
 */
using UnityEngine;
using LorreNix.SpineVR;

public class BonusBehaviour : MonoBehaviour
{
    float bonusMargin = 0.1f;
    [SerializeField] Animator animator;
    [SerializeField] Transform childGameObject;
    public GameObject floatingTextPrefab;
    Material mat;
    float sizeUnit = 0.03f;

    bool success, fail;

    bool isDestroyed;
    float distBonusCamera, distBonusAvatar3D, distBonusAvatar2D, distAvatarCamera;
    // Start is called before the first frame update
    void Start()
    {        
        // Absolute z gap between avatar and camera, taken once at start.
        distAvatarCamera = Mathf.Abs(VarsHub.Instance.Avatar.transform.position.z - VarsHub.Instance.Camera.transform.position.z);
    }
    // Update is called once per frame
    void Update()
    {
        distBonusCamera = childGameObject.position.z - VarsHub.Instance.Camera.transform.position.z;
        distBonusAvatar3D = Vector3.Distance(VarsHub.Instance.Avatar.transform.position, childGameObject.position);
        // The Vector2 conversion drops z, so this is the distance in the XY plane only, the
        // alignment that decides a catch.
        distBonusAvatar2D = Vector2.Distance(VarsHub.Instance.Avatar.transform.position, childGameObject.position);

        // A catch needs half of AccuracyMargin: with a margin of 0.2 the avatar must be within 0.1
        // of the child in XY. The success and fail flags limit the judgement to one outcome.
        if(childGameObject.position.z < 1.4f && !success && !fail)
        {
            animator.SetTrigger("FadeDist");
            // Analyse de l'alignement de la bonus par rapport au filet
            if (distBonusAvatar2D <= AppManager.Instance.AccuracyMargin / 2)
            {
                // Si succès, ajout d'un point au compteur et efface le bonus
                success = true;
                // Earned counts catches; TotalAll is also raised here and lowered again when a sea
                // mine explodes.
                AppManager.Instance.Earned++;
                AppManager.Instance.TotalAll++;
                AppManager.Instance.PlaySuccess = true;
                animator.SetTrigger("FadeDist");
                isDestroyed = true;
                Destroy(gameObject);
            }
            else
            {
                // Sinon effacer le bonus
                fail = true;
                // A miss raises Failed only and leaves TotalAll unchanged.
                AppManager.Instance.Failed++;
                isDestroyed = true;
                Destroy(gameObject);
                // Lecture du Fx
                AppManager.Instance.PlayFail = true;
            }
        }
    }

    /// <summary>
    /// Uses the fixed bonusMargin of 0.1, not AccuracyMargin.
    /// </summary>
    bool Aligned()
    {
        return distBonusAvatar2D <= bonusMargin;
    }

    /// <summary>
    /// Spawns the text prefab slightly above and in front of the child, showing the given string.
    /// </summary>
    void ShowFloatingText(string point)
    {
        Vector3 offset = new Vector3(0, 0.1f, -0.06f);
        var go = Instantiate(floatingTextPrefab, childGameObject.position + offset, Quaternion.identity);
        go.GetComponent<TextMesh>().text = point;
    }
}
