using UnityEngine;
using LorreNix.SpineVR;

public class FloatingText : MonoBehaviour
{
    public float destroyTime = 1.3f;
    // Start is called before the first frame update
    void Start()
    {
        // Removes itself after destroyTime, 1.3 s by default, while drifting at game speed.
        Destroy(gameObject, destroyTime);
    }

    // Update is called once per frame
    void Update()
    {
        transform.position -= Time.deltaTime * transform.forward * AppManager.Instance.Speed;
    }
}
