/*
 * Sea mine that counts a mistake when the avatar comes within 0.1 of it in 3D. It then raises the
 * explosion flag, lowers TotalAll and frees its particle effects to play. Once it falls behind the
 * avatar it pulses a dissolve on its material, and it is destroyed 0.4 units past. Its light shows
 * whether the avatar is lined up with it in XY.
 */
using UnityEngine;
using LorreNix.SpineVR;

public class SeaMine : MonoBehaviour
{
    float distMineCamera, distMineAvatar, distMineAvatar3D, distMineAvatar2D;
    bool exploded;
    public ParticleSystem[] particules;
    public GameObject floatingTextPrefab;
    GameObject mine;
    Light myLight;
    float malusMargin;
    Material mat;

    // Start is called before the first frame update
    void Start()
    {
        myLight = GetComponent<Light>();
        malusMargin = 0.1f;
        mine = transform.GetChild(0).gameObject;
        // The renderer's own copy of its material, so dissolve changes affect only this mine.
        mat = mine.GetComponent<Renderer>().material;
    }

    void OnDestroy()
    {
        // The copy is not freed with the mine.
        Destroy(mat);
    }

    // Update is called once per frame
    void Update()
    {
        distMineCamera = this.transform.position.z - VarsHub.Instance.Camera.position.z;
        // Positive while the mine is ahead of the avatar in z, negative once it has passed.
        distMineAvatar = this.transform.position.z - VarsHub.Instance.Avatar.transform.position.z;
        distMineAvatar3D = Vector3.Distance(VarsHub.Instance.Avatar.transform.position, transform.position);
        distMineAvatar2D = Vector2.Distance(VarsHub.Instance.Avatar.transform.position, transform.position);

        // exploded stops a mine from counting more than once while the avatar stays inside the
        // margin.
        if (distMineAvatar3D <= malusMargin && !exploded)
        {
            //add malus
            exploded = true;
            AppManager.Instance.Mistakes++;
            AppManager.Instance.PlayExplosion = true;
            if (AppManager.Instance.TotalAll != 0)
            {
                // TotalAll drops by 2 but not below 0: 5 becomes 3, 1 becomes 0, and 0 stays 0.
                if (AppManager.Instance.TotalAll >= 2)
                {
                    AppManager.Instance.TotalAll -= 2;
                }
                else if (AppManager.Instance.TotalAll == 1)
                {
                    AppManager.Instance.TotalAll -= 1;
                }
            }
            //instantiate particles
            for (int i = 0; i < particules.Length; i++)
            {
                // Detached so the effects keep playing after the mine is destroyed.
                particules[i].transform.parent = null;
                particules[i].Play();
            }
        }

        if (distMineAvatar < -0.2f)
        {
            // The sine maps time into 0 to 1, so the dissolve pulses back and forth rather than
            // completing.
            mat.SetFloat("_DissolveAmount", (Mathf.Sin(Time.time) / 2) + 0.5f);
            mine.GetComponent<Renderer>().material = mat;
        }

        if (distMineAvatar < -0.4f)
        {
            Destroy(this.gameObject);
        }

        if (Aligned())
        {
            myLight.enabled = true;
            
        }
        else
        {
            myLight.enabled = false;
        }
    }

    bool Aligned()
    {
        return distMineAvatar2D <= malusMargin;
    }

    void ShowFloatingText(string point)
    {
        Vector3 offset = new Vector3(0, 0.12f, -0.08f);
        var go = Instantiate(floatingTextPrefab, transform.position + offset, Quaternion.identity);
        go.GetComponent<TextMesh>().text = point;
    }
}
