/*
 * Each frame, scales the net from NetSize and places it under the camera. It also consumes the
 * catch and miss flags set by bonuses: it plays the matching sound and tints the net green or red,
 * then turns it back to yellow 0.3 seconds later.
 */
using UnityEngine;
using LorreNix.SpineVR;

public class Player : MonoBehaviour
{
    [SerializeField] new Camera camera;
    public GameObject audioFail;
    public GameObject biteBits;
    AudioSource audioBite, failSFX;


    Renderer renderer;
    float netSize = 5f;
    // Start is called before the first frame update
    void Awake()
    {
        renderer = GetComponent<Renderer>();
        renderer.material.SetColor("_Color", Color.yellow);
    }
    void Start()
    {
        audioBite = GetComponent<AudioSource>();
        failSFX = audioFail.GetComponent<AudioSource>();
        // Clears any leftover flags at start so no sound plays on the first frame.
        AppManager.Instance.PlaySuccess = false;
        AppManager.Instance.PlayFail = false;
    }

    // Update is called once per frame
    void Update()
    {
        netSize = AppManager.Instance.NetSize;
        // Depth is 70% of the size: a NetSize of 0.2 gives a scale of (0.2, 0.2, 0.14).
        this.transform.localScale = new Vector3(netSize, netSize, netSize * 0.7f);
        // Follows the camera in x, sits ViewOffset below it in y, and keeps its own z.
        this.transform.position = new Vector3(camera.transform.position.x, camera.transform.position.y - AppManager.Instance.ViewOffset, this.transform.position.z);
        if (AppManager.Instance.PlaySuccess)
        {
            
            audioBite.Play();
            // Resetting the flag consumes the event, so the sound plays once for each catch.
            AppManager.Instance.PlaySuccess = false;
            renderer.material.SetColor("_Color", Color.green);
            Invoke("NeutralNet", 0.3f);
        }
        if (AppManager.Instance.PlayFail)
        {
            
            failSFX.Play();
            AppManager.Instance.PlayFail = false;
            renderer.material.SetColor("_Color", Color.red);
            Invoke("NeutralNet", 0.3f);
        }
    }

    void BiteGO()
    {
        biteBits.transform.gameObject.SetActive(false);
    }

    void NeutralNet()
    {
        renderer.material.SetColor("_Color", Color.yellow);
    }
}
