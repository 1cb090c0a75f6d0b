/*
 * Every 30 seconds, spawns the fish prefab at a random spawn point with that point's rotation and
 * destroys it 20 seconds later. The spawn points are drawn as yellow gizmo spheres in the editor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FishSpawner : MonoBehaviour
{
    public GameObject[] fishGO;

    public GameObject fish;

    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        for (int i = 0; i < fishGO.Length; i++)
        {
            Gizmos.DrawSphere(fishGO[i].transform.position, 0.1f);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(SpawnFish());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator SpawnFish()
    {
        
        while (true)
        {
            // The upper bound is exclusive for ints, so any index from 0 to Length - 1 can be
            // chosen.
            int randomIndex = Random.Range(0, fishGO.Length);
            Destroy(Instantiate(fish, fishGO[randomIndex].transform.position, fishGO[randomIndex].transform.rotation), 20f);
            yield return new WaitForSeconds(30f);
        }
    }
}
