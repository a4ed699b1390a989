/*
 * Spawns each cloud prefab in turn at this object's position, pausing one to four seconds between
 * spawns, and cycles through the array endlessly.
 */
using UnityEngine;
using System.Collections;

public class InstantiateSprite : MonoBehaviour {

    public GameObject[] clouds;
    public int seconds;

    public InstantiateSprite() { seconds = 5; }

	// Use this for initialization
	public IEnumerator Start () {
        for (int i = 0; i < clouds.Length; i++) {
            Instantiate(clouds[i], transform.position, Quaternion.identity);
            seconds = Random.Range(1,5);
            yield return new WaitForSeconds(seconds);
            // Resetting to -1 lets the loop's increment restart at index 0.
            if (i == clouds.Length-1) i = -1;
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
