/*
 * A short-lived particle: it jumps from a random offset of its spawn point, falls under simple
 * gravity and shrinks until it destroys itself.
 */
using UnityEngine;

public class DeadEffect : MonoBehaviour
{
    private float speedX;
    private float speedY;
    private float speedZ;

    void Start()
    {
        // random position
        float x = gameObject.transform.position.x;
        float y = gameObject.transform.position.y;
        float z = gameObject.transform.position.z;
        float newX = x + Random.value - .5f;
        float newY = y + Random.value;
        float newZ = z + Random.value - .5f;
        gameObject.transform.position = new Vector3(newX, newY, newZ);
        // The horizontal speed points the same way as the spawn offset, so particles spread
        // outward at up to 0.1 units per frame on x and z.
        speedX = (newX > x) ? Random.value / 10 : Random.value / -10;
        speedZ = (newZ > z) ? Random.value / 10 : Random.value / -10;
        speedY = (Random.value + 1) / 20;
        // random scale
        float scale = (Random.value * 25 + 25) / 100;
        gameObject.transform.localScale = new Vector3(scale, scale, scale);
    }

    void Update()
    {
        gameObject.transform.Translate(speedX, speedY, speedZ);
        speedY -= .5f * Time.deltaTime;
        // Scale starts between 0.25 and 0.5 and loses 1 per second, so each particle lives roughly
        // a quarter to half a second.
        float scale = gameObject.transform.localScale.x - Time.deltaTime;
        gameObject.transform.localScale = new Vector3(scale, scale, scale);
        if (scale <= 0)
        {
            Destroy(gameObject);
        }
    }
}
