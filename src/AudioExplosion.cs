using UnityEngine;
using LorreNix.SpineVR;

public class AudioExplosion : MonoBehaviour
{
    AudioSource audioExplosion;
    // Start is called before the first frame update
    void Start()
    {
        audioExplosion = GetComponent<AudioSource>();
        // Clears any request left over from earlier so nothing plays at start.
        AppManager.Instance.PlayExplosion = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Consumes the shared flag: play once, then clear it so the next frame stays silent.
        if (AppManager.Instance.PlayExplosion)
        {
            audioExplosion.Play();
            AppManager.Instance.PlayExplosion = false;
        }
    }
}
