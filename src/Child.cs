/*
 * Child-object helper that forwards calls to its parent: it destroys itself, destroys the parent
 * Person, makes the parent attack, or unlocks a parent GemLock before destroying the parent.
 */
using UnityEngine;

public class Child : MonoBehaviour {
	public void DeytroyThis() {
		Destroy (gameObject);
	}
	public void Deytroy() {
		transform.parent.GetComponent<Person> ().Destroy ();
	}
	public void DeytroyParent() {
		// Any exception, such as a missing GemLock, is swallowed so the parent is still destroyed.
		try {
			transform.parent.GetComponent<GemLock>().Unlocked();
		} catch (System.Exception) {
			;
		}

		Destroy (transform.parent.gameObject);
	}
	public void Atack() {
		transform.parent.GetComponent<Person> ().AtackOponent ();
	}
}
