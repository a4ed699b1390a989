using UnityEngine;
using System.Collections;

public class CloudMove : MonoBehaviour {

    public float R;

	// Use this for initialization
	public IEnumerator Start () {
        R = Random.Range(0.04f, 0.14f);
        yield return new WaitForSeconds(10);

        // Only spawned copies carry "Clone" in their names, so scene clouds survive while spawned
        // ones die after ten seconds.
        if (gameObject.name.Contains("Clone")) Destroy(gameObject);
    }
	
	// Update is called once per frame
	void Update () {
        // Movement is per frame, not per second, so speed varies with frame rate.
        transform.position = new Vector3(
            transform.position.x + R, transform.position.y, transform.position.z
            );
	}
}
