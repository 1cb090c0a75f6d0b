/*
 * Recenters a seated VR view at the end of a frame. It turns the rig by the opposite of the
 * headset's yaw, then shifts the rig horizontally by the headset's offset. A recenter runs at
 * start, on a Recenter call, or when C or joystick button 7 is pressed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResetView : MonoBehaviour
{
    public static ResetView instance;
    [SerializeField] Transform steamCamera;
    [SerializeField] Transform cameraRig;

    void Awake()
    {
        // The first instance wins; a later one removes only this component, not its GameObject.
        if (instance == null)
            instance = this;
        else
            Destroy(this);
    }
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(CallRecenter());
    }

    public void Recenter()
    {
        StartCoroutine(CallRecenter());
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.C) || Input.GetKeyDown("joystick button 7"))
        {
            StartCoroutine(CallRecenter());
        }
    }

    public IEnumerator CallRecenter()
    {
        // Defers the reset to the end of the current frame.
        yield return new WaitForEndOfFrame();
        ResetSeatedPos();
    }

    void ResetSeatedPos()
    {
        if (steamCamera != null && cameraRig != null)
        {
            //i. Set y angle
            float yAngle = steamCamera.rotation.eulerAngles.y;
            cameraRig.Rotate(0.0f, -yAngle, 0.0f);

            //ii. Set XZ position
            Vector3 difference = steamCamera.position - cameraRig.position;
            float y_pos = steamCamera.position.y;
            // x and z become the rig's minus the headset's, while y stays the rig's own: a rig at
            // (0,0,0) with the headset at (1,1.6,2) moves to (-1,0,-2).
            cameraRig.position = -difference + Vector3.up * y_pos;

            Debug.Log("Seat recentered!");
        }
        else
            Debug.Log("Error: SteamVR objects not found!");
    }
}
