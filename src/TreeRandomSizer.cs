/*
 * Gives the object a random rotation about Z and a size 1 to 1.5 times its own at start, then puts
 * its Rigidbody to sleep.
 */
using UnityEngine;

public class TreeRandomSizer : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        float randomRot = Random.Range(0f, 360f);
        this.transform.Rotate(new Vector3(0, 0, randomRot));
        float randomSize = Random.Range(1.0f, 1.5f);
        this.transform.localScale = this.transform.localScale * randomSize;

        Rigidbody bush_rb = this.gameObject.GetComponent<Rigidbody>();
        bush_rb.Sleep();
    }
}
