/*
 * Makes a pickup disappear either after 12 seconds or when something tagged "Ball" touches it.
 * Both paths tell StageMgr there is no item, spawn a particle and deactivate the object. The timer
 * restarts each time the object is enabled.
 */
using System.Collections;
using UnityEngine;

public class ItemCtrl : MonoBehaviour {
    public GameObject stageMgr;

	[SerializeField] private GameObject destroyItemParticle;
	[SerializeField] private GameObject useItemParticle;
	[SerializeField] private AudioClip itemSound;

    private void OnEnable() {
        stageMgr = GameObject.Find("StageMgr");
		StartCoroutine(Disable());
    }

	/// <summary>
	/// Deactivating the object stops this coroutine, so a pickup before 12 seconds prevents a
	/// second NoItem call.
	/// </summary>
	private IEnumerator Disable() {
		yield return new WaitForSeconds(12f);
        stageMgr.GetComponent<StageMgr>().NoItem();
        Instantiate(destroyItemParticle, transform.position, Quaternion.identity);
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Only colliders tagged "Ball" trigger the pickup.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D col) {
		if (col.gameObject.tag == "Ball") {
			stageMgr.GetComponent<StageMgr>().NoItem();
			Instantiate(useItemParticle, transform.position, Quaternion.identity);
			SoundMgr.instance.PlaySoundEffect(1f, itemSound);
			gameObject.SetActive(false);
		}
	}
}
