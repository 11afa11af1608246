// Stand-in for iTween, the tweening library: MoveTo only, in straight steps over game time.
using UnityEngine;

public class iTween : MonoBehaviour {
	Vector3 to;
	float left;

	public static void MoveTo(GameObject target, Vector3 position, float time) {
		target.components.RemoveAll(c => c is iTween);
		iTween t = target.AddComponent<iTween>();
		t.to = position;
		t.left = time;
	}

	void Update() {
		float f = left > Time.deltaTime ? Time.deltaTime / left : 1;
		Vector3 p = transform.position;
		transform.position = new Vector3(p.x + (to.x - p.x) * f, p.y + (to.y - p.y) * f, p.z + (to.z - p.z) * f);
		left -= Time.deltaTime;
		if (f == 1)
			gameObject.components.Remove(this);
	}
}
