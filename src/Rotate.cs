/*
 * Spins its object about its local z axis at a random 150 to 350 degrees per second, in a random
 * direction.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

        const float TimeCorrect = 50.0f;

    int vec;

    float speed = 5;
    void Start()
    {
        // Integer Random.Range excludes 1, giving -1 or 0; 0 becomes 1.
        vec = Random.Range(-1, 1);

        if (vec == 0) vec = 1;

        speed = Random.Range(3f, 7f);
    }

    void Update()
    {
        transform.Rotate(Vector3.forward * Time.deltaTime * TimeCorrect * speed * vec);    
    }
}
