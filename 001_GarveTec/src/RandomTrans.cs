/*
 * Moves the object back and forth forever between its starting position and a slightly raised,
 * randomly offset point.
 */
using UnityEngine;
using DG.Tweening;


public partial class RandomTrans : MonoBehaviour
{
    Vector3 startPos;
    // Start is called before the first frame update
    void Start()
    {
        startPos = this.transform.position;

        PingPong(startPos, new Vector3(transform.position.x, transform.position.y+Random.Range(0.02f,0.03f), transform.position.z + Random.Range(-0.01f, 0.01f)));
    }

    void PingPong(Vector3 from, Vector3 to)
    {
        // When each move finishes, it starts the reverse move with the endpoints swapped. Each leg
        // gets a new random duration.
        this.transform.DOMove(to, Random.Range(0.8f, 1.5f)).OnComplete(() => PingPong(to, from));
    }
}
