// Stands in for NGUI 2's SpringPosition: eases its object's local position to the origin of its parent,
// then switches itself off.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
	const float strength = 10f;

	void Update()
	{
		Vector3 p = transform.localPosition;
		p = Vector3.Lerp(p, Vector3.zero, 1f - (float)System.Math.Exp(-strength * Time.deltaTime));
		if (p.magnitude < 0.01f)
		{
			p = Vector3.zero;
			enabled = false;
		}
		transform.localPosition = p;
	}
}
