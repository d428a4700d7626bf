/*
 * Drifts the object toward random points within ±maxX and ±maxY on x and y, keeping its z. It
 * picks a new point whenever it gets close to the current one.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	public float maxX;
	public float maxY;
	public float speed;
	Vector3 targetPosition;

	void GenerateTargetPosition()
	{
		targetPosition.x = Random.Range(-maxX, maxX);
		targetPosition.y = Random.Range(-maxY, maxY);
		targetPosition.z = transform.position.z;
	}

	void Start()
	{
		GenerateTargetPosition();
	}

	void Update()
	{

		transform.position = Vector3.Lerp(transform.position, targetPosition, speed * Time.deltaTime);

		if (Vector3.Distance(transform.position, targetPosition) < maxX / 100)
		{
			GenerateTargetPosition();
		}
	}
}
