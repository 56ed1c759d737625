/*
 * Spins a transform around its local Y axis at rotateSpeed degrees per second. It defaults to its
 * own transform and the first renderer among its children. It rotates only while that renderer is
 * visible to a camera, or at all times when there is no renderer. Example: at 100 and a 0.02 s
 * frame, Y grows by 2 degrees.
 */
using UnityEngine;

public class Rotator : MonoBehaviour {

	[SerializeField]
	private Renderer m_renderer;

	[SerializeField]
	private Transform transformToRotate;

	public float rotateSpeed = 100f;
	private Vector3 tempEuler;

	void Awake()
	{
		if (!transformToRotate)
		{
			transformToRotate = transform;
		}

		if (!m_renderer)
		{
			m_renderer = GetComponentInChildren<Renderer>();
		}
	}

	void Update () {

		if (!m_renderer || m_renderer.isVisible)
		{
			Rotate();
		}
	}


	void Rotate()
	{
		tempEuler = transformToRotate.localEulerAngles;
		tempEuler.y += rotateSpeed * Time.deltaTime;
		transformToRotate.localEulerAngles = tempEuler;
	}

}
